// Shows the current main quest; UpdateState follows it when the mission changes.
public class UI_ReplayMission : UI_Window<UI_ReplayMission>
{
	public UILabel labelMission;

	protected override UI_Manage_Message HideMessage { get { return UI_Manage_Message.UMM_ReplayMission_Hide; } }

	public override void Show(object param)
	{
		base.Show(param);
		UpdateState();
	}

	public void UpdateState()
	{
		// Skipped while hidden; Show calls it after isShowing is set, so the label fills on open.
		if (isShowing)
		{
			labelMission.text = MissionString.MissionMainTitle[GameDataSave.MissionMainID];
		}
	}
}
