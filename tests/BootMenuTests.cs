/*
 * Covers boot and the main menu: each show message from the UI manager opens its window and the
 * paired hide message closes it, each menu button opens its window and Escape closes the topmost
 * one, and the fake loading screen, the full-screen ad and the daily bonus appear in their set
 * order. Saved flags, the server time and the UNITY_INTERNET variable are set before or around the
 * action they steer. Every test ends by checking that the engine logged no errors.
 */
using System;
using UnityEngine;
using Xunit;

public class BootMenuTests : GameTest
{
	[Fact]
	public void BootShowsMenuAndEveryMessageShowsAndHidesItsWindow()
	{
		// Marking the tutorial and the blackjack help as seen keeps them from opening over the
		// windows checked below.
		GameDataSave.HasPlayedTutorial = GameDataSave.HasShow21Help = true;
		Boot();
		Assert.True(IsShown("UI_MainMenu_Creator/UI_MainMenu"));
		Assert.False(IsShown("UI_Common/Loading"));
		Click("Start");
		EngineHost.Wait(2);
		Assert.NotNull(GameCtrl.GetInstance());
		UI_Manage ui = UI_Manage.GetInstance();
		foreach (UI_Manage_Message m in Enum.GetValues(typeof(UI_Manage_Message)))
		{
			// The window name comes from the enum name: "UMM_Shop_Show" loses its first four
			// characters and "_Show", giving "Shop".
			string window = m.ToString().Substring(4).Replace("_Show", "");
			// Only show messages are driven; the main menu is left out because hiding it is not
			// the point here.
			if (!m.ToString().EndsWith("_Show") || window == "MainMenu") continue;
			int listeners = ui.inputEscapeLiseners.Count;
			// Windows that need a parameter object get one built for them, and every other window
			// gets the caller UIWindows.MainMenu.
			ui.HandleMessage(m, window == "Shop" ? new ShopParam(ShopWindow.Clothes, UIWindows.MainMenu) : window == "Store" ? new StoreParam(PriceType.Gem, UIWindows.MainMenu)
				: window == "Downloading" ? new UIDownloadPara(GameScenes.Forest, SceneState.ForFighting, DownloadingCall.MainMenu)
				: window == "MissionRelate" ? new UIMissionRelatePara(MissionRelateWindows.MissionGiveUp, UIWindows.PlayingUI)
				: window == "Dart" ? new UIDartPara(DartWindows.Ready2Enter, UIWindows.PlayingUI)
				: window == "TwentyOne" ? new UITwentyOnePara(TwentyOneWindows.Ready2Enter, UIWindows.PlayingUI) : (object)UIWindows.MainMenu);
			EngineHost.RunFrames(15);
			Assert.True(Visible(window), window + " not shown");
			// Adding one to a show message gives its hide message, so this relies on each _Hide
			// value coming right after its _Show in the enum.
			ui.HandleMessage(m + 1, null);
			EngineHost.RunFrames(30);
			Assert.False(Visible(window), window + " not hidden");
			Assert.True(listeners == ui.inputEscapeLiseners.Count || window == "MissionRelate", window); // its panels pop their own
		}
		Assert.Empty(EngineHost.Errors);
	}

	/// <summary>
	/// A window counts as visible when its creator holds an instance that has at least one label,
	/// so a creator that is present but empty reads as hidden.
	/// </summary>
	static bool Visible(string window)
	{
		GameObject go = EngineHost.Find("UI_" + window + "_Creator/UI_" + window);
		return go != null && go.GetComponentsInChildren<UILabel>().Length > 0;
	}

	[Fact]
	public void MainMenuButtonsOpenTheirWindowsAndEscapeClosesTheTopOne()
	{
		Boot();
		// Without the tutorial flag set, boot opens the tutorial.
		Assert.True(IsShown("UI_Common/Tutorial"));
		foreach (string b in new[] { "Setting", "Achievement", "SpecialOffer", "DailyBonus" })
		{
			Click("UI_MainMenu/" + b);
			string w = b == "DailyBonus" ? "UI_SevenDaily" : "UI_" + b;
			Assert.True(IsShown(w), w);
			EngineHost.PressKey(KeyCode.Escape);
			EngineHost.Wait(0.5f);
			Assert.False(IsShown(w), w);
			Assert.False(IsShown("UI_Exit"));
		}
		// With server time 0 and no internet, the daily bonus shows the need-network hint instead
		// of its window; the variable is cleared straight after the click so later steps have the
		// network again.
		AndroidUnityInteract.SetServeTime(0);
		Environment.SetEnvironmentVariable("UNITY_INTERNET", "none");
		Click("UI_MainMenu/DailyBonus");
		Environment.SetEnvironmentVariable("UNITY_INTERNET", null);
		Assert.False(IsShown("UI_SevenDaily"));
		Assert.Equal(MyString.NeedNetwork, EngineHost.Find("UI_Common/WordsHints/Label").GetComponent<UILabel>().text);
		Click("UI_MainMenu/MoreGame");
		EngineHost.PressKey(KeyCode.Escape); // closes the full-screen ad first
		EngineHost.RunFrames(2);
		Assert.False(IsShown("UI_Exit"));
		// With the ad closed, Escape now reaches the main menu and opens the exit dialog.
		EngineHost.PressKey(KeyCode.Escape);
		EngineHost.RunFrames(2);
		Assert.True(IsShown("UI_Exit"));
		Click("UI_Exit/Back");
		EngineHost.Wait(0.5f);
		Assert.False(IsShown("UI_Exit"));
		Click("UI_MainMenu/Store");
		EngineHost.Wait(0.5f);
		Assert.True(IsShown("UI_Shop"));
		Assert.False(IsShown("UI_MainMenu"));
		// The shop is closed and the menu brought back by messages because the Store button hid
		// the main menu.
		UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_Shop_Hide, null);
		UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_MainMenu_Show, null);
		Click("UI_MainMenu/Start");
		// The loading screen shows as soon as Start is clicked, and the scene is ready after 2 s.
		Assert.True(IsShown("UI_Common/Loading"));
		EngineHost.Wait(2);
		Assert.False(IsShown("UI_Common/Tutorial"));
		Assert.Equal(GameScenes.NoviceVillage, GameSceneCtrl.GetCurrentScene());
		Assert.NotNull(GameCtrl.GetInstance());
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void FakeLoadingThenFullScreenAdThenDailyBonusShowsItself()
	{
		// Boot consumes the fake loading flag, then shows the small full-screen ad; the daily
		// bonus waits until Escape has closed that ad.
		com.cowboy.interact.AndroidInteract.fakeLoading = true;
		GameDataSave.HasPlayedTutorial = true;
		Boot();
		Assert.False(com.cowboy.interact.AndroidInteract.fakeLoading);
		Assert.True(AndroidUnityInteract.isFullScreenSmallShowing());
		EngineHost.Wait(1);
		Assert.False(IsShown("UI_SevenDaily"));
		EngineHost.PressKey(KeyCode.Escape);
		EngineHost.Wait(1);
		Assert.True(IsShown("UI_SevenDaily"));
		Assert.False(IsShown("UI_Common/Tutorial"));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void DailyBonusIsClaimedOncePerServerDay()
	{
		Boot();
		// The server time is kept so that adding 86400 s below moves it exactly one day ahead.
		long now = AndroidUnityInteract.GetServeTime();
		Click("UI_MainMenu/DailyBonus");
		Click("UI_SevenDaily/Claim");
		EngineHost.Wait(1);
		// The first claim gives 1500 gold; the next day's claim brings the total to 2300.
		Assert.Equal(1500, GameDataSave.Gold);
		Assert.Equal(MathfVec.GetServeDayTime(), GameDataSave.DailuBonusRewardDay);
		Click("UI_MainMenu/DailyBonus");
		// On the same server day the Claim button no longer acts.
		Assert.False(UICamera.Click(EngineHost.Find("UI_SevenDaily/Claim")));
		Click("UI_SevenDaily/Back");
		EngineHost.Wait(1);
		AndroidUnityInteract.SetServeTime(now + 86400);
		Click("UI_MainMenu/DailyBonus");
		Click("UI_SevenDaily/Claim");
		Assert.Equal(2300, GameDataSave.Gold);
		Assert.Empty(EngineHost.Errors);
	}
}
