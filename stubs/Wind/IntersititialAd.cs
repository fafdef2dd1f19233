// Stand-in for the Wind ad SDK (Wind.Advertisements): an interstitial with no network (see EmptyAd).
// The load calls OnIntersititialAdLoad; the show OnAdShow, then on the next frame OnVideoComplete and
// OnAdClose.
namespace Wind.Advertisements
{
    public sealed class IntersititialAd : EmptyAd
    {
        private IIntersititialAdListener listener;

        public IntersititialAd(Request request) : base(request, "interstitial")
        {
        }

        public void SetIntersititialAdListener(IIntersititialAdListener listener)
        {
            this.listener = listener;
        }

        public void LoadIntersititialAd()
        {
            Load(() => listener?.OnIntersititialAdLoad(this));
        }

        public void ShowIntersititialAd()
        {
            Show(() => listener?.OnAdShow(this), () =>
            {
                listener?.OnVideoComplete(this);
                listener?.OnAdClose(this);
            });
        }
    }
}
