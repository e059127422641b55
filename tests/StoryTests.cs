// Story and cutscenes, and dialogue and reading: a room's scene event, a cutscene's stages,
// scene 3's blow on the player, the scene state a save keeps and replays, the event and lock bookkeeping, a
// talking ghost, an item's prompt and the canto reader.
using UnityEngine;
using Xunit;

/// <summary>
/// Each test builds its room from scratch, because the Scene base resets the engine and moves into
/// a fresh folder first. The story scripts find their partners by object name or by the "Player"
/// tag, so the helpers below create objects under exactly those names.
/// </summary>
public class StoryTests : Scene {
	static void Tap(string name) { Press(name); Frames(1); }
	/// <summary>
	/// The player is looked up by tag on every call instead of being kept, so after
	/// Application.LoadLevel this returns whatever object then carries the "Player" tag.
	/// </summary>
	static scrCrusader Knight() { return GameObject.FindWithTag("Player").GetComponent<scrCrusader>(); }
	/// <summary>
	/// GameObject.Find gives null when no object has the name, and calling GetComponent on that
	/// null fails with a NullReferenceException instead of returning null.
	/// </summary>
	static T Find<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }
	// What the scene scripts look up around a room: the player on its floor, "Main Camera", "TimeController",
	// "GameController" and "TextController".
	static GameObject Core(float floorTop = 0) {
		GameObject player = PalacePlayer(floorTop);
		World.TextController();
		return player;
	}
	// A pickup tagged "item" right in front of the player at the origin, holding a key.
	static GameObject KeyPickup(string name, float z = 0.3f) {
		GameObject pickup = Obj(name);
		pickup.tag = "item";
		pickup.transform.position = new Vector3(0, 0.5f, z);
		// PuzzleLevel hands this empty "aKey" child, not the pickup, to the lock controller. After
		// a scene replay, the player's first door key is expected under a bone named Spine1.
		Child(pickup, "aKey");
		return pickup;
	}

	[Fact]
	public void SceneEvent_MovesOnWhenItsObjectDies_ThenFadesAndLeadsThePlayerBackFromItsPoint() {
		// A floor top of -5 puts the player at y -4.5, and the later moves keep that height.
		GameObject player = Core(-5);
		player.transform.position = new Vector3(-38, -4.5f, -24);
		scrSceneEvent room = Add<scrSceneEvent>(Obj("AlphaRoom"));
		// The third component is the phase, and it is the only one that changes here: (5,2,0)
		// becomes (5,2,1) and then (5,2,2).
		room.currentScene = new Vector3(5, 2, 0);
		room.sceneObj1 = Obj("Guardian");
		Frames(3);
		Assert.Equal(new Vector3(5, 2, 0), room.currentScene);

		// Destroying sceneObj1 is the only change between the two checks, and within two frames it
		// moves the phase from 0 to 1.
		Object.Destroy(room.sceneObj1);
		Frames(2);
		Assert.Equal(new Vector3(5, 2, 1), room.currentScene);

		// Stepping from z -24 to -27 starts phase 2 within one frame. Time runs at half speed, the
		// camera's scrFade fades out (fadeDir 1) and the player is paused.
		player.transform.position = new Vector3(-38, -4.5f, -27);
		Frames(1);
		scrFade fade = Find<scrFade>("Main Camera");
		Assert.Equal(new Vector3(5, 2, 2), room.currentScene);
		Assert.Equal(0.5f, Time.timeScale);
		Assert.Equal(1, fade.fadeDir);
		Assert.True(Knight().gamePaused);

		// After 2.5 s the sequence is over. Time is back at 1, the fade runs the other way
		// (fadeDir -1), the pause is lifted and the player has been carried to x 36, z -21.
		Seconds(2.5f);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(-1, fade.fadeDir);
		Assert.False(Knight().gamePaused);
		Assert.Equal(36, player.transform.position.x, 1);
		Assert.Equal(-21, player.transform.position.z, 1);
	}

	// Locked on, a ghost talks a line a press and ends after talkLim; locked on again, the lock-on button ends
	// the read.
	[Fact]
	public void LockedOnGhost_TalksALineAPress_AndEndsAfterTalkLimOrOnTheLockOnButton() {
		Core();
		GameObject ghost = Obj("Ghost");
		ghost.tag = "item";
		ghost.transform.position = new Vector3(0, 0.5f, 0.3f);
		Child(ghost, "itemCue").AddComponent<Renderer>();
		scrGhost talker = Add<scrGhost>(ghost);
		// ghostID 111 picks the lines checked below. talkLim 6 matches the six lines after the
		// "Sir!" greeting, so a seventh mouse 0 tap ends the talk.
		talker.ghostID = 111; talker.talkLim = 6;
		Frames(2);
		// A single mouse 1 tap both locks on and opens the read; while reading, the player's
		// attackPhase is 6.
		Tap("mouse 1");
		Assert.True(talker.isReading);
		Assert.Equal(6, Knight().attackPhase);
		Assert.Contains("Sir!", ScreenText());
		foreach (string line in new[] { "You... You're here as well now.", "Ah, how long has it been?", "Don't tell me, my Lord.",
				"Be on your guard, Sir...", "I saw some foul beast wander off with a key.", "Those ogres think they rule here." }) {
			Tap("mouse 0");
			Assert.Contains(line, ScreenText());
		}
		// Two frames after this tap the text is gone, the lock-on target is null and AIPhase is
		// back at 0.
		Tap("mouse 0");
		Frames(1);
		Assert.False(talker.isReading);
		Assert.DoesNotContain("Those ogres", ScreenText());
		Assert.Null(Knight().lockonTarget);
		Assert.Equal(0, Knight().AIPhase);

		Frames(10);
		// Locking on again restarts the talk at its first line after the greeting.
		Tap("mouse 1");
		Assert.True(talker.isReading);
		Tap("mouse 0");
		Assert.Contains("You... You're here as well now.", ScreenText());
		// Pressing mouse 1 in mid-talk ends the read without going through the remaining lines.
		Press("mouse 1");
		Frames(1);
		Assert.False(talker.isReading);
		Assert.Equal(0, Knight().AIPhase);
		Assert.DoesNotContain("You're here", ScreenText());
	}

	// Room 1's scene 9 starts a two-stage cutscene when its warden dies: stage 1 runs 4 s after a 2 s
	// fade, stage 2 runs 2 s after a 1 s fade, and the closing fade takes 2 s.
	scrCutsceneEvent Cutscene(out GameObject shot1, out GameObject shot2) {
		Core();
		scrSceneEvent room = Add<scrSceneEvent>(Obj("NatureRoom"));
		room.currentScene = new Vector3(1, 9, 0);
		room.sceneObj1 = Obj("Warden");
		// The cutscene is the room's sceneObj5. Its sceneActive turns true in the same two frames
		// in which the warden's death moves the room to phase 1.
		scrCutsceneEvent cut = Add<scrCutsceneEvent>(room.sceneObj5 = Obj("Cutscene"));
		// At 30 frames a second, sceneTimer1 120 and sceneTimer2 60 give the 4 s and 2 s stages
		// described above.
		cut.sceneID = 2; cut.doScene = true; cut.sceneTimer1 = 120; cut.sceneTimer2 = 60; cut.skipThreshold = 120;
		cut.sceneObj1 = shot1 = Obj("Shot1");
		cut.sceneObj2 = shot2 = Obj("Shot2");
		// Both shots start switched off. The cutscene turns them on one stage at a time, and
		// AssertControlBack expects both off again at the end.
		shot1.active = shot2.active = false;
		Frames(2);
		Object.Destroy(room.sceneObj1);
		Frames(2);
		Assert.Equal(new Vector3(1, 9, 1), room.currentScene);
		Assert.True(cut.sceneActive);
		return cut;
	}
	static void AssertControlBack(scrCutsceneEvent cut, GameObject shot1, GameObject shot2) {
		Assert.False(cut.sceneActive);
		Assert.False(shot1.active || shot2.active);
		Assert.True(GameObject.Find("Main Camera").camera.enabled);
		Assert.False(Knight().gamePaused);
		Assert.Equal(0, Knight().attackPhase);
	}

	[Fact]
	public void Cutscene_PlaysItsStagesInTurn_ThenHandsControlBack() {
		scrCutsceneEvent cut = Cutscene(out GameObject shot1, out GameObject shot2);
		// Three seconds in, past the 2 s opening fade, only the first shot is live, the main
		// camera is off and the player is held at attackPhase -2.
		Seconds(3);
		Assert.True(shot1.active);
		Assert.False(shot2.active);
		Assert.False(GameObject.Find("Main Camera").camera.enabled);
		Assert.Equal(-2, Knight().attackPhase);
		// At 5.5 s the second shot has taken over. By 8.5 s the whole cutscene, closing fade
		// included, is done.
		Seconds(2.5f);
		Assert.False(shot1.active);
		Assert.True(shot2.active);
		Seconds(3);
		AssertControlBack(cut, shot1, shot2);
	}

	[Fact]
	public void Cutscene_SkippedWithEscape_ClosesWithoutItsLaterStages() {
		scrCutsceneEvent cut = Cutscene(out GameObject shot1, out GameObject shot2);
		Seconds(3);
		Assert.True(shot1.active);
		// Escape during the first stage closes early: control is back 5.5 s from the start instead
		// of the 8.5 s a full play takes.
		Tap("escape");
		Seconds(2.5f);
		AssertControlBack(cut, shot1, shot2);
	}

	// Scene 3: the angry one turns on the player, who takes its blow (AttackMe).
	[Fact]
	public void CutsceneThreeMakesThePlayerTakeTheBlow() {
		Core();
		Knight().soulHealth = 0;
		scrCutsceneEvent scene = Add<scrCutsceneEvent>(Obj("Cutscene"));
		// With sceneActive already true and quickStart set, the scene runs with no room event to
		// start it. Ten frames are enough for the blow: AIPhase 2, torchHealth 0.79 and the game
		// controller's gamePaused at 5.
		scene.sceneID = 3; scene.doScene = scene.sceneActive = scene.quickStart = true;
		scene.sceneTimer1 = 60;
		scene.sceneObj1 = Obj("angry");
		scene.sceneObj1.active = false;
		Frames(10);
		Assert.Equal(2, Knight().AIPhase);
		Assert.Equal(0.79f, Knight().torchHealth, 4);
		Assert.Equal(5, Find<scrGameController>("GameController").gamePaused);
	}

	// The palace with one room whose scene waits for its key to be taken (1,4,0), then for its gate (1,4,1).
	static void KeyRoomLevel() {
		World.Palace();
		// The pickup sits 0.3 in front of the player at the origin, within reach. Its event fills
		// slot 1 of SceneControllerA, which CheckScene reports first.
		PickupScene('A', 1, new Vector3(1, 4, 0), KeyPickup("KeyPickup")).sceneObj2 = Obj("KeyGate");
	}

	[Fact]
	public void SceneReplayedAfterALoad_ReachesTheSamePhase() {
		// The builder runs on Application.LoadLevel whatever the level name, so the reload
		// rebuilds the same room with its key back in place.
		Engine.levelBuilder = name => KeyRoomLevel();
		KeyRoomLevel();
		scrSceneEvent room = Find<scrSceneEvent>("SceneEventA1");
		Frames(2);
		Tap("mouse 0");
		Frames(1);
		Assert.Equal(new Vector3(1, 4, 1), room.currentScene);
		// The saved vectors are read before the load; saved[0] belongs to slot 1's event.
		Vector3[] saved = Find<scrSceneController>("SceneControllerA").CheckScene();

		Application.LoadLevel("palace");
		Frames(1);
		scrSceneEvent again = Find<scrSceneEvent>("SceneEventA1");
		Assert.NotSame(room, again);
		// Replaying on the rebuilt controller, with no input, brings the new event to the saved
		// phase, removes the rebuilt pickup and gives the player the key.
		Find<scrSceneController>("SceneControllerA").DoScene(saved);
		Frames(3);
		Assert.Equal(saved[0], again.currentScene);
		Assert.Null(GameObject.Find("KeyPickup"));
		Assert.Equal(0, Knight().currentKey);
		Assert.Equal("Spine1", ((GameObject)Knight().doorKeys[0]).transform.parent.name);

		// Destroying the gate then moves phase 1 to 2, as in a room played through.
		Object.Destroy(again.sceneObj2);
		Frames(2);
		Assert.Equal(new Vector3(1, 4, 2), again.currentScene);
	}

	// Three keys and three locks, and six event objects whose first two die together and whose
	// last three are weapon pickups.
	static void PuzzleLevel() {
		World.Palace();
		// diffMod starts at -1 here; after the restore below it reads 1.
		Find<scrGameController>("GameController").diffMod = -1;
		scrLockController locks = Add<scrLockController>(Obj("LockController"));
		locks.keyObj1 = KeyPickup("Key1").transform.Find("aKey").gameObject;
		// Key2 and Key3 sit at z 5 and 8, out of reach, so the one mouse 0 tap takes only Key1.
		locks.keyObj2 = KeyPickup("Key2", 5).transform.Find("aKey").gameObject;
		locks.keyObj3 = KeyPickup("Key3", 8).transform.Find("aKey").gameObject;
		locks.lockObj1 = Obj("Lock1"); locks.lockObj2 = Obj("Lock2"); locks.lockObj3 = Obj("Lock3");
		scrEventController events = Add<scrEventController>(Obj("EventController"));
		events.updatePhase = new Vector3(5, 0, 0);
		events.eventObj1 = Obj("Event1"); events.eventObj2 = Obj("Event2"); events.eventObj3 = Obj("Event3");
		events.eventObj4 = Obj("Weapon1"); events.eventObj5 = Obj("Weapon2"); events.eventObj6 = Obj("Weapon3");
	}

	[Fact]
	public void EventAndLockControllers_KeepTheirObjectsAndKeys_AndRestoreThemAfterALoad() {
		Engine.levelBuilder = name => PuzzleLevel();
		PuzzleLevel();
		scrLockController locks = Find<scrLockController>("LockController");
		scrEventController events = Find<scrEventController>("EventController");
		Frames(2);
		Tap("mouse 0");
		Object.Destroy(GameObject.Find("Key3"));
		Object.Destroy(locks.lockObj2);
		Object.Destroy(events.eventObj1);
		Object.Destroy(events.eventObj4);
		Frames(3);
		Assert.False(events.eventObj2);
		Vector3 keys = locks.CheckActive1(), lockState = locks.CheckActive2();
		Vector3 events1 = events.CheckActive1(), events2 = events.CheckActive2();
		// Each component stands for one object in order: 1 means taken, 0 means still there, -1
		// means gone. Key1 taken, Key2 left and Key3 destroyed give (1,0,-1). Lock2 gives
		// (0,-1,0). Event1's death takes Event2 with it, giving (-1,-1,0). Weapon1 alone gives
		// (-1,0,0).
		Assert.Equal(new Vector3(1, 0, -1), keys);
		Assert.Equal(new Vector3(0, -1, 0), lockState);
		Assert.Equal(new Vector3(-1, -1, 0), events1);
		Assert.Equal(new Vector3(-1, 0, 0), events2);

		Application.LoadLevel("palace");
		Frames(1);
		locks = Find<scrLockController>("LockController");
		events = Find<scrEventController>("EventController");
		// The rebuilt level reports no key taken until the saved vectors are applied.
		Assert.Equal(new Vector3(0, 0, 0), locks.CheckActive1());
		// One frame after the four vectors are set back, the checks read them unchanged. The
		// player also holds the taken key (currentKey 0) and has haveWeapon.x at 1.
		locks.SetActive1(keys); locks.SetActive2(lockState);
		events.SetActive1(events1); events.SetActive2(events2);
		Frames(1);
		Assert.Equal(keys, locks.CheckActive1());
		Assert.Equal(lockState, locks.CheckActive2());
		Assert.Equal(events1, events.CheckActive1());
		Assert.Equal(events2, events.CheckActive2());
		Assert.Equal(0, Knight().currentKey);
		Assert.Equal(1f, Knight().haveWeapon.x);
		Assert.Equal(1f, Find<scrGameController>("GameController").diffMod);
	}

	[Fact]
	public void ItemCue_ShowsItsPromptNearItsItem_AndDropsItAwayOrOnceTaken() {
		GameObject player = Core();
		GameObject pickup = KeyPickup("KeyPickup");
		scrItemCue cue = Add<scrItemCue>(Child(pickup, "itemCue"));
		cue.lockOn = new Texture2D(); cue.textController = GameObject.Find("TextController");
		// cueRadius 1 decides when the prompt shows. The pickup is 0.3 from the player at first
		// and 3.3 after the move to z -3, so the prompt shows, goes and returns.
		cue.cueRadius = 1; cue.textCue = new Vector2(3, 0);
		Frames(10);
		Assert.Contains("Pick up Key", ScreenText());
		Assert.Contains(GUI.drawn, d => d.image == cue.lockOn && d.color.a > 0);

		player.transform.position = new Vector3(0, 0.5f, -3);
		Frames(10);
		Assert.DoesNotContain("Pick up Key", ScreenText());
		player.transform.position = new Vector3(0, 0.5f, 0);
		Frames(10);
		Assert.Contains("Pick up Key", ScreenText());

		// Taking the key destroys the pickup, and with it its itemCue child, so the prompt goes
		// too.
		Tap("mouse 0");
		Frames(1);
		Assert.False(pickup);
		Assert.DoesNotContain("Pick up Key", ScreenText());
	}

	[Fact]
	public void Inferno_PagesThroughItsCantosWithTheKeys_AndStopsAtEitherEnd() {
		scrInferno reader = Add<scrInferno>(Obj("Reader"));
		// canto1 to canto34 are set by reflection. Each text starts by naming its number, so the
		// page shown can be told apart.
		for (int i = 1; i <= 34; i++) typeof(scrInferno).GetField("canto" + i).SetValue(reader, new TextAsset("Canto " + i + ".\nMidway upon the journey"));
		reader.cantoStyle = new GUIStyle(); reader.cantoBG = new GUIStyle();
		System.Func<string, bool> arrow = a => GUI.drawn.Exists(d => d.text == a);
		Frames(1);
		// Pressing "a" on the first canto stays there, and no "<" arrow is drawn on that page.
		Tap("a");
		Assert.Contains("Canto 1.", ScreenText());
		Assert.False(arrow("<"));
		Tap("d");
		Assert.Contains("Canto 2.", ScreenText());
		Assert.True(arrow("<") && arrow(">"));
		// Forty "d" taps overshoot the end but stop at canto 34, where no ">" arrow is drawn.
		for (int i = 0; i < 40; i++) Tap("d");
		Assert.Contains("Canto 34.", ScreenText());
		Assert.False(arrow(">"));
		// Holding Horizontal2 at -1 for five frames turns back only one page, to canto 33.
		Input.SetAxis("Horizontal2", -1);
		Frames(5);
		Input.SetAxis("Horizontal2", 0);
		Frames(1);
		Assert.Contains("Canto 33.", ScreenText());
	}
}
