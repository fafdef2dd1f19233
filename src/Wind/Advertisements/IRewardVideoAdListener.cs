/*
 * Callbacks for a non-bid RewardVideoAd, from load or error to close, where OnAdClose also gets a
 * RewardInfo; video end, skip and error are reported apart.
 */
namespace Wind.Advertisements
{
    public interface IRewardVideoAdListener
    {
        void OnError(RewardVideoAd ad, Error error);

        void OnRewardVideoAdLoad(RewardVideoAd ad);

        void OnAdShow(RewardVideoAd ad);

        void OnAdClick(RewardVideoAd ad);

        void OnAdClose(RewardVideoAd ad, RewardInfo info);

        void OnVideoComplete(RewardVideoAd ad);

        void OnSkippedVideo(RewardVideoAd ad);

        void OnVideoError(RewardVideoAd ad, Error error);
    }
}
