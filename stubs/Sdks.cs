// Stand-ins for the ad SDKs (AppLovin, Heyzap, Chartboost) and the local notification plug-in (ELAN): no
// ads or notifications here; each call prints what it was asked. An interstitial is ready once cached,
// or preloaded after InitializeSdk, and showing it uses it up.
using System;

public static class AppLovin
{
	static bool preloaded;
	public static void InitializeSdk() { Console.WriteLine("[AppLovin] SDK started"); preloaded = true; }
	public static bool HasPreloadedInterstitial() { return preloaded; }
	public static void ShowInterstitial() { Console.WriteLine("[AppLovin] interstitial shown"); preloaded = false; }
}

public static class HeyzapAds
{
	public const int FLAG_NO_OPTIONS = 0;
	public static void start(int flags) { Console.WriteLine("[Heyzap] SDK started"); }
}

public static class HZInterstitialAd
{
	public static void show() { Console.WriteLine("[Heyzap] interstitial shown"); }
}

public static class Chartboost
{
	static bool cached;
	public static bool hasCachedInterstitial(string location) { return cached; }
	public static void cacheInterstitial(string location) { Console.WriteLine("[Chartboost] interstitial cached"); cached = true; }
}

public static class ELANManager
{
	public static void CancelRepeatingNotification() { Console.WriteLine("[ELAN] repeating notification cancelled"); }
	public static void ScheduleRepeatingNotification(string title, string message, long delay, long interval)
	{
		Console.WriteLine("[ELAN] '" + title + "' scheduled in " + delay + " s, every " + interval + " s");
	}
}
