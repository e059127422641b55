// The PlayerPrefs save point (scrSave_old): answering Yes to its prompt saves through scrPlayerPrefs, and
// a fresh start of the level puts the saved state back.
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerPrefsSaveTests : Scene {
	// The scene each controller's event starts in: pickup scenes, which reach phase 1 once their
	// pickup (sceneObj1) is gone.
	static readonly Vector3[] scenes = {
		new Vector3(1, 3, 0), new Vector3(1, 7, 0), new Vector3(3, 2, 0),
		new Vector3(4, 6, 0), new Vector3(6, 2, 0), new Vector3(6, 5, 0) };
	const string letters = "ABCDEF";

	GameObject player, savePoint, mapController, gameController, timeController;
	readonly GameObject[] pickups = new GameObject[6];
	readonly scrSceneController[] sceneControllers = new scrSceneController[6];

	// The palace core without its XML save point, as the editor sets it up before any progress: a pickup scene
	// in each scene controller, each in a slot of its own so that the order within the array matters, thirty
	// map icons far from the player, and the PlayerPrefs save point ahead of the player.
	void Build() {
		World.Floor();
		player = World.Player();
		World.MainCamera();
		timeController = World.TimeController();
		mapController = World.MapController();
		gameController = World.GameController();
		World.SceneControllers();
		for (int i = 0; i < 6; i++) {
			pickups[i] = Obj("Pickup" + letters[i]);
			PickupScene(letters[i], i + 1, scenes[i], pickups[i]);
			sceneControllers[i] = GameObject.Find("SceneController" + letters[i]).GetComponent<scrSceneController>();
		}
		for (int n = 1; n <= 30; n++) {
			GameObject spot = Obj("IconSpot" + n);
			spot.transform.position = new Vector3(100 + 3 * n, 0, 100);
			MapIcon(n, spot);
		}

		savePoint = Obj("SavePoint", null, typeof(AudioSource));
		savePoint.tag = "item";
		savePoint.transform.position = new Vector3(0, 0.5f, 3);
		savePoint.transform.rotation = Quaternion.Euler(0, 217.5f, 0);
		Obj("itemCue", savePoint, typeof(Renderer)).transform.localPosition = Vector3.zero;
		scrSave_old save = Add<scrSave_old>(savePoint);
		save.cantoStyle = new GUIStyle();
		save.cantoBG = new GUIStyle();
		save.sfx_menu1 = new AudioClip();
		save.sfx_bell1 = new AudioClip();
	}

	static float[] F(Vector3 v) { return new[] { v.x, v.y, v.z }; }
	static float[] F(Quaternion q) { return new[] { q.x, q.y, q.z, q.w }; }

	[Fact]
	public void YesSavesAndDoLoadInAFreshStartPutsEverythingBack() {
		Build();
		Frames(2);
		// Progress: pickups taken, rooms and icons seen, a later hour, a stronger player, changed options.
		foreach (GameObject pickup in pickups) Object.Destroy(pickup);
		scrMap map = mapController.GetComponent<scrMap>();
		foreach (GameObject room in new[] { map.mapObj5, map.mapObj9, map.mapObj16 }) room.GetComponent<scrMapTrigger>().hasChecked = true;
		scrMapIcon[] marks = mapController.GetComponentsInChildren<scrMapIcon>();
		foreach (int n in new[] { 1, 4, 20, 30 }) marks[n - 1].hasChecked = true;
		timeController.GetComponent<scrTimeController>().timeZone = 3;
		player.GetComponent<scrCrusader>().powMod = 1.3f;
		gameController.GetComponent<scrGameController>().SetOptions(new[] { 1.1f, 0.45f, 0, 1, -1, 1, 1, 1, 1, -1 });
		Frames(2);

		scrSave_old save = savePoint.GetComponent<scrSave_old>();
		WalkUpAndRead(player);
		Frames(1);
		Assert.Contains("Save?", ScreenText());
		Assert.Equal(3, gameController.GetComponent<scrGameController>().gamePaused);
		Push("Horizontal", 1);
		Assert.Equal(1, save.cursorPos);
		Press("return");
		Assert.False(save.isReading);
		Assert.Equal(2, PlayerPrefs.GetInt("SaveData"));

		// What the save holds: the spot in front of the save point facing it, and the state as it was.
		Vector3 spot = savePoint.transform.position + savePoint.transform.rotation * new Vector3(0, 0.1f, 0.5f);
		Quaternion facing = savePoint.transform.rotation * Quaternion.Euler(0, 180, 0);
		Vector3[][] sceneState = new Vector3[6][];
		for (int i = 0; i < 6; i++) sceneState[i] = sceneControllers[i].CheckScene();
		Assert.Equal(new Vector3(1, 3, 1), sceneState[0][0]);
		bool[] mapState = mapController.GetComponent<scrMap>().CheckMap();
		bool[] iconState = mapController.GetComponent<scrMapIcons>().CheckIcons();
		float[] options = gameController.GetComponent<scrGameController>().GetOptions();

		Engine.Reset();
		Build();
		Frames(2); // the player's Start restores the save

		Assert.Equal(F(spot).Where((c, i) => i != 1), F(player.transform.position).Where((c, i) => i != 1)); // it may fall a little in its first frame
		Assert.Equal(F(facing), F(player.transform.rotation));
		Assert.Equal(1.3f, player.GetComponent<scrCrusader>().powMod);
		Assert.Equal(3f, timeController.GetComponent<scrTimeController>().timeZone);
		for (int i = 0; i < 6; i++) {
			Vector3[] now = sceneControllers[i].CheckScene();
			Assert.Equal(sceneState[i].Length, now.Length);
			for (int k = 0; k < now.Length; k++) Assert.Equal(F(sceneState[i][k]), F(now[k]));
		}
		Assert.Equal(mapState, mapController.GetComponent<scrMap>().CheckMap());
		Assert.Equal(iconState, mapController.GetComponent<scrMapIcons>().CheckIcons());
		Assert.Equal(options, gameController.GetComponent<scrGameController>().GetOptions());

		// The restored level plays on: the pickups are gone again and nothing reverts.
		Frames(2);
		foreach (GameObject pickup in pickups) Assert.False(pickup);
		for (int i = 0; i < 6; i++) Assert.Equal(F(scenes[i] + new Vector3(0, 0, 1)), F(sceneControllers[i].CheckScene()[i]));
		Assert.True(mapController.GetComponent<scrMap>().mapObj5.GetComponent<scrMapTrigger>().mapObjInt.active);
		Assert.Equal(mapState, mapController.GetComponent<scrMap>().CheckMap());
		Assert.Equal(iconState, mapController.GetComponent<scrMapIcons>().CheckIcons());
		Assert.Equal(3f, timeController.GetComponent<scrTimeController>().timeZone);
	}
}
