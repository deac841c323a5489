/*
 * Rotates the object each frame by rotation per second in the chosen space.
 */
using UnityEngine;
public class CFX_AutoRotate : MonoBehaviour
{
    public Vector3 rotation;
    public Space space = Space.Self;
    // Update is called once per frame
    void Update()
    {
        transform.Rotate(rotation * Time.deltaTime, space);
    }
}
