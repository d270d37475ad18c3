/*
 * Lets the player choose a blackjack stake with plus and minus buttons or a scroll bar, then pays
 * it and starts the round. Both inputs move curBet within minBet..maxBet, and UpdateBetState
 * copies it to the label and, for button input, back onto the bar. Confirming deducts curBet from
 * the gem or gold balance, stores it in TwentyOneCtrl.BetNumber and sends the finish-bet message
 * to the player controller. Show must run first, because a short balance is handled through
 * uiPlaying.
 */
using UnityEngine;

public class UI_TwentyOneBet : MonoBehaviour
{
	private UI_TwentyOnePlaying uiPlaying = null;

	public UIButton buttonAdd = null;
	public UIButton buttonSub = null;
	public UIButton buttonBet = null;

	public UILabel lBetNum = null;
	public UISprite sBetType = null;

	public UIScrollBar uiScrollBar = null;


	private bool buttonEnable = true;
	/// <summary>
	/// Code clears this just before it writes the bar, so the next OnValueChange only sets it back
	/// and returns instead of recomputing curBet from the bar.
	/// </summary>
	private bool ShouldChangeBar = true;//防止代码修改bar值时被触发

	public PriceType priceType = PriceType.Gold;

	private int minBet = 100;
	private int maxBet = 2000;

	private int addNum = 100;

	private int curBet = 100;



	private void Start()
	{
		UIEventListener.Get(buttonAdd.gameObject).onClick = ButtonOnClicked;
		UIEventListener.Get(buttonSub.gameObject).onClick = ButtonOnClicked;
		UIEventListener.Get(buttonBet.gameObject).onClick = ButtonOnClicked;
	}

	private void Update()
	{
		if (!buttonEnable)
		{
			return;
		}
	}

	/// <summary>
	/// On very weak phones the range becomes 50 to 500 in steps of 50 and the stake resets to 50;
	/// otherwise curBet keeps whatever value it had after the last Show.
	/// </summary>
	public void Show(UI_TwentyOnePlaying _uiSP)
	{
		uiPlaying = _uiSP;
		
		gameObject.SetActiveRecursively(true);

		if (GameSystemSetting.IsVeryBadPhone())
		{
			minBet = 50;
			maxBet = 500;
			
			addNum = 50;

			curBet = 50;
		}

		UpdateBetState(true);

		EnableButtons();
	}

	public void Hide(object param)
	{
		gameObject.SetActiveRecursively(false);
	}

	public void EnableButtons()
	{
		buttonEnable = true;

		buttonAdd.isEnabled = true;
		buttonSub.isEnabled = true;
		buttonBet.isEnabled = true;
	}

	public void DisableButtons()
	{
		buttonEnable = false;

		buttonAdd.isEnabled = false;
		buttonSub.isEnabled = false;
		buttonBet.isEnabled = false;
	}

	private void ButtonOnClicked(GameObject button)
	{
		if (button == buttonAdd.gameObject)
		{
			AudioController.GetInstance().PlaySound(AudioName.ui_button_normal);

			// Clamping keeps the stake in range; e.g. 2000 + 100 with a maxBet of 2000 stays at
			// 2000.
			curBet = Mathf.Clamp(curBet + addNum, minBet, maxBet);

			UpdateBetState(true);
		}
		else if (button == buttonSub.gameObject)
		{
			AudioController.GetInstance().PlaySound(AudioName.ui_button_normal);

			curBet = Mathf.Clamp(curBet - addNum, minBet, maxBet);

			UpdateBetState(true);
		}
		else if (button == buttonBet.gameObject)
		{
			AcceptGame();

			AudioController.GetInstance().PlaySound(AudioName.game_jack_bet);
		}
	}

	public void OnValueChange()
	{
		if (!ShouldChangeBar)
		{
			ShouldChangeBar = true;

			return;
		}
		
		// The 2% margins snap to the exact limits. Without them the top is out of reach, because
		// rounding down turns 0.99 into 1900 rather than 2000.
		if (uiScrollBar.value < 0.02f)
		{
			curBet = minBet;
		}
		else if (uiScrollBar.value > 0.98f)
		{
			curBet = maxBet;
		}
		else
		{
			// The offset is cut to whole steps. E.g. with 100..2000 and a step of 100, a value of
			// 0.5 gives 950, which rounds down to 900, so the stake is 1000.
			curBet = minBet + (int)((maxBet - minBet) * uiScrollBar.value) / addNum * addNum;
		}

		// Passing false leaves the bar where the user dragged it rather than snapping it to the
		// rounded stake.
		UpdateBetState(false);
	}

	private void AcceptGame()
	{
		// A short balance opens the matching top-up through the playing UI and returns before
		// BetNumber is set or any message is sent.
		int haveMoney = 0;
		
		switch (priceType)
		{
			case PriceType.Gem:
			{
				haveMoney = GameDataSave.Gem;

				if (haveMoney < curBet)
				{
					uiPlaying.CommonButtonClicked(UICommonButtons.GemAdd);

					return;
				}
				else
				{
					GameDataSave.AddGem(-curBet);
				}
			}
				break;
			case PriceType.Gold:
			{
				haveMoney = GameDataSave.Gold;

				if (haveMoney < curBet)
				{
					uiPlaying.CommonButtonClicked(UICommonButtons.GoldAdd);

					return;
				}
				else
				{
					GameDataSave.AddGold(-curBet);
				}
			}
				break;
		}

		TwentyOneCtrl.BetNumber = curBet;

		UI_Manage.GetInstance().uiCommon.uiBackMoneyBlood.UpdateMoney();

		MessageDispatcher.Instance.DispatchMsg(-1, GameCtrl.GetInstance().m_pCtrlPlayer.ID(),
		                                       FSMMessageType.MyCtrl_TwentyOneFinishBet);
	}


	public PriceType GetBetType()
	{
		return priceType;
	}

	private void UpdateBetState(bool changeScrollBar)
	{
		switch (priceType)
		{
			case PriceType.Gem:
				sBetType.spriteName = MyString.CommonGemName;
				break;
			case PriceType.Gold:
				sBetType.spriteName = MyString.CommonGoldName;
				break;
		}

		lBetNum.text = curBet.ToString();

		if (changeScrollBar)
		{
			ShouldChangeBar = false;
			
			if (curBet == minBet)
			{
				uiScrollBar.value = 0;
			}
			else if (curBet == maxBet)
			{
				uiScrollBar.value = 1;
			}
			else
			{
				// This is the inverse of the OnValueChange mapping; e.g. 1000 in 100..2000 gives
				// 900/1900, about 0.47.
				uiScrollBar.value = (float) (curBet - minBet) / (maxBet - minBet);
			}
		}
	}
}
