// The title screen and main menu (scrIntroController, scrTutorialScript, scrFade), on the title scene
// the example builds: the prompt, any key for the menu, Exit, Continue, and New Game asking for the palace,
// which comes once the tutorial of the intro fight is played to its end with scrCrusaderAlt.
using System.IO;
using UnityEngine;
using Xunit;

public class TitleTests : Scene {
	const string Palace = "MalebolgiaPalace1";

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

	// New Game: the loaded palace waits while the ghoul of the intro fight stands; the tutorial is played to its
	// end with the console player (walk up, lock on, overhead swings (q): the first pins the ghoul at 5, the
	// finishing blow kills it), and then the palace comes.
	[Fact]
	public void NewGameLoadsThePalaceOnceTheIntroFightIsPlayedToItsEnd() {
		World.Title();
		scrTutorialScript tutorial = GameObject.Find("TutorialController").GetComponent<scrTutorialScript>();
		scrCrusaderAlt player = GameObject.FindWithTag("Player").GetComponent<scrCrusaderAlt>();
		Transform lockon = tutorial.enemyCharLockon;
		Frames(2);
		Press("space");
		Frames(2);
		Press("return");
		Assert.Equal(new[] { Palace }, Engine.levelsRequested);
		Assert.True(GameObject.Find("Shrine").active);

		Input.SetAxis("Vertical", 1);
		for (int i = 0; i < 200 && tutorial.talkProgress < 0; i++) Frames(1);
		Input.SetAxis("Vertical", 0);
		Assert.Equal(0, tutorial.talkProgress);
		Press("mouse 1");
		Frames(6);
		Assert.Equal(1, tutorial.talkProgress);
		for (int i = 0; i < 600 && tutorial.talkProgress < 9; i++) {
			bool idle = player.AIPhase == 1 && player.attackPhase == 0 && player.attackTimer <= 0;
			Input.SetAxis("Vertical", idle && Vector3.Distance(player.transform.position, lockon.position) > 0.85f ? 1 : 0);
			if (idle && Input.GetAxis("Vertical") == 0) { Press("q"); Swing(player.halberdObj, "weapon"); } else Frames(1);
		}
		Assert.Equal(9, tutorial.talkProgress);
		Assert.Equal("", Application.loadedLevelName);
		Seconds(3);
		Assert.Equal(10, tutorial.talkProgress);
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
