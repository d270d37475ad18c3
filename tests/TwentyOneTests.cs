/*
 * Plays the blackjack minigame from the fight HUD, with the cards fixed by seeding Unity's random
 * generator before each Bet. The first test covers the help screen on a first visit, the bet
 * controls and a win. The second loops through a bust, a push and a blackjack, then covers
 * insurance, giving up, and a bet made with too little gold. Gold is tracked from 1000.
 */
using UnityEngine;
using Xunit;

public class TwentyOneTests : GameTest
{
	static string Text(string name) { return EngineHost.Find(name).GetComponent<UILabel>().text; }
	/// <summary>
	/// Reads the sprite name of the result title, which names the outcome, such as UI_YouWin.
	/// </summary>
	static string Title() { return EngineHost.Find("UI_TwentyOneGameOver/Title").GetComponent<UISprite>().spriteName; }

	// Deals from a seeded deck: the Bet button pays and deals at once.
	static void Deal(int seed)
	{
		// The seed has to be set just before the click; any random draw in between would change
		// the cards.
		Random.seed = seed;
		Click("UI_TwentyOneBet/Bet");
	}

	// A drag along the bet slider (400 pixels long).
	static void Slide(float dx)
	{
		UICamera.Drag(EngineHost.Find("UI_TwentyOneBet/ScrollBar"), new Vector2(dx, 0));
	}

	[Fact]
	public void FirstVisitShowsHelpThenBetsAndWins()
	{
		Fight();
		Click("UI_PlayingUI/TwentyOne");
		EngineHost.Wait(1);
		Assert.True(IsShown("UI_TwentyOneHelp"));
		Assert.True(GameDataSave.HasShow21Help);
		Click("UI_TwentyOneHelp/Back");
		Click("UI_TwentyOneEnter/Play");
		// Sub at the lowest bet leaves 100; Add plus Slide(1000) reaches 2000, Sub and
		// Slide(-1000) go back to the bottom, and Slide(200), half of the 400-pixel slider, gives
		// 1000, which the Sub below lowers to 900.
		Click("UI_TwentyOneBet/Sub");
		Assert.Equal("100", Text("UI_TwentyOneBet/BetNum"));
		Click("UI_TwentyOneBet/Add");
		Slide(1000);
		Click("UI_TwentyOneBet/Add");
		Assert.Equal("2000", Text("UI_TwentyOneBet/BetNum"));
		Click("UI_TwentyOneBet/Sub");
		Slide(-1000);
		Slide(200);
		Assert.Equal("1000", Text("UI_TwentyOneBet/BetNum"));
		Click("UI_TwentyOneBet/Sub");
		Deal(96);	// 19 against 8 + hidden 3: the dealer draws a 7 and stands on 18
		// The 900 bet is taken at the deal, so 1000 falls to 100; the 1800 win then raises it to
		// 1900.
		Assert.Equal(100, GameDataSave.Gold);
		Assert.EndsWith(" ??", Text("UI_TwentyOnePlaying/DealerCards"));
		Click("UI_TwentyOnePlaying/Stand");
		Assert.Equal("18", Text("UI_TwentyOnePlaying/DealerPoint"));
		Assert.Equal("UI_YouWin", Title());
		Assert.Equal("1800", Text("UI_TwentyOneGameOver/WinNum"));
		Assert.Equal(1900, GameDataSave.Gold);
		Assert.Equal(1, AchievementLoader.GetAchievementRealtimeData().play_blackjack_num);

		Click("UI_TwentyOneGameOver/Leave");
		Assert.False(IsShown("UI_TwentyOne"));
		// Leaving closes the minigame and enables the HUD button again.
		Assert.True(EngineHost.Find("UI_PlayingUI/TwentyOne").GetComponent<UIButton>().isEnabled);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void BustPushBlackjackInsuranceGiveUpAndPoorBet()
	{
		GameDataSave.HasShow21Help = true;
		Fight();
		Click("UI_PlayingUI/TwentyOne");
		Click("UI_TwentyOneEnter/Play");
		int gold = 1000;
		// seed, Hit or Stand, result title, what comes back
		var games = new (int, string, string, int)[] {
			(13, "Hit", "UI_YouLose", 0),		// 13 + 10: bust
			(17, "Stand", "UI_YouPush", 100),	// 18 against 16 + 2
			(7, null, "UI_YouWin", 250) };		// blackjack pays 3:2
		foreach (var (seed, button, title, win) in games)
		{
			Deal(seed);
			if (button != null) Click("UI_TwentyOnePlaying/" + button);
			Assert.Equal(title, Title());
			// Each round adds the payout and subtracts the 100 bet: the bust goes from 1000 to
			// 900, the push returns 100, and the blackjack's 250 adds 150.
			Assert.Equal(gold += win - 100, GameDataSave.Gold);
			Click("UI_TwentyOneGameOver/Retry");
		}

		Deal(111);	// the dealer shows an ace and has blackjack
		EngineHost.Wait(1);
		Assert.True(IsShown("UI_TwentyOneInsuranceHints"));
		Click("UI_TwentyOneInsuranceHints/Get");
		Click("UI_TwentyOneInsurance/Yes");
		Assert.Equal("UI_Insuranced", Title());
		// Gold does not change after the insured round; it is written as 150 back against 150 out.
		Assert.Equal(gold += 150 - 150, GameDataSave.Gold);
		Click("UI_TwentyOneGameOver/Retry");

		Deal(26);	// an ace shows, no blackjack: play on, then give up for half the bet
		Assert.False(IsShown("UI_TwentyOneInsuranceHints"));
		Click("UI_TwentyOneInsurance/No");
		Assert.True(IsShown("UI_TwentyOnePlaying/Hit"));
		Click("UI_TwentyOnePlaying/Back");
		Click("UI_TwentyOneGiveUp/Yes");
		Assert.Equal("50", Text("UI_TwentyOneGameOver/WinNum"));
		// Giving up returns half of the 100 bet, so WinNum shows 50 and gold falls by 50 overall.
		Assert.Equal(gold -= 50, GameDataSave.Gold);
		Click("UI_TwentyOneGameOver/Retry");

		GameDataSave.SaveGold(50);
		// With 50 gold the 100 bet cannot be paid: the store window opens and gold stays at 50.
		Click("UI_TwentyOneBet/Bet");
		Assert.True(IsShown("UI_Store"));
		Assert.Equal(50, GameDataSave.Gold);
		Assert.Empty(EngineHost.Errors);
	}
}
