/// <summary>
/// Plain window: the base does all the work, and back sends UMM_Rate_Hide.
/// </summary>
public class UI_Rate : UI_Window<UI_Rate>
{
	protected override UI_Manage_Message HideMessage { get { return UI_Manage_Message.UMM_Rate_Hide; } }
}
