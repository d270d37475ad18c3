/// <summary>
/// Plain window: the base does all the work, and back sends UMM_Warnning_Hide.
/// </summary>
public class UI_Warnning : UI_Window<UI_Warnning>
{
	protected override UI_Manage_Message HideMessage { get { return UI_Manage_Message.UMM_Warnning_Hide; } }
}
