// Stand-ins for the ad and analytics services: Advertising (interstitials and the rewarded
// video), the GoogleMobileAds.Api request types, and Analytics. Each writes a line for what it does.
using System;

public static class Advertising
{
	static bool s_interstitialLoaded;

	public static void RequestInterstitial(string adUnitId)
	{
		s_interstitialLoaded = true;
		Console.WriteLine("Advertising: interstitial loaded for " + adUnitId);
	}

	public static void ShowCurrentInterstitial()
	{
		Console.WriteLine(s_interstitialLoaded ? "Advertising: interstitial shown" : "Advertising: no interstitial loaded");
		s_interstitialLoaded = false;
	}

	public static void ShowIncentivisedAd(Action<bool> onComplete)
	{
		Console.WriteLine("Advertising: rewarded video played to the end");
		onComplete(true);
	}
}

public static class Analytics
{
	public static void LogEvent(string category, string action)
	{
		Console.WriteLine("Analytics: " + category + " / " + action);
	}

	public static void LogEvent(string category, string action, float value)
	{
		Console.WriteLine("Analytics: " + category + " / " + action + " / " + value);
	}
}

namespace GoogleMobileAds.Api
{
	public class AdSize
	{
	}

	public class AdRequest
	{
	}
}
