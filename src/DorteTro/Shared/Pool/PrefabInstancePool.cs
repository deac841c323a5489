/*
 * Hands out instances of one prefab. Get gives a returned instance when there is one, else a new,
 * inactive one under the pool; the caller places and activates it. Return takes an instance back
 * as it is, without moving or switching it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DorteTro.Shared.Pool
{
    public class PrefabInstancePool : MonoBehaviour
    {
        public GameObject prefab;

        private readonly Stack<GameObject> _free = new Stack<GameObject>();

        public GameObject Get()
        {
            if (_free.Count > 0)
            {
                return _free.Pop();
            }

            GameObject instance = Instantiate(prefab, transform);
            instance.SetActive(false);
            return instance;
        }

        public void Return(GameObject instance)
        {
            _free.Push(instance);
        }
    }
}
