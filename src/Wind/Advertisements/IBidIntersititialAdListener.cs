/*
 * Callbacks for a BidIntersititialAd's lifecycle: load or error, show, click and close, plus video
 * complete, skip and playback error. Each passes the ad it concerns.
 */
namespace Wind.Advertisements
{

    public interface IBidIntersititialAdListener
    {
        void OnError(BidIntersititialAd ad, Error error);

        void OnIntersititialAdLoad(BidIntersititialAd ad);

        void OnAdShow(BidIntersititialAd ad);

        void OnAdClick(BidIntersititialAd ad);

        void OnAdClose(BidIntersititialAd ad);

        void OnVideoComplete(BidIntersititialAd ad);

        void OnSkippedVideo(BidIntersititialAd ad);

        void OnVideoError(BidIntersititialAd ad, Error error);
    }
}
