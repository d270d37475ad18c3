/*
 * Plays darts from a fight through the betting, throwing and game-over windows. Throw turns screen
 * points into press and release on the board and waits for each dart to settle, so the scores,
 * rounds, gold and achievement counts can be checked after each turn. The comments beside the
 * throws give the board values they hit: 640,360 is the bull, 640,460 a single 20, 640,510 a
 * treble 20 and 540,360 an 11.
 */
using UnityEngine;
using Xunit;

public class DartTests : GameTest
{
	static void OpenDarts() { Fight(); Click("UI_PlayingUI/Dart"); }
	static string Text(string name) { return EngineHost.Find(name).GetComponent<UILabel>().text; }
	static void Clicks(string name, int n) { for (int i = 0; i < n; i++) Click(name); }

	// Press on the board and release where the dart lands; a dart flies 0.4 s, a turn shows its score 1 s.
	static void Throw(params float[] xy)
	{
		GameObject board = EngineHost.Find("UI_DartShooting/Board");
		for (int i = 0; i < xy.Length; i += 2)
		{
			UICamera.touchPos = new Vector2(xy[i], xy[i + 1]);
			UICamera.Press(board, true);
			UICamera.Press(board, false);
			// Two seconds covers a dart's 0.4 s flight plus the 1 s the turn's score stays on
			// screen.
			EngineHost.Wait(2);
		}
	}

	[Fact]
	public void OnePlayerBetsThrowsAndWinsThePrize()
	{
		OpenDarts();
		// The bet moves in steps of 50 within 50 to 500: six steps down from 500 leave a bet of
		// 200, and taking it leaves 800 gold.
		Clicks("UI_DartEnter/Sub", 2);
		Assert.Equal("50", Text("UI_DartEnter/BetNum"));
		Clicks("UI_DartEnter/Add", 10);
		Assert.Equal("500", Text("UI_DartEnter/BetNum"));
		Clicks("UI_DartEnter/Sub", 6);
		Click("UI_DartEnter/OnePlayer");
		Assert.Equal(800, GameDataSave.Gold);

		// The game starts at 301: two bulls leave 301 - 100 = 201, and a single 20 then leaves
		// 181.
		Throw(640, 360, 640, 360);	// bull, bull
		Assert.Equal("50", Text("RedPlayer/Score2"));
		Assert.Equal("201", Text("RedPlayer/Left"));
		Throw(640, 460);			// single 20
		Assert.Equal("Round 2", Text("UI_DartShooting/Round"));
		Assert.Equal("181", Text("RedPlayer/Left"));
		// Sets the player's gold bonus to +50%, which turns the 800 prize into 1200 and brings
		// gold from 800 to 2000.
		GameCtrl.GetInstance().m_pCtrlPlayer.m_dMyCtrlPlayerData.m_dPropertyAdd.GetMoreGold = 0.5f;
		Throw(640, 510, 640, 510, 640, 360, 540, 360);	// treble 20 twice, bull; round 3: 11
		Assert.Equal("DARTS", Text("UI_DartGameOver/Title"));
		Assert.Equal("1200", Text("UI_DartGameOver/WinNum"));	// 4 x 200 in 3 rounds, +50%
		Assert.Equal(2000, GameDataSave.Gold);
		Assert.Equal(1, AchievementLoader.GetAchievementRealtimeData().play_dart_num);
		Assert.Equal(1, DailyMissionLoader.GetDailyMissionRealtimeData().hasPlayDart);
		Assert.Equal(3, MissionCtrl.GetInstance().m_dMissionData.DartFinishMinRound);

		Click("UI_DartGameOver/Leave");
		EngineHost.Wait(1);
		Assert.False(IsShown("UI_DartGameOver"));
		Assert.True(EngineHost.Find("UI_PlayingUI/Dart").GetComponent<UIButton>().isEnabled);
		Assert.Equal(1f, Time.timeScale);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void StoreWhenPoorBustTwoPlayerWinGiveUp()
	{
		OpenDarts();
		// With only 60 gold the bet cannot be paid, so the store opens and the gold is left at 60.
		GameDataSave.SaveGold(60);
		Click("UI_DartEnter/OnePlayer");
		Assert.True(IsShown("UI_Store"));
		Assert.Equal(60, GameDataSave.Gold);
		GameDataSave.SaveGold(1000);
		Click("UI_DartEnter/TwoPlayer");
		// Three treble 20s each: 301 - 180 = 121 for both players.
		Throw(640, 510, 640, 510, 640, 510, 640, 510, 640, 510, 640, 510);	// 1P and 2P: 121 left
		// Two treble 20s would leave 121 - 120 = 1, which is a bust, so red's score returns to
		// 121.
		Throw(640, 510, 640, 510);											// 1P would leave 1: bust
		Assert.Equal("Bust", MonoInstance<UI_Dart>.instance.uiRoundScore.GetComponent<UILabel>().text);
		Assert.Equal("121", Text("RedPlayer/Left"));
		// The turn hits exactly 121 and wins for 2P.
		Throw(640, 510, 640, 360, 540, 360);								// 2P: 60 + 50 + 11
		Assert.Equal("2P WIN", Text("UI_DartGameOver/Title"));
		Assert.Equal("400", Text("UI_DartGameOver/WinNum"));
		Assert.Equal(1300, GameDataSave.Gold);
		Assert.Equal(1, AchievementLoader.GetAchievementRealtimeData().finish_dart_in_2_round);

		Click("UI_DartGameOver/Retry");
		Click("UI_DartEnter/OnePlayer");
		Click("UI_DartShooting/Back");
		Click("UI_DartGiveUp/No");
		EngineHost.Wait(1);
		Assert.False(IsShown("UI_DartGiveUp"));
		Click("UI_DartShooting/Back");
		// Giving up ends the game as GAME OVER with no prize and keeps the bet, so the gold drops
		// from 1300 to 1200.
		Click("UI_DartGiveUp/Yes");
		Assert.Equal("GAME OVER", Text("UI_DartGameOver/Title"));
		Assert.Equal("0", Text("UI_DartGameOver/WinNum"));
		Assert.Equal(1200, GameDataSave.Gold);
		Assert.Equal(1, AchievementLoader.GetAchievementRealtimeData().play_dart_num);
		Assert.Empty(EngineHost.Errors);
	}
}
