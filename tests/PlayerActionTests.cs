// The player's lock-on and read action (ActionB) and the cutscene blow (AttackMe), for scrCrusader and scrCrusaderAlt.
using System;
using UnityEngine;
using Xunit;

public class PlayerActionTests : Scene {
	GameObject player;

	// A player at the origin facing +z on a floor, with what its Update reaches: camera, cape, halberd
	// (a trigger reaching 0.25-0.5 ahead), heels, prefabs, and the editor values that must not be zero.
	dynamic Player(Type script) {
		Floor();
		Obj("Main Camera", null, typeof(Camera), typeof(scrMouseOrbit), typeof(scrFade));
		Obj("GameController", null, typeof(scrGameController)).GetComponent<scrGameController>().enabled = false;
		player = Obj("Player", null, typeof(Animation), typeof(AudioSource));
		player.tag = "Player";
		player.transform.position = new Vector3(0, 0.45f, 0);
		CharacterController cc = Add<CharacterController>(player);
		cc.height = 0.9f; cc.radius = 0.2f;
		Child(player, "Armature/Master/Heel_r"); Child(player, "Armature/Master/Heel_l");
		GameObject halberd = Obj("aHalberd1", player, typeof(Renderer));
		halberd.transform.localPosition = new Vector3(-0.1f, -0.3f, -0.055f);
		BoxCollider hb = Add<BoxCollider>(halberd);
		hb.isTrigger = true; hb.center = new Vector3(0.1f, 0.3f, 0.43f); hb.size = new Vector3(0.1f, 0.1f, 0.25f);
		GameObject fx = Engine.MakePrefab(Obj("fx", null, typeof(scrEffectAudio)));
		fx.GetComponent<scrEffectAudio>().audioType = 1;
		dynamic p = player.AddComponent(script);
		p.charController = cc; p.halberdObj = halberd; p.capeObj = Obj("Cape", player, typeof(Animation), typeof(scrCape));
		p.effectAudioObj = p.sparkStrike1 = p.playerHit1Prefab = p.blockStrike1 = fx;
		p.stepAudio = p.effectAudio = player.GetComponent<AudioSource>();
		p.torchHealth = 1f; p.powMod = 1f; p.weaponEquip = 2f; p.haveWeapon = new Vector3(0, 0, 1); p.enemyDist = 3f;
		if (p is scrCrusader) { p.torchObj = Obj("Torch", player, typeof(scrTorchlight)); p.torchObj.GetComponent<scrTorchlight>().enabled = false; p.currentKey = -1; }
		return p;
	}

	// A ghoul standing awake z ahead, facing the player, that holds its attack and never dodges (slowMod 0.8);
	// its root sits on the floor and its Spine1 is the chest-high lock-on point, both tagged "enemy".
	scrGhoul Ghoul(float z, float hitPoints) {
		GameObject g = Obj("theGhoul", null, typeof(Animation), typeof(AudioSource));
		g.tag = "enemy";
		g.transform.position = new Vector3(0, 0, z);
		g.transform.rotation = Quaternion.Euler(0, 180, 0);
		CharacterController cc = Add<CharacterController>(g);
		cc.radius = 0.25f; cc.height = 0.9f; cc.center = new Vector3(0, 0.45f, 0);
		GameObject spine = Child(g, "Armature/Master/Spine1");
		spine.tag = "enemy"; spine.transform.localPosition = new Vector3(0, 0.5f, 0);
		scrGhoul s = Add<scrGhoul>(g);
		s.charController = cc; s.hitPoints = hitPoints; s.attackTimer = 1000; s.slowMod = 0.8f;
		s.hand1 = Obj("hand1", g); s.hand2 = Obj("hand2", g);
		s.stepAudio = s.effectAudio = g.GetComponent<AudioSource>();
		s.rendObj = Obj("body", g, typeof(Renderer));
		s.rendObj.renderer.materials = new[] { new Material(), new Material(), new Material(), new Material(), new Material(), new Material() };
		s.enemyHit1Prefab = Engine.MakePrefab(new GameObject("hit"));
		return s;
	}

	// A reader (scrGhost or scrSave) tagged "item" 0.3 ahead, with its "itemCue" child.
	T Reader<T>() where T : Component {
		GameObject r = Obj("Reader", null, typeof(AudioSource));
		r.tag = "item";
		r.transform.position = new Vector3(0, 0.45f, 0.3f);
		Child(r, "itemCue");
		return Add<T>(r);
	}

	[Fact]
	public void LockOnWithRightMouseThenAttackHitsTheEnemy() {
		dynamic p = Player(typeof(scrCrusader));
		scrGhoul g = Ghoul(0.8f, 100);
		Frames(2);
		Press("mouse 1");
		Assert.Equal(g.transform.Find("Armature/Master/Spine1"), (Transform)p.lockonTarget);
		Assert.Equal(1, (int)p.AIPhase);
		Frames(6);
		Press("mouse 0");
		Frames(15);
		Assert.Equal(60f, g.hitPoints);
		Assert.Equal(g.transform.Find("Armature/Master/Spine1"), (Transform)p.lockonTarget);
	}

	[Fact]
	public void LockOnToAGhostReadsItsLinesUntilTheButton() {
		Obj("TextController", null, typeof(scrTextController)).GetComponent<scrTextController>().cantoStyle = new GUIStyle();
		dynamic p = Player(typeof(scrCrusader));
		scrGhost ghost = Reader<scrGhost>();
		ghost.ghostID = 131; ghost.talkLim = 4;
		Frames(2);
		Press("mouse 1");
		Frames(2);
		Assert.Equal(6, (int)p.attackPhase);
		Assert.Contains("Have you too, come here, to this necropol?", ScreenText());
		Press("mouse 0");
		Assert.Contains("Oh, don't be frightened by my visage.", ScreenText());
		Press("mouse 1");
		Frames(1);
		Assert.False(ghost.isReading);
		Assert.Equal(0, (int)p.AIPhase);
		Assert.DoesNotContain("visage", ScreenText());
	}

	[Fact]
	public void LockOnToASavePointOpensItsPrompt() {
		dynamic p = Player(typeof(scrCrusader));
		scrSave save = Reader<scrSave>();
		save.cantoStyle = new GUIStyle();
		Frames(2);
		Press("mouse 1");
		Frames(1);
		Assert.True(save.isReading);
		Assert.Contains("Save?", ScreenText());
		Assert.Equal(3, GameObject.Find("GameController").GetComponent<scrGameController>().gamePaused);
		Press("mouse 0");
		Frames(1);
		Assert.False(save.isReading);
		Assert.Equal(0, (int)p.AIPhase);
	}

	[Fact]
	public void CutsceneThreeMakesThePlayerTakeTheBlow() {
		dynamic p = Player(typeof(scrCrusader));
		scrCutsceneEvent scene = Add<scrCutsceneEvent>(new GameObject("Cutscene"));
		scene.sceneID = 3; scene.doScene = scene.sceneActive = scene.quickStart = true;
		scene.sceneTimer1 = 60;
		scene.sceneObj1 = new GameObject("angry");
		scene.sceneObj1.active = false;
		Frames(10);
		Assert.Equal(2, (int)p.AIPhase);
		Assert.Equal(0.79f, (float)p.torchHealth, 4);
		Assert.Equal(5, GameObject.Find("GameController").GetComponent<scrGameController>().gamePaused);
	}

	[Fact]
	public void TutorialWithTheConsolePlayerPlaysToItsEnd() {
		dynamic p = Player(typeof(scrCrusaderAlt));
		scrGhoul g = Ghoul(0.8f, 40);
		g.scared = -1; g.horns = Obj("horns", g.gameObject, typeof(Renderer));
		GameObject lockon = g.transform.Find("Armature/Master/Spine1").gameObject;
		lockon.tag = "Untagged";
		scrTutorialScript t = Add<scrTutorialScript>(new GameObject("Tutorial"));
		t.playerChar = player; t.enemyChar = g.gameObject; t.enemyCharLockon = lockon.transform; t.talkProgress = -1;
		GameObject wall = Obj("Wall", null, typeof(BoxCollider));
		wall.transform.position = new Vector3(0, 0.25f, 2.2f);
		wall.GetComponent<BoxCollider>().size = new Vector3(4, 1.5f, 0.4f);
		Frames(2);
		Assert.Equal(0, t.talkProgress);
		Press("mouse 1");
		Frames(6);
		Assert.Equal(1, t.talkProgress);
		// Overhead swings (q) until the ghoul falls: the first pins it at 5, the finishing blow kills it.
		for (int i = 0; i < 600 && t.talkProgress < 9; i++) {
			bool idle = p.AIPhase == 1 && p.attackPhase == 0 && p.attackTimer <= 0;
			Input.SetAxis("Vertical", idle && Vector3.Distance(player.transform.position, lockon.transform.position) > 0.85f ? 1 : 0);
			if (idle && Input.GetAxis("Vertical") == 0) Press("q"); else Frames(1);
		}
		Assert.Equal(9, t.talkProgress);
		Seconds(3);
		Assert.Equal(10, t.talkProgress);
	}
}
