using UnityEngine;
 

/// <summary>
/// CFX_Demo_RotateCamera: Rotate the camera around the given center.
/// </summary>
public class CFX_Demo_RotateCamera : MonoBehaviour
{
    public Transform rotationCenter;
    public float speed = 30.0f;

    /// <summary>
    /// Static, so clearing it stops every camera that uses this script.
    /// </summary>
    public static bool rotating = true;

    void Update()
    {
        if (rotating)
        {
            // rotationCenter must be assigned, or this throws each frame.
            transform.RotateAround(rotationCenter.position, Vector3.up, speed * Time.deltaTime);
        }
    }
}
