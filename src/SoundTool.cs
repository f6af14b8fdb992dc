/*
 * Lazily builds one GameObject holding four AudioSource components and routes each play call to
 * one of them, so background music and up to three effects can sound at the same time. Every
 * public method calls CheckSources first, which rebuilds the object and its sources after Unity
 * has destroyed the old one.
 */
using UnityEngine;

/// <summary>
/// 播放声音：一个隐藏的对象上有四个 AudioSource（BGM、SE、SE2、SE3）。
/// 对象在第一次使用时创建，切换场景被销毁后会重新创建。音量是 0～100。
/// </summary>
public static class SoundTool {

	private static GameObject _soundObject;
	private static AudioSource _bgmSource;
	private static AudioSource _seSource;
	private static AudioSource _se2Source;
	private static AudioSource _se3Source;

	public static void PlaySoundBGM(AudioClip clip, int volume, float pitch, bool loop) {
		CheckSources();
		Play(_bgmSource, clip, volume, pitch, loop);
	}

	public static void PlaySoundSE(AudioClip clip, int volume, float pitch, bool loop) {
		CheckSources();
		Play(_seSource, clip, volume, pitch, loop);
	}

	public static void PlaySoundSE2(AudioClip clip, int volume, float pitch, bool loop) {
		CheckSources();
		Play(_se2Source, clip, volume, pitch, loop);
	}

	public static void PlaySoundSE3(AudioClip clip, int volume, float pitch, bool loop) {
		CheckSources();
		Play(_se3Source, clip, volume, pitch, loop);
	}

	//马上改变背景音乐音量
	public static void setVolumeBGM(int volume) {
		CheckSources();
		_bgmSource.volume = volume / 100f;
	}

	//马上改变三个音效的音量
	public static void setVolumeSE(int volume) {
		CheckSources();
		_seSource.volume = volume / 100f;
		_se2Source.volume = volume / 100f;
		_se3Source.volume = volume / 100f;
	}

	//停止背景音乐
	public static void StopSound() {
		CheckSources();
		_bgmSource.Stop();
	}

	//停止音效
	public static void StopSE() {
		CheckSources();
		_seSource.Stop();
		_se2Source.Stop();
		_se3Source.Stop();
	}

	//没有 clip 时不播放
	private static void Play(AudioSource source, AudioClip clip, int volume, float pitch, bool loop) {
		source.clip = clip;
		// For example, volume 50 becomes 0.5. This replaces any volume that setVolumeBGM or
		// setVolumeSE set earlier on this source.
		source.volume = volume / 100f;
		source.pitch = pitch;
		source.loop = loop;
		// The clip is assigned before the null check, so a null clip also clears whatever the
		// source held.
		if (clip == null) {
			source.Stop();
			return;
		}
		source.Play();
	}

	private static void CheckSources() {
		// Unity's overloaded null check is true for a destroyed object, which is what triggers the
		// rebuild after a scene change.
		if (_soundObject != null) {
			return;
		}
		_soundObject = new GameObject("SoundTool");
		_bgmSource = _soundObject.AddComponent(typeof(AudioSource)) as AudioSource;
		_seSource = _soundObject.AddComponent(typeof(AudioSource)) as AudioSource;
		_se2Source = _soundObject.AddComponent(typeof(AudioSource)) as AudioSource;
		_se3Source = _soundObject.AddComponent(typeof(AudioSource)) as AudioSource;
	}
}
