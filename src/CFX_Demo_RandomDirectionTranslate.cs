/*
 * Moves the object each frame along a random direction limited by axis and offset by baseDir,
 * optionally adding Unity's gravity vector as a downward pull.
 */
using UnityEngine;
 

/// <summary>
/// CFX_Demo_RandomDirectionTranslate: Move the object by a vector with random direction.
/// </summary>
public class CFX_Demo_RandomDirectionTranslate : MonoBehaviour
{
    public bool gravity;
    public float speed = 30.0f;
    Vector3 dir;

    public Vector3 baseDir = Vector3.zero;
    public Vector3 axis = Vector3.forward;

    void Start()
    {
        dir = new Vector3(Random.Range(0.0f, 360.0f), Random.Range(0.0f, 360.0f), Random.Range(0.0f, 360.0f)).normalized;
        // Scale multiplies per component, so the default axis (0,0,1) keeps only the z part of the
        // random unit vector.
        dir.Scale(axis);
        dir += baseDir;
    }

    void Update()
    {
        transform.Translate(dir * speed * Time.deltaTime);
        // emulation gravity
        if (gravity)
        {
            transform.Translate(Physics.gravity * Time.deltaTime);
        }
    }
}
