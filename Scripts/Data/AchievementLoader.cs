// An achievement is reached when its counter (a member of AchievementRealtimeData) gets to target.
public class AchievementOriData : OriData
{
	public string name;
	public string describe;
	/// <summary>
	/// Must match an AchievementRealtimeData property name exactly: progress is read from "Ach_" +
	/// counter, the same key that property writes, e.g. "play_dart_num" reads "Ach_play_dart_num".
	/// </summary>
	public string counter;
	public int target;
	public int reward_gem;
}

// Counters the mini-games and the chests raise; saved under "Ach_<counter>".
public class AchievementRealtimeData : RealtimeData
{
	public AchievementRealtimeData() : base("Ach_")
	{
	}

	/// <summary>
	/// CallerMemberName makes each key "Ach_" plus the property name, so renaming a property
	/// changes its key and leaves saved progress under the old one.
	/// </summary>
	public int play_blackjack_num { get { return Get(); } set { Set(value); } }
	public int get_blackjack_num { get { return Get(); } set { Set(value); } }
	public int play_dart_num { get { return Get(); } set { Set(value); } }
	public int finish_dart_in_2_round { get { return Get(); } set { Set(value); } }
	public int open_chest_num { get { return Get(); } set { Set(value); } }
}

public static class AchievementLoader
{
	private static OriTable<AchievementOriData> table = new OriTable<AchievementOriData>("Achievements");
	private static AchievementRealtimeData realtime = new AchievementRealtimeData();

	/// <summary>
	/// Achievements are addressed by row position in the table, not by their id.
	/// </summary>
	public static int ACHIEVEMENT_TYPE_NUM
	{
		get { return table.Rows.Count; }
	}

	public static AchievementOriData GetAchievementOriData(int index)
	{
		return table.Rows[index];
	}

	public static AchievementRealtimeData GetAchievementRealtimeData()
	{
		return realtime;
	}

	public static int GetAchievementProgress(int index)
	{
		return GameDataSave.GetInt("Ach_" + table.Rows[index].counter);
	}

	public static AchievementState GetAchievementState(int index)
	{
		// The completion flag "AchComplete<index>" is keyed by row position, so reordering table
		// rows moves completion to other achievements.
		if (GameDataSave.GetInt("AchComplete" + index) == 1)
		{
			return AchievementState.Complete;
		}
		// Example: target 5 with progress 5 or more gives CanReward; progress 4 gives NotFinish.
		return GetAchievementProgress(index) >= table.Rows[index].target ? AchievementState.CanReward : AchievementState.NotFinish;
	}

	/// <summary>
	/// Stops at the first claimable achievement; with an empty table the answer is false.
	/// </summary>
	public static bool GetCanReward()
	{
		for (int i = 0; i < ACHIEVEMENT_TYPE_NUM; i++)
		{
			if (GetAchievementState(i) == AchievementState.CanReward)
			{
				return true;
			}
		}
		return false;
	}

	public static void RewardAchievement(int index)
	{
		// Only the CanReward state pays, so a second call on the same index adds no more gems once
		// the flag is set.
		if (GetAchievementState(index) == AchievementState.CanReward)
		{
			GameDataSave.AddGem(table.Rows[index].reward_gem);
			GameDataSave.SetInt("AchComplete" + index, 1);
		}
	}
}

// Today's daily missions; the counters start again on a new (device) day.
public class DailyMissionRealtimeData : RealtimeData
{
	public DailyMissionRealtimeData() : base("Daily_")
	{
	}

	/// <summary>
	/// Holds the device day number the counters belong to; 0 on a first run.
	/// </summary>
	public int day { get { return Get(); } set { Set(value); } }
	public int hasPlayDart { get { return Get(); } set { Set(value); } }
	public int hasPlayBlackjack { get { return Get(); } set { Set(value); } }

	public void SetOpenBox(BoxType type)
	{
		// Writes e.g. "Daily_OpenBoxGold" for BoxType.Gold.
		GameDataSave.SetInt(prefix + "OpenBox" + type, 1);
	}

	/// <summary>
	/// Clears the played flags and every box flag and stamps the new day.
	/// </summary>
	public void NewDay(int today)
	{
		day = today;
		hasPlayDart = 0;
		hasPlayBlackjack = 0;
		foreach (BoxType type in System.Enum.GetValues(typeof(BoxType)))
		{
			GameDataSave.SetInt(prefix + "OpenBox" + type, 0);
		}
	}
}

public static class DailyMissionLoader
{
	private static DailyMissionRealtimeData realtime = new DailyMissionRealtimeData();

	public static DailyMissionRealtimeData GetDailyMissionRealtimeData()
	{
		// Any difference from today's device day, forward or back, resets the counters; a new
		// player's day of 0 triggers it on the first call.
		if (realtime.day != MathfVec.GetNativeDayTime())
		{
			realtime.NewDay(MathfVec.GetNativeDayTime());
		}
		return realtime;
	}
}
