/// <summary>
/// MyPlayerLoader hands out one shared MyPlayerRealtimeData, created when the class is first used.
/// That object reads and writes each player value under the "Player_" key prefix. Maximum blood is
/// not stored: it is worked out each time from a base value plus the hp of the worn head, body and
/// pant clothes.
/// </summary>
public static class MyPlayerLoader
{
	private static MyPlayerRealtimeData player = new MyPlayerRealtimeData();

	public static MyPlayerRealtimeData GetMyPlayerRealtimeData()
	{
		return player;
	}
}

// Blood and what the player has equipped; long_gun_ID is -1 until a long gun is equipped.
public class MyPlayerRealtimeData : RealtimeData
{
	private const int BASE_BLOOD = 100;

	public MyPlayerRealtimeData() : base("Player_")
	{
	}

	public int current_blood { get { return Get(); } set { Set(value); } }

	// The worn clothes add their hp.
	public int max_blood
	{
		get
		{
			// Each read looks the three clothes up again. For example, 100 + 10 + 20 + 5 = 135.
			return BASE_BLOOD + ClothesLoader.GetClothesOriDataID(head_ID).hp + ClothesLoader.GetClothesOriDataID(body_ID).hp
				+ ClothesLoader.GetClothesOriDataID(pant_ID).hp;
		}
	}

	public int head_ID { get { return Get(); } set { Set(value); } }
	public int body_ID { get { return Get(); } set { Set(value); } }
	public int pant_ID { get { return Get(); } set { Set(value); } }
	public int pistol_ID { get { return Get(); } set { Set(value); } }
	public int long_gun_ID { get { return Get(); } set { Set(value); } }
	public int knife_ID { get { return Get(); } set { Set(value); } }
	public int horse_ID { get { return Get(); } set { Set(value); } }
	public int gun_kind_ID { get { return Get(); } set { Set(value); } }
	public bool isUsingGun { get { return GetBool(); } set { SetBool(value); } }
}
