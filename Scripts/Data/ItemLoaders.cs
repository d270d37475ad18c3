/*
 * Describes each shop item kind as a row type plus a loader over a table read lazily from a JSON
 * file under Resources/Data, with ownership kept as PlayerPrefs flags. Loaders find rows by id
 * with a linear search and return a new realtime object per call; since such an object holds
 * nothing but its key prefix, two objects for the same id read and write the same key. Chest flags
 * instead use one shared BoxRealtimeData. Gun and bullet types appear in their tables as enum
 * member names and are converted to ints on load.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

// Shop items. A price of 0 in one currency means the item is sold for the other one (both 0: free).
public class ItemOriData : OriData
{
	public string name;
	public int price_gold;
	public int price_gem;
}

// Whether the player owns an item, saved under "<kind><id>_own".
public class OwnRealtimeData : RealtimeData
{
	/// <summary>
	/// The key becomes kind + id + "_own", e.g. GunRealtimeData(100).own reads "Gun100_own", which
	/// GameDataSave defaults to 1, so that gun is owned by a new player.
	/// </summary>
	public OwnRealtimeData(string kind, int id) : base(kind + id + "_")
	{
	}

	public bool own { get { return GetBool(); } set { SetBool(value); } }
}

public class GunOriData : ItemOriData
{
	/// <summary>
	/// The table holds a GunType name such as "DoubleGun", stored here as its number (1); an
	/// unknown name or a numeric token makes loading the Guns table throw.
	/// </summary>
	[JsonConverter(typeof(EnumNameConverter<GunType>))]
	public int gun_type;
	public int bullet_ID;
}

public class GunRealtimeData : OwnRealtimeData
{
	public GunRealtimeData(int id) : base("Gun", id)
	{
	}
}

public static class GunLoader
{
	private static OriTable<GunOriData> table = new OriTable<GunOriData>("Guns");

	/// <summary>
	/// Returns null when no row has this id.
	/// </summary>
	public static GunOriData GetGunOriData(int id)
	{
		return table.Get(id);
	}

	public static GunRealtimeData GetGunRealtimeData(int id)
	{
		// A new object per call is enough because the state lives in PlayerPrefs, not in the
		// object.
		return new GunRealtimeData(id);
	}

	public static List<int> GetGunKindIDs()
	{
		// Ids come back in table row order.
		return table.IDs();
	}

	// Owns a gun that cost at least this much gold or gems.
	public static bool HasBuyedGoodWeapon(int gold, int gem)
	{
		// Checks every row, reading each gun's own flag. Example: an owned gun priced 0 gold and
		// 50 gems passes (2000, 40) because 50 >= 40; a 0 for either argument lets any owned gun
		// with a price of 0 or more pass.
		return table.Rows.Exists(gun => GetGunRealtimeData(gun.id).own && (gun.price_gold >= gold || gun.price_gem >= gem));
	}
}

public class KnifeOriData : ItemOriData
{
}

public class KnifeRealtimeData : OwnRealtimeData
{
	public KnifeRealtimeData(int id) : base("Knife", id)
	{
	}
}

public static class KnifeLoader
{
	private static OriTable<KnifeOriData> table = new OriTable<KnifeOriData>("Knives");

	public static KnifeOriData GetKnifeOriData(int id)
	{
		return table.Get(id);
	}

	public static KnifeRealtimeData GetKnifeRealtimeData(int id)
	{
		return new KnifeRealtimeData(id);
	}

	public static List<int> GetKnifeKindIDs()
	{
		return table.IDs();
	}
}

// Rows go head, body, pants, head, ... (the shop list relies on that order).
public class ClothesOriData : ItemOriData
{
	/// <summary>
	/// Per the shop comment in MyString, this is the index into ClothesUIName.
	/// </summary>
	public int src_index;
	public int hp;
}

public class ClothesRealtimeData : OwnRealtimeData
{
	public ClothesRealtimeData(int id) : base("Clothes", id)
	{
	}
}

public static class ClothesLoader
{
	private static OriTable<ClothesOriData> table = new OriTable<ClothesOriData>("Clothes");

	/// <summary>
	/// Looks up by the id column, not by row position.
	/// </summary>
	public static ClothesOriData GetClothesOriDataID(int id)
	{
		return table.Get(id);
	}

	public static ClothesRealtimeData GetClothesRealtimeData(int id)
	{
		return new ClothesRealtimeData(id);
	}

	public static List<int> GetClothesKindIDs()
	{
		return table.IDs();
	}
}

public class HorseOriData : ItemOriData
{
}

public class HorseRealtimeData : OwnRealtimeData
{
	public HorseRealtimeData(int id) : base("Horse", id)
	{
	}
}

public static class HorseLoader
{
	private static OriTable<HorseOriData> table = new OriTable<HorseOriData>("Horses");

	public static HorseOriData GetHorseOriDataID(int id)
	{
		return table.Get(id);
	}

	public static HorseRealtimeData GetHorseRealtimeData(int id)
	{
		return new HorseRealtimeData(id);
	}

	public static List<int> GetHorseKindIDs()
	{
		return table.IDs();
	}
}

// Bullets are sold by gold, sell_num at a time; how many the player holds is in GameDataSave.
public class BulletOriData : ItemOriData
{
	public int sell_num;
	/// <summary>
	/// Read by BulletType member name through the same converter as gun_type.
	/// </summary>
	[JsonConverter(typeof(EnumNameConverter<BulletType>))]
	public int bullet_type;
}

public static class BulletLoader
{
	private static OriTable<BulletOriData> table = new OriTable<BulletOriData>("Bullets");

	public static BulletOriData GetBulletOriData(int id)
	{
		return table.Get(id);
	}

	public static List<int> GetBulletKindIDs()
	{
		return table.IDs();
	}
}

public class BloodOriData : ItemOriData
{
}

public static class BloodLoader
{
	private static OriTable<BloodOriData> table = new OriTable<BloodOriData>("Bloods");

	public static BloodOriData GetBloodOriData(int id)
	{
		return table.Get(id);
	}

	public static List<int> GetBloodKindIDs()
	{
		return table.IDs();
	}
}

public class BoxOriData : ItemOriData
{
	/// <summary>
	/// Read through the shared options' JsonStringEnumConverter, so the table gives the member name
	/// such as "Silver".
	/// </summary>
	public BoxType boxType;
}

// Chest rewards kept to be collected later (the shop shows "Open").
public class BoxRealtimeData : RealtimeData
{
	/// <summary>
	/// With this prefix the flags are saved as "Box_HasLaterRewardWooden" and so on.
	/// </summary>
	public BoxRealtimeData() : base("Box_")
	{
	}

	public bool HasLaterRewardWooden { get { return GetBool(); } set { SetBool(value); } }
	public bool HasLaterRewardBronze { get { return GetBool(); } set { SetBool(value); } }
	public bool HasLaterRewardSilver { get { return GetBool(); } set { SetBool(value); } }
	public bool HasLaterRewardGold { get { return GetBool(); } set { SetBool(value); } }
}

public static class BoxLoader
{
	private static OriTable<BoxOriData> table = new OriTable<BoxOriData>("Boxes");
	/// <summary>
	/// One shared instance, unlike the per-id ownership objects the other loaders create on each
	/// call.
	/// </summary>
	private static BoxRealtimeData realtime = new BoxRealtimeData();

	public static BoxOriData GetBoxOriData(int id)
	{
		return table.Get(id);
	}

	public static BoxRealtimeData GetBoxRealtimeData()
	{
		return realtime;
	}

	public static List<int> GetBoxKindIDs()
	{
		return table.IDs();
	}
}
