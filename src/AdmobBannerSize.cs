/*
 * Lists five banner sizes numbered one to five, with no zero member.
 */
using UnityEngine;

public enum AdmobBannerSize 
{
	Banner = 1,
	MediumRectangle = 2,
	IABBanner = 3,
	Leaderboard = 4,
	SmartBanner = 5
}
