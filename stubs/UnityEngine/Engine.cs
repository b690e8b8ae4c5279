// Stand-in for the Unity engine's runtime: scenes loaded by name at the end of a frame, Main() at load, Start() before
// the first Update(), then Update() and LateUpdate() each frame, coroutines, InvokeRepeating, and the small static parts
// (Application, Time, Screen, Input, PlayerPrefs, audio) that the game calls. Engine is what the player program and the
// tests use to register scenes and run frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Engine
	{
		public const float frame_time = 1f / 30;
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<GameObject> doomed = new List<GameObject>();
		internal static readonly List<Repeat> repeats = new List<Repeat>();
		static readonly List<Routine> routines = new List<Routine>();
		internal static string next_scene;
		public static string scene;
		public static bool quit;
		public static int frame;
		public static double time;

		internal class Repeat
		{
			public MonoBehaviour owner;
			public string method;
			public double next;
			public float every;
		}

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public double resume;
			public int frame;
		}

		public static IReadOnlyList<GameObject> Objects => objects;

		public static void Register(string name, Action build) => scenes[name] = build;

		// Takes an object and its children out of the running scene, as a prefab.
		public static GameObject Prefab(GameObject prefab)
		{
			objects.Remove(prefab);
			foreach (Transform child in prefab.transform) Prefab(child.gameObject);
			return prefab;
		}

		// Destroys every object of the scene (static fields stay) and builds the one of that name.
		public static void Load(string name)
		{
			foreach (GameObject g in objects.ToArray()) Kill(g);
			routines.Clear();
			repeats.Clear();
			doomed.Clear();
			next_scene = null;
			scene = name;
			Console.WriteLine("scene " + name);
			scenes[name]();
		}

		public static void Frame()
		{
			frame++;
			time += frame_time;
			Time.deltaTime = frame_time;
			foreach (MonoBehaviour script in Live().Where(s => !s.awoken))
			{
				script.awoken = true;
				script.Call("Main");
			}
			foreach (MonoBehaviour script in Live().Where(s => !s.started))
			{
				script.started = true;
				script.Call("Start");
			}
			foreach (MonoBehaviour script in Live().Where(s => s.started)) script.Call("Update");
			foreach (Repeat repeat in repeats.ToArray())
				if (!repeat.owner) repeats.Remove(repeat);
				else if (time >= repeat.next)
				{
					repeat.next += repeat.every;
					repeat.owner.Call(repeat.method);
				}
			foreach (Routine routine in routines.ToArray())
				if (routine.frame < frame && time >= routine.resume) Step(routine);
			foreach (MonoBehaviour script in Live().Where(s => s.started)) script.Call("LateUpdate");
			foreach (GameObject g in doomed.ToArray()) Kill(g);
			doomed.Clear();
			if (next_scene != null) Load(next_scene);
		}

		// Runs frames until that much game time has passed, or the game quits.
		public static void Run(float seconds)
		{
			for (double end = time + seconds - frame_time / 2; time < end && !quit;) Frame();
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			var routine = new Routine { owner = owner, body = body };
			routines.Add(routine);
			Step(routine);
		}

		static void Step(Routine routine)
		{
			routine.frame = frame;
			if (!routine.owner || !routine.body.MoveNext()) routines.Remove(routine);
			else routine.resume = time + (routine.body.Current is WaitForSeconds wait ? wait.seconds : 0);
		}

		static List<MonoBehaviour> Live() => objects.Where(g => g.activeInHierarchy)
			.SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(s => s.enabled).ToList();

		static void Kill(GameObject g)
		{
			if (g.destroyed) return;
			g.destroyed = true;
			foreach (Component c in g.components)
			{
				c.destroyed = true;
				(c as MonoBehaviour)?.Call("OnDestroy");
			}
			foreach (Transform child in g.transform) Kill(child.gameObject);
			g.transform.parent_?.children.Remove(g.transform);
			objects.Remove(g);
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public static class Application
	{
		public static void LoadLevel(string name) => Engine.next_scene = name;

		public static void OpenURL(string url) => Console.WriteLine("open URL " + url);

		public static void Quit() => Engine.quit = true;
	}

	public static class Time
	{
		public static float deltaTime;
	}

	public static class Screen
	{
		public static int height = 720;
	}

	// The mouse, moved and pressed by the player program; a press or release shows for one frame.
	public static class Input
	{
		public static Vector3 mousePosition;
		static bool held;
		static int pressed = -1, released = -1;

		public static void Mouse(float x, float y, string button)
		{
			mousePosition = new Vector3(x, y, 0);
			if (button == "down") pressed = Engine.frame + 1;
			if (button == "up") released = Engine.frame + 1;
			held = button == "down" || held && button != "up";
		}

		public static bool GetMouseButtonDown(int button) => button == 0 && pressed == Engine.frame;
		public static bool GetMouseButton(int button) => button == 0 && held;
		public static bool GetMouseButtonUp(int button) => button == 0 && released == Engine.frame;
	}

	// Kept in a file in the program's own folder, so that progress survives a restart.
	public static class PlayerPrefs
	{
		static readonly string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
		static readonly Dictionary<string, string> values = File.Exists(file)
			? File.ReadAllLines(file).Select(line => line.Split('\t', 2)).ToDictionary(pair => pair[0], pair => pair[1])
			: new Dictionary<string, string>();

		public static int GetInt(string key) => values.TryGetValue("int " + key, out string value) ? int.Parse(value) : 0;
		public static void SetInt(string key, int value) => Set("int " + key, value.ToString());
		public static string GetString(string key) => values.TryGetValue("string " + key, out string value) ? value : "";
		public static void SetString(string key, string value) => Set("string " + key, value);

		public static void DeleteAll()
		{
			values.Clear();
			Save();
		}

		static void Set(string key, string value)
		{
			values[key] = value;
			Save();
		}

		static void Save() => File.WriteAllLines(file, values.Select(pair => pair.Key + "\t" + pair.Value));
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1;

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
		}
	}

	public class TrailRenderer : Behaviour
	{
	}

	public class GUILayer : Behaviour
	{
	}
}
