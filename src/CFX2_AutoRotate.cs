using UnityEngine;


/// <summary>
/// CFX2_AutoRotate: Continuous rotation of the object.
/// </summary>
public class CFX2_AutoRotate : MonoBehaviour
{
    public Vector3 speed = new Vector3(0, 40, 0);

    void Start()
    {

    }

    void Update()
    {
        // speed is degrees per second on each axis, scaled by frame time.
        transform.Rotate(speed * Time.deltaTime);
    }
}
