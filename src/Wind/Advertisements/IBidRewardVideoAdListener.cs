/*
 * Callbacks for a BidRewardVideoAd from load or error through show, click and close; OnAdClose
 * alone also receives a RewardInfo. Video end, skip and error arrive separately.
 */
namespace Wind.Advertisements
{

    public interface IBidRewardVideoAdListener
    {
        void OnError(BidRewardVideoAd ad, Error error);

        void OnRewardVideoAdLoad(BidRewardVideoAd ad);

        void OnAdShow(BidRewardVideoAd ad);

        void OnAdClick(BidRewardVideoAd ad);

        void OnAdClose(BidRewardVideoAd ad, RewardInfo info);

        void OnVideoComplete(BidRewardVideoAd ad);

        void OnSkippedVideo(BidRewardVideoAd ad);

        void OnVideoError(BidRewardVideoAd ad, Error error);
    }
}
