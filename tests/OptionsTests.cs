using UnityEngine;
using Xunit;

public class OptionsTests {

	const string OPTIONS = "UI2DRoot/MainView/OptionsPanel/";

	static bool Checked(string box) {
		return (TypedInput.Find(OPTIONS + box).GetComponent(typeof(UICheckbox)) as UICheckbox).isChecked;
	}

	// SoundTool's channels: BGM, SE, SE2, SE3.
	static AudioSource Channel(int i) {
		return GameObject.Find("SoundTool").GetComponents<AudioSource>()[i];
	}

	[Fact]
	public void AClickSavesTheChoiceAndSilencesOrSoundsAtOnce() {
		TestGame.BootMain();
		Assert.True(Checked("BGMCheckbox") && Checked("SECheckbox") && Checked("MagicEffectCheckbox"));
		TestGame.Run("click " + OPTIONS + "BGMCheckbox", "click " + OPTIONS + "SECheckbox", "click " + OPTIONS + "MagicEffectCheckbox");
		Assert.Equal(0, PlayerPrefs.GetInt("BGMEnable", 1) + PlayerPrefs.GetInt("SEEnable", 1) + PlayerPrefs.GetInt("MagicEffectEnable", 1));
		Assert.Equal(0f, Channel(0).volume);
		Assert.Equal(0f, Channel(2).volume);
		SoundTool.StopSE();
		MusicManager.GetInstance().PlaySE(MusicManager.SE_CLIP_WARNING, 100, 2);
		Assert.False(Channel(2).isPlaying);
		TestGame.Run("click " + OPTIONS + "BGMCheckbox", "click " + OPTIONS + "SECheckbox");
		Assert.True(Channel(0).isPlaying && Channel(0).volume > 0);
		MusicManager.GetInstance().PlaySE(MusicManager.SE_CLIP_WARNING, 100, 2);
		Assert.True(Channel(2).isPlaying && Channel(2).volume > 0);
	}

	[Fact]
	public void ChoicesSurviveARestartOfTheProgram() {
		TestGame.BootMain();
		TestGame.Run("click " + OPTIONS + "BGMCheckbox", "click " + OPTIONS + "MagicEffectCheckbox");
		PlayerPrefs.Reload();
		ExampleScenes.Start();
		Host.LoadScene(1);
		Host.RunSeconds(2.5f);
		Assert.False(Checked("BGMCheckbox"));
		Assert.True(Checked("SECheckbox"));
		Assert.False(Checked("MagicEffectCheckbox"));
		Assert.Equal(0f, Channel(0).volume);
	}
}
