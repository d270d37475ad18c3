/*
 * Shows one achievement row from the AchievementLoader data picked by Show's index and lets the
 * player claim its reward. UpdateState fills the labels and shows the reward button only in
 * CanReward and the complete marker only in Complete. A click claims the reward, refreshes the
 * money display and asks the parent list to refresh.
 */
using UnityEngine;

public class UI_Achievement_Item : MonoBehaviour
{
	public UILabel labelName;
	public UILabel labelDescribe;
	public UILabel labelProgress;
	public UILabel labelReward;
	public UIButton buttonReward;
	public GameObject objectComplete;

	private UI_Achievement uiParent;
	private int index;

	void Start()
	{
		UIEventListener.Get(buttonReward.gameObject).onClick = ButtonOnClicked;
	}

	public void Show(UI_Achievement parent, int _index)
	{
		uiParent = parent;
		index = _index;
		UpdateState();
	}

	public void UpdateState()
	{
		AchievementOriData data = AchievementLoader.GetAchievementOriData(index);
		AchievementState state = AchievementLoader.GetAchievementState(index);
		labelName.text = data.name;
		labelDescribe.text = data.describe;
		// Progress is capped at the target, so 15 of 10 shows as 10/10.
		labelProgress.text = Mathf.Min(AchievementLoader.GetAchievementProgress(index), data.target) + "/" + data.target;
		labelReward.text = "x" + data.reward_gem;
		buttonReward.gameObject.SetActiveRecursively(state == AchievementState.CanReward);
		objectComplete.SetActiveRecursively(state == AchievementState.Complete);
	}

	public void EnableButtons()
	{
		buttonReward.isEnabled = true;
	}

	public void DisableButtons()
	{
		buttonReward.isEnabled = false;
	}

	private void ButtonOnClicked(GameObject button)
	{
		AudioController.GetInstance().PlaySound(AudioName.ui_button_normal, 1);
		AchievementLoader.RewardAchievement(index);
		UI_Manage.GetInstance().uiCommon.uiBackMoneyBlood.UpdateMoney();
		uiParent.UpdateState();
	}
}
