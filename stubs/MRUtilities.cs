// Stand-in for the analytics and ads service (MRUtilities): screens and events are printed, and no
// ad or banner is ever shown.
using System;

public class MRUtilities
{
    public static readonly MRUtilities Instance = new MRUtilities();

    public void LogScreen(string screenName)
    {
        Console.WriteLine("screen: " + screenName);
    }

    public void LogEvent(string category, string action, string label)
    {
        Console.WriteLine("event: " + category + " / " + action + " / " + label);
    }

    public void HideCrossPromoBanner()
    {
    }

    public void ShowInterstitialAd(bool show)
    {
    }
}
