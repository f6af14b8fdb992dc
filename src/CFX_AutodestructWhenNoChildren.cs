using UnityEngine;


/// <summary>
/// CFX_AutodestructWhenNoChildren: destroys the effect when there are no child objects left.
/// </summary>
public class CFX_AutodestructWhenNoChildren : MonoBehaviour
{

    void Update()
    {
        // Checked every frame, so an effect created without children is destroyed on its first
        // Update.
        if (gameObject.transform.GetChildCount() == 0)
        {
            Destroy(gameObject);
        }
    }
}
