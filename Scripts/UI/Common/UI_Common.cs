/*
 * Sends show and hide requests on by type. Loading goes to the loading screen, which takes no
 * listener, and every other type goes to the back, money and blood strip.
 */
using UnityEngine;
using System;

public class UI_Common : MonoBehaviour
{
	public UI_Loading uiLoading;
	public UI_WordsHints uiWordHints;
	public UI_Tutorial uiTutorial;
	public UI_BackMoneyBlood uiBackMoneyBlood;

	public void Show(UICommonType type, Action<UICommonButtons> buttonListener)
	{
		if (type == UICommonType.Loading)
		{
			uiLoading.Show();
		}
		else
		{
			uiBackMoneyBlood.Show(type, buttonListener);
		}
	}

	public void Hide(UICommonType type)
	{
		if (type == UICommonType.Loading)
		{
			uiLoading.Hide();
		}
		else
		{
			uiBackMoneyBlood.Hide(type);
		}
	}

	public void EnableButtons()
	{
		uiBackMoneyBlood.EnableButtons();
	}
}
