/*
 * Stores the player's progress as ints in PlayerPrefs, where any key never written falls back to a
 * built-in new-player table, so a fresh install starts with 1000 gold, 20 gems, pistol id 100
 * equipped and Gun100_own, Knife0_own and Horse0_own set without any setup step. The typed
 * properties take their key from their own name through the private Get and Set helpers, and
 * booleans are kept as 1 or 0. The public GetInt and SetInt serve the realtime-data classes and
 * achievement flags, which share the same default table.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

// The player's saved state. Every value lives in PlayerPrefs under its own key (the property's name,
// realtime data under "<prefix><property>") and is written as soon as it is set.
public static class GameDataSave
{
	// A new player: any key not listed starts at 0 (false).
	private static Dictionary<string, int> NewPlayer = new Dictionary<string, int>
	{
		{ "Gold", 1000 }, { "Gem", 20 },
		{ "PistolBullet", 30 }, { "PistolBulletMax", 60 },
		{ "ShotgunBullet", 10 }, { "ShotgunBulletMax", 30 },
		{ "RilfeBullet", 10 }, { "RilfeBulletMax", 30 },
		{ "MinBloodCurNum", 2 }, { "MinBloodMaxNum", 5 },
		{ "MaxBloodCurNum", 0 }, { "MaxBloodMaxNum", 3 },
		{ "CurrentSceneID", (int)GameScenes.NoviceVillage },
		{ "Player_current_blood", 100 }, { "Player_isUsingGun", 1 },
		{ "Player_pistol_ID", 100 }, { "Player_gun_kind_ID", 100 }, { "Player_long_gun_ID", -1 },
		{ "Player_knife_ID", 0 }, { "Player_horse_ID", 0 },
		{ "Player_head_ID", 0 }, { "Player_body_ID", 1 }, { "Player_pant_ID", 2 },
		{ "Gun100_own", 1 }, { "Knife0_own", 1 }, { "Horse0_own", 1 },
		{ "Clothes0_own", 1 }, { "Clothes1_own", 1 }, { "Clothes2_own", 1 },
	};

	/// <summary>
	/// TryGetValue leaves value at 0 for keys not in the table, and PlayerPrefs returns it only
	/// when the key was never saved; e.g. "Gold" reads 1000 until saved, "Gem" reads 5 after
	/// SaveGem(5).
	/// </summary>
	public static int GetInt(string key)
	{
		int value;
		NewPlayer.TryGetValue(key, out value);
		return PlayerPrefs.GetInt(key, value);
	}

	public static void SetInt(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
	}

	/// <summary>
	/// CallerMemberName makes the key the calling property's name, so renaming a property such as
	/// RilfeBullet changes its key and orphans saved values.
	/// </summary>
	private static int Get([CallerMemberName] string key = null)
	{
		return GetInt(key);
	}

	private static void Set(int value, [CallerMemberName] string key = null)
	{
		SetInt(key, value);
	}

	private static bool GetBool([CallerMemberName] string key = null)
	{
		// Only a stored 1 is true; any other number reads false.
		return GetInt(key) == 1;
	}

	private static void SetBool(bool value, [CallerMemberName] string key = null)
	{
		SetInt(key, value ? 1 : 0);
	}

	// Money
	public static int Gold { get { return Get(); } }
	/// <summary>
	/// Read-only; changes go through AddGem or SaveGem, which write the literal key "Gem", so that
	/// literal must match this property's name.
	/// </summary>
	public static int Gem { get { return Get(); } }

	public static void AddGold(int n)
	{
		// Reads then writes the total; a negative n subtracts, and the sum is stored without
		// clamping.
		SaveGold(Gold + n);
	}

	public static void AddGem(int n)
	{
		SaveGem(Gem + n);
	}

	public static void SaveGold(int n)
	{
		SetInt("Gold", n);
	}

	public static void SaveGem(int n)
	{
		SetInt("Gem", n);
	}

	// Supplies
	public static int PistolBullet { get { return Get(); } set { Set(value); } }
	/// <summary>
	/// Starting maxima are 60, 30 and 30; the setters store any value without comparing a count
	/// with its maximum.
	/// </summary>
	public static int PistolBulletMax { get { return Get(); } set { Set(value); } }
	public static int ShotgunBullet { get { return Get(); } set { Set(value); } }
	public static int ShotgunBulletMax { get { return Get(); } set { Set(value); } }
	public static int RilfeBullet { get { return Get(); } set { Set(value); } }
	public static int RilfeBulletMax { get { return Get(); } set { Set(value); } }
	public static int MinBloodCurNum { get { return Get(); } set { Set(value); } }
	public static int MinBloodMaxNum { get { return Get(); } set { Set(value); } }
	public static int MaxBloodCurNum { get { return Get(); } set { Set(value); } }
	public static int MaxBloodMaxNum { get { return Get(); } set { Set(value); } }

	// Scenes and missions
	public static int CurrentSceneID { get { return Get(); } set { Set(value); } }
	/// <summary>
	/// Not in the default table, so it reads 0 until SaveAssetBundleSceneVersion writes it under
	/// the same literal key.
	/// </summary>
	public static int AssetBundleSceneVersion { get { return Get(); } }

	public static void SaveAssetBundleSceneVersion(int v)
	{
		SetInt("AssetBundleSceneVersion", v);
	}

	public static bool ReceivedCurMissionMain { get { return GetBool(); } set { SetBool(value); } }
	public static int MissionMainID { get { return Get(); } set { Set(value); } }
	public static int MissionBranchID { get { return Get(); } set { Set(value); } }

	// Tutorials and first-time hints
	public static bool HasPlayedTutorial { get { return GetBool(); } set { SetBool(value); } }
	public static bool TutorialMapFinshed { get { return GetBool(); } set { SetBool(value); } }
	public static bool TutorialStoreFinshed { get { return GetBool(); } set { SetBool(value); } }
	public static bool HasPlayedDartTutorial { get { return GetBool(); } set { SetBool(value); } }
	public static bool HasShow21Help { get { return GetBool(); } set { SetBool(value); } }
	public static bool Has21InsuranceHints { get { return GetBool(); } set { SetBool(value); } }
	public static bool HasPlayedCloseGiveUp { get { return GetBool(); } set { SetBool(value); } }
	public static bool HasPlayedBuyWeapon { get { return GetBool(); } set { SetBool(value); } }
	public static bool HasShownBuyBulletTutorial { get { return GetBool(); } set { SetBool(value); } }
	public static bool ClickedMoregames { get { return GetBool(); } set { SetBool(value); } }
	public static bool ShouldRevival { get { return GetBool(); } set { SetBool(value); } }

	// Day stamps (day numbers) and per-day counters
	public static int FreeRevivalDayTime { get { return Get(); } set { Set(value); } }
	/// <summary>
	/// These stamps default to 0 when never written, and a present-day clock never gives day number
	/// 0.
	/// </summary>
	public static int FreeRevivalTimesToday { get { return Get(); } set { Set(value); } }
	public static int LastFreeRewardDay { get { return Get(); } set { Set(value); } }
	public static int FreeRewardTimes { get { return Get(); } set { Set(value); } }
	public static int LTO_ShowDay { get { return Get(); } set { Set(value); } }
	public static int DailuBonusRewardDay { get { return Get(); } set { Set(value); } }
}
