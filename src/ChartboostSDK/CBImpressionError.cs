/*
 * Impression error codes, numbered 0 through 6 and then 8 through 10, with no value 7.
 */
namespace ChartboostSDK 
{
	public enum CBImpressionError
	{
		Internal = 0x0,
		InternetUnavailable,
		TooManyConnections,
		WrongOrientation,
		FirstSessionInterstitialsDisabled,
		NetworkFailure,
		NoAdFound,
		ImpressionAlreadyVisible = 8,
		NoHostActivity,
    	UserCancellation
	}
}
