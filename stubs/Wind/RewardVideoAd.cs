// Stand-in for the Wind ad SDK (Wind.Advertisements): a rewarded video with no network (see EmptyAd).
// The load calls OnRewardVideoAdLoad; the show OnAdShow, then on the next frame OnVideoComplete and
// OnAdClose with a completed view.
namespace Wind.Advertisements
{
    public sealed class RewardVideoAd : EmptyAd
    {
        private IRewardVideoAdListener listener;

        public RewardVideoAd(Request request) : base(request, "rewarded video")
        {
        }

        public void SetRewardAdListener(IRewardVideoAdListener listener)
        {
            this.listener = listener;
        }

        public void LoadRewardVideoAd()
        {
            Load(() => listener?.OnRewardVideoAdLoad(this));
        }

        public void ShowRewardVideoAd()
        {
            Show(() => listener?.OnAdShow(this), () =>
            {
                listener?.OnVideoComplete(this);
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
