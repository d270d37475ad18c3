/// <summary>
/// Plain window: the base does all the work, and back sends UMM_ShootPractice_Hide.
/// </summary>
public class UI_ShootPractice : UI_Window<UI_ShootPractice>
{
	protected override UI_Manage_Message HideMessage { get { return UI_Manage_Message.UMM_ShootPractice_Hide; } }
}
