using System;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class PlayerTests : Scene {
	readonly ITestOutputHelper o;
	public PlayerTests(ITestOutputHelper o) { this.o = o; }

	static scrGhoul Ghoul(float z) {
		GameObject g = Obj("theGhoul", null, typeof(Animation), typeof(AudioSource));
		g.tag = "enemy";
		g.transform.position = new Vector3(0, 0, z);
		g.transform.rotation = Quaternion.Euler(0, 180, 0);
		CharacterController cc = Add<CharacterController>(g);
		cc.radius = 0.25f; cc.height = 0.9f; cc.center = new Vector3(0, 0.45f, 0);
		GameObject spine = Child(g, "Armature/Master/Spine1");
		spine.tag = "enemy"; spine.transform.localPosition = new Vector3(0, 0.5f, 0); Add<Renderer>(spine);
		scrGhoul s = Add<scrGhoul>(g);
		s.charController = cc; s.hitPoints = 300; s.attackTimer = 1000; s.slowMod = 0.8f;
		s.hand1 = Obj("ghoulHand", g); s.hand2 = Obj("ghoulHand", g);
		s.stepAudio = s.effectAudio = g.GetComponent<AudioSource>();
		s.rendObj = Obj("body", g, typeof(Renderer));
		s.rendObj.renderer.materials = new[] { new Material(), new Material(), new Material(), new Material(), new Material(), new Material() };
		s.enemyHit1Prefab = s.enemyHitFire1Prefab = Engine.MakePrefab(new GameObject("hit"));
		return s;
	}
	static void Swing(GameObject blade, string live) {
		for (int i = 0; i < 60 && blade.tag != live; i++) Frames(1);
		Vector3 at = blade.transform.localPosition;
		blade.transform.localPosition = at + Vector3.up;
		Frames(1);
		blade.transform.localPosition = at;
		Frames(1);
	}
	void Log(scrCrusader c, scrGhoul g, GameObject p) { o.WriteLine(Time.time + " ph " + c.AIPhase + "/" + c.attackPhase + " w " + c.weaponEquip + " t " + c.attackTimer + " tag " + c.halberdObj.tag + " hp " + g.hitPoints + " p " + p.transform.position + " g " + g.transform.position + " gph " + g.AIPhase + "/" + g.attackPhase + " torch " + c.torchHealth + " soul " + c.soulHealth + " lock " + c.lockonTarget); }

	[Fact]
	public void Explore() {
		World.Floor();
		GameObject p = World.Player();
		World.MainCamera();
		World.GameController();
		World.TimeController();
		scrCrusader c = p.GetComponent<scrCrusader>();
		scrGhoul g = Ghoul(1.0f); c.haveWeapon = new Vector3(0, 0, 1);
		Frames(2);
		Press("mouse 1");
		Frames(6);
		Press("f");
		Swing(c.torchObj, "attackTorch"); Log(c, g, p);
		while (c.attackPhase != 0 || c.attackTimer > 0) Frames(1);
		Log(c, g, p);
		Press("mouse 0");
		Swing(c.halberdObj, "weapon"); Log(c, g, p);
		while (c.attackTimer >= 14) Frames(1);
		Press("mouse 0");
		Swing(c.halberdObj, "weapon"); Log(c, g, p);
		while (c.attackTimer >= 14) Frames(1);
		Press("mouse 0");
		Swing(c.halberdObj, "weapon"); Log(c, g, p);
		while (c.attackPhase != 0 || c.attackTimer > 0) Frames(1);
		Log(c, g, p);
		Press("space"); Log(c, g, p);
		GameObject hand = g.hand1; hand.tag = "weapon";
		BoxCollider hb = Add<BoxCollider>(hand); hb.isTrigger = true; hb.size = Vector3.one * 0.2f;
		hand.transform.position = p.transform.position + Vector3.forward * 0.1f;
		Frames(1); Log(c, g, p);
		Frames(5); Log(c, g, p);
		while (c.attackPhase != 0 || c.attackTimer > 0) Frames(1);
		Log(c, g, p);
		Press("e"); Log(c, g, p);
		Frames(10); Log(c, g, p);
	}
}
