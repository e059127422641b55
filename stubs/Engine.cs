// Stand-in for the Unity engine (not rebuilt): the host's frame loop, messages, coroutines, Instantiate and
// Destroy, level loading, and the engine's static services (Time, Input, Application, Screen, PlayerPrefs, Debug).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		public static readonly List<GameObject> objects = new List<GameObject>();
		// The host builds a level's objects when the game asks for it; null means "nothing to build".
		public static Action<string> levelBuilder;
		public static readonly List<string> levelsRequested = new List<string>();
		// The host's list of levels, so that a level's index can be told.
		public static string[] levels = new string[0];
		// As Unity does, the host may log a message's exception and go on, in place of stopping.
		public static bool logErrors;

		internal class Routine {
			public MonoBehaviour owner;
			public Stack<IEnumerator> stack = new Stack<IEnumerator>();
			public Coroutine handle = new Coroutine();
			public float waitUntil = -1;
			public object waitFor;
		}
		static readonly List<(Object obj, float when)> doomed = new List<(Object, float)>();
		static readonly List<(string name, AsyncOperation op, bool additive)> loading = new List<(string, AsyncOperation, bool)>();
		static string pendingLevel;
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		// Drops the whole scene and resets the engine's state, as a fresh start of the program.
		public static void Reset() {
			foreach (GameObject go in objects) go.destroyed = true;
			objects.Clear(); doomed.Clear(); loading.Clear(); levelsRequested.Clear();
			pendingLevel = null; levelBuilder = null;
			Time.time = 0; Time.timeScale = 1; Application.loadedLevelName = ""; Application.quit = false;
			Input.Reset(); GUI.Reset(); Physics.Reset(); RenderSettings.Reset(); AudioListener.volume = 1;
			Screen.showCursor = true; Screen.lockCursor = false;
		}

		// A prefab: kept out of the scene, used only as the original of Instantiate.
		public static GameObject MakePrefab(GameObject go) {
			objects.Remove(go);
			go.isPrefab = true;
			return go;
		}

		internal static MethodInfo Method(Type type, string name) {
			if (!methods.TryGetValue((type, name), out MethodInfo m)) {
				for (Type t = type; t != null && m == null; t = t.BaseType)
					m = t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)
						.Where(x => x.Name == name).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
				methods[(type, name)] = m;
			}
			return m;
		}
		// Calls a message by name, public or private; a returned IEnumerator runs as a coroutine.
		internal static bool Call(Component c, string name, params object[] args) {
			MethodInfo m = Method(c.GetType(), name);
			if (m == null) return false;
			object[] pass = m.GetParameters().Length == 0 ? new object[0] : args;
			object result;
			try { result = m.Invoke(c, pass); } catch (TargetInvocationException e) {
				if (logErrors) { Debug.Log(e.InnerException); return true; }
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw;
			}
			if (result is IEnumerator routine) StartCoroutine((MonoBehaviour)c, routine);
			return true;
		}
		internal static void Awaken(GameObject go) {
			foreach (Transform t in go.GetComponentsInChildren(typeof(Transform)))
				foreach (Component c in t.gameObject.components.ToArray()) Awaken(c);
		}
		internal static void Awaken(Component c) {
			if (c is MonoBehaviour mb && !mb.awoken && c.gameObject.active) {
				mb.awoken = true;
				Call(c, "Awake");
				Call(c, "Main");
			}
		}
		static bool Live(MonoBehaviour mb) { return mb && mb.enabled && mb.gameObject.active; }

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine) {
			Routine r = new Routine { owner = owner };
			r.stack.Push(routine);
			owner.routines.Add(r);
			Advance(r);
			return r.handle;
		}
		static bool Waiting(Routine r) {
			if (r.waitUntil >= 0 && Time.time < r.waitUntil) return true;
			if (r.waitFor is Coroutine co && !co.done) return true;
			if (r.waitFor is AsyncOperation op && !op.isDone) return true;
			return false;
		}
		// Runs a coroutine to its next yield.
		static void Advance(Routine r) {
			r.waitUntil = -1; r.waitFor = null;
			while (r.stack.Count > 0) {
				IEnumerator top = r.stack.Peek();
				bool more;
				try { more = top.MoveNext(); } catch (Exception e) when (logErrors) { Debug.Log(e); r.stack.Clear(); break; }
				if (!more) { r.stack.Pop(); continue; }
				object y = top.Current;
				if (y is IEnumerator nested) { r.stack.Push(nested); continue; }
				if (y is WaitForSeconds w) r.waitUntil = Time.time + w.seconds;
				else r.waitFor = y;
				return;
			}
			r.handle.done = true;
			r.owner.routines.Remove(r);
		}

		static List<MonoBehaviour> Behaviours() {
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
				if (go.active) foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour mb && !mb.destroyed) list.Add(mb);
			return list;
		}
		static void Each(List<MonoBehaviour> list, string message) {
			foreach (MonoBehaviour mb in list) if (Live(mb)) Call(mb, message);
		}

		// One frame, in Unity's order.
		public static void Step() {
			// deltaTime is set each frame to one fixed step scaled by timeScale, unlike Unity,
			// where it measures the real time the last frame took.
			Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
			Input.BeginFrame();
			List<MonoBehaviour> list = Behaviours();
			foreach (MonoBehaviour mb in list) Awaken(mb);
			foreach (MonoBehaviour mb in list)
				if (Live(mb) && !mb.started) { mb.started = true; Call(mb, "Start"); }
			// FixedUpdate runs exactly once per frame, unlike Unity, which runs it as many times
			// as fixed steps fit into the elapsed time, possibly none.
			Each(list, "FixedUpdate");
			Physics.Step();
			Each(Behaviours(), "Update");
			foreach (MonoBehaviour mb in Behaviours())
				foreach (Routine r in mb.routines.ToArray())
					if (Live(mb) && !Waiting(r)) Advance(r);
			foreach (GameObject go in objects.ToArray())
				if (go.active) foreach (Component c in go.components.ToArray()) {
					if (c is Animation a && a.enabled) a.Advance(Time.deltaTime);
					else if (c is AudioSource au) au.Advance(Time.deltaTime);
					else if (c is ParticleSystem ps) ps.Advance(Time.deltaTime);
				}
			Each(Behaviours(), "LateUpdate");
			for (int pass = 0; pass < 2; pass++) {
				GUI.BeginPass();
				foreach (MonoBehaviour mb in Behaviours()) if (Live(mb)) { GUI.BeginScript(); Call(mb, "OnGUI"); }
			}
			GUI.EndFrame();
			Time.time += Time.deltaTime;
			EndOfFrame();
		}
		public static void Run(int frames) { for (int i = 0; i < frames; i++) Step(); }
		public static void RunSeconds(float seconds) { Run((int)Math.Ceiling(seconds / Time.fixedDeltaTime)); }

		static void EndOfFrame() {
			foreach (var d in doomed.ToArray())
				if (d.when <= Time.time) { doomed.Remove(d); Kill(d.obj); }
			foreach (var l in loading.ToArray()) {
				// Progress grows by 0.3 each frame whatever the level, so a load with activation
				// allowed finishes on the fourth frame (0.3, 0.6, 0.9, then 1); Unity's progress
				// follows the real loading work.
				l.op.progress = Math.Min(l.op.progress + 0.3f, l.op.allowSceneActivation ? 1f : 0.9f);
				if (l.op.progress >= 1) { loading.Remove(l); Load(l.name, l.additive); l.op.isDone = true; }
			}
			if (pendingLevel != null) { string name = pendingLevel; pendingLevel = null; Load(name, false); }
		}

		internal static void Destroy(Object obj, float t) { doomed.Add((obj, Time.time + t)); }
		static void Kill(Object obj) {
			if (obj.destroyed) return;
			if (obj is GameObject go) {
				foreach (Transform child in go.transform.children.ToArray()) Kill(child.gameObject);
				foreach (Component c in go.components.ToArray()) if (c is Transform) c.destroyed = true; else Kill(c);
				go.destroyed = true;
				objects.Remove(go);
				if (go.transform.parent) go.transform.parent.children.Remove(go.transform);
			} else if (obj is Transform tr) {
				Kill(tr.gameObject);
			} else if (obj is Component c) {
				if (c is MonoBehaviour mb && mb.awoken) Call(c, "OnDestroy");
				c.destroyed = true;
			} else obj.destroyed = true;
		}

		internal static void RequestLevel(string name) { levelsRequested.Add(name); pendingLevel = name; }
		internal static AsyncOperation RequestLevelAsync(string name, bool additive) {
			levelsRequested.Add(name);
			AsyncOperation op = new AsyncOperation();
			loading.Add((name, op, additive));
			return op;
		}
		static void Load(string name, bool additive) {
			if (!additive) {
				foreach (GameObject go in objects.ToArray()) if (!go.keepOnLoad && !go.transform.parent) Kill(go);
				doomed.Clear();
				Application.loadedLevelName = name;
			}
			levelBuilder?.Invoke(name);
		}

		// Instantiate: copies the object tree and its components' fields; references into the copied
		// tree are pointed at the copy.
		internal static Object Clone(GameObject original, Component wanted) {
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CopyTree(original, null, map);
			copy.name = original.name + "(Clone)";
			foreach (var pair in map)
				if (pair.Key is Component src && !(src is Transform)) CopyFields(src, (Component)pair.Value, map);
			if (copy.active) Awaken(copy);
			return wanted == null ? copy : (Object)map[wanted];
		}
		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map) {
			GameObject go = new GameObject(src.name) { tag = src.tag, layer = src.layer, activeSelf = src.activeSelf };
			Transform t = go.transform;
			if (parent != null) { t.parent = parent; objects.Remove(go); objects.Add(go); }
			t.localPosition = src.transform.localPosition; t.localRotation = src.transform.localRotation; t.localScale = src.transform.localScale;
			map[src] = go; map[src.transform] = t;
			foreach (Component c in src.components)
				if (!(c is Transform)) map[c] = go.Add((Component)Activator.CreateInstance(c.GetType()));
			foreach (Transform child in src.transform.children) CopyTree(child.gameObject, t, map);
			return go;
		}
		static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map) {
			// Copies every instance field except readonly ones, private and unserialized fields
			// too, unlike Unity's Instantiate, which copies only serialized fields; here only
			// single references and arrays are pointed into the copy, where Unity also remaps
			// lists.
			for (Type t = src.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)) {
					if (f.IsInitOnly) continue;
					object v = f.GetValue(src);
					if (v is Object o && map.TryGetValue(o, out Object mapped)) v = mapped;
					else if (v is Array a && a.GetType().GetElementType().IsSubclassOf(typeof(Object))) {
						Array b = (Array)a.Clone();
						for (int i = 0; i < b.Length; i++)
							if (b.GetValue(i) is Object e && map.TryGetValue(e, out Object m)) b.SetValue(m, i);
						v = b;
					}
					f.SetValue(dst, v);
				}
			dst.Cloned();
		}
	}

	public static class Time {
		public static float fixedDeltaTime = 1f / 30f;
		public static float deltaTime = fixedDeltaTime;
		public static float time;
		public static float timeScale = 1;
	}

	public enum KeyCode { Escape, Tab }

	// Input set by the host: axes, buttons, keys and mouse; Down holds only on the frame a press starts.
	public static class Input {
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly HashSet<string> held = new HashSet<string>(), last = new HashSet<string>();
		static HashSet<string> down = new HashSet<string>();
		public static Vector3 mousePosition;

		internal static void Reset() { axes.Clear(); held.Clear(); last.Clear(); down.Clear(); mousePosition = Vector3.zero; }
		public static void SetAxis(string name, float value) { axes[name] = value; }
		// Holds or releases a key ("w", "space", "escape"), a button ("AButton") or a mouse button ("mouse 0").
		public static void Set(string name, bool pressed) { if (pressed) held.Add(name); else held.Remove(name); }
		internal static void BeginFrame() {
			down = new HashSet<string>(held.Except(last));
			last.Clear(); last.UnionWith(held);
		}
		static string Key(KeyCode key) { return key.ToString().ToLowerInvariant(); }

		/// <summary>
		/// Gives the raw value, just as GetAxisRaw does, unlike Unity's GetAxis, which smooths
		/// keyboard input toward its target over several frames.
		/// </summary>
		public static float GetAxis(string name) { return axes.TryGetValue(name, out float v) && v != 0 ? v : KeyAxis(name); }
		// Unity's default input manager: WASD and the arrow keys drive "Horizontal" and "Vertical".
		static float KeyAxis(string name) {
			string[] keys = name == "Horizontal" ? new[] { "d", "right", "a", "left" } : name == "Vertical" ? new[] { "w", "up", "s", "down" } : null;
			if (keys == null) return 0;
			return (held.Contains(keys[0]) || held.Contains(keys[1]) ? 1 : 0) - (held.Contains(keys[2]) || held.Contains(keys[3]) ? 1 : 0);
		}
		// Unsmoothed: keys give -1, 0 or 1, a stick its own deflection.
		public static float GetAxisRaw(string name) { return GetAxis(name); }
		public static bool GetButton(string name) { return held.Contains(name); }
		public static bool GetButtonDown(string name) { return down.Contains(name); }
		public static bool GetKey(string name) { return held.Contains(name); }
		public static bool GetKeyDown(string name) { return down.Contains(name); }
		public static bool GetKeyDown(KeyCode key) { return GetKeyDown(Key(key)); }
		public static bool GetMouseButtonDown(int button) { return down.Contains("mouse " + button); }
		public static bool anyKeyDown { get { return down.Count > 0; } }
		public static void ResetInputAxes() { axes.Clear(); held.Clear(); last.Clear(); down.Clear(); }
	}

	public class AsyncOperation : YieldInstruction {
		public bool isDone;
		public float progress;
		public bool allowSceneActivation = true;
	}

	public static class Application {
		public static string loadedLevelName = "";
		public static int targetFrameRate;
		public static bool quit;
		public static int loadedLevel { get { return Array.IndexOf(Engine.levels, loadedLevelName); } }
		public static void LoadLevel(string name) { Engine.RequestLevel(name); }
		public static void LoadLevel(int index) { LoadLevel(Engine.levels[index]); }
		public static AsyncOperation LoadLevelAsync(string name) { return Engine.RequestLevelAsync(name, false); }
		public static AsyncOperation LoadLevelAdditiveAsync(string name) { return Engine.RequestLevelAsync(name, true); }
		/// <summary>
		/// Only raises a flag the host can read; Unity closes the player.
		/// </summary>
		public static void Quit() { quit = true; }
		// Writes a blank image under the given name.
		public static void CaptureScreenshot(string filename) {
			File.WriteAllBytes(filename, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg=="));
		}
	}

	public static class Screen {
		/// <summary>
		/// A fixed size that the host may set; Unity reports the real screen or window size.
		/// </summary>
		public static int width = 1280, height = 720;
		public static bool showCursor = true, lockCursor;
	}

	// PlayerPrefs kept across runs of the program, in a file.
	public static class PlayerPrefs {
		public static string path = Path.Combine(Directory.GetCurrentDirectory(), "playerprefs.txt");
		static Dictionary<string, string> Read() {
			Dictionary<string, string> d = new Dictionary<string, string>();
			if (File.Exists(path))
				foreach (string line in File.ReadAllLines(path)) {
					int i = line.IndexOf('=');
					if (i > 0) d[Uri.UnescapeDataString(line.Substring(0, i))] = Uri.UnescapeDataString(line.Substring(i + 1));
				}
			return d;
		}
		/// <summary>
		/// Each set reads and rewrites the whole file at once, unlike Unity, which keeps prefs in
		/// memory and writes them on Save or on quit; value types are not kept apart either, so
		/// GetInt reads any stored string that parses, where Unity gives the default for a key set
		/// with another type.
		/// </summary>
		static void Write(string key, string value) {
			Dictionary<string, string> d = Read();
			d[key] = value;
			File.WriteAllLines(path, d.Select(p => Uri.EscapeDataString(p.Key) + "=" + Uri.EscapeDataString(p.Value)));
		}
		static string Get(string key) { return Read().TryGetValue(key, out string v) ? v : null; }
		public static void SetInt(string key, int value) { Write(key, value.ToString()); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return int.TryParse(Get(key), out int v) ? v : defaultValue; }
		public static void SetFloat(string key, float value) { Write(key, value.ToString("R", System.Globalization.CultureInfo.InvariantCulture)); }
		public static float GetFloat(string key) { return GetFloat(key, 0); }
		public static float GetFloat(string key, float defaultValue) {
			return float.TryParse(Get(key), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float v) ? v : defaultValue;
		}
		public static void SetString(string key, string value) { Write(key, value); }
		public static string GetString(string key) { return Get(key) ?? ""; }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
	}
}
