// Pause and options menu (scrGameController, scrMouseOrbit) and the XML save (scrSave, scrSceneController,
// scrMapIcons, scrPlayerPrefsExt), driven in the palace World builds.
using System.IO;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;
using Xunit;

public class MenuSaveTests : Scene {
	const string SaveFile = "MalebolgiaSave1.xml";

	static scrGameController Game() { return GameObject.Find("GameController").GetComponent<scrGameController>(); }
	static scrMouseOrbit Orbit() { return GameObject.Find("Main Camera").GetComponent<scrMouseOrbit>(); }
	// One push of a stick or key axis, then back to centre.
	static void Push(string axis, float value) { Input.SetAxis(axis, value); Frames(1); Input.SetAxis(axis, 0); Frames(1); }

	// The save point as the player's read action finds it: tagged "item", with its "itemCue" child, which
	// the orbit camera watches (and asks whether its renderer is visible) while the prompt is open.
	static scrSave ReadableSavePoint() {
		GameObject point = GameObject.Find("SavePoint");
		point.tag = "item";
		Add<Renderer>(Child(point, "itemCue"));
		return point.GetComponent<scrSave>();
	}
	// Walks forward until the save point is within reach, then presses the read button.
	static void WalkUpAndRead(GameObject player) {
		Input.SetAxis("Vertical", 1);
		for (int i = 0; i < 300 && player.transform.position.z < 2.75f; i++) Frames(1);
		Input.SetAxis("Vertical", 0);
		Frames(10);
		Press("mouse 1");
	}

	[Fact]
	public void EscapePausesAndTheMenuChangesTheOptionsTheGameUses() {
		GameObject player = World.Palace();
		Frames(5);
		Press("escape");
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(1, Game().gamePaused);
		Assert.Contains("Options", ScreenText());
		Assert.Contains("Resume", ScreenText());

		Push("Vertical", -1); Push("Vertical", -1);           // row 2, Volume
		Assert.Equal(new Vector2(2, 0), Game().cursorPos);
		Input.SetAxis("Horizontal2", -1); Frames(30); Input.SetAxis("Horizontal2", 0); Frames(1);
		Assert.Equal(0.7f, AudioListener.volume, 3);
		Push("Vertical", -1); Push("Horizontal2", 1);        // row 3, Camera Axis Mouse: Invert Y
		Assert.Equal(-1f, Orbit().invertMod1);
		Assert.Equal(1f, Orbit().invertModx1);
		for (int i = 0; i < 5; i++) Push("Vertical", 1);     // up past row 0 to row 7, Minimal Controls
		Assert.Equal(7f, Game().cursorPos.x);
		Push("Horizontal2", 1);
		Assert.Equal(1f, player.GetComponent<scrCrusader>().controlMod);

		Push("Vertical", -1); Push("Vertical", -1); Push("Horizontal", 1);   // row 0, Quit
		Assert.Equal(new Vector2(0, 1), Game().cursorPos);
		Press("return");
		Frames(4);
		Assert.Contains("MalebolgiaIntro1", Engine.levelsRequested);
	}

	[Fact]
	public void AtTheSavePointNoSavesNothingAndYesWritesTheSaveFile() {
		GameObject player = World.Palace();
		scrSave save = ReadableSavePoint();
		Frames(5);
		WalkUpAndRead(player);
		Frames(1);
		Assert.True(save.isReading);
		Assert.Contains("Save?", ScreenText());
		Press("return");                                     // the cursor starts on No
		Frames(1);
		Assert.False(save.isReading);
		Assert.Equal(0, Game().gamePaused);
		Assert.False(File.Exists(SaveFile));
		Assert.Equal(0, PlayerPrefs.GetInt("SaveData"));

		Frames(10);
		Press("mouse 1");
		Frames(1);
		Assert.True(save.isReading);
		Push("Horizontal", 1);
		Assert.Equal(1, save.cursorPos);
		Press("return");
		Assert.False(save.isReading);
		Assert.Equal(2, PlayerPrefs.GetInt("SaveData"));
		XElement root = XDocument.Load(SaveFile).Root;
		Assert.Equal("(0.0, 0.6, 3.5)", root.Element("PlayerChar").Element("PlayerPos").Value);
		Assert.Equal("(0.0, 180.0, 0.0)", root.Element("PlayerChar").Element("PlayerRot").Value);
		Assert.Equal("1", root.Element("TimeZone").Value);
		foreach (char c in "ABCDEF") Assert.Equal(10, root.Element("SceneObj" + c).Elements().Count());
		Assert.Equal(30, root.Element("MapController").Elements().Count(e => e.Name.LocalName.StartsWith("Maps")));
		Assert.Equal(30, root.Element("MapController").Elements().Count(e => e.Name.LocalName.StartsWith("MapIcons")));
		Assert.Equal(10, root.Element("Options").Elements().Count());
	}
}
