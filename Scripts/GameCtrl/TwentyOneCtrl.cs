using UnityEngine;
using System.Collections.Generic;

// Blackjack against the dealer, one fresh deck a game. The dealer draws to 17; a blackjack pays 3:2;
// insurance (half the bet) is offered when the dealer shows an ace and pays 2:1; giving up returns half the bet.
// WinNumber is what goes back to the player at the end (0 when lost, the bet on a push).
public static class TwentyOneCtrl
{
	/// <summary>
	/// Order of a game: Bet, then Insurance only if the dealer's first card is an ace, then
	/// PlayerTurn, then GameOver.
	/// </summary>
	public enum Phase { Null, Bet, Insurance, PlayerTurn, GameOver }

	public static Phase phase = Phase.Null;
	public static int BetNumber = 0;
	public static int WinNumber = 0;

	// Cards 0..51: rank = card % 13 (0 = ace), suit = card / 13
	public static List<int> playerCards = new List<int>();
	public static List<int> dealerCards = new List<int>();

	private static List<int> deck = new List<int>();
	private static bool insured = false;
	private static TwentyOneVSresult result = TwentyOneVSresult.NoBodyWin;

	private static readonly string[] rankNames = { "A", "2", "3", "4", "5", "6", "7", "8", "9", "10", "J", "Q", "K" };
	private static readonly string[] suitNames = { "S", "H", "D", "C" };


	public static TwentyOneVSresult GetTwentyOneVSresult()
	{
		return result;
	}

	public static void Stop()
	{
		phase = Phase.Null;
	}

	// A new game: waiting for the bet (MyCtrl_TwentyOneRetry)
	public static void Retry()
	{
		playerCards.Clear();
		dealerCards.Clear();
		WinNumber = 0;
		insured = false;
		// BetNumber is not reset here. It keeps its last value until it is set again.
		SetPhase(Phase.Bet);
	}

	// The bet is paid (MyCtrl_TwentyOneFinishBet): deal
	public static void FinishBet()
	{
		deck.Clear();
		// Inserting each card at a random position builds a shuffle. Random.Range with ints
		// excludes the maximum, so every position from 0 to Count can be chosen.
		for (int i = 0; i < 52; i++)
		{
			deck.Insert(Random.Range(0, deck.Count + 1), i);
		}
		playerCards.Clear();
		dealerCards.Clear();
		// Cards are dealt alternately, player first, and taken from the end of the deck.
		Draw(playerCards);
		Draw(dealerCards);
		Draw(playerCards);
		Draw(dealerCards);

		// With an ace showing, the blackjack check waits until the player answers the insurance
		// offer.
		if (dealerCards[0] % 13 == 0)
		{
			SetPhase(Phase.Insurance);
		}
		else
		{
			CheckBlackJack();
		}
	}

	// MyCtrl_TwentyOneInsuranceYes: the insurance (half the bet) is paid
	public static void InsuranceYes()
	{
		insured = true;
		CheckBlackJack();
	}

	// MyCtrl_TwentyOneInsuranceNo
	public static void InsuranceNo()
	{
		insured = false;
		CheckBlackJack();
	}

	public static void Hit()
	{
		Draw(playerCards);
		int point = GetPoint(playerCards);
		// Reaching exactly 21 ends the player's turn at once.
		if (point > 21)				Finish(TwentyOneVSresult.PlayerBust, 0);
		else if (point == 21)		Stand();
		else						SetPhase(Phase.PlayerTurn);
	}

	public static void Stand()
	{
		// Aces still count 11 while that keeps the total at or below 21, so the dealer also stands
		// on a soft 17.
		while (GetPoint(dealerCards) < 17)
		{
			Draw(dealerCards);
		}
		int player = GetPoint(playerCards);
		int dealer = GetPoint(dealerCards);
		if (dealer > 21)				Finish(TwentyOneVSresult.DealerBust, BetNumber * 2);
		else if (player > dealer)		Finish(TwentyOneVSresult.PlayerWin, BetNumber * 2);
		else if (player == dealer)		Finish(TwentyOneVSresult.NoBodyWin, BetNumber);
		else							Finish(TwentyOneVSresult.DealerWin, 0);
	}

	public static void Surrender()
	{
		// Integer division rounds down: a bet of 5 returns 2.
		Finish(TwentyOneVSresult.DealerWin, BetNumber / 2);
	}

	public static int GetPoint(List<int> cards)
	{
		int point = 0;
		int aces = 0;
		for (int i = 0; i < cards.Count; i++)
		{
			int rank = cards[i] % 13;
			if (rank == 0)
			{
				aces++;
				point += 11;
			}
			else
			{
				// Ranks 9 to 12 (10, J, Q, K) all count 10.
				point += Mathf.Min(rank + 1, 10);
			}
		}
		// Aces drop from 11 to 1 one at a time, only while the total is over 21. Example: A, A, 9
		// gives 31, then 21.
		while (point > 21 && aces > 0)
		{
			point -= 10;
			aces--;
		}
		return point;
	}

	public static string GetCardName(int card)
	{
		// Valid only for cards 0 to 51, because the suit index card / 13 must be 0 to 3.
		return rankNames[card % 13] + suitNames[card / 13];
	}


	private static void CheckBlackJack()
	{
		// Insurance costs half the bet and pays 2:1, so stake plus win is three halves. Example: a
		// bet of 10 gives 15, a bet of 5 gives 6.
		int insurance = insured ? BetNumber / 2 * 3 : 0;
		bool player = IsBlackJack(playerCards);
		bool dealer = IsBlackJack(dealerCards);
		// Both have blackjack: the bet comes back, plus the insurance payout if insured.
		if (player && dealer)		Finish(TwentyOneVSresult.NoBodyWin, BetNumber + insurance);
		else if (dealer)			Finish(insured ? TwentyOneVSresult.DealerBlackJack_BuyedIns : TwentyOneVSresult.DealerBlackJack_NoIns, insurance);
		else if (player)			Finish(TwentyOneVSresult.PlayerBlackJack, BetNumber + BetNumber * 3 / 2);
		else						SetPhase(Phase.PlayerTurn);
	}

	private static bool IsBlackJack(List<int> cards)
	{
		// Exactly two cards: reaching 21 after a hit is not a blackjack.
		return cards.Count == 2 && GetPoint(cards) == 21;
	}

	private static void Draw(List<int> cards)
	{
		// Each game shuffles a fresh 52-card deck, and drawing from an empty deck would throw.
		cards.Add(deck[deck.Count - 1]);
		deck.RemoveAt(deck.Count - 1);
	}

	private static void Finish(TwentyOneVSresult _result, int win)
	{
		result = _result;
		WinNumber = win;
		SetPhase(Phase.GameOver);
	}

	private static void SetPhase(Phase p)
	{
		phase = p;
		// Every phase change, including the end of a game, refreshes the table UI.
		UI_Manage.GetInstance().uiTwentyOneCreator.UpdatePlaying();
	}
}
