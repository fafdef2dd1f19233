// Stand-in for the Wind ad SDK (Wind.Advertisements): a native ad client with no network. A load
// succeeds at once (onAdLoaded); rendering a loaded ad reports an impression (onAdImpressed);
// Dispose forgets the ad and its listeners.
namespace Wind.Advertisements
{
    public sealed class NativeAdClient : INativeAdClient
    {
        private readonly Request request;
        private INativeAdInteractionListener interactionListener;
        private INativeAdLoadListener loadListener;
        private INativeAdDislikeListener dislikeListener;
        private bool loaded;

        public NativeAdClient(Request request)
        {
            this.request = request;
        }

        private string PlacementId
        {
            get { return request != null ? request.PlacementId : null; }
        }

        public void LoadNativeAd()
        {
            loaded = true;
            loadListener?.onAdLoaded(PlacementId);
        }

        public void SetInteractionListener(INativeAdInteractionListener listener)
        {
            interactionListener = listener;
        }

        public void SetLoadListener(INativeAdLoadListener listener)
        {
            loadListener = listener;
        }

        public void SetDislikeListener(INativeAdDislikeListener listener)
        {
            dislikeListener = listener;
        }

        public void RenderAdToScene(float x, float y)
        {
            if (loaded)
            {
                interactionListener?.onAdImpressed(PlacementId);
            }
        }

        public void Dispose()
        {
            loaded = false;
            interactionListener = null;
            loadListener = null;
            dislikeListener = null;
        }
    }
}
