/*
 * Lets the player pick a bet and one or two players before a dart game. Each Show resets the bet
 * to initBet, the plus and minus buttons step it by addNum within minBet and maxBet, and the two
 * player buttons set the count and try to start. Starting checks the balance in priceType, opens
 * the store when the balance is short, and otherwise deducts the bet and hands over to GameCtrl.
 * The bet, currency and player count are then read through UI_Dart.
 */
using UnityEngine;

public class UI_DartEnter : MonoBehaviour
{
	public UI_AnimationCtrl uiAnimationCtrl;
	
	private UI_Dart uiDart;
	public UIButton buttonBack;
	public UIButton buttonOnePlayer;
	public UIButton buttonTwoPlayer;
	public UIButton buttonSub;
	public UIButton buttonAdd;
	
	public UILabel lBetNum;
	public UISprite sBetType;
	
	public UILabel lShootGameDescribe;
	
	public PriceType priceType = PriceType.Gold;
	public int initBet 	= 100;
	public int minBet	= 50;
	public int maxBet	= 500;
	public int addNum	= 50;
	
	private int curBet = 100;
	private int curPlayersNum = 1;
	
	
	private void Start()
	{
		UIEventListener.Get(buttonBack.gameObject).onClick	 	= ButtonOnClicked;
		UIEventListener.Get(buttonOnePlayer.gameObject).onClick	= ButtonOnClicked;
		UIEventListener.Get(buttonTwoPlayer.gameObject).onClick	= ButtonOnClicked;
		UIEventListener.Get(buttonSub.gameObject).onClick		= ButtonOnClicked;
		UIEventListener.Get(buttonAdd.gameObject).onClick		= ButtonOnClicked;
	}
	
	
	public void Show(UI_Dart _uiSP)
	{
		uiDart	= _uiSP;
		
		gameObject.SetActiveRecursively(true);
		// The bet is not kept between visits; every Show starts again from initBet.
		curBet = initBet;
		UpdateBet();
		
		EnableButtons();
		
		uiAnimationCtrl.Show(UIAnimationType.Alpha_Scale, null, AnimationOutFinished);
	}
	
	
	public void KeyEscapeClicked()
	{
		if (buttonBack.gameObject.active)
			ButtonOnClicked(buttonBack.gameObject);
	}
	
	
	public void Hide (object param)
	{
		uiAnimationCtrl.Hide();
	}
	
	
	public void AnimationOutFinished()
	{
		gameObject.SetActiveRecursively(false);
	}
	
	
	public void EnableButtons()
	{
		buttonBack.isEnabled		= true;
		buttonOnePlayer.isEnabled	= true;
		buttonTwoPlayer.isEnabled	= true;
		buttonSub.isEnabled			= true;
		buttonAdd.isEnabled			= true;
	}
	
	
	public void DisableButtons()
	{
		buttonBack.isEnabled		= false;
		buttonOnePlayer.isEnabled	= false;
		buttonTwoPlayer.isEnabled	= false;
		buttonSub.isEnabled			= false;
		buttonAdd.isEnabled			= false;
	}
	
	
	public void ButtonOnClicked(GameObject button)
	{
		if (button == buttonBack.gameObject)
		{
			AudioController.GetInstance().PlaySound(AudioName.ui_button_close);
			UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_Dart_Hide, null);
			UI_Manage.GetInstance().uiCommon.Hide(UICommonType.Coin_Gem);
		    // What UI calls me
		    UIWindows whichCallMe = uiDart.uiPara.whichCallMe;
		    switch (whichCallMe)
		    {
		    case UIWindows.PlayingUI:
                UI_Manage.GetInstance().uiPlayingUICreator.ShowUICommon();
                UI_Manage.GetInstance().uiPlayingUICreator.EnableButtons();
		        break;
		    }
		    // inform GameCtrl
		    GameCtrl.GetInstance().DartGameOverLeave();
		}
		else if (button == buttonOnePlayer.gameObject)
		{
			AudioController.GetInstance().PlaySound(AudioName.ui_button_normal);
			// Each player button stores the count before AcceptShootGame, so the count is kept
			// even when the start fails for lack of money.
			curPlayersNum = 1;
			AcceptShootGame();
		}
		else if (button == buttonTwoPlayer.gameObject)
		{
			AudioController.GetInstance().PlaySound(AudioName.ui_button_normal);
			curPlayersNum = 2;
			AcceptShootGame();
		}
		else if (button == buttonAdd.gameObject)
		{
			AudioController.GetInstance().PlaySound(AudioName.ui_button_normal);
			// With the defaults, 500 + 50 clamps back to 500 and 50 - 50 clamps up to 50.
			curBet = Mathf.Clamp(curBet + addNum, minBet, maxBet);
			UpdateBet();
		}
		else if (button == buttonSub.gameObject)
		{
			AudioController.GetInstance().PlaySound(AudioName.ui_button_normal);
			curBet = Mathf.Clamp(curBet - addNum, minBet, maxBet);
			UpdateBet();
		}
	}
	
	
	public void UpdateBet()
	{
	    // Only the sprite depends on the currency; the label shows the bet number.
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
	}
	
	
	/// <summary>
	/// On a short balance, the store for that currency opens and nothing is deducted; a balance
	/// equal to the bet is enough and leaves zero.
	/// </summary>
	private void AcceptShootGame()
	{
	    int curMoney = 0;
	    switch (priceType)
		{
		case PriceType.Gem:
            curMoney = GameDataSave.Gem;
            if (curMoney < curBet)
            {
                uiDart.CommonButtonClicked(UICommonButtons.GemAdd);
                return;
            }
		    GameDataSave.AddGem(-curBet);
		    break;
		case PriceType.Gold:
            curMoney = GameDataSave.Gold;
            if (curMoney < curBet)
            {
                uiDart.CommonButtonClicked(UICommonButtons.GoldAdd);
                return;
            }
		    GameDataSave.AddGold(-curBet);
		    break;
		}
		// Reports a play event with a count of one.
		AndroidUnityInteract.FlurryTouched(AndroidUnityInteract.FlurryType.dart_game_play, 1);
		
	    // Disables the buttons of all three sub-windows before the game starts, then refreshes the
	    // money display to show the deducted bet.
	    uiDart.DisableButtons();
	    UI_Manage.GetInstance().uiCommon.uiBackMoneyBlood.UpdateMoney();
	    GameCtrl.GetInstance().AcceptDartGame();
	}
	
	
	public int GetBetNumber()
	{
		return curBet;
	}
	
	
	public int GetPlayerNumber()
	{
		return curPlayersNum;
	}
	
	public PriceType GetBetType()
	{
		return priceType;
	}
}
