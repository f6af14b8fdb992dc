using System.Collections; 
using UnityEngine;


/// <summary>
/// CFX_ShurikenThreadFix: Holds back emission of the child particle systems for one frame, then restarts them.
/// </summary>
public class CFX_ShurikenThreadFix : MonoBehaviour
{
    ParticleSystem[] systems;

    void Awake()
    {
        systems = GetComponentsInChildren<ParticleSystem>();
        foreach (ParticleSystem ps in systems)
        {
            // Emission is turned off in Awake so no particles come out during the first frame.
            ps.enableEmission = false;
        }
        StartCoroutine("WaitFrame");
    }

    IEnumerator WaitFrame()
    {
        // Resumes on the next frame.
        yield return null;
        foreach (ParticleSystem ps in systems)
        {
            ps.enableEmission = true;
            // Play(true) also restarts the child systems of each system.
            ps.Play(true);
        }
    }
}
