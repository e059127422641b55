// The host's part: builds the title scene, runs frames, takes the player's keys and buttons from standard
// input, and prints what a screen would show: the text the GUI draws, each level the game asks for, and
// where the player stands. Commands, one a line: press|hold|release <name>, axis <name> <value>,
// wait <seconds>, quit.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

static class Program {
	const string TitleLevel = "MalebolgiaIntro1", PalaceLevel = "MalebolgiaPalace1";
	static string shown = "";
	static int asked;
	static string stands = "";

	static void Main() {
		Engine.levels = new[] { TitleLevel, PalaceLevel };
		Engine.logErrors = true;
		Engine.levelBuilder = name => {
			Say("loaded " + name);
			if (name == PalaceLevel) World.Palace();
			if (name == TitleLevel) World.Title();
		};
		// The platform's achievement client lives across levels.
		GameObject client = new GameObject("MalebolgiaClient");
		client.AddComponent<MalebolgiaClient>();
		UnityEngine.Object.DontDestroyOnLoad(client);
		World.Title();
		Application.loadedLevelName = TitleLevel;
		Frames(3);
		Stands();
		string line;
		while (!Application.quit && (line = Console.ReadLine()) != null) {
			string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) continue;
			string name = string.Join(" ", w, 1, w.Length - 1);
			if (w[0] == "quit") break;
			else if (w[0] == "press") { Input.Set(name, true); Frames(1); Input.Set(name, false); }
			else if (w[0] == "hold") Input.Set(name, true);
			else if (w[0] == "release") Input.Set(name, false);
			else if (w[0] == "axis" && w.Length > 2) Input.SetAxis(string.Join(" ", w, 1, w.Length - 2), Number(w[w.Length - 1]));
			else if (w[0] == "wait" && w.Length > 1) Frames((int)Math.Ceiling(Number(w[1]) / Time.fixedDeltaTime));
			else Console.WriteLine("? press|hold|release <name>, axis <name> <value>, wait <seconds>, quit");
			Frames(3);
			Stands();
		}
		if (Application.quit) Say("quit");
	}

	static void Say(string what) { Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "[{0,6:0.00}s] {1}", Time.time, what)); }
	static float Number(string s) { return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : 0; }
	static string Round(Vector3 v) { return string.Format(CultureInfo.InvariantCulture, "({0}, {1}, {2})", Round(v.x), Round(v.y), Round(v.z)); }
	static string Round(float f) { return ((float)Math.Round(f, 1) + 0f).ToString("0.0", CultureInfo.InvariantCulture); }

	// Where the player stands, when that changed, in place of a renderer.
	static void Stands() {
		GameObject player = GameObject.FindWithTag("Player");
		string at = player == null ? "" : Round(player.transform.position);
		if (at != stands) { stands = at; Say("player at " + at); }
	}

	// Runs frames, printing the screen's text when it changes and each level the game asks for.
	static void Frames(int n) {
		for (int i = 0; i < n && !Application.quit; i++) {
			Engine.Step();
			while (asked < Engine.levelsRequested.Count) Say("level asked: " + Engine.levelsRequested[asked++]);
			// The labels drawn this frame; a shadow drawn under the same text shows once.
			string text = string.Join("\n", GUI.drawn.Where(d => !string.IsNullOrEmpty(d.text) && d.color.a > 0).Select(d => d.text).Distinct());
			if (text != shown) {
				shown = text;
				Say("screen:");
				if (shown != "") Console.WriteLine("  " + shown.Replace("\n", "\n  "));
			}
		}
	}
}
