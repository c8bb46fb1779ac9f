// Stands in for the Unity engine: the frame loop that runs the scripts' messages and coroutines, scene loading, time,
// input, and the record of what the game did (sounds, animations, levels, URLs, log lines, what each frame drew).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

/// <summary>The host's side of the engine: it builds scenes, steps frames and reads the record.</summary>
public static class Engine {
	public static List<GameObject> objects = new List<GameObject>();
	public static List<string> log = new List<string>();
	/// <summary>What the last frame drew: GUI calls, blits and GUI texts.</summary>
	public static List<string> drawn = new List<string>();
	public static Action<string> Recorded;
	/// <summary>Builds the named scene's objects; set by the host.</summary>
	public static Action<string> BuildScene;
	internal static string pendingLevel;
	internal static bool loading;
	internal static double now;
	internal static float delta;
	static int frame;
	static List<Routine> routines = new List<Routine>();
	static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

	class Routine {
		public MonoBehaviour owner;
		public Stack<IEnumerator> stack = new Stack<IEnumerator>();
		public double wakeTime;
		public int frame;
	}

	public static void Record(string what) {
		string line = string.Format("[{0:0.00}] {1}", now, what);
		log.Add(line);
		if (Recorded != null) Recorded(line);
	}

	/// <summary>The scene's objects go, and the host builds the named scene; its scripts then awake.</summary>
	public static void Load(string scene) {
		foreach (GameObject go in objects.ToArray()) Object.Destroy(go);
		routines.Clear();
		pendingLevel = null;
		Record("level " + scene);
		loading = true;
		try { BuildScene(scene); } finally { loading = false; }
		foreach (GameObject go in objects.ToArray()) Wake(go);
	}

	/// <summary>A tap at screen pixels from the top left, seen by the next frame.</summary>
	public static void Tap(float x, float y) {
		Input.down = true;
		Input.mousePosition = new Vector3(x, Screen.height - y, 0);
	}

	public static void Step(float seconds) {
		delta = seconds;
		now += seconds;
		frame++;
		drawn.Clear();
		List<MonoBehaviour> scripts = new List<MonoBehaviour>();
		foreach (GameObject go in objects) scripts.AddRange(go.GetComponents<MonoBehaviour>());
		foreach (MonoBehaviour b in scripts) if (Runs(b) && !b.started) { b.started = true; Send(b, "Start", null); }
		foreach (MonoBehaviour b in scripts) if (Runs(b) && b.started) Send(b, "Update", null);
		foreach (Routine r in routines.ToArray()) {
			if (!r.owner || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
			else if (r.frame != frame && now >= r.wakeTime - 1e-6) Advance(r);
		}
		foreach (MonoBehaviour b in scripts) {
			if (!Runs(b)) continue;
			GUI.color = Color.white;
			GUI.skin = null;
			Send(b, "OnGUI", null);
		}
		foreach (GUIText t in Object.FindObjectsOfType(typeof(GUIText))) drawn.Add("text \"" + t.text + "\" " + t.material.color);
		Input.down = false;
		if (pendingLevel != null) Load(pendingLevel);
	}

	static bool Runs(MonoBehaviour b) { return b && b.enabled && b.gameObject.activeInHierarchy; }

	internal static void Wake(GameObject go) {
		if (loading || !go.activeInHierarchy || !objects.Contains(go)) return;
		foreach (MonoBehaviour b in go.GetComponentsInChildren<MonoBehaviour>(false))
			if (!b.awoken) { b.awoken = true; Send(b, "Awake", null); }
	}

	/// <summary>Calls a script's method by name, as the engine's messages do; a coroutine it returns is started.</summary>
	internal static void Send(Component target, string name, object value) {
		int count = value == null ? 0 : 1;
		string key = target.GetType().FullName + "." + name + count;
		MethodInfo method;
		if (!methods.TryGetValue(key, out method)) {
			foreach (MethodInfo m in target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				if (m.Name == name && m.GetParameters().Length == count) method = m;
			methods[key] = method;
		}
		if (method == null) return;
		try {
			IEnumerator routine = method.Invoke(target, count == 0 ? null : new object[] { value }) as IEnumerator;
			if (routine != null) StartCoroutine((MonoBehaviour)target, routine);
		} catch (TargetInvocationException e) {
			Record("exception in " + target.GetType().Name + "." + name + ": " + e.InnerException.Message);
		}
	}

	internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine) {
		Routine r = new Routine();
		r.owner = owner;
		r.stack.Push(routine);
		routines.Add(r);
		Advance(r);
	}

	/// <summary>Runs a coroutine to its next yield: null waits a frame, WaitForSeconds its time, a nested one runs first.</summary>
	static void Advance(Routine r) {
		r.frame = frame;
		while (r.stack.Count > 0) {
			IEnumerator top = r.stack.Peek();
			bool more;
			try { more = top.MoveNext(); } catch (Exception e) {
				Record("exception in coroutine of " + r.owner.GetType().Name + ": " + e.Message);
				break;
			}
			if (!more) { r.stack.Pop(); continue; }
			if (top.Current is IEnumerator) { r.stack.Push((IEnumerator)top.Current); continue; }
			WaitForSeconds wait = top.Current as WaitForSeconds;
			r.wakeTime = wait == null ? 0 : now + wait.seconds;
			return;
		}
		routines.Remove(r);
	}
}

public class WaitForSeconds {
	internal float seconds;
	public WaitForSeconds(float seconds) { this.seconds = seconds; }
}

public static class Time {
	public static float time { get { return (float)Engine.now; } }
	public static float deltaTime { get { return Engine.delta; } }
	public static float timeScale = 1;
}

public static class Input {
	internal static bool down;
	public static Vector3 mousePosition;
	/// <summary>The device's acceleration; set by the host.</summary>
	public static Vector3 acceleration;
	public static bool GetMouseButtonDown(int button) { return down; }
}

public static class Screen {
	public static int width = 1024, height = 768;
	public static int sleepTimeout = SleepTimeout.SystemSetting;
	public static bool autorotateToPortrait = true, autorotateToPortraitUpsideDown = true, autorotateToLandscapeLeft = true, autorotateToLandscapeRight = true;
}

public static class SleepTimeout {
	public const int NeverSleep = -1, SystemSetting = -2;
}

public static class iPhoneSettings {
	public static float accelerometerUpdateInterval, accelerometerFilterFactor;
}

public static class Application {
	/// <summary>Takes effect after the frame.</summary>
	public static void LoadLevel(string name) { Engine.pendingLevel = name; }
	public static void OpenURL(string url) { Engine.Record("open " + url); }
}

public static class Debug {
	public static void Log(object message) { Engine.Record("log " + message); }
}

public static class Resources {
	static Dictionary<string, List<Object>> assets = new Dictionary<string, List<Object>>();

	/// <summary>Registers an asset under a path; a prefab leaves the scene.</summary>
	public static void Add(string path, Object asset) {
		if (!assets.ContainsKey(path)) assets[path] = new List<Object>();
		assets[path].Add(asset);
		GameObject go = asset as GameObject;
		if (go) foreach (Transform t in go.GetComponentsInChildren<Transform>(true)) Engine.objects.Remove(t.gameObject);
	}
	public static Object Load(string path) { return assets.ContainsKey(path) ? assets[path][0] : null; }
	public static T[] LoadAll<T>(string path) where T : Object {
		return assets.ContainsKey(path) ? assets[path].FindAll(a => a is T).ConvertAll(a => (T)a).ToArray() : new T[0];
	}
}
}
