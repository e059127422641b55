// Job 1, the title screen and main menu (scrIntroController, scrTutorialScript, scrFade), on the title scene
// the example builds: the prompt, any key for the menu, Exit, Continue and New Game asking for the palace.
using System.IO;
using UnityEngine;
using Xunit;

public class TitleTests : Scene {
	const string Palace = "MalebolgiaPalace1";

	// One push of the stick, then back to the centre.
	static void Push(string axis, float value) { Input.SetAxis(axis, value); Frames(1); Input.SetAxis(axis, 0); Frames(1); }

	[Fact]
	public void PromptMenuExitAndContinue() {
		File.WriteAllText("MalebolgiaSave1.xml", "");
		World.Title();
		Frames(2);
		Assert.Contains("- Lasciate ogni speranza, voi ch'entrate. -", ScreenText());
		Assert.DoesNotContain("New Game", ScreenText());

		Press("space");
		Seconds(1);
		Assert.Contains("New Game\nContinue\nExit", ScreenText());
		Assert.DoesNotContain("Lasciate", ScreenText());

		// With a save the cursor starts on Continue; one step down is Exit.
		Push("Vertical", -1);
		Press("return");
		Assert.True(Application.quit);

		Push("Vertical", 1);
		Press("return");
		Assert.Equal(new[] { Palace }, Engine.levelsRequested);
		Seconds(2);
		Assert.Equal(Palace, Application.loadedLevelName);
	}

	[Fact]
	public void NewGameLoadsThePalaceAfterTheIntroFight() {
		World.Title();
		Frames(2);
		Press("space");
		Frames(2);
		Press("return");
		Assert.Equal(new[] { Palace }, Engine.levelsRequested);
		Assert.True(GameObject.Find("Shrine").active);

		// The loaded level waits while the ghoul of the intro fight stands, and comes once it is gone.
		Seconds(3);
		Assert.Equal("", Application.loadedLevelName);
		Object.Destroy(GameObject.Find("Ghoul"));
		Seconds(2);
		Assert.Equal(Palace, Application.loadedLevelName);
	}

	[Fact]
	public void ContinueIsRefusedWithoutASaveFile() {
		World.Title();
		Frames(2);
		Press("space");
		Frames(2);
		Push("Vertical", -1);
		Press("return");
		Frames(10);
		Assert.Empty(Engine.levelsRequested);
		Assert.Contains("New Game\nContinue\nExit", ScreenText());
		Assert.Equal(0, PlayerPrefs.GetInt("SaveData"));
	}
}
