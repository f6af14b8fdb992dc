using System.Collections;
using UnityEngine;


/// <summary>
/// CFX_AutoDestructShuriken: Destroys or deactivates the object once its particle system is no longer alive.
/// </summary>
[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoDestructShuriken : MonoBehaviour
{
    public bool OnlyDeactivate;

    void Start()
    {
        StartCoroutine("CheckIfAlive");
    }

    IEnumerator CheckIfAlive()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.5f);
            if (!particleSystem.IsAlive(true))
            {
                if (OnlyDeactivate)
                {
                    #if UNITY_3_5
                            this.gameObject.SetActiveRecursively(false);
                    #else
                    gameObject.SetActive(false);
                    #endif
                }
                else
                    GameObject.Destroy(gameObject);

                break;
            }
        }
    }
}
