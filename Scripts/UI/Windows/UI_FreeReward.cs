/*
 * Free-gold window: shows rewardGold, which is 500 unless set in the inspector. Claim credits the
 * gold, counts the claim for the server day, refreshes the money bar and closes the window.
 */
using UnityEngine;

// Free gold for a poor player after a mini game, twice a server day (UI_DartGameOver / UI_TwentyOneGameOver).
public class UI_FreeReward : UI_Window<UI_FreeReward>
{
	public UIButton buttonClaim;
	public UILabel labelGold;
	public int rewardGold = 500;

	protected override UI_Manage_Message HideMessage { get { return UI_Manage_Message.UMM_FreeReward_Hide; } }

	protected override void Start()
	{
		base.Start();
		UIEventListener.Get(buttonClaim.gameObject).onClick = ButtonOnClicked;
	}

	public override void Show(object param)
	{
		base.Show(param);
		labelGold.text = rewardGold.ToString();
	}

	protected override void ButtonOnClicked(GameObject button)
	{
		if (button == buttonClaim.gameObject)
		{
			AudioController.GetInstance().PlaySound(AudioName.ui_chestopen);
			int today = MathfVec.GetServeDayTime();
			// A claim on a new server day resets the count first, so two claims on the same day
			// leave FreeRewardTimes at 2.
			if (GameDataSave.LastFreeRewardDay != today)
			{
				GameDataSave.LastFreeRewardDay = today;
				GameDataSave.FreeRewardTimes = 0;
			}
			GameDataSave.FreeRewardTimes++;
			GameDataSave.AddGold(rewardGold);
			UI_Manage.GetInstance().uiCommon.uiBackMoneyBlood.UpdateMoney();
			UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_FreeReward_Hide, null);
		}
		base.ButtonOnClicked(button);
	}
}
