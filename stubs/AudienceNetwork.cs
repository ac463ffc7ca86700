// Stand-in for Audience Network's Unity SDK: only what the game calls. No ad network is reachable
// here, so every load fills or fails by AdSettings.fill, which the host sets; each ad shown or
// removed prints one line.
using System;
using UnityEngine;

namespace AudienceNetwork
{
	public enum AdSize
	{
		BANNER_HEIGHT_50
	}

	public static class AdSettings
	{
		public static bool fill;

		public static void AddTestDevice(string deviceIDHash)
		{
		}
	}

	public class AdView
	{
		public Action AdViewDidLoad;
		public Action<string> AdViewDidFailWithError;
		public Action AdViewWillLogImpression;
		public Action AdViewDidClick;

		public AdView(string placementId, AdSize size)
		{
		}

		public void Register(GameObject gameObject)
		{
		}

		public void LoadAd()
		{
			if (AdSettings.fill)
				AdViewDidLoad();
			else
				AdViewDidFailWithError("No fill");
		}

		public void Show(double y)
		{
			Console.WriteLine("Audience Network: banner shown at y " + y);
		}

		public void Dispose()
		{
			Console.WriteLine("Audience Network: banner removed");
		}

		public static implicit operator bool(AdView adView)
		{
			return !(adView is null);
		}
	}

	public class InterstitialAd
	{
		public Action InterstitialAdDidLoad;
		public Action<string> InterstitialAdDidFailWithError;
		public Action InterstitialAdWillLogImpression;
		public Action InterstitialAdDidClick;
		public Action InterstitialAdDidClose;
		bool loaded;

		public InterstitialAd(string placementId)
		{
		}

		public void Register(GameObject gameObject)
		{
		}

		public void LoadAd()
		{
			loaded = AdSettings.fill;
			if (loaded)
				InterstitialAdDidLoad();
			else
				InterstitialAdDidFailWithError("No fill");
		}

		/// <summary>
		/// A shown interstitial is dismissed at once.
		/// </summary>
		public void Show()
		{
			if (!loaded)
			{
				Console.WriteLine("Audience Network: no interstitial loaded, nothing shown");
				return;
			}
			Console.WriteLine("Audience Network: interstitial shown");
			loaded = false;
			InterstitialAdDidClose();
		}
	}
}

namespace AudienceNetwork.Utility
{
	public static class AdUtility
	{
		public static double height()
		{
			return Screen.height;
		}
	}
}
