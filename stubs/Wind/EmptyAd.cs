// Stand-in for the Wind ad SDK (Wind.Advertisements): what its rewarded videos and interstitials share
// here, with no network. A load succeeds at once and the ad is then Ready; Show plays an empty ad:
// the show callback at once, then on the next frame the end callback. A shown ad is not Ready again
// until it is loaded again; Show on an ad that is not Ready does nothing. Each load, show and close is
// logged, as the SDK logs in the debug mode the game starts it in.
using System;
using UnityEngine;

namespace Wind.Advertisements
{
    public abstract class EmptyAd
    {
        private readonly Request request;
        private readonly string kind;
        private bool ready;

        protected EmptyAd(Request request, string kind)
        {
            this.request = request;
            this.kind = kind;
        }

        public bool Ready()
        {
            return ready;
        }

        protected void Load(Action loaded)
        {
            ready = true;
            Debug.Log("[Wind] " + kind + " loaded: " + request.PlacementId);
            loaded();
        }

        protected void Show(Action shown, Action ended)
        {
            if (!ready)
            {
                return;
            }
            ready = false;
            Debug.Log("[Wind] " + kind + " shown: " + request.PlacementId);
            shown();
            AdRunner.NextFrame(() =>
            {
                Debug.Log("[Wind] " + kind + " closed: " + request.PlacementId);
                ended();
            });
        }
    }
}
