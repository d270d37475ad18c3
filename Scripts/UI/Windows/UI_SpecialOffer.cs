/*
 * Show fills the name, price, gems and gold from LimitedOfferLoader and sets IsSpecialActive until
 * Hide, which also shows the main menu icon. Buy plays a click and starts the payment; nothing is
 * credited until PayCallback runs.
 */
using UnityEngine;

// The limited offer (LimitedOfferLoader), bought through the pay SDK; opens over its caller.
public class UI_SpecialOffer : UI_Window<UI_SpecialOffer>
{
	public UIButton buttonBuy;
	public UILabel labelName;
	public UILabel labelPrice;
	public UILabel labelGem;
	public UILabel labelGold;

	protected override UI_Manage_Message HideMessage { get { return UI_Manage_Message.UMM_SpecialOffer_Hide; } }

	protected override void Start()
	{
		base.Start();
		UIEventListener.Get(buttonBuy.gameObject).onClick = ButtonOnClicked;
	}

	public override void Show(object param)
	{
		// Set before base.Show, so the flag already holds while the window sets up.
		Adunion4Unity.IsSpecialActive = true;
		base.Show(param);
		LimitedOfferData offer = LimitedOfferLoader.GetOfferData();
		labelName.text = offer.name;
		labelPrice.text = offer.price;
		labelGem.text = offer.gem.ToString();
		labelGold.text = offer.gold.ToString();
	}

	public override void Hide(object param)
	{
		base.Hide(param);
		Adunion4Unity.IsSpecialActive = false;
		Adunion4Unity.Instance.showMainMenuIcon();
	}

	protected override void ButtonOnClicked(GameObject button)
	{
		if (button == buttonBuy.gameObject)
		{
			AudioController.GetInstance().PlaySound(AudioName.ui_button_normal);
			LimitedOfferData offer = LimitedOfferLoader.GetOfferData();
			// The callback is registered before Pay, so the payment answer reaches this window.
			AdPayCallback.Instance.SetCallback(PayCallback);
			Adunion4Unity.Instance.Pay(offer.payID, offer.name);
		}
		base.ButtonOnClicked(button);
	}

	// Paid: credit the offer; the pay also set "NoAds", so the offer is not shown again.
	private void PayCallback(string payStr)
	{
		// Reads the offer again, adds its gems and gold, refreshes the money bar, closes the
		// window and has the main menu recheck the offer.
		LimitedOfferData offer = LimitedOfferLoader.GetOfferData();
		GameDataSave.AddGem(offer.gem);
		GameDataSave.AddGold(offer.gold);
		UI_Manage.GetInstance().uiCommon.uiBackMoneyBlood.UpdateMoney();
		UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_SpecialOffer_Hide, null);
		UI_Manage.GetInstance().uiMainMenuCreator.CheckSpecialOffer();
	}
}
