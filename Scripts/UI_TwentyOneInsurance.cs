/*
 * Offers insurance against a dealer blackjack at half the current stake. Show fills in the cost
 * and currency icon, and it opens the hints panel if the saved flag is not yet set, hiding it
 * otherwise. Yes pays the cost and sends the insurance-yes message; No sends insurance-no without
 * charging. Both messages go to the player controller.
 */
using UnityEngine;

public class UI_TwentyOneInsurance : MonoBehaviour
{
	public UI_TwentyOneInsuranceHints uiInsuranceHints = null;

	private UI_TwentyOnePlaying uiPlaying = null;

	public UIButton buttonYes;
	public UIButton buttonNo;
	
	public UILabel lCost = null;
	public UISprite sCostType = null;


	private void Start()
	{
		UIEventListener.Get(buttonYes.gameObject).onClick = ButtonOnClicked;
		UIEventListener.Get(buttonNo.gameObject).onClick = ButtonOnClicked;
	}

	public void Show(UI_TwentyOnePlaying _uiSP)
	{
		uiPlaying = _uiSP;
		
		gameObject.SetActiveRecursively(true);
		
		EnableButtons();
		
		UpdateCost();

		if (!GameDataSave.Has21InsuranceHints)
		{
			// The flag is set before the hints are shown, so they do not appear again on later
			// rounds.
			GameDataSave.Has21InsuranceHints = true;
			
			uiInsuranceHints.Show();
		}
		else
		{
			uiInsuranceHints.Hide(true);
		}
	}

	public void Hide(object param)
	{
		gameObject.SetActiveRecursively(false);
	}

	public void EnableButtons()
	{
		buttonYes.isEnabled = true;
		buttonNo.isEnabled = true;
	}

	public void DisableButtons()
	{
		buttonYes.isEnabled = false;
		buttonNo.isEnabled = false;
	}

	private void ButtonOnClicked(GameObject button)
	{
		if (button == buttonYes.gameObject)
		{
			AudioController.GetInstance().PlaySound(AudioName.ui_button_normal);
			
			ClickedInsuranceYes();
		}
		else if (button == buttonNo.gameObject)
		{
			AudioController.GetInstance().PlaySound(AudioName.ui_button_normal);
			
			MessageDispatcher.Instance.DispatchMsg(-1, GameCtrl.GetInstance().m_pCtrlPlayer.ID(),
			                                       FSMMessageType.MyCtrl_TwentyOneInsuranceNo);
		}
	}

	private void ClickedInsuranceYes()
	{
		// This is integer half of the stake, rounded down; e.g. 150 gives 75. UpdateCost uses the
		// same formula for the label.
		int cost = TwentyOneCtrl.BetNumber / 2;
		int haveMoney = 0;
		
		switch (uiPlaying.GetBetType())
		{
			case PriceType.Gem:
			{
				haveMoney = GameDataSave.Gem;

				// Short funds open the matching top-up on the owning UI_TwentyOne and return
				// without sending any message; this panel is not hidden.
				if (haveMoney < cost)
				{
					uiPlaying.uiTwentyOne.CommonButtonClicked(UICommonButtons.GemAdd);

					return;
				}
				else
				{
					GameDataSave.AddGem(-cost);
				}
			}
				break;
			case PriceType.Gold:
			{
				haveMoney = GameDataSave.Gold;
				
				if (haveMoney < cost)
				{
					uiPlaying.uiTwentyOne.CommonButtonClicked(UICommonButtons.GoldAdd);
					
					return;
				}
				else
				{
					GameDataSave.AddGold(-cost);
				}
			}
				break;
		}

		UI_Manage.GetInstance().uiCommon.uiBackMoneyBlood.UpdateMoney();
		
		MessageDispatcher.Instance.DispatchMsg(-1, GameCtrl.GetInstance().m_pCtrlPlayer.ID(),
		                                       FSMMessageType.MyCtrl_TwentyOneInsuranceYes);
	}


	private void UpdateCost()
	{
		lCost.text = (TwentyOneCtrl.BetNumber / 2).ToString();

		switch (uiPlaying.GetBetType())
		{
			case PriceType.Gem:
				sCostType.spriteName = MyString.CommonGemName;
				break;
			case PriceType.Gold:
				sCostType.spriteName = MyString.CommonGoldName;
				break;
		}
	}
}
