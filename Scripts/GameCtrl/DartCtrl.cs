/*
 * A static state machine plays one darts game, advanced frame by frame from GameCtrl.Update
 * through DartCtrl.Update. StartGame resets both teams and enters TurnStart. Each turn then runs
 * TurnStart, Aiming and Flying, repeating Aiming and Flying for up to three darts, then TurnEnd,
 * and from there either the next team's TurnStart or GameOver. Every step goes through SetPhase,
 * which restarts the phase timer. The public static fields are shared with the darts UI, which
 * reads the per-dart scores, remaining scores, round and prize. GiveUpGame ends the game at once
 * with no prize.
 */
using UnityEngine;

// Darts "301": each team counts down from StartScore, three darts a turn. A turn that would leave
// less than 0 or exactly 1 is a bust (the score goes back to what it was); reaching 0 wins.
public static class DartCtrl
{
	/// <summary>
	/// Null means no game is running; Update returns at once in Null and in GameOver.
	/// </summary>
	private enum Phase { Null, TurnStart, Aiming, Flying, TurnEnd, GameOver }

	public const int StartScore = 301;
	// currentScoreState while a turn is neither bust nor finished
	private const DartScoreState NoFinish = (DartScoreState)(-1);
	/// <summary>
	/// FlyTime and ShowTime are in seconds. They are compared with phaseTime, which grows by
	/// Time.deltaTime, so a time scale of 0 holds the game in its current phase.
	/// </summary>
	private const float FlyTime = 0.4f;
	private const float ShowTime = 1f;

	// The board, clockwise from the top
	private static readonly int[] sectors = { 20, 1, 18, 4, 13, 6, 10, 15, 2, 17, 3, 19, 7, 16, 8, 11, 14, 9, 12, 5 };

	public static int currentRound = 1;
	public static TeamColor currentPlayerColor = TeamColor.Red;
	/// <summary>
	/// The value is -1 before a turn's first dart. Land raises it to 0, 1 and 2 for darts one to
	/// three.
	/// </summary>
	public static int currentScoreIndex = -1;
	public static DartScoreState currentScoreState = NoFinish;
	public static int CurrentScore = 0;
	public static Vector3 shootTarget;

	/// <summary>
	/// StartTurn zeroes both teams' dart slots each turn, so only the active team's slots are ever
	/// non-zero.
	/// </summary>
	public static int redScore1, redScore2, redScore3;
	public static int blueScore1, blueScore2, blueScore3;
	/// <summary>
	/// The remaining score is lowered only in EndTurn, and only for a turn that was not a bust.
	/// </summary>
	public static int redLeftScore = StartScore;
	public static int blueLeftScore = StartScore;

	public static bool GiveUp = false;
	public static int betNumber = 0;
	public static int winNumber = 0;

	/// <summary>
	/// Only the value 2 counts as two players. With any other value red throws every turn.
	/// </summary>
	private static int playerNumber = 1;
	private static Phase phase = Phase.Null;
	private static float phaseTime = 0;


	public static void StartGame(int bet, int players)
	{
		betNumber = bet;
		playerNumber = players;
		winNumber = 0;
		GiveUp = false;
		currentRound = 1;
		currentPlayerColor = TeamColor.Red;
		redLeftScore = StartScore;
		blueLeftScore = StartScore;
		// StartTurn clears the per-turn state before the first TurnStart frame shows it.
		StartTurn();
		SetPhase(Phase.TurnStart);
	}

	/// <summary>
	/// This stops the game but keeps its scores. GameCtrl.Awake also calls it, because static state
	/// outlives a scene load.
	/// </summary>
	public static void Stop()
	{
		phase = Phase.Null;
	}

	public static void GiveUpGame()
	{
		GiveUp = true;
		winNumber = 0;
		ShowGameOver();
	}

	public static bool IsDoublePlayer()
	{
		return playerNumber == 2;
	}

	public static int GetCurrentTeamSumScore()
	{
		if (currentPlayerColor == TeamColor.Red)	return redScore1 + redScore2 + redScore3;
		else										return blueScore1 + blueScore2 + blueScore3;
	}


	// Runs every frame (GameCtrl.Update); the dart is thrown when the press on the board is released.
	public static void Update()
	{
		if (phase == Phase.Null || phase == Phase.GameOver)
		{
			return;
		}
		phaseTime += Time.deltaTime;
		UI_Dart_Creator uiDart = UI_Manage.GetInstance().uiDartCreator;

		switch (phase)
		{
			case Phase.TurnStart:
				// TurnStart lasts one frame: it refreshes the UI and moves straight to Aiming.
				uiDart.ShowShootingRound();
				uiDart.UpdateShootingScore();
				SetPhase(Phase.Aiming);
				break;

			case Phase.Aiming:
				if (InputPool.IsTouchEnd)
				{
					Throw(InputPool.TouchScreenPos);
					SetPhase(Phase.Flying);
				}
				break;

			case Phase.Flying:
				if (phaseTime >= FlyTime)
				{
					Land();
					uiDart.ShowCurrentScore();
					uiDart.UpdateShootingScore();
					// Another dart follows only while the turn has neither busted nor finished and
					// fewer than three darts have landed. For example, a bust on the second dart
					// leaves the index at 1, but the state is no longer NoFinish, so the turn ends
					// without a third dart.
					if (currentScoreState == NoFinish && currentScoreIndex < 2)
					{
						SetPhase(Phase.Aiming);
					}
					else
					{
						uiDart.ShowRoundScore();
						SetPhase(Phase.TurnEnd);
					}
				}
				break;

			case Phase.TurnEnd:
				if (phaseTime >= ShowTime)
				{
					EndTurn();
				}
				break;
		}
	}

	private static void SetPhase(Phase p)
	{
		phase = p;
		phaseTime = 0;
		// Clearing the touch flag stops a release made during an earlier phase from throwing the
		// moment Aiming begins.
		InputPool.IsTouchEnd = false;
	}

	private static void StartTurn()
	{
		currentScoreIndex = -1;
		currentScoreState = NoFinish;
		CurrentScore = 0;
		redScore1 = redScore2 = redScore3 = 0;
		blueScore1 = blueScore2 = blueScore3 = 0;
	}

	private static void Throw(Vector2 screenPos)
	{
		shootTarget = DartPosCtrl.GetInstance().CamDart.ScreenToWorldPoint(new Vector3(screenPos.x, screenPos.y, 0));
		// The score is fixed at release, but it is only counted in Land, after FlyTime.
		CurrentScore = GetBoardScore(screenPos);
	}

	// Ring scoring from the distance to the board's centre: bull 50, outer bull 25, treble and double rings
	private static int GetBoardScore(Vector2 screenPos)
	{
		Vector3 center = DartPosCtrl.GetInstance().GetBoardCenter();
		float x = screenPos.x - center.x;
		float y = screenPos.y - center.y;
		// r is the on-screen distance from the board centre divided by boardRadius, so 1 is the
		// board's edge and anything farther scores 0.
		float r = Mathf.Sqrt(x * x + y * y) / DartPosCtrl.GetInstance().boardRadius;
		if (r > 1f)			return 0;
		if (r < 0.04f)		return 50;
		if (r < 0.095f)		return 25;

		// Atan2(x, y) measures the angle clockwise from straight up. Adding 9 shifts by half of an
		// 18° sector, so that each sector is centred on its number. For example, 10° gives (19/18)
		// = 1, which is sectors[1] = 1, and 355° gives 364/18 = 20, which % 20 makes 0, or 20.
		float angle = (float)(System.Math.Atan2(x, y) * 180 / System.Math.PI);
		if (angle < 0)		angle += 360;
		int sector = sectors[(int)((angle + 9) / 18) % 20];

		// For example, with sector 20: r = 0.6 scores 60, r = 0.97 scores 40, and r = 0.7 scores
		// 20.
		if (r >= 0.58f && r < 0.63f)		return sector * 3;
		if (r >= 0.95f)						return sector * 2;
		return sector;
	}

	private static void Land()
	{
		// The index is raised first, so the first dart of a turn (-1 becomes 0) fills slot 1.
		currentScoreIndex++;
		int sum;
		int left;
		if (currentPlayerColor == TeamColor.Red)
		{
			if (currentScoreIndex == 0)			redScore1 = CurrentScore;
			else if (currentScoreIndex == 1)	redScore2 = CurrentScore;
			else								redScore3 = CurrentScore;
			sum = redScore1 + redScore2 + redScore3;
			left = redLeftScore;
		}
		else
		{
			if (currentScoreIndex == 0)			blueScore1 = CurrentScore;
			else if (currentScoreIndex == 1)	blueScore2 = CurrentScore;
			else								blueScore3 = CurrentScore;
			sum = blueScore1 + blueScore2 + blueScore3;
			left = blueLeftScore;
		}

		bool red = currentPlayerColor == TeamColor.Red;
		// sum is the turn's total so far. For example, with 40 left: 20 + 20 finishes; a total of
		// 39 leaves 1 and busts; 45 would go below 0 and busts.
		if (sum == left)
		{
			currentScoreState = red ? DartScoreState.red_Game_Finish : DartScoreState.blue_Game_Finish;
		}
		else if (left - sum <= 1)
		{
			currentScoreState = red ? DartScoreState.red_Bust_Finish : DartScoreState.blue_Bust_Finish;
		}
	}

	private static void EndTurn()
	{
		int sum = GetCurrentTeamSumScore();
		bool bust = currentScoreState == DartScoreState.red_Bust_Finish || currentScoreState == DartScoreState.blue_Bust_Finish;
		// A bust leaves the remaining score unchanged, so the turn counts for nothing.
		if (!bust)
		{
			if (currentPlayerColor == TeamColor.Red)	redLeftScore -= sum;
			else										blueLeftScore -= sum;
		}

		if (currentScoreState == DartScoreState.red_Game_Finish || currentScoreState == DartScoreState.blue_Game_Finish)
		{
			winNumber = GetPrize();
			ShowGameOver();
			return;
		}

		// In a two-player game red hands over to blue within the same round. After blue, or in a
		// one-player game, play returns to red and the round number rises.
		if (IsDoublePlayer() && currentPlayerColor == TeamColor.Red)
		{
			currentPlayerColor = TeamColor.Blue;
		}
		else
		{
			currentPlayerColor = TeamColor.Red;
			currentRound++;
		}
		StartTurn();
		SetPhase(Phase.TurnStart);
	}

	// The fewer rounds, the bigger the prize
	private static int GetPrize()
	{
		// The prize depends on the round in which the game was finished. For example, a bet of 100
		// finished in round 4 pays 300, and finished in round 12 it pays 50, since the division is
		// by integers.
		if (currentRound <= 3)		return betNumber * 4;
		if (currentRound <= 5)		return betNumber * 3;
		if (currentRound <= 7)		return betNumber * 2;
		if (currentRound <= 10)		return betNumber;
		return betNumber / 2;
	}

	private static void ShowGameOver()
	{
		SetPhase(Phase.GameOver);
		// The game-over window gets the caller that UI_Dart currently holds.
		UI_Manage.GetInstance().uiDartCreator.SetCurrentWindow(DartWindows.GameOver, MonoInstance<UI_Dart>.instance.uiPara.whichCallMe);
	}
}


// The darts camera and the board it looks at.
public class DartPosCtrl : MonoBehaviour
{
	public Camera CamDart;
	public Transform board;
	/// <summary>
	/// The radius is in screen units, because GetBoardScore compares it with screen-space
	/// distances.
	/// </summary>
	public float boardRadius = 250;

	private static DartPosCtrl instance;

	public static DartPosCtrl GetInstance()
	{
		return instance;
	}

	void Awake()
	{
		instance = this;
	}

	public Vector3 GetBoardCenter()
	{
		// Only x and y of this screen point are used; z is the depth from the camera.
		return CamDart.WorldToScreenPoint(board.position);
	}
}
