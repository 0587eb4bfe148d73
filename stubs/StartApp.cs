// Plain stand-in for the StartApp ad SDK, an ad service that can't be had here:
// loading makes an ad ready, showing uses it up and is counted.
namespace StartApp
{
	public static class StartAppWrapper
	{
		public static bool ready;
		public static int shown;

		public static void init() { }

		public static void loadAd() { ready = true; }

		public static void showAd()
		{
			if (ready) shown++;
			ready = false;
		}
	}
}
