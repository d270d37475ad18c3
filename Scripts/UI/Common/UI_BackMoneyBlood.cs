/*
 * Runs a shared strip with three separately shown sections: gold and gem totals with add buttons,
 * small and large blood counts with an add button, and a back button. Show stores one listener per
 * section, turns that section on and refreshes its labels from GameDataSave. All four buttons
 * click into one handler, which plays a sound and passes a UICommonButtons value to the listener
 * of the section the button belongs to.
 */
using UnityEngine;
using System;

public class UI_BackMoneyBlood : MonoBehaviour
{
	public GameObject objectCoinGem;
	public GameObject objectBlood;
	public UIButton buttonBack;
	public UIButton buttonGemAdd;
	public UIButton buttonGoldAdd;
	public UIButton buttonBloodAdd;
	public UILabel labelGold;
	public UILabel labelGem;
	public UILabel labelBlood;
	public UILabel labelBigBlood;

	/// <summary>
	/// One callback per section. Hide leaves it in place, and the next Show of that section
	/// overwrites it.
	/// </summary>
	private Action<UICommonButtons> coinGemListener;
	private Action<UICommonButtons> bloodListener;
	private Action<UICommonButtons> backListener;

	void Start()
	{
		// Assigning onClick replaces any handler already set on each button; it does not add
		// another one.
		UIEventListener.Get(buttonBack.gameObject).onClick = ButtonOnClicked;
		UIEventListener.Get(buttonGemAdd.gameObject).onClick = ButtonOnClicked;
		UIEventListener.Get(buttonGoldAdd.gameObject).onClick = ButtonOnClicked;
		UIEventListener.Get(buttonBloodAdd.gameObject).onClick = ButtonOnClicked;
	}

	public void Show(UICommonType type, Action<UICommonButtons> buttonListener)
	{
		switch (type)
		{
			case UICommonType.Coin_Gem:
				coinGemListener = buttonListener;
				objectCoinGem.SetActiveRecursively(true);
				UpdateMoney();
				break;
			case UICommonType.Blood:
				bloodListener = buttonListener;
				objectBlood.SetActiveRecursively(true);
				UpdateBlood();
				break;
			case UICommonType.Back:
				backListener = buttonListener;
				buttonBack.gameObject.SetActiveRecursively(true);
				break;
		}
		// Turns all four buttons back on, whichever section was just shown.
		EnableButtons();
	}

	public void Hide(UICommonType type)
	{
		switch (type)
		{
			case UICommonType.Coin_Gem:
				objectCoinGem.SetActiveRecursively(false);
				break;
			case UICommonType.Blood:
				objectBlood.SetActiveRecursively(false);
				break;
			case UICommonType.Back:
				buttonBack.gameObject.SetActiveRecursively(false);
				break;
		}
	}

	public void UpdateMoney()
	{
		labelGold.text = GameDataSave.Gold.ToString();
		labelGem.text = GameDataSave.Gem.ToString();
	}

	public void UpdateBlood()
	{
		// Counts get an x prefix, so a count of 3 shows as x3.
		labelBlood.text = "x" + GameDataSave.MinBloodCurNum;
		labelBigBlood.text = "x" + GameDataSave.MaxBloodCurNum;
	}

	public void EnableButtons()
	{
		buttonBack.isEnabled = true;
		buttonGemAdd.isEnabled = true;
		buttonGoldAdd.isEnabled = true;
		buttonBloodAdd.isEnabled = true;
	}

	private void ButtonOnClicked(GameObject button)
	{
		if (button == buttonBack.gameObject)
		{
			AudioController.GetInstance().PlaySound(AudioName.ui_button_close, 1);
			Notify(backListener, UICommonButtons.Back);
		}
		else
		{
			AudioController.GetInstance().PlaySound(AudioName.ui_button_normal, 1);
			if (button == buttonGemAdd.gameObject)
			{
				Notify(coinGemListener, UICommonButtons.GemAdd);
			}
			else if (button == buttonGoldAdd.gameObject)
			{
				Notify(coinGemListener, UICommonButtons.GoldAdd);
			}
			else
			{
				// Any button other than back, gem and gold reaches this branch, so it is treated
				// as the blood add button.
				Notify(bloodListener, UICommonButtons.BloodAdd);
			}
		}
	}

	private void Notify(Action<UICommonButtons> listener, UICommonButtons button)
	{
		if (listener != null)
		{
			listener(button);
		}
	}
}
