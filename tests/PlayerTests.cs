// The player character (scrCrusader, the console/intro scrCrusaderAlt, cape, torch light, HUD,
// pushing) and the cameras, on the palace player World builds. The stand-in's clips move no bones, so a blow
// that the code arms (a tag) is swung through its target by hand, and an enemy's blow is its weapon put on
// the player for a frame.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerTests : Scene {
	GameObject player;

	// The palace player, kept in `player`, on its floor with its camera, time and game controllers.
	scrCrusader Palace() {
		player = PalacePlayer();
		return player.GetComponent<scrCrusader>();
	}

	// The title's ghoul z ahead, facing the player, holding its attack, never dodging (slowMod 0.8) and
	// hornless, so that the torch burns it; its chest (Spine1) is the lock-on point.
	static scrGhoul Ghoul(float z) {
		scrGhoul g = World.Ghoul().GetComponent<scrGhoul>();
		g.transform.position = new Vector3(0, 0.5f, z);
		g.transform.Find("Armature/Master/Spine1").tag = "enemy";
		g.hitPoints = 300; g.attackTimer = 1000; g.slowMod = 0.8f; g.attackPhase = 0; g.horns = null;
		return g;
	}

	// An enemy's weapon, known to the player by name and tag, put on the player for a frame, a little ahead.
	void Blow(string name, string tag = "weapon") {
		GameObject w = new GameObject(name) { tag = tag };
		Add<BoxCollider>(w).isTrigger = true;
		w.transform.position = player.transform.position + player.transform.forward * 0.15f;
		w.transform.localScale = Vector3.one * 0.2f;
		Frames(1);
		UnityEngine.Object.Destroy(w);
		Frames(1);
	}
	static float Angle(Vector3 a, Vector3 b) { return (float)(Math.Acos(Math.Clamp(Vector3.Dot(a.normalized, b.normalized), -1, 1)) * 180 / Math.PI); }
	static void Hold(string key, int frames) { Input.Set(key, true); Frames(frames); Input.Set(key, false); }
	static void Idle(dynamic c) { for (int i = 0; i < 200 && (c.attackPhase != 0 || c.attackTimer > 0); i++) Frames(1); }

	// A thing the action button reaches: tagged, 0.3 ahead, with the named children.
	static GameObject Ahead(string tag, params string[] children) {
		GameObject go = new GameObject(tag) { tag = tag };
		go.transform.position = new Vector3(0, 0.5f, 0.3f);
		foreach (string c in children) Child(go, c);
		return go;
	}
	// A door 0.2 ahead, tagged for the action button, with a lock on it.
	static scrDoor LockedDoor() {
		scrDoor d = Door(0, 0.2f);
		d.tag = "door";
		new GameObject("lock") { tag = "lock" }.transform.position = d.transform.position;
		return d;
	}

	// ---- the player ----

	[Fact]
	public void KeysWalkThePlayerHeldOnItRunsAndTheCapeFollows() {
		scrCrusader c = Palace();
		Animation body = player.animation, cape = c.capeObj.animation;
		Frames(1);
		// Start set the clips up: the closed fist on its own layer, so it plays over the walk.
		Assert.Equal(20, body["ClosedFist"].layer);

		Input.Set("left shift", true);
		Hold("w", 30);
		// Walk: 1.5 × 0.015 a tick, straight ahead.
		Assert.Equal(30 * 1.5f * 0.015f, player.transform.position.z, 3);
		Assert.True(body.IsPlaying("Walk") && body.IsPlaying("ClosedFist"));
		Assert.True(cape.IsPlaying("CapeWalk"));
		Input.Set("left shift", false);

		// Held longer, the speed eases to the run's 0.03.
		Input.Set("w", true);
		Frames(60);
		float z = player.transform.position.z;
		Frames(1);
		Assert.Equal(1.5f * c.moveSpeed, player.transform.position.z - z, 4);
		Assert.True(c.moveSpeed > 0.0299f);
		Assert.True(body.IsPlaying("Run") && cape.IsPlaying("CapeRun"));
		Input.Set("w", false);
		Frames(2);
		Assert.Equal(0.015f, c.moveSpeed);

		// "d" walks it off to the camera's right.
		float x = player.transform.position.x;
		Hold("d", 10);
		Assert.True(player.transform.position.x > x + 0.2f);

		// A tap and a tap again within a third of a second is a double tap; on the stick, a full push runs.
		Hold("w", 2); Frames(2); Input.Set("w", true); Frames(1);
		Assert.Equal(1, c.runCheck);
		Input.Set("w", false);
		Input.SetAxis("Vertical2", 0.5f);
		Frames(10);
		Assert.Equal(0.015f, c.moveSpeed);
		Input.SetAxis("Vertical2", 1);
		Frames(30);
		Assert.True(c.moveSpeed > 0.029f);
	}

	[Fact]
	public void LockedOnToAGhoulTheHalberdComboAndTheTorchStrikeHitItThenBlockAndDash() {
		scrCrusader c = Palace();
		c.haveWeapon = new Vector3(0, 0, 1);
		scrGhoul g = Ghoul(1);
		Frames(2);
		Press("mouse 1");
		Frames(6);
		// The combo: 2.2, then 2.4 and 2.5 chained by the attack button in each swing's last part.
		float[] combo = { 2.2f, 2.4f, 2.5f }, left = { 260, 220, 160 };
		for (int k = 0; k < 3; k++) {
			for (int i = 0; i < 60 && c.attackTimer >= 14; i++) Frames(1);
			Press("mouse 0");
			Assert.Equal(combo[k], c.weaponEquip);
			Swing(c.halberdObj, "weapon");
			Assert.Equal(left[k], g.hitPoints);
		}
		Idle(c);
		Assert.Equal(2f, c.weaponEquip);

		// The torch strike ("f"): the torch is armed as "attackTorch", burns the ghoul and drives it back.
		Press("f");
		Assert.Equal(2, c.attackPhase);
		Swing(c.torchObj, "attackTorch");
		Assert.Equal(150, g.hitPoints);
		Assert.Equal(2, g.attackPhase);
		Idle(c);

		// Block ("space"): a ghoul's blow is turned aside and costs nothing.
		Press("space");
		Assert.Equal(7, c.attackPhase);
		Blow("ghoulHand");
		Assert.Equal(new[] { 1f, 1f }, new[] { c.soulHealth, c.torchHealth });
		Assert.Equal(7, c.attackPhase);
		Assert.NotNull(GameObject.Find("blockStrike1(Clone)"));
		Idle(c);

		// Dash ("e"): back from the target, still facing it, and into lock-on again.
		float z = player.transform.position.z;
		Press("e");
		Assert.Equal(4, c.attackPhase);
		Frames(20);
		Assert.True(player.transform.position.z < z - 0.5f);
		Assert.Equal(new[] { 1, 0 }, new[] { c.AIPhase, c.attackPhase });
		Assert.Equal(g.transform.Find("Armature/Master/Spine1"), c.lockonTarget);
	}

	[Fact]
	public void AKeySoulAndCandleArePickedUpAndTheKeyOpensALockedDoor() {
		scrCrusader c = Palace();
		c.soulHealth = 0.2f; c.torchHealth = 0.5f;
		Frames(2);
		GameObject key = Ahead("item", "aKey");
		Transform aKey = key.transform.Find("aKey");
		Press("mouse 0");
		Assert.Equal(0, c.currentKey);
		Assert.Equal(player.transform.Find("Armature/Master/Spine1"), aKey.parent);
		Frames(1);
		Assert.True(key == null);

		Ahead("item", "aSoul");
		Press("mouse 0");
		Assert.Equal(0.7f, c.soulHealth, 4);
		Frames(1);

		GameObject candle = Ahead("torch", "CandleA", "itemCue");
		candle.transform.Find("CandleA").gameObject.active = false;
		Press("mouse 0");
		Assert.True(candle.transform.Find("CandleA").gameObject.active);
		Assert.Null(candle.transform.Find("itemCue"));
		Assert.Equal(0.8f, c.torchHealth, 4);
		Idle(c);

		// The key turns in the lock (2 s), which is spent with the key; the next press opens the door.
		scrDoor door = LockedDoor();
		Frames(1);
		Press("mouse 0");
		Assert.Equal(5, c.attackPhase);
		Seconds(2.1f);
		Assert.Null(GameObject.FindWithTag("lock"));
		Assert.Equal(-1, c.currentKey);
		Assert.Equal(0, door.doorOpen);
		Idle(c);
		Press("mouse 0");
		Assert.Equal(0.5f, door.doorOpen);
		Seconds(2);
		Assert.Equal(1f, door.doorOpen);
		Assert.Contains(door.sfx_door1, door.audio.played);
	}

	[Fact]
	public void EnemyBlowsLowerTheTorchLightAndHudFollowAndAtZeroTheLevelReloads() {
		const string level = "MalebolgiaPalace1";
		Engine.levels = new[] { level };
		Application.loadedLevelName = level;
		Engine.levelBuilder = name => World.Palace();
		scrCrusader c = Palace();
		c.soulHealth = 0;
		scrPlayerHealth hud = Obj("HUD").AddComponent<scrPlayerHealth>();
		hud.playerChar = player; hud.cantoStyle = new GUIStyle(); hud.cantoBG = new GUIStyle(); hud.cantoBG2 = new GUIStyle();
		hud.powMod = hud.targetPowMod = 1;
		Light light = c.torchObj.light;
		// The torch bar: 300 × torch wide, times the 720-line scale 1.2 and 0.9, twice.
		Func<float> bar = () => GUI.drawn.Last(d => Math.Abs(d.position.y - 48) < 0.01f).position.width;
		Frames(1);
		Assert.DoesNotContain(GUI.drawn, d => Math.Abs(d.position.y - 48) < 0.01f);
		hud.guiHealthType = 1;
		Frames(1);
		Assert.Equal(648, bar(), 1);

		Blow("ghoulHand");
		Assert.Equal(0.79f, c.torchHealth, 4);
		Assert.Equal(2, c.AIPhase);
		Assert.Equal(0.79f * 648, bar(), 1);
		Assert.Equal(0.79f, c.torchObj.GetComponent<scrTorchlight>().torchHealth, 4);

		// A blow that empties the torch: the stagger, then death, time at half speed, the fade, the reload.
		c.torchHealth = 0.1f;
		Seconds(0.6f);
		Blow("aKnightSword1");
		Frames(12);
		Assert.Equal(-1, c.attackPhase);
		Assert.Equal(0.5f, Time.timeScale);
		Assert.Equal(0.1f, light.intensity, 4);
		Assert.Equal(1, GameObject.Find("Main Camera").GetComponent<scrFade>().fadeDir);
		Seconds(5);
		Assert.Equal(new[] { level }, Engine.levelsRequested);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(1f, GameObject.FindWithTag("Player").GetComponent<scrCrusader>().torchHealth);
		Engine.levels = new string[0];
	}

	[Fact]
	public void TheConsolePlayerWalksLocksOnStrikesBlocksAndIsHurt() {
		World.Floor();
		player = World.PlayerAlt();
		World.MainCamera();
		scrCrusaderAlt c = player.GetComponent<scrCrusaderAlt>();
		Frames(1);
		Assert.Equal(20, player.animation["ClosedFist"].layer);
		Input.Set("left shift", true);
		Hold("w", 30);
		Input.Set("left shift", false);
		// Its walk is 1.375 × 0.015 a tick.
		Assert.Equal(30 * 1.375f * 0.015f, player.transform.position.z, 3);
		Assert.True(player.animation.IsPlaying("Walk") && player.animation.IsPlaying("ClosedFist"));

		scrGhoul g = Ghoul(player.transform.position.z + 1);
		Frames(2);
		Press("mouse 1");
		Assert.Equal(1, c.AIPhase);
		Frames(6);
		Press("mouse 0");
		Swing(c.halberdObj, "weapon");
		Assert.Equal(260, g.hitPoints);
		Idle(c);

		// Its block is pushed back by the blow it stops.
		Press("space");
		float z = player.transform.position.z;
		Blow("ghoulHand");
		Assert.Equal(1f, c.soulHealth);
		Assert.True(player.transform.position.z < z - 0.05f);
		Idle(c);
		Frames(15);
		Blow("ghoulHand");
		Assert.Equal(1 - 0.21f * 1.5f, c.soulHealth, 4);
		Assert.Equal(2, c.AIPhase);
	}

	[Fact]
	public void WalkingIntoACrateWithARigidbodyPushesIt() {
		Palace().gameObject.AddComponent<scrPushObjects>();
		GameObject crate = Obj("crate", null, typeof(BoxCollider), typeof(Rigidbody));
		crate.transform.position = new Vector3(0, 0.5f, 0.8f);
		Input.Set("left shift", true);
		Hold("w", 10);
		Assert.Equal(2, crate.rigidbody.velocity.z, 3);
		Assert.True(crate.transform.position.z > 0.9f);
	}

	// ---- the camera ----

	[Fact]
	public void TheOrbitCameraTurnsWithMouseAndStickAndWatchesTheLockOnTarget() {
		scrCrusader c = Palace();
		Transform cam = GameObject.Find("Main Camera").transform;
		Frames(2);
		Input.SetAxis("Mouse X", 1);
		Frames(6);
		Input.SetAxis("Mouse X", 0);
		// 5 degrees a tick (xSpeed), round the player at the orbit's distance of 2.
		Assert.Equal(30, cam.eulerAngles.y, 1);
		Assert.Equal(2, Vector3.Distance(cam.position, player.transform.position), 2);
		Input.SetAxis("Horizontal3", -1);
		Input.SetAxis("Vertical3", -1);
		float pitch = cam.eulerAngles.x;
		Frames(4);
		Input.SetAxis("Horizontal3", 0);
		Input.SetAxis("Vertical3", 0);
		Assert.Equal(10, cam.eulerAngles.y, 1);
		Assert.Equal(pitch + 20, cam.eulerAngles.x, 1);
		Assert.Equal(2, Vector3.Distance(cam.position, player.transform.position), 2);

		// Locked on, it turns to keep both the player and the target in view.
		GameObject enemy = Obj("target", null, typeof(Renderer));
		enemy.tag = "enemy";
		enemy.transform.position = new Vector3(2, 0.5f, 2);
		Press("mouse 1");
		Frames(30);
		Assert.Equal(enemy.transform, c.lockonTarget);
		Vector3 mid = (enemy.transform.position + player.transform.position) / 2;
		Assert.True(Angle(cam.forward, mid - cam.position) < 10);
		Assert.InRange(cam.GetComponent<Camera>().WorldToViewportPoint(enemy.transform.position).x, 0.1f, 0.9f);
	}

	[Fact]
	public void TheLookCutsceneAndKeyCamerasMoveAsTheirModesSay() {
		scrCameraLook[] look = new scrCameraLook[4];
		GameObject guide = Obj("guide");
		guide.transform.eulerAngles = new Vector3(0, 90, 0);
		for (int i = 0; i < 4; i++) {
			look[i] = Obj("look" + i).AddComponent<scrCameraLook>();
			look[i].rotationAxes = i - 1;
			look[i].sensitivityX = look[i].sensitivityY = 2; look[i].minimumY = -30; look[i].maximumY = 30;
			look[i].camObj = guide.transform; look[i].moveDir = Vector3.forward;
			look[i].prevDir = Vector3.forward; look[i].lookDir = Vector3.right;
		}
		GameObject target = Obj("target");
		scrSceneCam pan = Obj("pan").AddComponent<scrSceneCam>(), orbit = Obj("orbit").AddComponent<scrSceneCam>();
		pan.camType = 1; pan.moveDir = Vector3.right; pan.moveSpeed = 0.1f; pan.camTarget = target.transform;
		pan.transform.position = new Vector3(0, 0, -5);
		orbit.camType = 2; orbit.moveDir = Vector3.right; orbit.moveSpeed = 0.1f; orbit.camTarget = target.transform;
		orbit.transform.position = new Vector3(0, 0, -5);
		scrCamMove debug = Obj("debug").AddComponent<scrCamMove>();
		debug.ySpeed = 0.1f;

		Input.SetAxis("Mouse X", 1);
		Input.SetAxis("Mouse Y", 1);
		Input.Set("up", true);
		Frames(30);
		// -1 turns from prevDir toward lookDir over 6 s (here 29 ticks in); 0 turns and pitches with the mouse,
		// up to maximumY; 1 eases to the guide's heading; 2 only pitches.
		float t = 29 / 30f / 6;
		Assert.Equal((float)(Math.Atan2(t, 1 - t) * 180 / Math.PI), look[0].transform.eulerAngles.y, 2);
		Assert.Equal(new Vector3(330, 60, 0), look[1].transform.eulerAngles);
		Assert.Equal(90, look[2].transform.eulerAngles.y, 1);
		Assert.Equal(new Vector3(330, 0, 0), look[3].transform.eulerAngles);
		// The cutscene camera pans 0.1 a tick facing its target, or circles it; the key camera moves on "up".
		Assert.Equal(3, pan.transform.position.x, 3);
		Assert.True(Angle(pan.transform.forward, target.transform.position - pan.transform.position) < 0.1f);
		Assert.True(orbit.transform.position.x > 2.5f && Angle(orbit.transform.forward, -orbit.transform.position) < 10);
		Assert.Equal(3, debug.transform.position.z, 3);
	}

	// ---- rules the jobs rest on ----

	[Fact]
	public void DamageIsDividedByPowModAndTheSoulTakesItFirst() {
		scrCrusader c = Palace();
		c.powMod = 2;
		Frames(1);
		Blow("aKnightSword1");
		Assert.Equal(1 - 0.26f * 1.5f / 2, c.soulHealth, 4);
		Assert.Equal(1f, c.torchHealth);
		c.soulHealth = 0.01f;
		Seconds(1);
		// A blow bigger than the soul spends the soul only.
		Blow("aKnightSword1");
		Assert.Equal(0f, c.soulHealth);
		Assert.Equal(1f, c.torchHealth);
		Seconds(1);
		Blow("aKnightSword1");
		Assert.Equal(1 - 0.26f / 2, c.torchHealth, 4);
	}

	[Theory]
	[InlineData(false, 1.5f)]
	[InlineData(true, 1f)]
	public void LockOnIsReleasedPastEnemyDistTimesItsReach(bool console, float reach) {
		World.Floor();
		player = console ? World.PlayerAlt() : World.Player();
		World.MainCamera(); World.GameController();
		dynamic c = console ? (dynamic)player.GetComponent<scrCrusaderAlt>() : player.GetComponent<scrCrusader>();
		GameObject enemy = Obj("target", null, typeof(Renderer));
		enemy.tag = "enemy";
		enemy.transform.position = new Vector3(0, 0.5f, 4);
		Frames(2);
		Press("mouse 1");
		Assert.Equal(enemy.transform, (Transform)c.lockonTarget);
		enemy.transform.position = new Vector3(0, 0.5f, 5 * reach - 0.05f);
		Frames(10);
		Assert.Equal(enemy.transform, (Transform)c.lockonTarget);
		enemy.transform.position = new Vector3(0, 0.5f, 5 * reach + 0.05f);
		Frames(1);
		Assert.Null((Transform)c.lockonTarget);
		Frames(10);
		Assert.Equal(0, (int)c.AIPhase);
	}

	[Fact]
	public void ALockedDoorStaysShutWithoutAKey() {
		scrCrusader c = Palace();
		scrDoor door = LockedDoor();
		Frames(2);
		Press("mouse 0");
		Seconds(1);
		Assert.Equal(0f, door.doorOpen);
		Assert.NotNull(GameObject.FindWithTag("lock"));
		Assert.Equal(new[] { door.sfx_door3 }, door.audio.played);
		Assert.Equal(new[] { 0, 0 }, new[] { c.AIPhase, c.attackPhase });
	}
}
