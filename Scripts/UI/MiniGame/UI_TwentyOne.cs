/*
 * Runs the twenty-one mini-game window and switches between an entry screen and the playing table.
 * Show sets the time scale to 0, stores the parameter, shows the coin and gem bar and registers an
 * Escape listener. Hide sets the time scale back to 1, hides the table, removes the listener and
 * deactivates at once without an out animation. Escape goes to whichever sub-window
 * uiPara.showWhich names.
 */
using UnityEngine;

public enum TwentyOneWindows { Ready2Enter, Playing }

/// <summary>
/// Names the sub-window to open and the window that asked for it.
/// </summary>
public class UITwentyOnePara
{
	public TwentyOneWindows showWhich;
	public UIWindows whichCallMe;


	public UITwentyOnePara()
	{
	}


	public UITwentyOnePara(TwentyOneWindows _windows, UIWindows _whichCall)
	{
		showWhich = _windows;
		whichCallMe = _whichCall;
	}
}


public class UI_TwentyOne : MonoInstance<UI_TwentyOne>, UIBase
{
	public UI_TwentyOneEnter uiEnter;
	public UI_TwentyOnePlaying uiPlaying;

	/// <summary>
	/// Show sets the scale to one only the first time it runs.
	/// </summary>
	private bool hasSetScale = false;

	[HideInInspector]
	public UITwentyOnePara uiPara = new UITwentyOnePara();


	public void KeyEscapeClicked()
	{
		if (gameObject.active)
		{
			switch (uiPara.showWhich)
			{
			case TwentyOneWindows.Ready2Enter:
				uiEnter.KeyEscapeClicked();
				break;
			case TwentyOneWindows.Playing:
				uiPlaying.KeyEscapeClicked();
				break;
			}
		}
	}


	public void SetCurrentWindow(TwentyOneWindows window)
	{
		uiPara.showWhich = window;

		// Deactivating the whole tree and then reactivating only the root hides both sub-windows
		// before the chosen one shows itself.
		gameObject.SetActiveRecursively(false);
		gameObject.active = true;

		switch (uiPara.showWhich)
		{
		case TwentyOneWindows.Ready2Enter:
			uiEnter.Show(this);
			break;
		case TwentyOneWindows.Playing:
			uiPlaying.Show(this);
			break;
		}
	}


	public void Show(object param)
	{
		if (!hasSetScale)
		{
			transform.localScale = Vector3.one;
			hasSetScale = true;
		}

		GameCtrl.SetTimeScale(0);

		// The cast is unchecked: param must be a UITwentyOnePara, otherwise an
		// InvalidCastException is thrown.
		uiPara = (UITwentyOnePara)param;

		UI_Manage.GetInstance().uiCommon.Show(UICommonType.Coin_Gem, CommonButtonClicked);

		SetCurrentWindow(uiPara.showWhich);

		UI_Manage.GetInstance().PushInputEscapeLisener(KeyEscapeClicked);
	}


	public void Hide(object param)
	{
		GameCtrl.SetTimeScale(1);

		uiPlaying.Hide();

		UI_Manage.GetInstance().PopInputEscapeLisener(KeyEscapeClicked);

		AnimationOutFinished();
	}


	public void AnimationOutFinished()
	{
		gameObject.SetActiveRecursively(false);
	}


	public void EnableButtons()
	{
		uiEnter.EnableButtons();
		uiPlaying.EnableButtons();
	}


	public void DisableButtons()
	{
		uiEnter.DisableButtons();
		uiPlaying.DisableButtons();
	}


	// The store opens over the table as it does over the darts (DartUI): its back just closes it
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
		return uiPlaying.GetBetType();
	}
}
