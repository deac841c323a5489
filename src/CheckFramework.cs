/*
 * On Awake, looks for a loaded scene named "01_Init" and, if none is found, loads it in Single
 * mode, which replaces every scene currently loaded.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CheckFramework : MonoBehaviour
{
    private void Awake()
    {
        for (int i = 0; i < SceneManager.sceneCount; ++i)
        {
            if (SceneManager.GetSceneAt(i).name == "01_Init")
                return;
        }

        SceneManager.LoadScene("01_Init", LoadSceneMode.Single);
    }
}
