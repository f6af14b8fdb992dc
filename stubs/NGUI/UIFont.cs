// Stand-in for NGUI's UIFont: a placeholder font, known by its object's name.
using UnityEngine;

public class UIFont : MonoBehaviour {
}
