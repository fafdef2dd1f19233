/*
 * Lets a caller attach interaction, load and dislike listeners, request the ad, draw it at an x, y
 * scene position, and release it.
 */
namespace Wind.Advertisements{

	public interface INativeAdClient {

        void LoadNativeAd();

        void SetInteractionListener(INativeAdInteractionListener listener);

        void SetLoadListener(INativeAdLoadListener listener);

        void SetDislikeListener(INativeAdDislikeListener listener);

        void RenderAdToScene(float x, float y);

        void Dispose();
    }
}
