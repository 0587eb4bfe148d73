// Plain stand-in for Unity Ads (UnityEngine.Advertisements), an ad service that can't be had here:
// initializing loads an ad and makes it ready, showing uses it up and is counted.
namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static bool ready;
		public static int shown;

		public static void Initialize(string gameId) { ready = true; }

		public static bool IsReady() { return ready; }

		public static void Show()
		{
			if (ready) shown++;
			ready = false;
		}
	}
}
