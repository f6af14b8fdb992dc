using UnityEngine;

/// <summary>
/// Polls the corn balance every frame instead of reacting to changes.
/// </summary>
public class CornsLabel : MonoBehaviour {

	private UILabel _label;
	// Use this for initialization
	void Start () {
		_label = GetComponent(typeof(UILabel)) as UILabel;
	
	}
	
	// Update is called once per frame
	void Update () {
		_label.text = UserManager.GetInstance().Corns.ToString();
	}
}
