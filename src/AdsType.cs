/// <summary>
/// Ad kinds as the int that AdsManager.ShowAD takes; every rewarded call passes 3.
/// </summary>
public static class AdsType
{
    public const int RewardedAd = 3;
}
