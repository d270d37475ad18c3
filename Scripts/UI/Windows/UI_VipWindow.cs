/// <summary>
/// Plain window: the base does all the work, and back sends UMM_VipWindow_Hide.
/// </summary>
public class UI_VipWindow : UI_Window<UI_VipWindow>
{
	protected override UI_Manage_Message HideMessage { get { return UI_Manage_Message.UMM_VipWindow_Hide; } }
}
