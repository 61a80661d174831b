namespace AdColony
{
    /// <summary>
    /// Ad colony orientation type.
    /// </summary>
    public enum AdOrientationType {

        /// <summary>
        /// Implicit values 0 to 2; order must not change if they are passed as numbers.
        /// </summary>
        AdColonyOrientationPortrait,
        AdColonyOrientationLandscape,
        AdColonyOrientationAll

    }

    /// <summary>
    /// Ad colony zone type.
    /// </summary>
    public enum AdZoneType
    {
        /// <summary>
        /// Implicit values 0 to 2 in declaration order.
        /// </summary>
        AdColonyZoneTypeInterstitial,
        AdColonyZoneTypeBanner,
        AdColonyZoneTypeNative
    }

    /// <summary>
    /// Ads IAP engagement type.
    /// </summary>
    public enum AdsIAPEngagementType
    {
        AdColonyIAPEngagementEndCard,
        AdColonyIAPEngagementOverlay
    }
}
