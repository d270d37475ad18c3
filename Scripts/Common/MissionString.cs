// Mission texts, indexed by mission id.
public static class MissionString
{
	/// <summary>
	/// Each array has 20 entries made of the prefix and the index, e.g. MissionMainTitle[3] is
	/// "Main Quest 3"; an id of 20 or more throws IndexOutOfRangeException.
	/// </summary>
	public static string[] MissionMainTitle = MyString.Names("Main Quest ", 20);
	public static string[] MissionBranchTitle = MyString.Names("Side Quest ", 20);
	public static string[] SpecialMissionMainDescibe1 = MyString.Names("Special task A of main quest ", 20);
	public static string[] SpecialMissionMainDescibe2 = MyString.Names("Special task B of main quest ", 20);
	public static string[] SpecialMissionBranchDescibe1 = MyString.Names("Special task A of side quest ", 20);
	public static string[] SpecialMissionBranchDescibe2 = MyString.Names("Special task B of side quest ", 20);
}
