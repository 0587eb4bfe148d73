using UnityEngine;
using UnityEngine.Advertisements;
using admob;
using Heyzap;
using StartApp;
using Xunit;

// The engine, the ads and the runners keep static state: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts a fresh game: no saved progress, time at zero, no ad ready, no banner, every
// runner at its first point.
public abstract class SceneTest
{
	protected SceneTest()
	{
		if (Host.scenes.Count == 0) Host.scenes.AddRange(Scenes.BuildSettings);
		Application.LoadLevel(0);
		PlayerPrefs.DeleteAll();
		Time.time = 0;
		Time.timeScale = 1;
		Admob.Instance().interstitialReady = false;
		Admob.Instance().interstitialsShown = 0;
		Admob.Instance().banners.Clear();
		Advertisement.ready = false;
		Advertisement.shown = 0;
		HZInterstitialAd.available = false;
		HZInterstitialAd.shown = 0;
		StartAppWrapper.ready = false;
		StartAppWrapper.shown = 0;
		LocationDamage.headBool = false;
		Run.currentIndex = Run_Talk.currentIndex = Run_Sit.currentIndex = RunYoung.currentIndex = 0;
		RunOldDoc.currentIndex = RunLadyDoc.currentIndex = Run_Walk.currentIndex1 = 0;
	}

	protected static void Frames(float seconds)
	{
		for (int i = 0; i < seconds * 4; i++) Host.Frame(0.25f);
	}
}
