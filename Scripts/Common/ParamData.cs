// Player timings, in seconds.
public static class ParamData
{
	/// <summary>
	/// Plain mutable statics, so any code can change these at run time.
	/// </summary>
	public static float PullInGunFromIdle = 3f;
	public static float PullInGunFromAim = 2f;
	public static float PullInKnifeTime = 2f;
	public static float AimTargetUpdateTime = 0.5f;
}
