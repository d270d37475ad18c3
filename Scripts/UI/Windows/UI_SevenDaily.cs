/*
 * Daily bonus window: Show prints the day's gold and gems. Claim credits them, counts one more
 * claimed day, stamps today's server day and closes the window. IsDailyActive is true while the
 * window shows; hiding clears it, shows the main menu icon and refreshes the menu's bonus point.
 */
using UnityEngine;

// One reward a server day, the seven rewards in turn; the day is how many days were claimed (saved under
// "DailyBonusDays"), modulo seven. Opens over the main menu.
public class UI_SevenDaily : UI_Window<UI_SevenDaily>
{
	public UIButton buttonClaim;
	public UILabel labelReward;
	/// <summary>
	/// Both arrays need at least seven entries, because Day returns 0 to 6.
	/// </summary>
	public int[] rewardGold = { 500, 800, 1000, 1500, 2000, 2500, 3000 };
	public int[] rewardGem = { 0, 0, 5, 0, 10, 0, 20 };

	protected override UI_Manage_Message HideMessage { get { return UI_Manage_Message.UMM_SevenDaily_Hide; } }

	protected override void Start()
	{
		base.Start();
		UIEventListener.Get(buttonClaim.gameObject).onClick = ButtonOnClicked;
	}

	private int Day()
	{
		// For example, 9 claimed days give 2, shown as "Day 3: 1000 Gold 5 Gem".
		return GameDataSave.GetInt("DailyBonusDays") % 7;
	}

	public override void Show(object param)
	{
		Adunion4Unity.IsDailyActive = true;
		base.Show(param);
		int day = Day();
		labelReward.text = "Day " + (day + 1) + ": " + rewardGold[day] + " Gold  " + rewardGem[day] + " Gem";
	}

	public override void Hide(object param)
	{
		base.Hide(param);
		Adunion4Unity.IsDailyActive = false;
		Adunion4Unity.Instance.showMainMenuIcon();
		UI_Manage.GetInstance().uiMainMenuCreator.UpdateSevenBonusPoint();
	}

	public override void EnableButtons()
	{
		base.EnableButtons();
		// Runs after base enables every button, then turns Claim off unless server time is ready
		// and today's server day is not the last one claimed.
		buttonClaim.isEnabled = MathfVec.ServeTimeReady() && GameDataSave.DailuBonusRewardDay != MathfVec.GetServeDayTime();
	}

	protected override void ButtonOnClicked(GameObject button)
	{
		if (button == buttonClaim.gameObject)
		{
			AudioController.GetInstance().PlaySound(AudioName.ui_chestopen);
			int day = Day();
			GameDataSave.AddGold(rewardGold[day]);
			GameDataSave.AddGem(rewardGem[day]);
			GameDataSave.SetInt("DailyBonusDays", GameDataSave.GetInt("DailyBonusDays") + 1);
			GameDataSave.DailuBonusRewardDay = MathfVec.GetServeDayTime();
			UI_Manage.GetInstance().uiCommon.uiBackMoneyBlood.UpdateMoney();
			UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_SevenDaily_Hide, null);
		}
		base.ButtonOnClicked(button);
	}
}
