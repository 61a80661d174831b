#if UNITY_ANDROID || UNITY_IPHONE
namespace GoogleMobileAds.Api
{
    // Represents a user's gender.
    public enum Gender
    {
        Unknown,
        Male,
        Female
    }
}
#endif
