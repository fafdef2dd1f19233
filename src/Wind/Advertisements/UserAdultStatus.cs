/*
 * Adult or child user flag with fixed numbers; 0 means unknown.
 */
namespace Wind.Advertisements{

	public enum UserAdultStatus {
                UserAdultUnknown = 0,
                UserAdult = 1,
                UserChild = 2,
        }
}
