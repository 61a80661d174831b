/*
 * Lists analytics choices; only NoAnalytics is zero, the others carry fixed codes.
 */
using UnityEngine;

public enum Analytics
{
	NoAnalytics = 0,
	Google = 16,
	Flurry =17
}
