/*
 * Age-restriction flag with fixed numbers; zero means the state is unknown.
 */
namespace Wind.Advertisements{

	public enum AgeRestrictedStatus {
                WindAgeRestrictedStatusUnknow = 0,
                WindAgeRestrictedStatusYES = 1,
                WindAgeRestrictedStatusNO = 2
        }
}
