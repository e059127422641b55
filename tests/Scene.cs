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
	// The palace player (World) standing on a floor whose top is at floorTop, with the camera, time and game
	// controllers its Update reaches.
	protected static GameObject PalacePlayer(float floorTop = 0) {
		World.Floor(floorTop);
		GameObject player = World.Player();
		player.transform.position = new Vector3(0, floorTop + 0.5f, 0);
		World.MainCamera(); World.TimeController(); World.GameController();
		return player;
	}
	// A door at (x, 0.5, z) with its two leaves and its sounds.
	protected static scrDoor Door(float x, float z) {
		GameObject go = Obj("door", null, typeof(AudioSource));
		go.transform.position = new Vector3(x, 0.5f, z);
		scrDoor d = Add<scrDoor>(go);
		d.doorObj = Child(go, "leaf1").transform; d.doorObj2 = Child(go, "leaf2").transform;
		d.sfx_door1 = new AudioClip(); d.sfx_door2 = new AudioClip(); d.sfx_door3 = new AudioClip();
		return d;
	}
	// A map icon in slot n of the "MapController" icon list, for the spot `near`, shown in timeZone (-1: in
	// every zone) once the player has come within 2 of it.
	protected static scrMapIcon MapIcon(int n, GameObject near, int timeZone = -1) {
		scrMap map = GameObject.Find("MapController").GetComponent<scrMap>();
		scrMapIcon icon = Add<scrMapIcon>(Obj("mapIcon" + n, map.gameObject, typeof(Renderer)));
		icon.iconObj = near; icon.rendObj = icon.renderer; icon.timeController = GameObject.Find("TimeController");
		icon.mapObj = map.mapCam; icon.mapMesh = map.mapObj7.GetComponent<scrMapTrigger>().mapObjInt;
		icon.checkDist = 2; icon.timeZone = timeZone;
		typeof(scrMapIcons).GetField("iconObj" + n).SetValue(map.GetComponent<scrMapIcons>(), icon.gameObject);
		return icon;
	}
	// A room's scene event at `scene`, held in slot `slot` of "SceneController" + controller; a pickup scene
	// moves to phase 1 once its pickup (sceneObj1) is gone.
	protected static scrSceneEvent PickupScene(char controller, int slot, Vector3 scene, GameObject pickup) {
		scrSceneEvent e = Add<scrSceneEvent>(Obj("SceneEvent" + controller + slot));
		e.currentScene = scene; e.sceneObj1 = pickup;
		typeof(scrSceneController).GetField("sceneObj" + slot).SetValue(GameObject.Find("SceneController" + controller).GetComponent<scrSceneController>(), e.gameObject);
		return e;
	}
	// Waits for the code to arm the blade (tag it) and lets the blow land: an armed blade meets what it touches.
	protected static void Swing(GameObject blade, string armed) {
		for (int i = 0; i < 60 && blade.tag != armed; i++) Frames(1);
		Frames(2);
	}
	protected static void Frames(int n) { Engine.Run(n); }
	protected static void Seconds(float s) { Engine.RunSeconds(s); }
	protected static void Press(string name, int frames = 1) { Input.Set(name, true); Engine.Run(frames); Input.Set(name, false); }
	// One push of a stick or key axis, then back to the centre.
	protected static void Push(string axis, float value) { Input.SetAxis(axis, value); Frames(1); Input.SetAxis(axis, 0); Frames(1); }
	protected static string ScreenText() { return GUI.text; }
	// Walks forward until a save point at z 3 is within reach, then presses the read button.
	protected static void WalkUpAndRead(GameObject player) {
		Input.SetAxis("Vertical", 1);
		for (int i = 0; i < 300 && player.transform.position.z < 2.75f; i++) Frames(1);
		Input.SetAxis("Vertical", 0);
		Frames(10);
		Press("mouse 1");
	}
}
