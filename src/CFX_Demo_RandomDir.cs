using UnityEngine;



/// <summary>
/// CFX_Demo_RandomDir: Rotate the object by a random amount within the given range.
/// </summary>
public class CFX_Demo_RandomDir : MonoBehaviour
{
    public Vector3 min = new Vector3(0.0f, 0.0f, 0.0f);
    public Vector3 max = new Vector3(0.0f, 360.0f, 0.0f);

    void Awake()
    {
        // Each axis is drawn on its own between min and max. The defaults only spin around Y.
        transform.eulerAngles = new Vector3(Random.Range(min.x, max.x), Random.Range(min.y, max.y), Random.Range(min.z, max.z));
    }
}
