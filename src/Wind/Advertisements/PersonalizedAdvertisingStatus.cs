/*
 * Personalized ads setting with fixed numbers: 0 unknown, 1 on, 2 off.
 */
namespace Wind.Advertisements{

	public enum PersonalizedAdvertisingStatus {
                PersonalizedAdvertisingUnknown = 0,
                PersonalizedAdvertisingON = 1,
                PersonalizedAdvertisingOFF = 2
        }
}
