// UI texts and sprite-name tables.
public static class MyString
{
	public static string CommonGemName = "common_gem";
	public static string CommonGoldName = "common_gold";
	public static string NeedNetwork = "Network needed! Please check your connection.";
	public static string NotSupport = "Not supported on this device.";
	public static string NoHorse = "You have no horse! Buy one in the store.";
	public static string PackageIsFull = "Your package is full!";
	public static string SpecMisFinishedUIname = "special_mission_finished";
	public static string SpecMisNoHaveUIname = "special_mission_none";

	/// <summary>
	/// Holds three lines, as does PlayerDieDescribe2, so indexes must stay within 0–2.
	/// </summary>
	public static string[] PlayerDieDescribe1 = {
		"You were shot down.",
		"The outlaws got you this time.",
		"Dust in your eyes, lead in your chest."
	};
	public static string[] PlayerDieDescribe2 = {
		"Get up, cowboy, the job is not done!",
		"A real gunslinger never gives up.",
		"Have a drink and try again."
	};

	// Indexed by the item's place in its shop list (clothes by src_index).
	public static string[] ClothesUIName = Names("shop_clothes_", 12);
	/// <summary>
	/// Four entries, shop_box_0 to shop_box_3; the other tables here have 6, 8 or 16.
	/// </summary>
	public static string[] BoxsUIName = Names("shop_box_", 4);
	public static string[] UIShopWeaponName = Names("shop_weapon_", 16);
	public static string[] HorsesUIName = Names("shop_horse_", 8);
	public static string[] BulletsBloodUIName = Names("shop_supply_", 6);
	public static string[] UIPlayingWeaponName = Names("playing_weapon_", 16);

	/// <summary>
	/// Builds prefix plus index for 0..count-1, e.g. Names("shop_box_", 4) gives "shop_box_0" to
	/// "shop_box_3"; a count of 0 gives an empty array and a negative count throws
	/// OverflowException.
	/// </summary>
	public static string[] Names(string prefix, int count)
	{
		string[] names = new string[count];
		for (int i = 0; i < count; i++)
			names[i] = prefix + i;
		return names;
	}
}
