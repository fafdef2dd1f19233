// Stand-in for the Wind ad SDK (Wind.Advertisements): a rewarded video with no network. A load
// succeeds at once (OnRewardVideoAdLoad) and the ad is then Ready; Show plays an empty ad:
// OnAdShow at once, then on the next frame OnVideoComplete and OnAdClose with a completed view.
// A shown ad is not Ready again until it is loaded again; Show on an ad that is not Ready does
// nothing. Each load, show and close is logged, as the SDK logs in the debug mode the game starts it in.
using UnityEngine;

namespace Wind.Advertisements
{
    public sealed class RewardVideoAd
    {
        private readonly Request request;
        private IRewardVideoAdListener listener;
        private bool ready;

        public RewardVideoAd(Request request)
        {
            this.request = request;
        }

        public void SetRewardAdListener(IRewardVideoAdListener listener)
        {
            this.listener = listener;
        }

        public void LoadRewardVideoAd()
        {
            ready = true;
            Debug.Log("[Wind] rewarded video loaded: " + request.PlacementId);
            listener?.OnRewardVideoAdLoad(this);
        }

        public bool Ready()
        {
            return ready;
        }

        public void ShowRewardVideoAd()
        {
            if (!ready)
            {
                return;
            }
            ready = false;
            Debug.Log("[Wind] rewarded video shown: " + request.PlacementId);
            listener?.OnAdShow(this);
            AdRunner.NextFrame(() =>
            {
                listener?.OnVideoComplete(this);
                Debug.Log("[Wind] rewarded video closed: " + request.PlacementId);
                listener?.OnAdClose(this, new RewardInfo
                {
                    IsCompletedView = true,
                    RewardId = "10",
                    RewardName = "coin"
                });
            });
        }
    }
}
