using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts a fresh engine and a new player's save data, as a first run of the game.
public abstract class GameTest
{
	protected GameTest()
	{
		// The folder is per process, so two test runs never share saved preferences; the download
		// cache is shared.
		Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS_DIR", Path.Combine(Path.GetTempPath(), "cowboy-tests-prefs-" + Environment.ProcessId));
		Environment.SetEnvironmentVariable("UNITY_CACHE_DIR", Path.Combine(Path.GetTempPath(), "cowboy-tests-cache"));
		EngineHost.Reset();
		PlayerPrefs.DeleteAll();
		// These static input flags survive the reset, so a press left down would carry into the
		// next test.
		InputPool.buttonShootPressing = InputPool.IsTouchingRock = InputPool.buttonOnHorse = false;
		// A test that went to a fight scene leaves the next boot on the menu scene, as a fresh start does.
		typeof(GameSceneCtrl).GetField("currentSceneState", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, SceneState.ForUI);
		foreach (string first in new[] { "ShouldShowBigAds", "ShouldShowDailyBonues", "FirstLoadingGame" })
		{
			typeof(UI_MainMenu).GetField(first, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, true);
		}
		// No download has begun, as in a fresh start.
		((System.Collections.IDictionary)typeof(GameSceneDownload).GetField("wwwCEs", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
		// The ad bridge's callback objects went with the reset; the next use makes them anew.
		typeof(Adunion4Unity).GetField("mInstance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
	}

	// Boots to the main menu: loading bar, fake loading, then the menu.
	protected static void Boot()
	{
		Host.Boot();
		AdVedioCallBack.startTime -= 10;
		EngineHost.Wait(1f);
	}

	// Boots and starts the first fight from the main menu (the village: no download).
	protected static void Fight()
	{
		Boot();
		Click("UI_MainMenu/Start");
		EngineHost.Wait(3f);
	}

	protected static void Click(string name)
	{
		GameObject go = EngineHost.Find(name);
		// The message names the path that was not found.
		Assert.True(go != null, "no active " + name);
		Assert.True(UICamera.Click(go), name + " is not clickable");
		// Three frames let the click's handlers and window changes run.
		EngineHost.RunFrames(3);
	}

	protected static bool IsShown(string name)
	{
		GameObject go = EngineHost.Find(name);
		// An object that is found but inactive in the hierarchy counts as hidden.
		return go != null && go.activeInHierarchy;
	}
}
