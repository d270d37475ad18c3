/// <summary>
/// Plain window: the base does all the work, and back sends UMM_HorseRide_Hide.
/// </summary>
public class UI_HorseRide : UI_Window<UI_HorseRide>
{
	protected override UI_Manage_Message HideMessage { get { return UI_Manage_Message.UMM_HorseRide_Hide; } }
}
