using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Boots the example's scenes for a test: its own PlayerPrefs file, a seeded Random, the store
/// answering unpaid; typed commands run at once, without real-time waits.
/// </summary>
public static class TestGame {

	public static readonly TypedInput Typed = new TypedInput();

	static readonly string PrefsPath = Path.Combine(Path.GetTempPath(), "gold-tiles-tests-" + Environment.ProcessId + ".prefs");

	/// <summary>
	/// Fresh player data, then the main scene, run until the main view has faded in.
	/// </summary>
	public static void BootMain(int stage = 1, int corns = 0) {
		Prefs();
		UserManager.GetInstance().Stage = stage;
		if (corns > 0) {
			UserManager.GetInstance().AddCorns(corns);
		}
		ExampleScenes.Start();
		Host.LoadScene(1);
		Host.RunSeconds(2.5f);
	}

	/// <summary>
	/// An empty PlayerPrefs file of the tests' own, read afresh.
	/// </summary>
	public static void Prefs() {
		Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", PrefsPath);
		File.Delete(PrefsPath);
		PlayerPrefs.Reload();
		UnityEngine.Random.seed = 7;
		AndroidStore.answerPaid = false;
	}

	/// <summary>
	/// From the main screen: continue, start, and wait until the board is filled.
	/// </summary>
	public static void StartStage(int stage, int corns = 0) {
		BootMain(stage, corns);
		Run("click UI2DRoot/MainView/ContinueButton", "wait 2.2", "click UI2DRoot/MapView/MapStartButton", "wait 4");
	}

	public static void Run(params string[] lines) {
		foreach (string line in lines) {
			Typed.Run(line);
		}
	}

	public static string Show() {
		return ScreenText.Show();
	}
}
