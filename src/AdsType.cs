/// <summary>
/// Ad kinds as the int that AdsManager.ShowAD takes.
/// </summary>
public static class AdsType
{
    public const int RewardedAd = 3;
}
