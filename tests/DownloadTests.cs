/*
 * Drives the scene-download window from the main menu for a scene that is not cached, checking
 * which of its buttons are active at each step. The first Download fails with the internet
 * variable set to "none", the second is cancelled, and the third completes, after which the saved
 * scene version, the cache and entering the scene are checked.
 */
using System;
using UnityEngine;
using Xunit;

public class DownloadTests : GameTest
{
	/// <summary>
	/// Looks up a child of UI_Downloading by path; the button-state assertions below read a null
	/// result as that button not showing.
	/// </summary>
	static bool Active(string name)
	{
		return EngineHost.Find("UI_Downloading/" + name) != null;
	}

	[Fact]
	public void StartDownloadsTheSceneFirstThenEntersIt()
	{
		// The variable is set before the first Download so that attempt fails, and it is cleared
		// at once afterwards so later attempts can go ahead.
		Environment.SetEnvironmentVariable("UNITY_INTERNET", "none");
		Boot(); // GameSceneDownload.Start's fetch fails without network: nothing is cached
		Assert.True(GameSceneDownload.NeedDownloadScene(GameScenes.Forest));
		GameDataSave.CurrentSceneID = (int)GameScenes.Forest;
		Click("UI_MainMenu/Start");
		Assert.True(IsShown("UI_Downloading"));
		Assert.True(Active("Download") && Active("Back") && !Active("Cancel") && !Active("Enter"));
		Click("UI_Downloading/Download");
		Environment.SetEnvironmentVariable("UNITY_INTERNET", null);
		Assert.Equal("No Internet Connection!", EngineHost.Find("UI_Common/WordsHints/Label").GetComponent<UILabel>().text);
		Assert.True(Active("Download") && !Active("Cancel"));
		Click("UI_Downloading/Back");
		EngineHost.Wait(0.5f);
		Assert.False(IsShown("UI_Downloading"));
		Click("UI_MainMenu/Start");
		// UICamera.Click is called directly, not through the Click helper, so no frames run before
		// the Cancel state is checked.
		Assert.True(UICamera.Click(EngineHost.Find("UI_Downloading/Download")));
		Assert.True(Active("Cancel") && !Active("Download") && !Active("Back"));
		Assert.True(UICamera.Click(EngineHost.Find("UI_Downloading/Cancel")));
		// Three frames let the cancel take effect before the buttons are checked again.
		EngineHost.RunFrames(3);
		Assert.True(Active("Download") && !Active("Cancel"));
		Click("UI_Downloading/Download");
		EngineHost.Wait(1);
		Assert.True(Active("Enter") && !Active("Cancel"));
		Assert.Equal(1f, EngineHost.Find("UI_Downloading/Progress").GetComponent<UISprite>().fillAmount);
		// After one completed download the saved scene version is 1, and the bundle is cached
		// under that same version.
		Assert.Equal(1, GameDataSave.AssetBundleSceneVersion);
		Assert.True(Caching.IsVersionCached(GameSceneDownload.AssetbundleSceneURL + "scenes.unity3d", 1));
		Click("UI_Downloading/Enter");
		Assert.True(IsShown("UI_Common/Loading"));
		EngineHost.Wait(2);
		Assert.Equal(GameScenes.Forest, GameSceneCtrl.GetCurrentScene());
		Assert.NotNull(GameCtrl.GetInstance());
		Assert.Empty(EngineHost.Errors);
	}
}
