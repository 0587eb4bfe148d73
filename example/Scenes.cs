/*
 * Builds each scene's GameObjects into Host.objects and fills the scripts' fields, directly or
 * through reflection by name. Callers must call Application.LoadLevel first, because it empties
 * Host.objects, and then run a frame so the scripts' Start sees the filled fields. Runner keeps
 * one escaping character's objects and what it has done, and Step advances a frame and then plays
 * the trigger entries Unity's physics would.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// Builds each scene's objects as its scene file would, and sets the fields the inspector would.
public static class Scenes
{
	/// <summary>
	/// Host.scenes takes this order, so loadedLevel indexes into it. The mission scenes start at
	/// index 5, so a build index minus 4 gives the number in the scene's name.
	/// </summary>
	public static readonly string[] BuildSettings = { "Splash", "MainMenu", "MissionsMain", "MissionOrder", "Shop",
		"1CityBridge", "2Tunnels", "3Factory", "4Hostel", "5Hospital", "6PowerfullZombies", "7Alliances",
		"8SaveDoctors", "9School", "10KillBoss" };

	/// <summary>
	/// Host.Frame skips the scripts of inactive objects, and callers show the object with
	/// SetActive(true).
	/// </summary>
	static GameObject Hidden(string name)
	{
		GameObject o = new GameObject(name);
		o.SetActive(false);
		return o;
	}

	public static MissionOrderSelection MissionOrder()
	{
		// AddComponent calls Awake at once, so Awake sees none of the fields set below. Start runs
		// on the first frame, after they are set.
		MissionOrderSelection screen = new GameObject("MissionOrderSelection").AddComponent<MissionOrderSelection>();
		screen.cashText = new GameObject("Cash").AddComponent<Text>();
		screen.instruction = Hidden("Instruction");
		screen.unlockMissionBtn = new GameObject("UnlockMissions");
		// Ten panels. The tests expect only the one at MissionNumber to stay active, with 0 when
		// the key is unset.
		screen.panels = new GameObject[10];
		for (int i = 0; i < 10; i++) screen.panels[i] = new GameObject("Panel" + i);
		for (int n = 1; n <= 9; n++)
		{
			// GetField gives null for a missing name, and SetValue then throws
			// NullReferenceException.
			typeof(MissionOrderSelection).GetField("Lock" + n).SetValue(screen, new GameObject("Lock" + n));
			typeof(MissionOrderSelection).GetField("BtnAccept" + n).SetValue(screen, new GameObject("BtnAccept" + n));
		}
		return screen;
	}

	// The screen's numbered inspector field, such as "Lock3" or "BtnAccept3".
	public static GameObject Numbered(MissionOrderSelection screen, string field)
	{
		return (GameObject)typeof(MissionOrderSelection).GetField(field).GetValue(screen);
	}

	/// <summary>
	/// Adds the NPC to registry.Npcs directly. AddComponent has already run Awake, which sets
	/// myTransform.
	/// </summary>
	public static AI Npc(NPCRegistry registry, string name, int faction, Vector3 position)
	{
		AI npc = new GameObject(name).AddComponent<AI>();
		npc.transform.position = position;
		npc.factionNum = faction;
		registry.Npcs.Add(npc);
		return npc;
	}

	// A mission: the player and its camera, the registry with its texts and panels, allies following
	// the player and enemies to kill.
	public static NPCRegistry Mission(int allies, int enemies)
	{
		GameObject player = new GameObject("Player");
		// The collider must come before FPSRigidBodyWalker, whose Awake looks it up. Height 1.8 is
		// the value the tests' targetEyeHeight of 1.8 × 0.25 comes from.
		player.AddComponent<CapsuleCollider>().height = 1.8f;
		player.AddComponent<FPSRigidBodyWalker>();
		// Camera.main finds the player through this tag and CameraControl.playerObj.
		GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
		camera.AddComponent<Camera>();
		camera.AddComponent<CameraControl>().playerObj = player;

		NPCRegistry registry = new GameObject("NPCRegistry").AddComponent<NPCRegistry>();
		registry.headShotText = new GameObject("HeadShotText").AddComponent<Text>();
		registry.zombieKilledText = new GameObject("ZombieKilledText").AddComponent<Text>();
		registry.MissionBonusText = new GameObject("MissionBonusText").AddComponent<Text>();
		registry.totalRwdText = new GameObject("TotalRewardText").AddComponent<Text>();
		registry.CompletePanel = Hidden("CompletePanel");
		registry.RateUsPanel = Hidden("RateUsPanel");
		// One more than the enemies. Each kill lowers it by 1, and the mission completes when it
		// reaches 1, e.g. 3 enemies: 4, 3, 2, 1.
		registry.killed = enemies + 1;
		for (int i = 1; i <= allies; i++)
		{
			// Allies stand at (2i, 0, -2) and zombies at (3i, 0, 12 + 4i), e.g. Zombie1 at (3, 0,
			// 16).
			AI ally = Npc(registry, "Ally" + i, 1, new Vector3(2 * i, 0, -2));
			ally.followPlayer = true;
			ally.vocalFx = ally.gameObject.AddComponent<AudioSource>();
			ally.moveToFx1 = new AudioClip { name = "MoveOut" + i };
			ally.moveToFx2 = new AudioClip { name = "GoGoGo" + i };
		}
		for (int i = 1; i <= enemies; i++) Npc(registry, "Zombie" + i, 2, new Vector3(3 * i, 0, 12 + 4 * i));
		return registry;
	}

	// One scripted runner with the trigger script on each of its points, and what it did so far.
	public class Runner
	{
		public MonoBehaviour script;
		public Collider body;
		public Transform[] points;
		public FieldInfo index;
		public Vector3 start;
		/// <summary>
		/// -1 means the runner has not left its start. Step replaces it with the script's timer
		/// once it moves.
		/// </summary>
		public float startedAt = -1;
		public readonly List<int> reached = new List<int>();

		/// <summary>
		/// Each runner type's own public static field, read again on every call.
		/// </summary>
		public int Index { get { return (int)index.GetValue(null); } }
		/// <summary>
		/// Reads the script's public "timer" field and throws if the type has none.
		/// </summary>
		public float Timer { get { return (float)script.GetType().GetField("timer").GetValue(script); } }
	}

	public static List<Runner> Escapes()
	{
		// Each row holds the runner's script type, the trigger script put on its points, and the
		// tag of its body.
		object[,] casts = { { typeof(Run), typeof(MoveNext2), "Farmer" }, { typeof(Run_Talk), typeof(MoveNext), "Farmer" },
			{ typeof(Run_Walk), typeof(MoveNext1), "Farmer1" }, { typeof(Run_Sit), typeof(MoveNext3), "Farmer" },
			{ typeof(RunYoung), typeof(NextPointDoc), "Doctor" }, { typeof(RunOldDoc), typeof(NextPointOldDoc), "DocOld" },
			{ typeof(RunLadyDoc), typeof(NextPointLadyDoc), "LadyDoc" } };
		List<Runner> runners = new List<Runner>();
		for (int i = 0; i < casts.GetLength(0); i++)
		{
			Type type = (Type)casts[i, 0];
			GameObject body = new GameObject(type.Name) { tag = (string)casts[i, 2] };
			// Runners stand 10 apart on x, so no runner's path crosses another's points.
			body.transform.position = new Vector3(10 * i, 0, 0);
			Runner runner = new Runner { body = body.AddComponent<CapsuleCollider>(), start = body.transform.position,
				index = type.GetFields(BindingFlags.Public | BindingFlags.Static)[0], points = new Transform[3] };
			for (int p = 0; p < 3; p++)
			{
				GameObject point = new GameObject(type.Name + "Point" + p);
				// The points lie at z 5, 10 and 100. The 90 units between the second and the third
				// keep runners short of the last point in a 20 s run, where the tests expect
				// reached {0, 1}.
				point.transform.position = new Vector3(10 * i, 0, p == 2 ? 100 : 5 + 5 * p);
				point.AddComponent((Type)casts[i, 1]);
				runner.points[p] = point.transform;
			}
			Animator animator = body.AddComponent<Animator>();
			// Added before the script, so the script finds the AudioSource on its object.
			if (type.GetField("asource") != null) body.AddComponent<AudioSource>();
			runner.script = (MonoBehaviour)body.AddComponent(type);
			// Every Animator field gets the body's Animator, and every AudioClip field gets a clip
			// named "Scream".
			foreach (FieldInfo field in type.GetFields())
			{
				if (field.FieldType == typeof(Animator)) field.SetValue(runner.script, animator);
				if (field.FieldType == typeof(AudioClip)) field.SetValue(runner.script, new AudioClip { name = "Scream" });
			}
			type.GetField("points").SetValue(runner.script, runner.points);
			// Set after AddComponent, so the script's Awake sees the default speed and no points.
			type.GetField("speed").SetValue(runner.script, 4f);
			runners.Add(runner);
		}
		return runners;
	}

	// One frame, then Unity's physics: a runner that reaches its current point enters that point's trigger.
	public static void Step(List<Runner> runners, float seconds)
	{
		// The frame runs first, so positions are checked after the scripts have moved.
		Host.Frame(seconds);
		foreach (Runner r in runners)
		{
			Transform point = r.points[r.Index];
			// The timer is read after the frame, so startedAt is the timer on the first frame the
			// body had moved.
			if (r.startedAt < 0 && Vector3.Distance(r.start, r.script.transform.position) > 0) r.startedAt = r.Timer;
			// Only an exact arrival counts. This works because MoveTowards returns the target
			// itself once it is within one step.
			if (Vector3.Distance(r.script.transform.position, point.position) > 0) continue;
			r.reached.Add(Array.IndexOf(r.points, point));
			// Sends the runner's own collider to every script on the point. The next Step reads
			// the index again.
			point.gameObject.SendMessage("OnTriggerEnter", r.body);
		}
	}
}
