// Pause and options menu (scrGameController, scrMouseOrbit) and the XML save (scrSave, scrSceneController,
// scrMapIcons, scrPlayerPrefsExt), driven in the palace World builds.
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test builds the palace through World.Palace, then drives it with the Scene helpers (Frames,
/// Seconds, Press, Push). It then checks the fields of the game's components, the PlayerPrefs flag
/// and the files the game writes.
/// </summary>
public class MenuSaveTests : Scene {
	/// <summary>
	/// A relative path, so the file is resolved against the process's working directory; the tests
	/// check for it and read it back from there.
	/// </summary>
	const string SaveFile = "MalebolgiaSave1.xml";

	static scrGameController Game() { return GameObject.Find("GameController").GetComponent<scrGameController>(); }
	static scrMouseOrbit Orbit() { return GameObject.Find("Main Camera").GetComponent<scrMouseOrbit>(); }

	// Map icon n of the icon list, its spot far from the player, shown in every time zone.
	static scrMapIcon Icon(int n) {
		GameObject spot = Obj("iconSpot" + n);
		spot.transform.position = new Vector3(50, 0, 50);
		return MapIcon(n, spot);
	}
	// A pickup scene held by SceneControllerF: scene (3,2) moves to phase 1 once its pickup is gone, and
	// restoring phase 1 removes the pickup.
	static scrSceneEvent PickupScene() { return PickupScene('F', 9, new Vector3(3, 2, 0), Obj("Pickup")); }

	[Fact]
	public void EscapePausesAndTheMenuChangesTheOptionsTheGameUses() {
		GameObject player = World.Palace();
		Frames(5);
		Press("escape");
		Assert.Equal(0f, Time.timeScale);
		// The gamePaused values these tests expect are 0 while playing, 1 for the pause menu, 2
		// for the map and 3 for the save prompt.
		Assert.Equal(1, Game().gamePaused);
		Assert.Contains("Options", ScreenText());
		Assert.Contains("Resume", ScreenText());

		Push("Vertical", -1); Push("Vertical", -1);           // row 2, Volume
		Assert.Equal(new Vector2(2, 0), Game().cursorPos);
		// The axis is held for thirty frames and then released for one frame before the check.
		// Assert.Equal with a precision of 3 compares after rounding to three decimals, so a
		// drifted float such as 0.7000001 still counts as 0.7.
		Input.SetAxis("Horizontal2", -1); Frames(30); Input.SetAxis("Horizontal2", 0); Frames(1);
		Assert.Equal(0.7f, AudioListener.volume, 3);
		Push("Vertical", -1); Push("Horizontal2", 1);        // row 3, Camera Axis Mouse: Invert Y
		Assert.Equal(-1f, Orbit().invertMod1);
		Assert.Equal(1f, Orbit().invertModx1);
		for (int i = 0; i < 5; i++) Push("Vertical", 1);     // up past row 0 to row 7, Minimal Controls
		Assert.Equal(7f, Game().cursorPos.x);
		Push("Horizontal2", 1);
		Assert.Equal(1f, player.GetComponent<scrCrusader>().controlMod);

		// The asserted rows only agree if the list wraps over nine rows, 0 to 8. The five ups from
		// row 3 go 2, 1, 0, 8, 7, and these two downs from 7 go to 8 and then wrap to 0.
		Push("Vertical", -1); Push("Vertical", -1); Push("Horizontal", 1);   // row 0, Quit
		Assert.Equal(new Vector2(0, 1), Game().cursorPos);
		Press("return");
		Frames(4);
		// Quit is expected to request the intro level; Engine.levelsRequested records load
		// requests, and the four frames give the request time to be made.
		Assert.Contains("MalebolgiaIntro1", Engine.levelsRequested);
	}

	[Fact]
	public void AtTheSavePointNoSavesNothingAndYesWritesTheSaveFile() {
		GameObject player = World.Palace();
		scrSave save = GameObject.Find("SavePoint").GetComponent<scrSave>();
		Frames(5);
		WalkUpAndRead(player);
		Frames(1);
		Assert.True(save.isReading);
		Assert.Contains("Save?", ScreenText());
		Assert.Equal(3, Game().gamePaused);
		Press("return");                                     // the cursor starts on No
		Frames(1);
		Assert.False(save.isReading);
		Assert.Equal(0, Game().gamePaused);
		Assert.False(File.Exists(SaveFile));
		// A SaveData of 0 stands for no save, and choosing No must leave both the file and the
		// flag untouched.
		Assert.Equal(0, PlayerPrefs.GetInt("SaveData"));

		Frames(10);
		// The prompt is reopened with the mouse button rather than by walking up again; the ten
		// frames come before the press.
		Press("mouse 1");
		Frames(1);
		Assert.True(save.isReading);
		Push("Horizontal", 1);
		Assert.Equal(1, save.cursorPos);
		Press("return");
		Assert.False(save.isReading);
		// After a confirmed save the flag is 2, the value that the Continue tests set to make a
		// fresh palace load.
		Assert.Equal(2, PlayerPrefs.GetInt("SaveData"));
		XElement root = XDocument.Load(SaveFile).Root;
		// Positions and rotations are stored as Vector3 text with one decimal per axis, so the
		// check compares the rounded text.
		Assert.Equal("(0.0, 0.6, 3.5)", root.Element("PlayerChar").Element("PlayerPos").Value);
		Assert.Equal("(0.0, 180.0, 0.0)", root.Element("PlayerChar").Element("PlayerRot").Value);
		Assert.Equal("1", root.Element("TimeZone").Value);
		// Each of the six scene controllers, A to F, is expected to write exactly ten child
		// elements.
		foreach (char c in "ABCDEF") Assert.Equal(10, root.Element("SceneObj" + c).Elements().Count());
		Assert.Equal(30, root.Element("MapController").Elements().Count(e => e.Name.LocalName.StartsWith("Maps")));
		Assert.Equal(30, root.Element("MapController").Elements().Count(e => e.Name.LocalName.StartsWith("MapIcons")));
		// Ten options, the same length as the arrays passed to SetOptions in the other tests.
		Assert.Equal(10, root.Element("Options").Elements().Count());
	}

	// Continue puts back the player, the time zone, the scenes, the options and the map: a revealed area (the
	// Entrance Hall, mapObj7) shows its piece again and opens floor 4, and a found icon shows.
	[Fact]
	public void ContinueInAFreshPalaceRestoresTheSave() {
		GameObject player = World.Palace();
		scrSceneEvent scene = PickupScene();
		scrMapIcon icon = Icon(1);
		Frames(2);
		Object.Destroy(scene.sceneObj1);
		GameObject.Find("MapController").GetComponent<scrMap>().mapObj7.GetComponent<scrMapTrigger>().hasChecked = true;
		icon.hasChecked = true;
		GameObject.Find("TimeController").GetComponent<scrTimeController>().timeZone = 3;
		player.GetComponent<scrCrusader>().powMod = 1.3f;
		// Index 1 is the volume, as the 0.4 checked against AudioListener.volume at the end shows.
		float[] options = { 1.5f, 0.4f, 1, 1, -1, 1, 1, 1, -1, 1 };
		Game().SetOptions(options);
		Frames(2);
		// This confirms the destroyed pickup has moved the scene to phase 1 before the save, so
		// the save holds phase 1 and not phase 0.
		Assert.Equal(new Vector3(3, 2, 1), scene.currentScene);
		GameObject.Find("SavePoint").GetComponent<scrSave>().DoSave();

		// A restart, and Continue: SaveData 2 and a fresh palace, whose player's Start calls DoLoad.
		Engine.Reset();
		PlayerPrefs.SetInt("SaveData", 2);
		player = World.Palace();
		scene = PickupScene();
		icon = Icon(1);
		// The pickup is taken before any frame runs, because loading phase 1 is expected to remove
		// it. Assert.False then relies on a destroyed object converting to false.
		GameObject pickup = scene.sceneObj1;
		Frames(1);
		// Only x and z are compared, and as one-decimal text.
		Assert.Equal("(0.0, 3.5)", new Vector2(player.transform.position.x, player.transform.position.z).ToString());
		Assert.Equal(180f, player.transform.eulerAngles.y, 3);
		Assert.Equal(1.3f, player.GetComponent<scrCrusader>().powMod);
		Assert.Equal(3f, GameObject.Find("TimeController").GetComponent<scrTimeController>().timeZone);
		Assert.Equal(new Vector3(3, 2, 1), scene.currentScene);
		Assert.False(pickup);
		scrMap map = GameObject.Find("MapController").GetComponent<scrMap>();
		Assert.True(map.mapObj7.GetComponent<scrMapTrigger>().hasChecked);
		Assert.True(map.mapObj7.GetComponent<scrMapTrigger>().mapObjInt.active);
		// mapObj9 was never marked as checked, so its piece must stay hidden after the load.
		Assert.False(map.mapObj9.GetComponent<scrMapTrigger>().mapObjInt.active);
		Assert.Equal(4, map.mapHigh);
		Assert.True(icon.hasChecked);
		Assert.True(icon.rendObj.enabled);
		Assert.Equal(options, Game().GetOptions());
		Assert.Equal(0.4f, AudioListener.volume);
	}

	// The rules the save rests on.
	[Fact]
	public void ContinueWithTheSaveFileGoneResetsTheFlagAndRestoresNothing() {
		PlayerPrefs.SetInt("SaveData", 2);
		GameObject player = World.Palace();
		Frames(1);
		Assert.Equal(0, PlayerPrefs.GetInt("SaveData"));
		// A z of 0 means the player was not moved to the saved 3.5.
		Assert.Equal(0f, player.transform.position.z);
	}

	[Fact]
	public void TheFarSavePointSavesByItselfOnceTheFirstTenSecondsArePast() {
		GameObject player = World.Palace();
		GameObject point = GameObject.Find("SavePoint");
		// Player and point stand 1.5 apart, far down the z axis from the palace start, so only the
		// timing decides when the save happens.
		player.transform.position = new Vector3(0, 0.5f, 499);
		point.transform.position = new Vector3(0, 0.5f, 500.5f);
		Seconds(9.9f);
		Assert.False(File.Exists(SaveFile));
		Seconds(0.2f);
		Assert.True(File.Exists(SaveFile));
		Assert.Equal(2, PlayerPrefs.GetInt("SaveData"));
		// The saved position, 501.0, is expected to differ from the player's 499 set above.
		Assert.Equal("(0.0, 0.6, 501.0)", XDocument.Load(SaveFile).Root.Element("PlayerChar").Element("PlayerPos").Value);
		// The point is expected to destroy itself after its automatic save.
		Assert.False(point);
	}

	[Fact]
	public void DebugKeysUAndOSaveAndLoadTheSameFile() {
		GameObject player = World.Palace();
		// scrPlayerPrefsExt is the component that the u and o keys reach.
		Add<scrPlayerPrefsExt>(Obj("DebugSave"));
		scrSceneEvent scene = PickupScene();
		scrMapIcon icon = Icon(25);
		Frames(2);
		player.transform.position = new Vector3(1.23f, 0.5f, 2);
		player.GetComponent<scrCrusader>().powMod = 1.3f;
		Object.Destroy(scene.sceneObj1);
		icon.hasChecked = true;
		float[] options = { 2, 0.5f, 1, -1, 1, 0, 1, 0, 1, -1 };
		Game().SetOptions(options);
		Frames(1);
		Press("u");
		Assert.True(File.Exists(SaveFile));

		// Every value saved above is changed here, so the load has to put each one back.
		player.transform.position = new Vector3(5, 0.5f, 5);
		player.GetComponent<scrCrusader>().powMod = 1;
		scene.currentScene = new Vector3(3, 2, 0);
		icon.hasChecked = false;
		Game().SetOptions(new float[] { 1, 1, 0, -1, -1, 0, 0, 0, -1, -1 });
		Press("o");
		// The 1.23 set before the save reads as 1.2 because the text holds one decimal.
		Assert.Equal("(1.2, 2.0)", new Vector2(player.transform.position.x, player.transform.position.z).ToString());
		Assert.Equal(1.3f, player.GetComponent<scrCrusader>().powMod);
		Assert.Equal(new Vector3(3, 2, 1), scene.currentScene);
		Assert.True(icon.hasChecked);
		Assert.Equal(options, Game().GetOptions());
	}

	// Under a locale whose decimal separator is a comma, each save writes text that both loads read back.
	[Fact]
	public void ASaveMadeUnderACommaLocaleLoadsBack() {
		CultureInfo culture = CultureInfo.CurrentCulture;
		// The invariant culture is read-only, so a clone is needed before its decimal separator
		// can be changed.
		CultureInfo comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
		comma.NumberFormat.NumberDecimalSeparator = ",";
		// The stub's Vector3.F formats with the current culture, so from here on saves write
		// positions such as "0,6".
		CultureInfo.CurrentCulture = comma;
		try {
			GameObject player = World.Palace();
			Add<scrPlayerPrefsExt>(Obj("DebugSave"));
			scrSave save = GameObject.Find("SavePoint").GetComponent<scrSave>();
			Frames(2);
			save.DoSave();
			Press("o");
			// Vector3 equality allows a squared distance below 1e-10, so small float error from
			// parsing still passes.
			Assert.Equal(new Vector3(0, 0.6f, 3.5f), player.transform.position);

			player.transform.position = new Vector3(-2.5f, 0.5f, 3);
			Press("u");
			player.transform.position = new Vector3(5, 0.5f, 5);
			save.DoLoad();
			Assert.Equal(new Vector3(-2.5f, 0.5f, 3), player.transform.position);
		} finally {
			// Restores the culture even if an assertion fails, so later tests in the same thread
			// keep the original separator.
			CultureInfo.CurrentCulture = culture;
		}
	}

	// The rules the menu rests on.
	[Fact]
	public void SetOptionsPushesEachValueAndTheMenuKeepsThem() {
		GameObject player = World.Palace();
		Frames(2);
		float[] options = { 2, 0.3f, 1, 1, -1, 1, 1, 1, -1, 1 };
		Game().SetOptions(options);
		Assert.Equal(0.3f, AudioListener.volume);
		Assert.Equal(2f, GameObject.Find("TimeController").GetComponent<scrTimeController>().gammaMod);
		// Per this table, the entries at indices 2 to 7 land in the camera fields. A 1 gives
		// targetMod 0 and a 0 gives followCam 0, so these fields are not straight copies of the
		// array entries.
		Assert.Equal(new[] { 0f, -1, 1, 1, -1, 0 }, new[] { Orbit().targetMod, Orbit().invertMod1, Orbit().invertMod2, Orbit().invertModx1, Orbit().invertModx2, Orbit().followCam });
		Assert.Equal(1f, player.GetComponent<scrCrusader>().controlMod);
		Assert.Equal(RenderingPath.Forward, Orbit().camera.renderingPath);
		Press("escape");
		Frames(1);
		// The pause menu must open without overwriting the values that SetOptions pushed.
		Assert.Equal(options, Game().GetOptions());
	}

	[Fact]
	public void TabOpensTheMapWithItsCameraAndClosesIt() {
		World.Palace();
		Frames(2);
		GameObject mapCam = Game().mapCam;
		Assert.False(mapCam.active);
		Press("tab");
		Assert.Equal(2, Game().gamePaused);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(mapCam.active);
		Assert.Contains("Cycle floors", ScreenText());
		Press("tab");
		Assert.Equal(0, Game().gamePaused);
		Assert.False(mapCam.active);
	}

	[Fact]
	public void TheScreenshotKeyWritesANewFileEachPress() {
		World.Palace();
		Frames(2);
		Press("n");
		Frames(1);
		Press("n");
		// Only the file names are kept and sorted, so the indices _0 and _1 can be checked in
		// order.
		string[] shots = Directory.GetFiles(".", "Malebolgia_*.png").Select(Path.GetFileName).OrderBy(f => f).ToArray();
		Assert.Equal(2, shots.Length);
		Assert.EndsWith("_0.png", shots[0]);
		Assert.EndsWith("_1.png", shots[1]);
	}
}
