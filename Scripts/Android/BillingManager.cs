/// <summary>
/// Holds only the parameterless delegate type that ShowUnityAds takes as its callback.
/// </summary>
public class BillingManager
{
    public delegate void PlayUnityAdsSuccess();
}
