using UnityEngine;

// A pack the store sells: its pay id and name (the pay string), its price and how many gems / gold it gives.
public class StorePack
{
	public UIButton button;
	public int payID;
	public string name;
	public string price;
	/// <summary>
	/// Gems for a gem pack, gold for a gold pack.
	/// </summary>
	public int number;
}

// Opens over its caller (StoreParam) on the tab of the money asked for; back just closes it.
public class UI_Store : UI_Window<UI_Store>
{
	public UIButton buttonGemTab;
	public UIButton buttonGoldTab;
	public GameObject objectGemPacks;
	public GameObject objectGoldPacks;
	public StorePack[] gemPacks;
	public StorePack[] goldPacks;

	protected override UI_Manage_Message HideMessage { get { return UI_Manage_Message.UMM_Store_Hide; } }

	protected override void Start()
	{
		base.Start();
		UIEventListener.Get(buttonGemTab.gameObject).onClick = ButtonOnClicked;
		UIEventListener.Get(buttonGoldTab.gameObject).onClick = ButtonOnClicked;
		foreach (StorePack pack in gemPacks)
		{
			InitPack(pack);
		}
		foreach (StorePack pack in goldPacks)
		{
			InitPack(pack);
		}
	}

	private void InitPack(StorePack pack)
	{
		// The pack button shows its name, two spaces, then its price.
		pack.button.GetComponent<UILabel>().text = pack.name + "  " + pack.price;
		UIEventListener.Get(pack.button.gameObject).onClick = ButtonOnClicked;
	}

	public override void Show(object param)
	{
		base.Show(param);
		// param must be a StoreParam; null throws NullReferenceException and another type throws
		// InvalidCastException.
		ShowTab(((StoreParam)param).priceType);
	}

	private void ShowTab(PriceType type)
	{
		// At most one pack group is active; any other PriceType hides both.
		objectGemPacks.SetActiveRecursively(type == PriceType.Gem);
		objectGoldPacks.SetActiveRecursively(type == PriceType.Gold);
	}

	protected override void ButtonOnClicked(GameObject button)
	{
		if (button == buttonGemTab.gameObject || button == buttonGoldTab.gameObject)
		{
			AudioController.GetInstance().PlaySound(AudioName.ui_button_paper);
			ShowTab(button == buttonGemTab.gameObject ? PriceType.Gem : PriceType.Gold);
		}
		// Every click is checked against all packs, after the tab check.
		foreach (StorePack pack in gemPacks)
		{
			if (button == pack.button.gameObject)	Buy(pack);
		}
		foreach (StorePack pack in goldPacks)
		{
			if (button == pack.button.gameObject)	Buy(pack);
		}
		base.ButtonOnClicked(button);
	}

	private void Buy(StorePack pack)
	{
		AudioController.GetInstance().PlaySound(AudioName.ui_button_normal);
		AdPayCallback.Instance.SetCallback(PayCallback);
		Adunion4Unity.Instance.Pay(pack.payID, pack.name);
	}

	// A paid answer carries the pay string: the pack's name.
	private void PayCallback(string payStr)
	{
		// Matching is by name: two packs with one name are both credited, no match credits
		// nothing, and the money label refreshes either way.
		foreach (StorePack pack in gemPacks)
		{
			if (pack.name == payStr)	GameDataSave.AddGem(pack.number);
		}
		foreach (StorePack pack in goldPacks)
		{
			if (pack.name == payStr)	GameDataSave.AddGold(pack.number);
		}
		UI_Manage.GetInstance().uiCommon.uiBackMoneyBlood.UpdateMoney();
	}
}
