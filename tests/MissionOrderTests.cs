/*
 * Opens the mission order screen and checks what its Start and Update show from PlayerPrefs, and
 * what Accept and Back do to the Admob interstitial count, the banner list and the loaded scene.
 */
using UnityEngine;
using admob;
using Xunit;

public class MissionOrderTests : SceneTest
{
	/// <summary>
	/// The same order as Program: load, build, then one frame so Start runs.
	/// </summary>
	static MissionOrderSelection Open()
	{
		Application.LoadLevel("MissionOrder");
		MissionOrderSelection screen = Scenes.MissionOrder();
		Host.Frame(0.25f);
		return screen;
	}

	[Theory]
	[InlineData(2, 2)]
	[InlineData(null, 0)]
	public void BriefingShowsOnlyTheSavedMissionsPanel(int? missionNumber, int panel)
	{
		if (missionNumber.HasValue) PlayerPrefs.SetInt("MissionNumber", missionNumber.Value);
		MissionOrderSelection screen = Open();
		for (int i = 0; i < 10; i++) Assert.Equal(i == panel, screen.panels[i].activeSelf);
		Assert.True(Admob.Instance().isInterstitialReady());
		Assert.Equal(new[] { "missionorder", "missionorder1" }, Admob.Instance().banners);
	}

	[Fact]
	public void UpdateFollowsCashLocksAndTheUnlockButton()
	{
		MissionOrderSelection screen = Open();
		PlayerPrefs.SetInt("Total", 350);
		// Odd missions are saved as 1 and even ones as 2. The expected result is even missions
		// locked and odd ones with an accept button.
		for (int n = 1; n <= 9; n += 2) PlayerPrefs.SetInt("Mission" + n, 1);
		for (int n = 2; n <= 9; n += 2) PlayerPrefs.SetInt("Mission" + n, 2);
		// Still shown before the frame: UNLOCKMISSIONS is only expected to take effect on the next
		// Update.
		Assert.True(screen.unlockMissionBtn.activeSelf);
		PlayerPrefs.SetInt("UNLOCKMISSIONS", 1);
		Host.Frame(0.25f);
		Assert.Equal("350", screen.cashText.text);
		Assert.False(screen.unlockMissionBtn.activeSelf);
		for (int n = 1; n <= 9; n++)
		{
			GameObject lockN = Scenes.Numbered(screen, "Lock" + n);
			GameObject acceptN = Scenes.Numbered(screen, "BtnAccept" + n);
			Assert.Equal(n % 2 == 0, lockN.activeSelf);
			Assert.Equal(n % 2 == 1, acceptN.activeSelf);
		}
	}

	[Fact]
	public void AcceptShowsTheInterstitialOnceAndLoadsTheMission()
	{
		PlayerPrefs.SetInt("MissionNumber", 2);
		MissionOrderSelection screen = Open();
		screen.Accept();
		// After the first Accept has used the Start interstitial, a fresh one is loaded, and the
		// second Accept must not show it, so the count stays 1.
		Admob.Instance().loadInterstitial();
		screen.Accept();
		Assert.Equal(1, Admob.Instance().interstitialsShown);
		Assert.Empty(Admob.Instance().banners);
		Assert.True(screen.instruction.activeSelf);
		// 3.25 s of frames leave the screen in place, and the one more frame loads build index 7.
		Frames(3.25f);
		Assert.Equal("MissionOrder", Application.loadedLevelName);
		Host.Frame(0.25f);
		Assert.Equal(7, Application.loadedLevel);
	}

	[Fact]
	public void AdsUnlockSkipsTheInterstitial()
	{
		PlayerPrefs.SetInt("ADSUNLOCK", 1);
		Open().Accept();
		Assert.Equal(0, Admob.Instance().interstitialsShown);
	}

	[Fact]
	public void AcceptWithNoInterstitialReadyTriesAgainLater()
	{
		MissionOrderSelection screen = Open();
		// Readiness is cleared by hand, so the first Accept finds no interstitial.
		Admob.Instance().interstitialReady = false;
		screen.Accept();
		Assert.Equal(0, Admob.Instance().interstitialsShown);
		Admob.Instance().loadInterstitial();
		screen.Accept();
		Assert.Equal(1, Admob.Instance().interstitialsShown);
	}

	[Fact]
	public void BackLoadsMissionsMainAndRemovesTheBanners()
	{
		Open().Back();
		Assert.Equal("MissionsMain", Application.loadedLevelName);
		Assert.Empty(Admob.Instance().banners);
	}
}
