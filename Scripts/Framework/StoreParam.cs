/// <summary>
/// This carries a store's price type and the window that opened it.
/// </summary>
public class StoreParam
{
	public PriceType priceType;
	public UIWindows whichCallMe;

	public StoreParam(PriceType type, UIWindows _whichCallMe)
	{
		priceType = type;
		whichCallMe = _whichCallMe;
	}
}
