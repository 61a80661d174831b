/*
 * Two single-member enums hold fixed codes for a banner ad network and a native ad network.
 */
using UnityEngine;

public enum AdNetworkTypeBanner
{
	ADMOBBANNER = 28
}
public enum NativeAds
{
	ADMOBNATIVEAD = 27
}
