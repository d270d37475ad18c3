/*
 * Shows the hint text for a tutorial step and keeps that step as current. The panel hides when the
 * step is FinishedAll.
 */
using UnityEngine;

public class UI_Tutorial : MonoBehaviour
{
	public UILabel labelWords;

	private TutorialStep curStep = TutorialStep.FinishedAll;

	public void SetTutorialShow(TutorialStep step)
	{
		curStep = step;
		if (step == TutorialStep.FinishedAll)
		{
			gameObject.SetActiveRecursively(false);
			return;
		}
		labelWords.text = GetWords(step);
		gameObject.SetActiveRecursively(true);
	}

	public TutorialStep GetCurStep()
	{
		return curStep;
	}

	public void Hide()
	{
		// This also records FinishedAll as the current step, so a later RecoverWordsList keeps the
		// panel hidden.
		SetTutorialShow(TutorialStep.FinishedAll);
	}

	public void RecoverWordsList()
	{
		SetTutorialShow(curStep);
	}

	private string GetWords(TutorialStep step)
	{
		switch (step)
		{
			case TutorialStep.MainMenuStart:
				return "Tap START to begin your adventure!";
			case TutorialStep.MapItem0_Expand:
			case TutorialStep.MapItem1_Expand:
			case TutorialStep.MapItem2_Expand:
			case TutorialStep.MapItem3_Expand:
			case TutorialStep.MapItem4_Expand:
				return "Your goods are kept in the backpack. Tap to continue.";
			case TutorialStep.MissionFailedCloseGiveUp:
				return "Don't give up! Continue the mission and try again.";
			case TutorialStep.MissionFailedBuyWeapon:
				return "Buy a better weapon in the store!";
		}
		// Steps not listed get an empty string, but SetTutorialShow still shows the panel for
		// them.
		return "";
	}
}
