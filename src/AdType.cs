/// <summary>
/// Lists three ad kinds: two interstitial providers and one video provider.
/// </summary>
public enum AdType
{
    AdmobInterstitial,
    ChartboostInterstitial,
    UnityAdsVideo
}
