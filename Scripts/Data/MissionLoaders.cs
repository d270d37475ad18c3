// Missions: their special goals (MissionCtrl.CheckSpecialFinished checks them) and whether they were reached.
public class MissionOriData : OriData
{
	/// <summary>
	/// This is the count CheckSpecialFinished compares with the matching round counter. Each
	/// mission has up to two such goal and parameter pairs.
	/// </summary>
	public MissionSpecialType specialMission01;
	public int special_01_para;
	public MissionSpecialType specialMission02;
	public int special_02_para;
}

public class MissionRealData : RealtimeData
{
	/// <summary>
	/// Each mission gets its own key prefix. For example, MissionMain with id 3 gives
	/// "MissionMain3_".
	/// </summary>
	public MissionRealData(string kind, int id) : base(kind + id + "_")
	{
	}

	/// <summary>
	/// These are the saved results of the two special goals, read and written under this mission's
	/// prefix.
	/// </summary>
	public bool hasFinishedSpecial1 { get { return GetBool(); } set { SetBool(value); } }
	public bool hasFinishedSpecial2 { get { return GetBool(); } set { SetBool(value); } }
}

public class MissionMainOriData : MissionOriData
{
}

public class MissionMainRealData : MissionRealData
{
	public MissionMainRealData(int id) : base("MissionMain", id)
	{
	}
}

public static class MissionMainLoader
{
	/// <summary>
	/// The table is loaded under the name "MissionMain". Branch missions use a separate table named
	/// "MissionBranch".
	/// </summary>
	private static OriTable<MissionMainOriData> table = new OriTable<MissionMainOriData>("MissionMain");

	public static MissionMainOriData GetMissionOriData(int id)
	{
		return table.Get(id);
	}

	public static MissionMainRealData GetMissionMainRealData(int id)
	{
		// A new wrapper is made on each call. Calls with the same id share the same prefix.
		return new MissionMainRealData(id);
	}
}

public class MissionBranchOriData : MissionOriData
{
}

public class MissionBranchRealData : MissionRealData
{
	public MissionBranchRealData(int id) : base("MissionBranch", id)
	{
	}
}

public static class MissionBranchLoader
{
	private static OriTable<MissionBranchOriData> table = new OriTable<MissionBranchOriData>("MissionBranch");

	public static MissionBranchOriData GetMissionBranchOriData(int id)
	{
		return table.Get(id);
	}

	public static MissionBranchRealData GetMissionBranchRealData(int id)
	{
		return new MissionBranchRealData(id);
	}
}
