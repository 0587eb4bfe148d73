/*
 * Loads a mission scene by name, builds it with the given allies and enemies, and runs one frame.
 * Then each test calls NPCRegistry members directly and checks completion and its interstitial,
 * the rewards and saved keys, the choice of target, move orders and the scene each button loads.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;
using admob;
using Heyzap;
using StartApp;
using Xunit;

public class MissionSceneTests : SceneTest
{
	static NPCRegistry Play(string scene, int allies, int enemies)
	{
		Application.LoadLevel(scene);
		NPCRegistry registry = Scenes.Mission(allies, enemies);
		Host.Frame(0.25f);
		return registry;
	}

	[Fact]
	public void LastNeededKillCompletesTheMission()
	{
		NPCRegistry registry = Play("4Hostel", 1, 2);
		// Stands for the HUD banner. Completion is expected to replace it with "completepanel".
		Admob.Instance().banners.Add("gameplay");
		// Index 0 is the ally, so Npcs[1] is the first zombie. After it is removed, the second
		// zombie is at index 1.
		registry.UnregisterNPC(registry.Npcs[1]);
		Assert.False(registry.CompletePanel.activeSelf);
		registry.UnregisterNPC(registry.Npcs[1]);
		Assert.Equal("Ally1", Assert.Single(registry.Npcs).name);
		// killed went 3, 2, 1 and howMany 0, 1, 2.
		Assert.Equal(1, registry.killed);
		Assert.Equal(2, registry.howMany);
		Assert.True(registry.CompletePanel.activeSelf);
		Assert.Equal(new[] { "completepanel" }, Admob.Instance().banners);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(1, Advertisement.shown);
	}

	[Theory]
	[InlineData(true, true, 0, 1, 0, 0)]
	[InlineData(false, true, 0, 0, 1, 0)]
	[InlineData(false, false, 0, 0, 0, 1)]
	[InlineData(true, true, 1, 0, 0, 0)]
	public void CompletionShowsOneInterstitialInNetworkOrder(bool unityReady, bool heyzapReady, int adsUnlock, int unity, int heyzap, int startApp)
	{
		PlayerPrefs.SetInt("ADSUNLOCK", adsUnlock);
		NPCRegistry registry = Play("1CityBridge", 0, 3);
		Advertisement.ready = unityReady;
		HZInterstitialAd.available = heyzapReady;
		// Completion comes with the first of three.
		registry.killed = 2;
		registry.UnregisterNPC(registry.Npcs[0]);
		Assert.Equal(new[] { unity, heyzap, startApp }, new[] { Advertisement.shown, HZInterstitialAd.shown, StartAppWrapper.shown });
		Assert.True(registry.CompletePanel.activeSelf);
	}

	[Theory]
	[InlineData("4Hostel", true)]
	[InlineData("6PowerfullZombies", true)]
	[InlineData("8SaveDoctors", true)]
	[InlineData("10KillBoss", true)]
	[InlineData("5Hospital", false)]
	public void RateUsPanelShowsOnlyInItsFourScenes(string scene, bool shown)
	{
		NPCRegistry registry = Play(scene, 0, 1);
		registry.UnregisterNPC(registry.Npcs[0]);
		Assert.Equal(shown, registry.RateUsPanel.activeSelf);
	}

	[Fact]
	public void RewardsAreCountedSavedAndAddedOnce()
	{
		PlayerPrefs.SetInt("Total", 100);
		NPCRegistry registry = Play("4Hostel", 0, 3);
		registry.killed = 2;
		LocationDamage.headBool = true;
		// One frame is expected to turn the head hit into a bonus and clear headBool.
		Host.Frame(0.25f);
		Assert.False(LocationDamage.headBool);
		// Completion comes at about 60 s of game time: 0.25 + 0.25 + 59.5.
		Frames(59.5f);
		registry.UnregisterNPC(registry.Npcs[0]);
		Host.Frame(0.25f);
		// 40 + 250 + 200 = 490, added to the saved 100 to give 590.
		Assert.Equal("490", registry.totalRwdText.text);
		Assert.Equal(1, PlayerPrefs.GetInt("Mission4"));
		Assert.Equal(590, PlayerPrefs.GetInt("Total"));
		// Another NPC that dies after completion brings no second reward.
		registry.UnregisterNPC(registry.Npcs[1]);
		Host.Frame(0.25f);
		Assert.Equal(590, PlayerPrefs.GetInt("Total"));
		Assert.Equal(new[] { "40", "250", "200" }, new[] { registry.headShotText.text, registry.zombieKilledText.text, registry.MissionBonusText.text });
	}

	[Fact]
	public void SceneOutsideTheTenSavesNoFlagButAddsTheReward()
	{
		// MissionsMain is build index 2, so no Mission1 to Mission10 key is expected, though Total
		// goes from 0 to 200.
		NPCRegistry registry = Play("MissionsMain", 0, 1);
		registry.UnregisterNPC(registry.Npcs[0]);
		Host.Frame(0.25f);
		for (int n = 1; n <= 10; n++) Assert.Equal(0, PlayerPrefs.GetInt("Mission" + n));
		Assert.Equal(200, PlayerPrefs.GetInt("Total"));
	}

	[Fact]
	public void UnregisteringAnUnknownNpcChangesNothing()
	{
		NPCRegistry registry = Play("1CityBridge", 0, 2);
		// This NPC was never added to Npcs, so the counts stay at 2 NPCs, killed 3 and howMany 0.
		registry.UnregisterNPC(new GameObject("Stranger").AddComponent<AI>());
		Assert.Equal(2, registry.Npcs.Count);
		Assert.Equal(3, registry.killed);
		Assert.Equal(0, registry.howMany);
		Assert.False(registry.CompletePanel.activeSelf);
	}

	[Fact]
	public void MoveOrderSendsFollowersAndOneOfThemSpeaks()
	{
		NPCRegistry registry = Play("1CityBridge", 3, 1);
		// The first three are allies and the fourth is the zombie.
		AI follower = registry.Npcs[0], ordered = registry.Npcs[1], leader = registry.Npcs[2], enemy = registry.Npcs[3];
		// Already under a move order and no longer following. It is still expected to walk to the
		// goal, but to stay silent.
		ordered.followPlayer = false;
		ordered.orderedMove = true;
		leader.leadPlayer = true;
		enemy.followPlayer = true;
		Vector3 goal = new Vector3(0, 0, 8);
		registry.MoveFolowingNpcs(goal);
		// The farthest mover, Ally2 from (4, 0, -2), needs about 5.4 s at walkSpeed 2.
		Frames(10f);
		foreach (AI npc in new[] { follower, ordered })
		{
			Assert.Equal(0f, Vector3.Distance(goal, npc.myTransform.position));
			Assert.False(npc.followPlayer);
		}
		foreach (AI npc in new[] { leader, enemy })
		{
			Assert.NotEqual(0f, Vector3.Distance(goal, npc.myTransform.position));
			Assert.True(npc.followPlayer);
		}
		Assert.True(follower.vocalFx.isPlaying);
		Assert.Contains(follower.vocalFx.clip, new[] { follower.moveToFx1, follower.moveToFx2 });
		// A spatialBlend of 0 makes the order a 2D sound, heard at the same volume wherever the
		// NPC is.
		Assert.Equal(0f, follower.vocalFx.spatialBlend);
		Assert.False(ordered.vocalFx.isPlaying);
	}

	[Fact]
	public void NpcTargetsTheNearestNpcOfAnEnemyFaction()
	{
		NPCRegistry registry = Play("1CityBridge", 0, 0);
		// Me is in faction 2. Friend, 1 away, shares the faction and is passed over. Near is 10
		// away and Far is 20 away.
		AI me = Scenes.Npc(registry, "Me", 2, new Vector3(0, 0, 50));
		Scenes.Npc(registry, "Friend", 2, new Vector3(0, 0, 51));
		AI near = Scenes.Npc(registry, "Near", 1, new Vector3(0, 0, 60));
		Scenes.Npc(registry, "Far", 3, new Vector3(0, 0, 70));
		near.eyeHeight = 1.5f;
		registry.FindClosestTarget(me.gameObject, me, me.myTransform.position, 30f, 2);
		Assert.Same(near, me.TargetAIComponent);
		Assert.Same(near.myTransform, me.target);
		Assert.Equal(1.5f, me.targetEyeHeight);
		// The target's position, raised by its eyeHeight of 1.5.
		Assert.Equal("(0.0, 1.5, 60.0)", me.lastVisibleTargetPosition.ToString());
	}

	// The NPC has another NPC of an enemy faction 25 away and the player at playerDistance; range 30.
	[Theory]
	[InlineData(2, false, false, false, false, 20, true)]
	[InlineData(2, true, false, false, false, 13, true)]
	[InlineData(2, true, false, false, false, 20, false)]
	[InlineData(2, false, true, false, false, 13, false)]
	[InlineData(2, false, true, true, false, 13, true)]
	[InlineData(2, false, false, false, true, 40, true)]
	[InlineData(1, false, false, false, false, 13, false)]
	public void PlayerIsTargetedWithinTheRangeItsStanceLeaves(int faction, bool crouched, bool prone, bool heard, bool hunt, float playerDistance, bool targetsPlayer)
	{
		NPCRegistry registry = Play("1CityBridge", 0, 0);
		// The player's object stays at the origin, so playerDistance is the NPC's distance to the
		// player. Other is always 25 away, inside the range of 30.
		AI npc = Scenes.Npc(registry, "Npc", faction, new Vector3(0, 0, playerDistance));
		Scenes.Npc(registry, "Other", 3 - faction, new Vector3(0, 0, playerDistance + 25));
		npc.sneakRangeMod = 0.5f;
		npc.heardPlayer = heard;
		npc.huntPlayer = hunt;
		FPSRigidBodyWalker walker = Camera.main.GetComponent<CameraControl>().playerObj.GetComponent<FPSRigidBodyWalker>();
		walker.crouched = crouched;
		walker.prone = prone;
		registry.FindClosestTarget(npc.gameObject, npc, npc.myTransform.position, 30f, faction);
		Assert.Equal(targetsPlayer ? "Player" : "Other", npc.target.gameObject.name);
		// The player's capsule height 1.8 × 0.25 = 0.45.
		if (targetsPlayer) Assert.Equal(1.8f * 0.25f, npc.targetEyeHeight);
	}

	[Fact]
	public void CompletePanelButtonsLoadTheirScenesAndSwapBanners()
	{
		NPCRegistry registry = Play("3Factory", 0, 1);
		foreach (Action button in new Action[] { registry.OnNext, registry.OnMain })
		{
			Application.LoadLevel("3Factory");
			Admob.Instance().banners.AddRange(new[] { "gameplay", "completepanel" });
			button();
			Assert.Equal("MissionsMain", Application.loadedLevelName);
			Assert.Empty(Admob.Instance().banners);
		}
		Application.LoadLevel("3Factory");
		Admob.Instance().banners.Add("completepanel");
		registry.OnReStart();
		Assert.Equal("3Factory", Application.loadedLevelName);
		Assert.Equal(new[] { "gameplay" }, Admob.Instance().banners);
	}

	[Fact]
	public void RateUsYesRewardsAndEachButtonClosesThePanel()
	{
		PlayerPrefs.SetInt("Total", 100);
		NPCRegistry registry = Play("4Hostel", 0, 1);
		foreach (Action button in new Action[] { registry.RateUsYes, registry.RateUsNo, registry.ExitRateUsP })
		{
			registry.RateUsPanel.SetActive(true);
			button();
			Assert.False(registry.RateUsPanel.activeSelf);
		}
		// All three buttons together raise Total from 100 to 300.
		Assert.Equal(300, PlayerPrefs.GetInt("Total"));
	}
}
