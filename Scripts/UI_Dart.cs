/*
 * Hosts the dart mini-game UI, which shows one of three sub-windows (enter, shooting, game over)
 * chosen by the DartWindows value in uiPara. Show pauses the game with time scale 0, pushes the
 * Escape listener and delegates to SetCurrentWindow. Hide restores time scale 1, pops the listener
 * and closes whichever sub-windows are active. Escape, button enabling and bet queries are
 * forwarded to the sub-windows, and the score popups read the static state of DartCtrl.
 */
using UnityEngine;

/// <summary>
/// The parameter Show expects: which sub-window to open and which window opened the dart UI.
/// </summary>
public class UIDartPara
{
	public DartWindows showWhich;
	public UIWindows whichCallMe;
	
	
	public UIDartPara()
	{
	}
	
	
	public UIDartPara(DartWindows _windows, UIWindows _whichCall)
	{
		showWhich = _windows;
		whichCallMe = _whichCall;
	}
}


public class UI_Dart : MonoInstance<UI_Dart>, UIBase
{
	//===Public
	// Sub
	public UI_DartEnter uiDartEnter;
	public UI_DartShooting uiDartShooting;
	public UI_DartGameOver uiDartGameOver;
	public UI_WordsHintAlpha uiRounding;
	public UI_WordsHintAlpha uiCurrentScore;
	public UI_WordsHintAlpha uiRoundScore;
	public UI_ForCameraRotate uiForDrag;
	
	
	//===Private
	private bool hasSetScale = false;
	
	
	// Other
	[HideInInspector]
	public UIDartPara uiPara = new UIDartPara();
	
	
	//===Method
	public void KeyEscapeClicked()
	{
		if (gameObject.active)
		{
			switch (uiPara.showWhich)
			{
			case DartWindows.Ready2Enter:
				uiDartEnter.KeyEscapeClicked();
				break;
			case DartWindows.Shooting:
				uiDartShooting.KeyEscapeClicked();
				break;
			case DartWindows.GameOver:
				uiDartGameOver.KeyEscapeClicked();
				break;
			}
		}	
	}
	
	
	public void SetCurrentWindow(DartWindows window, UIWindows whichCallMe)
	{
		uiPara.showWhich = window;
		uiPara.whichCallMe = whichCallMe;
		
		// Deactivating the whole tree and then only the root leaves every sub-window off, so only
		// the one chosen below is turned back on, by its own Show.
		gameObject.SetActiveRecursively(false);
		gameObject.active = true;
		
		switch (uiPara.showWhich)
		{
		case DartWindows.Ready2Enter:
			UI_Manage.GetInstance().uiCommon.Show(UICommonType.Coin_Gem, CommonButtonClicked);
			uiDartEnter.Show(this);
			break;
			
		case DartWindows.Shooting:
			// The shooting window takes drag and press input from the whole screen.
			uiForDrag.SetDragDelegegate(CameraDragArea.Fullscreen, uiDartShooting.OnDrag);
			uiForDrag.SetPressDelegegate(CameraDragArea.Fullscreen, uiDartShooting.OnPress);
			
			uiDartShooting.Show(this);
			break;
			
		case DartWindows.GameOver:
			GameCtrl.SetTimeScale(0);
			
			uiDartGameOver.Show(this, uiPara.whichCallMe);
			break;
		}
	}
	
	
	public void Show (object param)
	{
		if (!hasSetScale)
		{
			transform.localScale = Vector3.one;
			hasSetScale = true;
		}
		
		GameCtrl.SetTimeScale(0);
		
		// The param must be a UIDartPara; a null param leaves uiPara null and fails at the next
		// line.
		uiPara = (UIDartPara)param;
		
		gameObject.SetActiveRecursively(false);
		gameObject.active=true;
		
		SetCurrentWindow(uiPara.showWhich, uiPara.whichCallMe);
		
		UI_Manage.GetInstance().PushInputEscapeLisener(KeyEscapeClicked);
	}
	
	
	public void Hide(object param)
	{
		GameCtrl.SetTimeScale(1);
		
		UI_Manage.GetInstance().PopInputEscapeLisener(KeyEscapeClicked);
		
		switch (uiPara.showWhich)
		{
		case DartWindows.Ready2Enter:
			// The enter window animates out if it is visible, otherwise the whole tree is switched
			// off at once; a game-over window left open is hidden without animation.
			if (uiDartEnter.gameObject.active)				uiDartEnter.Hide(null);
			else											gameObject.SetActiveRecursively(false);
			
			if (uiDartGameOver.gameObject.active)			uiDartGameOver.Hide(true); // Enforce hiding the game over
			if (uiDartShooting.gameObject.active)			uiDartShooting.Hide();
			
			break;
			
		case DartWindows.Shooting:
			gameObject.SetActiveRecursively(false);
			break;
			
		case DartWindows.GameOver:
			if (uiDartGameOver.gameObject.active)			uiDartGameOver.Hide(false);
			else											gameObject.SetActiveRecursively(false);
			
			if (uiDartEnter.gameObject.active)				uiDartEnter.Hide(true);
			if (uiDartShooting.gameObject.active)			uiDartShooting.Hide();
			break;
		}
	}
	
	
	public void EnableButtons()
	{
		uiDartEnter.EnableButtons();
		uiDartShooting.EnableButtons();
		uiDartGameOver.EnableButtons();
	}
	
	
	public void DisableButtons()
	{
		uiDartEnter.DisableButtons();
		uiDartShooting.DisableButtons();
		uiDartGameOver.DisableButtons();
	}
	
	
	public void CommonButtonClicked(UICommonButtons button)
	{
    	switch (button)
		{
		case UICommonButtons.GemAdd:
		    UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_Store_Show, new StoreParam(PriceType.Gem, UIWindows.DartUI));
			break;
			
		case UICommonButtons.GoldAdd:
		    UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_Store_Show, new StoreParam(PriceType.Gold, UIWindows.DartUI));
			break;
		}
	}
	
	
	public PriceType GetBetType()
	{
		return uiDartEnter.GetBetType();
	}
	
	
	public int GetBetNumber()
	{
		return uiDartEnter.GetBetNumber();
	}
	
	
	public int GetPlayerNumber()
	{
		return uiDartEnter.GetPlayerNumber();
	}
	
	
	public void ShowShootingRound()
	{
		// Builds text such as Round 3 from DartCtrl.currentRound.
		string roundStr = "Round " + DartCtrl.currentRound.ToString();
		
		uiRounding.PlayAppearAni(roundStr, 1);
	}
	
	
	public void ShowCurrentScore()
	{
		string scoreStr = string.Empty;
		
		// Create score
		switch (DartCtrl.currentScoreState)
		{
		// Bust
		case DartScoreState.red_Bust_Finish:
		case DartScoreState.blue_Bust_Finish:
			scoreStr = "Bust";
			break;
			
		default:
			// Zero or negative scores show as Miss.
			if (DartCtrl.CurrentScore <= 0)			scoreStr = "Miss";
			else									scoreStr = DartCtrl.CurrentScore.ToString();
			break;
		}
		
		// Positon
		Vector3 tempPos = DartPosCtrl.GetInstance().CamDart.WorldToScreenPoint(DartCtrl.shootTarget);
		tempPos.z 	= 0;
		tempPos.y	+= 0.08f * Screen.height;
		uiCurrentScore.transform.position = UI_Manage.GetInstance().uiCamera.ScreenToWorldPoint(tempPos);
		
		// Play ani
		uiCurrentScore.PlayAppearAni(scoreStr, 0.5f);
	}
	

	public void UpdateShootingState()
	{
		uiDartShooting.UpdateState();
	}
	
	
	public void ShowRoundScore()
	{
		string scoreStr = string.Empty;
		
		// Create score
		switch (DartCtrl.currentScoreState)
		{
		// Bust
		case DartScoreState.red_Bust_Finish:
		case DartScoreState.blue_Bust_Finish:
			scoreStr = "Bust";
			break;
			
		default:
			// Shows the current team's summed score unless the state is a bust.
			scoreStr = DartCtrl.GetCurrentTeamSumScore().ToString();
			break;
		}
		
		// Play ani
		uiRoundScore.PlayAppearAni(scoreStr, 1);
	}
}
