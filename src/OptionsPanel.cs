/*
 * Binds three option checkboxes to the settings manager. Start loads each checkbox from the saved
 * settings, and each OnActivate handler writes its checkbox state back.
 */
using UnityEngine;

public class OptionsPanel : MonoBehaviour {

	/// <summary>
	/// Stays false until Start has filled the checkboxes, so any handler that runs before then
	/// returns without writing settings.
	/// </summary>
	bool _started;

	UICheckbox	_magicEffectCheckBox;
	UICheckbox	_BGMCheckBox;
	UICheckbox	_SECheckBox;

	bool		_magicActive;
	bool		_bgmActive;
	bool		_seActive;

	// Use this for initialization
	void Start () {
		_started = false;

		_magicActive = false;
		_bgmActive = false;
		_seActive = false;

		// Each of these child names must exist, or Start stops with an exception before _started
		// is set.
		GameObject checkbox = this.transform.FindChild("MagicEffectCheckbox").gameObject;
		_magicEffectCheckBox = checkbox.GetComponent(typeof(UICheckbox)) as UICheckbox;
		checkbox = this.transform.FindChild("BGMCheckbox").gameObject;
		_BGMCheckBox = checkbox.GetComponent(typeof(UICheckbox)) as UICheckbox;
		checkbox = this.transform.FindChild("SECheckbox").gameObject;
		_SECheckBox = checkbox.GetComponent(typeof(UICheckbox)) as UICheckbox;

		_magicEffectCheckBox.isChecked = SettingManager.GetInstance().IsMagicEffectEnable();
		_BGMCheckBox.isChecked = SettingManager.GetInstance().IsBGMEnable();
		_SECheckBox.isChecked = SettingManager.GetInstance().IsSEEnable();


		Debug.Log("OptionPanel start end");

		_started = true;
	}
	
	public void OnActivateBGM() {

		if (!_started) {
			return;
		}

		Debug.Log("OnActivateBGM");

		SettingManager.GetInstance().SetBGMEnable(_BGMCheckBox.isChecked);
	}

	public void OnActivateSE() {

		if (!_started) {
			return;
		}

		Debug.Log("OnActivateSE");

		SettingManager.GetInstance().SetSEEnable(_SECheckBox.isChecked);
	}

	public void OnActivateMagic() {
		if (!_started) {
			return;
		}

		Debug.Log("OnActivateMagic");

		SettingManager.GetInstance().SetMagicEffectEnable(_magicEffectCheckBox.isChecked);
	}

}
