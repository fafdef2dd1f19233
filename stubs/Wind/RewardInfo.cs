// Stand-in for the Wind ad SDK (Wind.Advertisements): what a rewarded video reports when it
// closes: whether it was watched to the end, and the reward.
namespace Wind.Advertisements
{
    public sealed class RewardInfo
    {
        public bool IsCompletedView { get; set; }

        public string RewardId { get; set; }

        public string RewardName { get; set; }
    }
}
