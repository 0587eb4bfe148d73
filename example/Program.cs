/*
 * Plays one session through Host's frame loop: the mission order screen, one mission with its move
 * order, headshot, kills and end panel buttons, the screen again, then the scripted escapes,
 * printing what each step left behind. PlayerPrefs, the Admob singleton, the ad counters and
 * Time.time are static and never reset, so every print shows totals since the run began. Each
 * scene follows the same order: Application.LoadLevel, then Scenes builds the objects, then a
 * frame runs the scripts' Start.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using admob;
using Heyzap;
using StartApp;

// The start: does Unity's part for the scripts, scene after scene, and prints what they did.
// Arguments KEY=VALUE go into PlayerPrefs first, standing for saved progress.
public static class Program
{
	/// <summary>
	/// Lists the Admob singleton's banner names in square brackets, e.g. two banners give
	/// "[missionorder, missionorder1]".
	/// </summary>
	static string Banners() { return "[" + string.Join(", ", Admob.Instance().banners) + "]"; }

	/// <summary>
	/// The index is the position in Host.scenes, which Main fills from Scenes.BuildSettings.
	/// </summary>
	static void Scene(string after) { Console.WriteLine(after + ": scene " + Application.loadedLevel + " \"" + Application.loadedLevelName + "\" loaded, banners " + Banners()); }

	/// <summary>
	/// Runs seconds × 4 frames of 0.25 s each, e.g. Frames(6f) runs 24 frames. With Time.timeScale
	/// 0, Update still runs but Time.time does not advance, because Host.Frame scales deltaTime.
	/// </summary>
	static void Frames(float seconds) { for (int i = 0; i < seconds * 4; i++) Host.Frame(0.25f); }

	/// <summary>
	/// The nine numbered Lock and BtnAccept fields are read through reflection by name.
	/// </summary>
	static void Screen(MissionOrderSelection screen)
	{
		Console.WriteLine("Panel shown: " + string.Join(", ", Array.ConvertAll(Array.FindAll(screen.panels, p => p.activeSelf), p => p.name)));
		Console.WriteLine("Cash: " + screen.cashText.text);
		string missions = "";
		for (int n = 1; n <= 9; n++)
		{
			GameObject lockN = Scenes.Numbered(screen, "Lock" + n);
			GameObject acceptN = Scenes.Numbered(screen, "BtnAccept" + n);
			missions += " " + n + (lockN.activeSelf ? ":locked" : ":unlocked") + (acceptN.activeSelf ? "+accept" : "");
		}
		Console.WriteLine("Missions:" + missions);
		Console.WriteLine("Unlock button shown: " + screen.unlockMissionBtn.activeSelf + "; banners " + Banners());
	}

	public static void Main(string[] args)
	{
		// Each argument is split at '=' and only the first two pieces are used. An argument with
		// no '=' throws IndexOutOfRangeException, and a value that is not an integer throws
		// FormatException. This must run before the first frame, since the screens read these keys
		// in Start and Update.
		foreach (string arg in args) PlayerPrefs.SetInt(arg.Split('=')[0], int.Parse(arg.Split('=')[1]));
		// LoadLevel by name needs this list. With an unknown name IndexOf gives -1, and
		// loadedLevelName then throws.
		Host.scenes.AddRange(Scenes.BuildSettings);

		Console.WriteLine("== Mission order screen ==");
		// LoadLevel clears Host.objects, so the scene has to be built after it, never before.
		Application.LoadLevel("MissionOrder");
		MissionOrderSelection screen = Scenes.MissionOrder();
		Host.Frame(0.25f);
		Screen(screen);
		// The MissionOrderTests expect this to show the interstitial loaded at Start, remove both
		// banners and show the instruction.
		screen.Accept();
		Console.WriteLine("Accept: interstitials shown " + Admob.Instance().interstitialsShown + ", instruction shown " + screen.instruction.activeSelf + ", banners " + Banners());
		float waited = 0;
		// Waits at most 40 frames (10 s) for the screen to load a mission. The tests see the load
		// on the frame after 3.25 s.
		for (; Application.loadedLevelName == "MissionOrder" && waited < 10; waited += 0.25f) Host.Frame(0.25f);
		Scene("After " + waited + " s");
		// Kept as a build index. With MissionNumber 2 the tests expect 7, which is "3Factory".
		int mission = Application.loadedLevel;

		Console.WriteLine("== Mission scene ==");
		// Two allies in faction 1 and three zombies in faction 2. The registry's killed counter
		// starts at 4.
		NPCRegistry registry = Scenes.Mission(2, 3);
		// The game's HUD shows this banner during play.
		Admob.Instance().showNativeBannerRelative(new AdSize(280, 80), AdPosition.TOP_RIGHT, 0, "", "gameplay");
		Host.Frame(0.25f);
		// Every NPC searches within 30 units, using its own faction.
		foreach (AI npc in registry.Npcs) registry.FindClosestTarget(npc.gameObject, npc, npc.myTransform.position, 30f, npc.factionNum);
		foreach (AI npc in registry.Npcs)
			Console.WriteLine(npc.name + " (faction " + npc.factionNum + ") targets " + (npc.target ? npc.target.gameObject.name : "nothing"));
		// The farther ally starts at (4, 0, -2), about 10.8 from the goal. At walkSpeed 2 it needs
		// about 5.4 s, so the next 6 s are enough.
		registry.MoveFolowingNpcs(new Vector3(0, 0, 8));
		Frames(6f);
		foreach (AI npc in registry.Npcs.FindAll(n => n.factionNum == 1))
			Console.WriteLine("Move order: " + npc.name + " walked to " + npc.myTransform.position + ", following " + npc.followPlayer + (npc.vocalFx.isPlaying ? ", said \"" + npc.vocalFx.clip.name + "\"" : ""));
		// Set as a head hit would set it. The tests expect the next frame to turn it into the
		// headshot bonus and clear it.
		LocationDamage.headBool = true;
		Frames(1f);
		Console.WriteLine("Headshot: bonus " + registry.headShotText.text);
		int totalBefore = PlayerPrefs.GetInt("Total");
		foreach (AI zombie in registry.Npcs.FindAll(n => n.factionNum == 2))
		{
			// Killing one zombie each 15 s spreads the kills over 45 s of game time. Each kill
			// lowers killed by 1 (4, 3, 2, 1), and the third completes the mission.
			Frames(15f);
			registry.UnregisterNPC(zombie);
			Console.WriteLine(zombie.name + " died at " + Time.time + " s: killed " + registry.killed + ", howMany " + registry.howMany);
		}
		Frames(1f);
		Console.WriteLine("Bonuses: headshot " + registry.headShotText.text + ", kills " + registry.zombieKilledText.text + ", mission " + registry.MissionBonusText.text + "; total reward " + registry.totalRwdText.text);
		Console.WriteLine("Complete panel shown: " + registry.CompletePanel.activeSelf + ", rate-us panel shown: " + registry.RateUsPanel.activeSelf + ", time scale " + Time.timeScale);
		Console.WriteLine("Interstitials: Unity Ads " + Advertisement.shown + ", Heyzap " + HZInterstitialAd.shown + ", StartApp " + StartAppWrapper.shown + "; banners " + Banners());
		// Build index minus 4 is the number in a mission scene's name, e.g. index 8 "4Hostel"
		// gives "Mission4".
		Console.WriteLine("Mission" + (mission - 4) + " = " + PlayerPrefs.GetInt("Mission" + (mission - 4)) + "; Total " + totalBefore + " -> " + PlayerPrefs.GetInt("Total"));
		registry.RateUsYes();
		Console.WriteLine("RateUsYes: Total " + PlayerPrefs.GetInt("Total") + ", rate-us panel shown " + registry.RateUsPanel.activeSelf);
		registry.RateUsNo();
		Console.WriteLine("RateUsNo: rate-us panel shown " + registry.RateUsPanel.activeSelf);
		registry.OnNext();
		Scene("OnNext");
		// The game's menus set time running again; the player replays the mission for the other buttons.
		Time.timeScale = 1f;
		// Rebuilt because LoadLevel dropped the old objects. OnReStart reloads the same scene, so
		// the mission is built once more before OnMain.
		Application.LoadLevel(mission);
		registry = Scenes.Mission(2, 3);
		Host.Frame(0.25f);
		registry.OnReStart();
		Scene("OnReStart");
		registry = Scenes.Mission(2, 3);
		Host.Frame(0.25f);
		registry.OnMain();
		Scene("OnMain");

		Console.WriteLine("== Mission order screen again ==");
		Application.LoadLevel("MissionOrder");
		screen = Scenes.MissionOrder();
		Host.Frame(0.25f);
		// Shows the locks and accept buttons again after this run's saved progress.
		Screen(screen);
		screen.Back();
		Scene("Back");

		Console.WriteLine("== Scripted escapes ==");
		// Loading clears the mission's objects, so the runners run alone in this scene.
		Application.LoadLevel(mission);
		List<Scenes.Runner> runners = Scenes.Escapes();
		// 80 frames of 0.25 s make 20 s. Frames 38, 56 and 66 fall 9.5, 14 and 16.5 s in. At those
		// times EscapeTests expects Run_Sit's scream on, then Run_Walk's on and Run_Sit's off,
		// then Run_Walk's off.
		for (int frame = 1; frame <= 80; frame++)
		{
			Scenes.Step(runners, 0.25f);
			if (frame == 38 || frame == 56 || frame == 66)
				foreach (Scenes.Runner r in runners.FindAll(r => r.script.GetComponent<AudioSource>()))
					Console.WriteLine(r.script.name + " at " + r.Timer + " s: sound " + (r.script.GetComponent<AudioSource>().isPlaying ? "playing" : "off") + ", screams so far " + r.script.GetComponent<AudioSource>().oneShotsPlayed);
		}
		foreach (Scenes.Runner r in runners)
		{
			Animator animator = r.script.GetComponent<Animator>();
			Console.WriteLine(r.script.GetType().Name + " (" + r.script.tag + "): moved from " + r.startedAt + " s, Run " + animator.GetBool("Run") + ", Sprint " + animator.GetBool("Sprint")
				+ ", reached points " + string.Join(" ", r.reached) + ", index " + r.Index);
		}
		GameObject stranger = new GameObject("Stranger") { tag = "Player" };
		// Copied first, since Index reads the static field live.
		int[] before = runners.ConvertAll(r => r.Index).ToArray();
		// The collider belongs to a stranger tagged "Player", not the runner's own body.
		// EscapeTests expects such a collider to leave every index as it was.
		foreach (Scenes.Runner r in runners) r.points[r.Index].gameObject.SendMessage("OnTriggerEnter", stranger.AddComponent<CapsuleCollider>());
		Console.WriteLine("A \"Player\" collider entered each current point: indices " + string.Join(" ", before) + " -> " + string.Join(" ", runners.ConvertAll(r => r.Index)));
	}
}
