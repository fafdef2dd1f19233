// Stand-in for the Wind ad SDK (Wind.Advertisements): an interstitial with no network. A load
// succeeds at once (OnIntersititialAdLoad) and the ad is then Ready; Show plays an empty ad:
// OnAdShow at once, then on the next frame OnVideoComplete and OnAdClose. A shown ad is not Ready
// again until it is loaded again; Show on an ad that is not Ready does nothing.
// Each load, show and close is logged, as the SDK logs in the debug mode the game starts it in.
using UnityEngine;

namespace Wind.Advertisements
{
    public sealed class IntersititialAd
    {
        private readonly Request request;
        private IIntersititialAdListener listener;
        private bool ready;

        public IntersititialAd(Request request)
        {
            this.request = request;
        }

        public void SetIntersititialAdListener(IIntersititialAdListener listener)
        {
            this.listener = listener;
        }

        public void LoadIntersititialAd()
        {
            ready = true;
            Debug.Log("[Wind] interstitial loaded: " + request.PlacementId);
            listener?.OnIntersititialAdLoad(this);
        }

        public bool Ready()
        {
            return ready;
        }

        public void ShowIntersititialAd()
        {
            if (!ready)
            {
                return;
            }
            ready = false;
            Debug.Log("[Wind] interstitial shown: " + request.PlacementId);
            listener?.OnAdShow(this);
            AdRunner.NextFrame(() =>
            {
                listener?.OnVideoComplete(this);
                Debug.Log("[Wind] interstitial closed: " + request.PlacementId);
                listener?.OnAdClose(this);
            });
        }
    }
}
