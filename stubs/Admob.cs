// Plain stand-in for the AdMob plug-in (namespace admob), an ad service that can't be had here:
// loading makes the interstitial ready, showing uses it up and is counted, native banners are kept by name.
using System.Collections.Generic;

namespace admob
{
	public class Admob
	{
		static readonly Admob instance = new Admob();
		public bool interstitialReady;
		public int interstitialsShown;
		public readonly List<string> banners = new List<string>();

		public static Admob Instance() { return instance; }

		public void initAdmob(string bannerId, string interstitialId) { }

		public void loadInterstitial() { interstitialReady = true; }

		public bool isInterstitialReady() { return interstitialReady; }

		public void showInterstitial()
		{
			if (interstitialReady) interstitialsShown++;
			interstitialReady = false;
		}

		public void showNativeBannerRelative(AdSize size, int position, int marginY, string unitId, string name)
		{
			if (!banners.Contains(name)) banners.Add(name);
		}

		public void removeNativeBanner(string name) { banners.Remove(name); }
	}

	public class AdSize
	{
		public readonly int width, height;

		public AdSize(int width, int height) { this.width = width; this.height = height; }
	}

	public static class AdPosition
	{
		public const int TOP_CENTER = 1, TOP_RIGHT = 2, BOTTOM_LEFT = 3;
	}
}
