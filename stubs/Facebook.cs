// Stand-in for the Facebook SDK for Unity: only what the game calls. There is no Facebook here, so
// Init succeeds at once and each call prints one line.
using System;

namespace Facebook.Unity
{
	public static class FB
	{
		public static bool IsInitialized;

		public static void Init(Action onInitComplete, Action<bool> onHideUnity)
		{
			Console.WriteLine("Facebook: SDK initialised");
			IsInitialized = true;
			onInitComplete();
		}

		public static void ActivateApp()
		{
			Console.WriteLine("Facebook: app activated");
		}

		public static void LogAppEvent(string logEvent, float valueToSum)
		{
			Console.WriteLine("Facebook: event " + logEvent + " " + valueToSum);
		}
	}
}
