/*
 * Each check reads GAME_DEVICE_TIER afresh and lowercases it, so "VeryBad" counts as "verybad".
 * Any value other than "normal", even an unknown one, turns on UI destroying and dynamic loading
 * and hides the shop player and horse models; only "verybad" hides the weapon model.
 */
using System;

// Device tier from GAME_DEVICE_TIER: "verybad", "bad" or (default) "normal".
public static class GameSystemSetting
{
	private static string Tier()
	{
		string tier = Environment.GetEnvironmentVariable("GAME_DEVICE_TIER");
		return string.IsNullOrEmpty(tier) ? "normal" : tier.ToLower();
	}

	public static bool IsVeryBadPhone()
	{
		return Tier() == "verybad";
	}

	public static bool ShouldDestroyUIWhenLoad()
	{
		return Tier() != "normal";
	}

	public static bool ShouldDynamicLoadUI()
	{
		return Tier() != "normal";
	}

	public static bool ShouldShowShopWeaponModel()
	{
		return !IsVeryBadPhone();
	}

	public static bool ShouldShowShopPlayerModel()
	{
		return Tier() == "normal";
	}

	public static bool ShouldShowShopHorseModel()
	{
		return Tier() == "normal";
	}
}
