/// <summary>
/// Plain window: the base does all the work, and back sends UMM_QuickDraw_Hide.
/// </summary>
public class UI_QuickDraw : UI_Window<UI_QuickDraw>
{
	protected override UI_Manage_Message HideMessage { get { return UI_Manage_Message.UMM_QuickDraw_Hide; } }
}
