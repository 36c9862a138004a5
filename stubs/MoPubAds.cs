// Stand-in for the ad service (MoPub): it shows no ads; each call prints one line. The ids and
// locations are placeholders for the ad units the game reads.
using System;

public enum MoPubAdPosition { TopLeft }

public static class MoPubAds
{
	public static string _bannerAdUnitId = "banner";
	public static string _interstitialOnStartId = "interstitialOnStart";
	public static string _interstitialOnPause = "interstitialOnPause";
	public static string _interstitialOnGpEndId = "interstitialOnGpEnd";
	public static string _interstitialOnSelectionId = "interstitialOnSelection";
	public static string _interstitialOnExit = "interstitialOnExit";
	public static string _locMainMenuScene = "mainMenuScene";
	public static string _locGamePause = "gamePause";
	public static string _locGameOver = "gameOver";
	public static string _locSelectionScene = "selectionScene";
	public static string _locGameExit = "gameExit";

	public static void loadAd(string id, string location)
	{
		Console.WriteLine("ad loaded: " + id + " at " + location);
	}

	public static void showAd(string id, string location)
	{
		Console.WriteLine("ad shown: " + id + " at " + location);
	}

	public static void initBanner(string id, MoPubAdPosition position)
	{
		Console.WriteLine("banner: " + id + " at " + position);
	}

	public static void hideBanner(bool hide)
	{
		Console.WriteLine(hide ? "banner hidden" : "banner shown");
	}
}
