// Test helper: a fresh stand-in scene for each test, and shortcuts to build the objects the game's code looks up.
using System;
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public abstract class Scene : IDisposable {
	protected readonly string dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

	protected Scene() {
		Engine.Reset();
		Directory.CreateDirectory(dir);
		Directory.SetCurrentDirectory(dir);
		PlayerPrefs.path = Path.Combine(dir, "playerprefs.txt");
		UnityEngine.Random.seed = 1;
	}
	public void Dispose() { Engine.Reset(); }

	// A named object, optionally under a parent, with components added in order.
	protected static GameObject Obj(string name, GameObject parent = null, params Type[] components) {
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		foreach (Type t in components) go.AddComponent(t);
		return go;
	}
	protected static T Add<T>(GameObject go) where T : Component { return go.AddComponent<T>(); }
	// A child path such as "Armature/Master/Spine1" made of empty objects; returns the last.
	protected static GameObject Child(GameObject root, string path) {
		Transform t = root.transform;
		foreach (string part in path.Split('/')) {
			Transform next = t.Find(part);
			if (next == null) { next = new GameObject(part).transform; next.parent = t; next.localPosition = Vector3.zero; }
			t = next;
		}
		return t.gameObject;
	}
	protected static GameObject Floor(float y = 0) {
		GameObject f = new GameObject("Floor");
		f.transform.position = new Vector3(0, y - 0.5f, 0);
		f.AddComponent<BoxCollider>().size = new Vector3(1000, 1, 1000);
		return f;
	}
	protected static void Frames(int n) { Engine.Run(n); }
	protected static void Seconds(float s) { Engine.RunSeconds(s); }
	protected static void Press(string name, int frames = 1) { Input.Set(name, true); Engine.Run(frames); Input.Set(name, false); }
	protected static string ScreenText() { return GUI.text; }
}
