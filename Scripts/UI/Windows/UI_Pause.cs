// The game stands still while the pause window shows; back resumes.
public class UI_Pause : UI_Window<UI_Pause>
{
	protected override UI_Manage_Message HideMessage { get { return UI_Manage_Message.UMM_Pause_Hide; } }

	public override void Show(object param)
	{
		base.Show(param);
		// Time stops after base.Show has started the show animation.
		GameCtrl.SetTimeScale(0);
	}

	public override void Hide(object param)
	{
		base.Hide(param);
		GameCtrl.RecoverTimeScale();
	}

	public bool IsShowing()
	{
		return isShowing;
	}

	// A window opened over the pause (achievements) recovers the time scale when it closes: stand still again.
	public void UpdateState()
	{
		// Only while shown; a hidden pause leaves the recovered scale alone.
		if (isShowing)
		{
			GameCtrl.SetTimeScale(0);
		}
	}
}
