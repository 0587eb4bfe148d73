// Plain stand-in for the Unity engine (UnityEngine, UnityEngine.UI), which can't be had here: only the
// members the scripts call, plus Host, the engine's own part that the example and the tests play: the
// loaded scene's objects, the build's scene list and one frame of game time. Nothing is rendered.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		/// <summary>
		/// Only tests for null. Unity's operator also gives false for an object that has been
		/// destroyed.
		/// </summary>
		public static implicit operator bool(Object o) { return o != null; }
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public void Invoke(string methodName, float time) { Host.Later(this, time, () => Host.Call(this, methodName)); }

		public void StartCoroutine(IEnumerator routine) { Host.Step(this, routine); }
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf = true;
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Host.objects.Add(this);
		}

		public void SetActive(bool value) { activeSelf = value; }

		public Component AddComponent(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			Host.Call(component, "Awake");
			return component;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public T GetComponent<T>() where T : Component { return (T)components.Find(c => c is T); }

		// Calls the named method on every script of this object, as Unity's physics does for OnTriggerEnter.
		public void SendMessage(string methodName, object value)
		{
			foreach (Component c in components.ToArray()) Host.Call(c, methodName, value);
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		// Rotation is not kept, as nothing here draws: up stays the world's up.
		public Vector3 up { get { return Vector3.up; } }

		/// <summary>
		/// Does nothing here. Unity's LookAt turns the transform to face the target.
		/// </summary>
		public void LookAt(Transform target) { }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 up { get { return new Vector3(0, 1, 0); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }

		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		public static float Distance(Vector3 a, Vector3 b)
		{
			return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
		}

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			float distance = Distance(current, target);
			if (distance <= maxDistanceDelta) return target;
			return current + (target + current * -1) * (maxDistanceDelta / distance);
		}

		public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	public static class Time
	{
		public static float deltaTime, time, timeScale = 1f;
	}

	public static class Application
	{
		public static int loadedLevel;
		public static string loadedLevelName { get { return Host.scenes[loadedLevel]; } }

		// The old scene's objects are dropped: they get no more frames, Invoke calls or coroutines.
		public static void LoadLevel(int index)
		{
			loadedLevel = index;
			// Drops the old objects at once. Unity finishes loading a scene later, at the end of
			// the frame.
			Host.objects.Clear();
		}

		public static void LoadLevel(string name) { LoadLevel(Host.scenes.IndexOf(name)); }

		/// <summary>
		/// Only prints the URL, where Unity opens it.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Kept in memory for this process only, where Unity saves PlayerPrefs to disk.
		/// </summary>
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key)
		{
			int value;
			ints.TryGetValue(key, out value);
			return value;
		}

		public static void SetInt(string key, int value) { ints[key] = value; }

		public static void DeleteAll() { ints.Clear(); }
	}

	public class Camera : Component
	{
		public static Camera main
		{
			get { return Host.objects.Find(o => o.tag == "MainCamera" && o.GetComponent<Camera>())?.GetComponent<Camera>(); }
		}
	}

	public class Animator : Component
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void SetBool(string name, bool value) { bools[name] = value; }

		public bool GetBool(string name) { return bools.ContainsKey(name) && bools[name]; }
	}

	public class AudioClip : Object { }

	public class AudioSource : Component
	{
		public AudioClip clip;
		public float pitch = 1f, spatialBlend = 1f;
		public bool isPlaying;
		public int oneShotsPlayed;

		/// <summary>
		/// isPlaying stays true until Stop is called. In Unity a sound stops on its own when the
		/// clip ends.
		/// </summary>
		public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { isPlaying = true; oneShotsPlayed++; }

		public void Stop() { isPlaying = false; }
	}

	public class Collider : Component { }

	public class CapsuleCollider : Collider
	{
		public float height = 2f;
	}

	public struct RaycastHit { }

	public class WaitForSeconds
	{
		public readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Random
	{
		static readonly System.Random generator = new System.Random();

		public static float value { get { return (float)generator.NextDouble(); } }

		/// <summary>
		/// Can never return max, while Unity's float Range can return max.
		/// </summary>
		public static float Range(float min, float max) { return min + (max - min) * value; }
	}

	public class TooltipAttribute : Attribute
	{
		public TooltipAttribute(string tooltip) { }
	}

	public class HideInInspector : Attribute { }

	// The engine's own part: the loaded scene, the build settings and the frame loop.
	public static class Host
	{
		public static readonly List<string> scenes = new List<string>();
		public static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Tuple<float, MonoBehaviour, Action>> waiting = new List<Tuple<float, MonoBehaviour, Action>>();

		// One frame of the given seconds: Start once, Update, then the due Invoke calls and coroutines.
		public static void Frame(float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			List<MonoBehaviour> scripts = new List<MonoBehaviour>();
			foreach (GameObject o in objects)
				if (o.activeSelf) foreach (Component c in o.components) if (c is MonoBehaviour) scripts.Add((MonoBehaviour)c);
			foreach (MonoBehaviour script in scripts)
				if (!script.started && objects.Contains(script.gameObject)) { script.started = true; Call(script, "Start"); }
			foreach (MonoBehaviour script in scripts)
				if (objects.Contains(script.gameObject)) Call(script, "Update");
			List<Tuple<float, MonoBehaviour, Action>> due = waiting.FindAll(w => w.Item1 <= Time.time);
			waiting.RemoveAll(due.Contains);
			foreach (Tuple<float, MonoBehaviour, Action> w in due)
				if (objects.Contains(w.Item2.gameObject)) w.Item3();
		}

		internal static void Later(MonoBehaviour owner, float delay, Action action)
		{
			waiting.Add(Tuple.Create(Time.time + delay, owner, action));
		}

		// Runs a coroutine to its next yield; WaitForSeconds counts game time, anything else waits a frame.
		internal static void Step(MonoBehaviour owner, IEnumerator routine)
		{
			if (!routine.MoveNext()) return;
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			Later(owner, wait != null ? wait.seconds : 0f, () => Step(owner, routine));
		}

		internal static void Call(object target, string methodName, params object[] args)
		{
			MethodInfo method = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null) method.Invoke(target, method.GetParameters().Length == 0 ? null : args);
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}
}
