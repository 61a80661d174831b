/*
 * Defines store platform, ad queue strategy and analytics provider enums with fixed integer codes.
 */
using UnityEngine;

public enum Platform
{
	Google = 41,
	Apple = 42,
	Amazon = 43
}

public enum AdNetworkQueueType
{
	RoundRobin = 1,
	Priority = 2
}

public enum CAAnalytics
{
	FireBaseAnalytics = 1,
	GoogleAnalytics = 2,
	FlurryAnalytics = 3
}
