/// <summary>
/// Rewarded ad purposes: lives, gems, or continuing.
/// </summary>
public enum RewardedAdsType
{
    GetLifes,
    GetGems,
    GetGoOn
}
