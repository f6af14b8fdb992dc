using UnityEngine;
using Xunit;

public class ManagerTests {

	// SoundTool's channels in the order it adds them: BGM, SE, SE2, SE3.
	static AudioSource Channel(int index) {
		return GameObject.Find("SoundTool").GetComponents<AudioSource>()[index];
	}

	[Fact]
	public void SettingsSilenceOrSoundTheChannelsAtOnceAndSurviveARestart() {
		TestGame.BootMain();
		Assert.Equal("bgmClipmainmenu", Channel(0).clip.name);
		SettingManager.GetInstance().SetBGMEnable(false);
		SettingManager.GetInstance().SetSEEnable(false);
		Assert.Equal(0f, Channel(0).volume);
		Assert.Equal(0f, Channel(3).volume);
		PlayerPrefs.Reload();
		Assert.False(SettingManager.GetInstance().IsBGMEnable());
		Assert.False(SettingManager.GetInstance().IsSEEnable());
		Assert.True(SettingManager.GetInstance().IsMagicEffectEnable());
		SettingManager.GetInstance().SetBGMEnable(true);
		Assert.Equal(0.36f, Channel(0).volume, 3);
	}

	[Fact]
	public void CornsAddUpNeverGoBelowZeroAndArePersisted() {
		TestGame.BootMain();
		UserManager.GetInstance().AddCorns(120);
		UserManager.GetInstance().UseCorns(50);
		Assert.Equal(70, UserManager.GetInstance().Corns);
		UserManager.GetInstance().UseCorns(300);
		Assert.Equal(0, UserManager.GetInstance().Corns);
		UserManager.GetInstance().AddCorns(5);
		PlayerPrefs.Reload();
		Assert.Equal(5, UserManager.GetInstance().Corns);
	}

	[Theory]
	[InlineData(MusicManager.SE_CLIP_DESTROY, 1, 1, "seClipDestroy")]
	[InlineData(MusicManager.SE_CLIP_WARNING, 2, 2, "seWarning")]
	[InlineData(MusicManager.SE_CLIP_MAGIC_LIGHT, 3, 3, "seMagicLight")]
	public void SoundEffectsPlayOnTheChannelMusicManagerPicks(int id, int source, int channel, string clip) {
		TestGame.BootMain();
		MusicManager.GetInstance().PlaySE(id, 100, source);
		Assert.Equal(clip, Channel(channel).clip.name);
		Assert.True(Channel(channel).isPlaying);
		Assert.Equal(0.36f, Channel(channel).volume, 3);
	}
}
