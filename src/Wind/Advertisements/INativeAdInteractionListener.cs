/*
 * Native ad callbacks keyed by placement id: impression, click, and video player state changes.
 */
namespace Wind.Advertisements
{
    public interface INativeAdInteractionListener
    {
        void onAdImpressed(string placementId);

        void onAdClicked(string placementId);

        void onAdVideoPlayerStatusChanged(string placementId, MediaPlayerStatus status);
    }
}
