// Stand-in for the Unity player loop and its static services (Time, Application, Input, Screen,
// PlayerPrefs), written from the calls in src/. Not Unity's code: the host drives it with
// Engine.frame() and builds each scene through Engine.buildScene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		public static TextWriter output = Console.Out;
		// Builds the objects of scene n; the host sets it.
		public static Action<int> buildScene;
		public static bool quit;
		/// <summary>
		/// Every frame advances time by exactly 1/60 s times timeScale, unlike Unity, where
		/// deltaTime follows the real time each frame took.
		/// </summary>
		public const float frameTime = 1f / 60f;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static bool loading;
		internal static int frameCount;
		internal static int pendingScene = -1;
		private static float fixedTime;

		public static void print(string line) => output.WriteLine(line);

		// A new run of the program: no objects, time at zero, preferences read again.
		public static void reset() {
			objects.Clear();
			coroutines.Clear();
			destroyQueue.Clear();
			frameCount = 0;
			fixedTime = 0;
			pendingScene = -1;
			quit = false;
			Time.time = Time.realTime = 0;
			Time.timeScale = 1;
			Input.touches.Clear();
			Input.keysDown.Clear();
			PlayerPrefs.prefs = null;
			Social.reset();
		}

		public static GameObject find(string name) => objects.FirstOrDefault(o => o.name == name && !o.destroyed);

		public static void loadScene(int index) {
			foreach (GameObject o in objects.Where(o => !o.keptOnLoad).ToList())
				destroy(o);
			Application.loadedLevel = index;
			loading = true;
			buildScene(index);
			loading = false;
			print("scene " + index + " loaded");
			foreach (GameObject o in objects.ToList())
				if (o.activeInHierarchy)
					awaken(o);
		}

		public static void frame() {
			frameCount++;
			Time.realTime += frameTime;
			Time.deltaTime = frameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour m in live())
				if (!m.started) {
					m.started = true;
					call(m, "Start");
				}
			while (fixedTime + Time.fixedDeltaTime <= Time.time) {
				fixedTime += Time.fixedDeltaTime;
				foreach (MonoBehaviour m in live())
					call(m, "FixedUpdate");
				Rigidbody2D.simulate(Time.fixedDeltaTime);
			}
			foreach (MonoBehaviour m in live())
				call(m, "Update");
			foreach (Coroutine c in coroutines.ToList())
				if (!c.atEndOfFrame && c.readyFrame < frameCount && c.readyTime <= Time.time)
					step(c);
			foreach (MonoBehaviour m in live())
				call(m, "LateUpdate");
			foreach (Coroutine c in coroutines.ToList())
				if (c.atEndOfFrame)
					step(c);
			foreach (Object o in destroyQueue.ToList())
				destroy(o);
			destroyQueue.Clear();
			Input.keysDown.Clear();
			if (pendingScene >= 0) {
				int scene = pendingScene;
				pendingScene = -1;
				loadScene(scene);
			}
		}

		public static void run(float seconds) {
			for (float t = 0; t < seconds - frameTime / 2 && !quit; t += frameTime)
				frame();
		}

		private static List<MonoBehaviour> live() => objects.Where(o => o.activeInHierarchy && !o.destroyed)
			.SelectMany(o => o.GetComponents<MonoBehaviour>()).Where(m => m.enabled && m.awoken).ToList();

		private static void destroy(Object o) {
			if (o is GameObject g) {
				foreach (Transform child in g.transform.children.ToList())
					destroy(child.gameObject);
				foreach (Component c in g.components)
					c.destroyed = true;
				g.transform.parent = null;
				objects.Remove(g);
			}
			o.destroyed = true;
			coroutines.RemoveAll(c => c.owner.destroyed);
		}

		// Awake for the scripts of an object that has become active, and of its active children.
		internal static void awaken(GameObject g) {
			foreach (MonoBehaviour m in g.GetComponents<MonoBehaviour>())
				if (!m.awoken)
					awake(m);
			foreach (Transform child in g.transform.children.ToList())
				if (child.gameObject.activeSelf)
					awaken(child.gameObject);
		}

		internal static void awake(MonoBehaviour m) {
			m.awoken = true;
			call(m, "Awake");
		}

		// Runs a coroutine to its next yield and notes when it goes on.
		internal static void step(Coroutine c) {
			if (c.stopped || c.owner.destroyed || !c.owner.gameObject.activeInHierarchy || !c.routine.MoveNext() || c.stopped) {
				coroutines.Remove(c);
				return;
			}
			object wait = c.routine.Current;
			c.atEndOfFrame = wait is WaitForEndOfFrame;
			c.readyFrame = frameCount;
			c.readyTime = wait is WaitForSeconds w ? Time.time + w.seconds : 0;
		}

		private static void call(MonoBehaviour m, string name) => invoke(m, name, null);

		internal static bool invoke(MonoBehaviour m, string name, object value) {
			MethodInfo method = find(m.GetType(), name);
			if (method == null)
				return false;
			ParameterInfo[] parameters = method.GetParameters();
			object[] args = parameters.Length == 0 ? null
				: new[] { value == null || parameters[0].ParameterType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, parameters[0].ParameterType) };
			try {
				method.Invoke(m, args);
			} catch (TargetInvocationException e) {
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
			return true;
		}

		private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		private static MethodInfo find(Type type, string name) {
			if (methods.TryGetValue((type, name), out MethodInfo found))
				return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(mi => mi.Name == name && mi.GetParameters().Length <= 1);
			return methods[(type, name)] = found;
		}
	}

	public static class Time {
		public static float deltaTime;
		public static float timeScale = 1;
		public static float time;
		public static float fixedDeltaTime = 0.02f;
		internal static float realTime;
	}

	public static class Application {
		public static int loadedLevel;
		public static string persistentDataPath = Environment.GetEnvironmentVariable("LOPSURVIVAL_DATA")
			?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "LopSurvival");

		// The new scene replaces the current one at the end of the frame.
		public static void LoadLevelAsync(int index) => Engine.pendingScene = index;

		/// <summary>
		/// Only prints the URL; Unity opens it in the system browser.
		/// </summary>
		public static void OpenURL(string url) => Engine.print("open " + url);

		/// <summary>
		/// Prints and raises Engine.quit, which Engine.run and the host's read loop check; Unity
		/// closes the player instead.
		/// </summary>
		public static void Quit() {
			Engine.print("quit");
			Engine.quit = true;
		}
	}

	public enum KeyCode {
		Escape
	}

	public enum TouchPhase {
		/// <summary>
		/// Lacks Unity's Moved and Canceled phases.
		/// </summary>
		Began, Stationary, Ended
	}

	public struct Touch {
		public TouchPhase phase;
		public Vector2 position;
	}

	// The host sets the keys pressed this frame and the fingers down.
	public static class Input {
		public static readonly List<Touch> touches = new List<Touch>();
		public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		public static int touchCount => touches.Count;
		public static Touch GetTouch(int index) => touches[index];
		public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
	}

	public static class Screen {
		/// <summary>
		/// Fixed at 1280 by 720, unlike Unity, where these report the real window or screen size.
		/// </summary>
		public static int width = 1280;
		public static int height = 720;
	}

	// Kept as key=value lines in a file under Application.persistentDataPath.
	public static class PlayerPrefs {
		internal static Dictionary<string, int> prefs;
		private static string file => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

		private static Dictionary<string, int> all() {
			if (prefs == null) {
				prefs = new Dictionary<string, int>();
				if (File.Exists(file))
					foreach (string[] pair in File.ReadAllLines(file).Select(l => l.Split('=')))
						prefs[pair[0]] = int.Parse(pair[1]);
			}
			return prefs;
		}

		public static int GetInt(string key, int defaultValue = 0) => all().TryGetValue(key, out int value) ? value : defaultValue;

		public static bool HasKey(string key) => all().ContainsKey(key);

		public static void SetInt(string key, int value) {
			all()[key] = value;
			// The file is rewritten on every SetInt, whereas Unity keeps changes in memory until
			// PlayerPrefs.Save or quitting.
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(file, prefs.Select(p => p.Key + "=" + p.Value));
		}
	}
}
