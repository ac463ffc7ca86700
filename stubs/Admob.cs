// Stand-in for the AdMob Unity plugin (namespace admob): only what the game calls. No ad network is
// reachable here, so every load fills or fails by Admob.fill, which the host sets; each ad shown or
// removed prints one line.
using System;

namespace admob
{
	public enum AdSize
	{
		SmartBanner
	}

	public enum AdPosition
	{
		BOTTOM_CENTER
	}

	public static class AdmobEvent
	{
		public const string onAdLoaded = "onAdLoaded";
		public const string onAdFailedToLoad = "onAdFailedToLoad";
		public const string onAdClosed = "onAdClosed";
	}

	public class Admob
	{
		public static bool fill;
		static Admob instance;
		bool interstitialReady;
		public event Action<string, string> interstitialEventHandler;

		public static Admob Instance()
		{
			return instance ?? (instance = new Admob());
		}

		public void initAdmob(string bannerID, string fullID)
		{
		}

		public void showBannerRelative(AdSize size, AdPosition position, int marginY, string instanceName)
		{
			Console.WriteLine("AdMob: banner " + instanceName + " shown, " + size + " at " + position);
		}

		public void removeBanner(string instanceName)
		{
			Console.WriteLine("AdMob: banner " + instanceName + " removed");
		}

		public void loadInterstitial()
		{
			interstitialReady = fill;
			if (fill)
				interstitialEventHandler?.Invoke(AdmobEvent.onAdLoaded, "");
			else
				interstitialEventHandler?.Invoke(AdmobEvent.onAdFailedToLoad, "No fill");
		}

		public bool isInterstitialReady()
		{
			return interstitialReady;
		}

		/// <summary>
		/// A shown interstitial is dismissed at once.
		/// </summary>
		public void showInterstitial()
		{
			if (!interstitialReady)
			{
				Console.WriteLine("AdMob: no interstitial loaded, nothing shown");
				return;
			}
			Console.WriteLine("AdMob: interstitial shown");
			interstitialReady = false;
			interstitialEventHandler?.Invoke(AdmobEvent.onAdClosed, "");
		}
	}
}
