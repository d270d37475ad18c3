/*
 * Drives the achievement window and the credits screen through the shared game test harness: boot
 * the game, click buttons by path, advance engine time, then check visibility, labels and saved
 * currencies. The achievement test seeds saved progress before Boot so the list opens with one
 * reward ready and one already claimed. The credits tests follow the scroll to its end and check
 * where both exits lead.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class AchievementCreditsTests : GameTest
{
	[Fact]
	public void AchievementsSortedRewardedAndClosed()
	{
		// Both values are set before Boot so the game starts from them: ten blackjack games make
		// the first item claimable ("10/10").
		AchievementLoader.GetAchievementRealtimeData().play_blackjack_num = 10;
		GameDataSave.SetInt("AchComplete0", 1);
		Boot();
		Assert.True(IsShown("Achievement/Point"));
		Click("Achievement");
		List<UI_Achievement_Item> items = MonoInstance<UI_Achievement>.instance.achievementItem;
		Assert.Equal("Card Player|Sharp Eye|Blackjack!|Treasure Hunter|Dart Player", string.Join("|", items.ConvertAll(i => i.labelName.text)));
		Assert.Equal("10/10", items[0].labelProgress.text);
		Assert.True(items[4].objectComplete.active);
		Assert.False(items[4].buttonReward.gameObject.active);
		Assert.False(items[1].buttonReward.gameObject.active);
		// Click reports whether the button acted; the first claim adds gems and marks the item
		// complete, so a second click on the same button does nothing.
		Assert.True(UICamera.Click(items[0].buttonReward.gameObject));
		Assert.Equal(25, GameDataSave.Gem);
		Assert.True(items[0].objectComplete.active);
		Assert.False(UICamera.Click(items[0].buttonReward.gameObject));
		Click("UI_Achievement/Back");
		EngineHost.Wait(0.5f);
		Assert.False(IsShown("UI_Achievement"));
		Assert.False(IsShown("Achievement/Point"));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void CreditsScrollThenReturnToMainMenu()
	{
		Boot();
		Click("Setting");
		Click("Credits");
		// At 7.5 s the text is still scrolling through the 0 to 200 band; another 8 s ends it and
		// hands back to the main menu.
		EngineHost.Wait(7.5f);
		Assert.False(IsShown("UI_MainMenu"));
		Assert.InRange(EngineHost.Find("UI_Credits/Words").transform.localPosition.y, 0f, 200f);
		EngineHost.Wait(8f);
		Assert.False(IsShown("UI_Credits"));
		Assert.True(IsShown("UI_MainMenu"));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void CreditsBackGoesToTheCaller()
	{
		Boot();
		Click("Setting");
		Click("Credits");
		Click("UI_Credits/Back");
		EngineHost.Wait(0.5f);
		Assert.True(IsShown("UI_MainMenu"));
		Click("Start");
		EngineHost.Wait(5f);
		Assert.NotNull(GameCtrl.GetInstance());
		// Opens the credits from inside the fight, with PlayingUI as the caller, and then leaves
		// them with Escape instead of the Back button.
		UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_Credits_Show, UIWindows.PlayingUI);
		EngineHost.Wait(0.5f);
		EngineHost.PressKey(KeyCode.Escape);
		EngineHost.Wait(6f);
		Assert.False(IsShown("UI_Credits"));
		Assert.True(IsShown("UI_MainMenu"));
		Assert.Empty(EngineHost.Errors);
	}
}
