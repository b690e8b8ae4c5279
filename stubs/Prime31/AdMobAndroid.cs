// Stand-in for Prime31's AdMob plug-in for Android: no ad network is reached; a requested interstitial is ready at once,
// and showing it prints a line.
using System;

namespace Prime31
{
	public static class AdMobAndroid
	{
		static bool ready;

		/// <summary>
		/// The unit id is ignored here.
		/// </summary>
		public static void requestInterstitial(string unitId) => ready = true;

		public static bool isInterstitialReady() => ready;

		public static void displayInterstitial()
		{
			ready = false;
			Console.WriteLine("ad: interstitial shown");
		}

		public static void destroyBanner() => Console.WriteLine("ad: banner destroyed");
	}
}
