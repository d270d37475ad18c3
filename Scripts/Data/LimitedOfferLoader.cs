using UnityEngine;

// The limited-time offer, sold through Adunion4Unity.Pay(payID).
public class LimitedOfferData
{
	public int payID;
	public string name;
	public string price;
	public int gem;
	public int gold;
}

public static class LimitedOfferLoader
{
	private static LimitedOfferData offer;

	public static LimitedOfferData GetOfferData()
	{
		if (offer == null)
		{
			// This file holds one object rather than a list of rows, so it does not use OriTable.
			offer = DataTables.Read<LimitedOfferData>("LimitedOffer");
		}
		return offer;
	}

	// A paid offer sets "NoAds" (AdPayCallback.CheckADFree: every pay id but 0 and 6), so it is not offered again.
	public static bool CanShowSpecialOffer()
	{
		// "NoAds" is read straight from PlayerPrefs with default 0, not through GameDataSave.
		return GetOfferData() != null && PlayerPrefs.GetInt("NoAds", 0) == 0;
	}
}
