/*
 * Declares three enums: status bar handling and click errors numbered from zero, and level types
 * numbered one to five.
 */
namespace ChartboostSDK
{
	public enum CBStatusBarBehavior
	{
	    Ignore,
	    RespectButtons,
	    Respect
	}

	public enum CBLevelType
	{
		HIGHEST_LEVEL_REACHED = 1,
		CURRENT_AREA = 2, 
		CHARACTER_LEVEL = 3, 
		OTHER_SEQUENTIAL = 4, 
		OTHER_NONSEQUENTIAL = 5
	};

	public enum CBClickError
	{
	    UriInvalid,
	    UriUnrecognized,
	    AgeGateFailure,
	    Internal
	}
}
