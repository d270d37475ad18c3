/*
 * Draws the twenty-one table from TwentyOneCtrl's static state. UpdateState reads the phase and
 * the cards. It shows Hit and Stand only on the player's turn and opens the bet, insurance or
 * game-over panel for the phase. Back leaves at once in the bet or game-over phase. In any other
 * phase Back disables the table and opens the give-up panel, whose answer returns through
 * UIGiveUpButton.
 */
using UnityEngine;
using System.Collections.Generic;

// The table: the cards, Hit / Stand, and the twenty-one panels (bet, insurance, give up, game over).
public class UI_TwentyOnePlaying : MonoBehaviour
{
	[HideInInspector]
	public UI_TwentyOne uiTwentyOne;

	public UI_TwentyOneBet uiBet;
	public UI_TwentyOneInsurance uiInsurance;
	public UI_TwentyOneGiveUp uiGiveUp;
	public UI_TwentyOneGameOver uiGameOver;

	public UIButton buttonBack;
	public UIButton buttonHit;
	public UIButton buttonStand;

	public UILabel lDealerCards;
	public UILabel lDealerPoint;
	public UILabel lPlayerCards;
	public UILabel lPlayerPoint;


	private void Start()
	{
		UIEventListener.Get(buttonBack.gameObject).onClick = ButtonOnClicked;
		UIEventListener.Get(buttonHit.gameObject).onClick = ButtonOnClicked;
		UIEventListener.Get(buttonStand.gameObject).onClick = ButtonOnClicked;
	}

	public void Show(UI_TwentyOne _uiSP)
	{
		uiTwentyOne = _uiSP;

		gameObject.SetActiveRecursively(true);

		// Every sub-panel starts hidden; the next UpdateState opens the one the phase needs.
		uiBet.Hide(null);
		uiInsurance.Hide(null);
		uiGiveUp.AnimationOutFinished();
		uiGameOver.AnimationOutFinished();

		EnableButtons();
	}

	public void Hide()
	{
		// The insurance hints and the give-up and game-over panels are closed only if active,
		// before the whole table is deactivated.
		if (uiInsurance.uiInsuranceHints.gameObject.active)		uiInsurance.uiInsuranceHints.AnimationOutFinished();
		if (uiGiveUp.gameObject.active)							uiGiveUp.Hide(true);
		if (uiGameOver.gameObject.active)						uiGameOver.Hide(true);

		gameObject.SetActiveRecursively(false);
	}

	public void EnableButtons()
	{
		buttonBack.isEnabled = true;
		buttonHit.isEnabled = true;
		buttonStand.isEnabled = true;
		uiBet.EnableButtons();
		uiInsurance.EnableButtons();
	}

	public void DisableButtons()
	{
		buttonBack.isEnabled = false;
		buttonHit.isEnabled = false;
		buttonStand.isEnabled = false;
		uiBet.DisableButtons();
		uiInsurance.DisableButtons();
	}

	public void KeyEscapeClicked()
	{
		// Escape takes the same path as a Back click, sound included, whenever the back button is
		// active.
		if (buttonBack.gameObject.active)
		{
			ButtonOnClicked(buttonBack.gameObject);
		}
	}

	private void ButtonOnClicked(GameObject button)
	{
		if (button == buttonBack.gameObject)
		{
			AudioController.GetInstance().PlaySound(AudioName.ui_button_close);

			// In Bet or GameOver, leaving needs no confirmation. In Insurance or PlayerTurn the
			// give-up panel asks first, and the table's buttons stay off until it answers.
			if (TwentyOneCtrl.phase == TwentyOneCtrl.Phase.Bet || TwentyOneCtrl.phase == TwentyOneCtrl.Phase.GameOver)
			{
				GameCtrl.GetInstance().TwentyOneGameOverLeave();
			}
			else
			{
				DisableButtons();
				uiGiveUp.Show(this);
			}
		}
		else if (button == buttonHit.gameObject)
		{
			AudioController.GetInstance().PlaySound(AudioName.ui_button_normal);

			TwentyOneCtrl.Hit();
		}
		else if (button == buttonStand.gameObject)
		{
			AudioController.GetInstance().PlaySound(AudioName.ui_button_normal);

			TwentyOneCtrl.Stand();
		}
	}

	// 认输: half the bet back
	public void UIGiveUpButton(SelectedButton button)
	{
		if (button == SelectedButton.Yes)
		{
			// Yes hides the panel with true and No with false, and both re-enable the table; only
			// Yes calls TwentyOneCtrl.Surrender.
			uiGiveUp.Hide(true);
			EnableButtons();
			TwentyOneCtrl.Surrender();
		}
		else if (button == SelectedButton.No)
		{
			uiGiveUp.Hide(false);
			EnableButtons();
		}
	}

	public void CommonButtonClicked(UICommonButtons button)
	{
		uiTwentyOne.CommonButtonClicked(button);
	}

	public PriceType GetBetType()
	{
		return uiBet.GetBetType();
	}

	// Shows what TwentyOneCtrl's game is at
	public void UpdateState()
	{
		bool playerTurn = TwentyOneCtrl.phase == TwentyOneCtrl.Phase.PlayerTurn;
		bool showAll = TwentyOneCtrl.phase == TwentyOneCtrl.Phase.GameOver;

		buttonHit.gameObject.SetActiveRecursively(playerTurn);
		buttonStand.gameObject.SetActiveRecursively(playerTurn);

		lPlayerCards.text = GetCardsText(TwentyOneCtrl.playerCards, true);
		lDealerCards.text = GetCardsText(TwentyOneCtrl.dealerCards, showAll);
		// The player's total is blank until a card is dealt; the dealer's total appears only at
		// GameOver.
		lPlayerPoint.text = TwentyOneCtrl.playerCards.Count > 0 ? TwentyOneCtrl.GetPoint(TwentyOneCtrl.playerCards).ToString() : string.Empty;
		lDealerPoint.text = showAll ? TwentyOneCtrl.GetPoint(TwentyOneCtrl.dealerCards).ToString() : string.Empty;

		switch (TwentyOneCtrl.phase)
		{
		case TwentyOneCtrl.Phase.Bet:
			uiBet.Show(this);
			break;
		case TwentyOneCtrl.Phase.Insurance:
			uiBet.Hide(null);
			uiInsurance.Show(this);
			break;
		case TwentyOneCtrl.Phase.PlayerTurn:
			uiBet.Hide(null);
			uiInsurance.Hide(null);
			break;
		case TwentyOneCtrl.Phase.GameOver:
			uiBet.Hide(null);
			uiInsurance.Hide(null);
			uiGameOver.Show(this);
			break;
		}
	}

	// The dealer's second card stays face down until the end
	private string GetCardsText(List<int> cards, bool showAll)
	{
		string text = string.Empty;
		for (int i = 0; i < cards.Count; i++)
		{
			// With showAll false and three cards, the text is the first card's name, then "??",
			// then the third card's name. Trim removes the space after the last one.
			text += (i == 1 && !showAll) ? "?? " : TwentyOneCtrl.GetCardName(cards[i]) + " ";
		}
		return text.Trim();
	}
}
