// Stand-in for the Wind ad SDK (Wind.Advertisements): the SDK's static setup calls. There is no
// network and no SDK behind them, so they only accept their arguments.
namespace Wind.Advertisements
{
    public static class Advertisement
    {
        public static void RequestPermissionIfNecessary()
        {
        }

        public static void SetUserGDPRConsentStatus(ConsentStatus status)
        {
        }

        public static void SetIsAgeRestrictedUser(AgeRestrictedStatus status)
        {
        }

        public static void init(string appId, string appKey, bool debug)
        {
        }
    }
}
