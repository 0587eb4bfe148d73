// Plain stand-in for the Heyzap ad SDK, an ad service that can't be had here:
// fetching makes an interstitial available, showing uses it up and is counted.
namespace Heyzap
{
	public static class HeyzapAds
	{
		public static void Start(string publisherId, int options) { }
	}

	public static class HZInterstitialAd
	{
		public static bool available;
		public static int shown;

		public static void Fetch() { available = true; }

		public static bool IsAvailable() { return available; }

		public static void Show()
		{
			if (available) shown++;
			available = false;
		}
	}
}
