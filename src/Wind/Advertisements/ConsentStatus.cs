/*
 * User consent state with fixed numbers; zero means not yet known.
 */
namespace Wind.Advertisements{

	public enum ConsentStatus {
		WindConsentUnknown = 0,
		WindConsentAccepted = 1,
		WindConsentDenied = 2
	}
}
