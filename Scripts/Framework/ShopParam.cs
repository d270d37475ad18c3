/// <summary>
/// This carries a shop window, the window that opened it, and optional mission parameters.
/// </summary>
public class ShopParam
{
	public ShopWindow shopWindow;
	public UIWindows whichCallMe;
	public UIMissionRelatePara missionRelatePara;

	public ShopParam(ShopWindow window, UIWindows _whichCallMe, UIMissionRelatePara para = null)
	{
		shopWindow = window;
		whichCallMe = _whichCallMe;
		missionRelatePara = para;
	}
}
