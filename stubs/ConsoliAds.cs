// Stand-in for the ConsoliAds ad SDK (an ad service), not the SDK itself: prints what it is asked
// and shows no ad.
using System;

public class ConsoliAds
{
    public static ConsoliAds Instance { get; } = new ConsoliAds();

    public void ShowInterstitial(int sceneIndex) => Console.WriteLine("ConsoliAds: ShowInterstitial(" + sceneIndex + ") asked; no ad is shown");

    public void LogScreen(string screenName) => Console.WriteLine("ConsoliAds: LogScreen(" + screenName + ")");
}
