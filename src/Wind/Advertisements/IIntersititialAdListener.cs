/*
 * The same callback set as the bid interstitial listener, typed to IntersititialAd: load or error,
 * show, click, close, and video complete, skip or error.
 */
namespace Wind.Advertisements
{
    public interface IIntersititialAdListener
    {
        void OnError(IntersititialAd ad, Error error);

        void OnIntersititialAdLoad(IntersititialAd ad);

        void OnAdShow(IntersititialAd ad);

        void OnAdClick(IntersititialAd ad);

        void OnAdClose(IntersititialAd ad);

        void OnVideoComplete(IntersititialAd ad);

        void OnSkippedVideo(IntersititialAd ad);

        void OnVideoError(IntersititialAd ad, Error error);
    }
}
