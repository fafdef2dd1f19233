/*
 * Load outcome for a native ad placement: loaded, or failed with an Error.
 */
namespace Wind.Advertisements
{
    public interface INativeAdLoadListener
    {
        void onAdLoaded(string placementId);

        void onAdLoadFail(string placementId, Error error);
    }
}
