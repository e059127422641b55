// World props, effects, achievements and the frame-rate display.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test builds its objects itself. Prefab hands an object to the engine as a prefab, and its
/// clones are named with "(Clone)", which the name checks and counts below rely on.
/// </summary>
public class WorldPropsTests : Scene {
	static GameObject Prefab(string name, params System.Type[] components) { return Engine.MakePrefab(Obj(name, null, components)); }
	static GameObject At(GameObject go, float x, float y, float z) { go.transform.position = new Vector3(x, y, z); return go; }
	/// <summary>
	/// localEulerAngles reads y between 0 and 360, so a leaf turned to -86 reads 274.
	/// </summary>
	static float Yaw(Component c) { return c.transform.localEulerAngles.y; }

	// ---- world props ----

	[Fact]
	public void Door_SwingsOpenAwayFromThePlayer_StaysOpenWhileNear_AndClosesBehind() {
		GameObject player = PalacePlayer();
		scrDoor door = Door(0.8f, 0);
		Frames(1);
		door.OpenDoor(false);
		Assert.Equal(1, door.doorDir); // the player stands on the door's -x side: the leaves swing to +x
		Assert.Equal(90, player.transform.eulerAngles.y, 1); // and the player turns to walk through
		Seconds(2);
		// Within two seconds the door is fully open, with its leaves stopped at 86 degrees either
		// way rather than 90.
		Assert.Equal(1f, door.doorOpen);
		Assert.Equal(86, Yaw(door.doorObj), 1);
		Assert.Equal(360 - 86, Yaw(door.doorObj2), 1);

		// At x 2 the player has passed to the door's far side. In one frame doorOpen goes to -0.5,
		// the closing state, and it reaches 0 half a second later.
		player.transform.position = new Vector3(2, 0.5f, 0);
		Frames(1);
		Assert.Equal(-0.5f, door.doorOpen);
		Seconds(0.5f);
		Assert.Equal(0f, door.doorOpen);
		Assert.Equal(0, Yaw(door.doorObj), 1);
		Assert.Equal(0, Yaw(door.doorObj2), 1);
		// The audio log holds exactly two clips, sfx_door1 from the opening and sfx_door2 from the
		// closing; sfx_door3 is not played here.
		Assert.Equal(new[] { door.sfx_door1, door.sfx_door2 }, door.audio.played);
	}

	[Fact]
	public void Door_FromTheOtherSideSwingsTheOtherWay_AndInverseStartsHalfOpenWithoutTurningThePlayer() {
		GameObject player = PalacePlayer();
		// With the player at the origin, the door at x -0.8 has the player on its +x side, so it
		// swings toward -x.
		scrDoor door = Door(-0.8f, 0), ambush = Door(0.8f, 0);
		Frames(1);
		door.OpenDoor(false);
		Assert.Equal(-1, door.doorDir);
		Assert.Equal(270, player.transform.eulerAngles.y, 1);
		ambush.OpenDoor(true); // as a scripted ambush opens it
		Assert.Equal(-1, ambush.doorDir);
		// The inverse opening swings against the player's side (doorDir -1, though the player is
		// on the door's -x side) and starts half open at 315, that is -45.
		Assert.Equal(315, Yaw(ambush.doorObj), 1);
		Assert.Equal(270, player.transform.eulerAngles.y, 1);
		Seconds(2);
		// Two seconds later the door's leaf is at 274 (-86) and the ambush door's at 273.
		Assert.Equal(274, Yaw(door.doorObj), 1);
		Assert.Equal(273, Yaw(ambush.doorObj), 1);
		Assert.True(door.doorOpen == 1 && ambush.doorOpen == 1);

		// Swung the negative way, the leaf closes through zero without turning on round.
		player.transform.position = new Vector3(-3, 0.5f, 0);
		Seconds(0.5f);
		Assert.Equal(0f, door.doorOpen);
		Assert.Equal(0, Yaw(door.doorObj), 1);
	}

	[Fact]
	public void Stairs_PutThePlayerOnTheOtherBlock_FacingAwayFromIt() {
		GameObject player = PalacePlayer();
		GameObject top = At(Obj("StairsTop"), 5, 3, 2);
		top.transform.rotation = Quaternion.Euler(0, 90, 0);
		scrStairs stairs = Add<scrStairs>(Obj("StairsBottom"));
		stairs.otherBlock = top;
		Frames(1);
		// The top block at (5,3,2) faces +x (yaw 90). The player lands 0.1 back from it along that
		// facing and 0.3 up, at (4.9, 3.3, 2), turned round to yaw 270.
		stairs.DoStairs();
		Assert.Equal(new Vector3(4.9f, 3.3f, 2), player.transform.position);
		Assert.Equal(270, player.transform.eulerAngles.y, 1);
	}

	// A wall ahead of the player, with a kinematic body so that its trigger meets the halberd's.
	scrBrokenWall Wall(float hitPoints) {
		GameObject w = At(Obj("BrokenWall", null, typeof(Rigidbody), typeof(Renderer)), 0, 0.5f, 3);
		// The trigger box is 1 wide and 0.2 deep at z 3, three units ahead of the player, so it
		// meets the halberd only when Swing moves it there.
		w.rigidbody.isKinematic = true;
		BoxCollider box = Add<BoxCollider>(w);
		box.isTrigger = true; box.size = new Vector3(1, 1, 0.2f);
		scrBrokenWall wall = Add<scrBrokenWall>(w);
		// rendObj is the whole wall, destroyed when the wall falls; rendObj2 is the broken one,
		// kept off until then.
		wall.rendObj = Obj("wallWhole", w);
		wall.rendObj2 = Obj("wallBroken", w);
		wall.rendObj2.active = false;
		wall.enemyHit1Prefab = Prefab("enemyHit1");
		wall.dustStrike = Prefab("dustStrike");
		wall.hitPoints = hitPoints;
		return wall;
	}
	/// <summary>
	/// The loop is capped at 300 frames, so a condition that is never met lets the test reach its
	/// failing assertion instead of hanging.
	/// </summary>
	static void Until(System.Func<bool> done) { for (int i = 0; i < 300 && !done(); i++) Frames(1); }
	// The player, locked on, swings the halberd, and the wall meets it (contacts times) while it is a weapon.
	static void Swing(scrCrusader knight, scrBrokenWall wall, int contacts = 1) {
		Press("mouse 0");
		Until(() => knight.halberdObj.tag == "weapon");
		for (int i = 0; i < contacts; i++) {
			// The wall jumps to the centre of the halberd's collider for one frame, then back to z
			// 3 for one, so each pass is a fresh touch.
			wall.transform.position = knight.halberdObj.collider.bounds.center;
			Frames(1);
			wall.transform.position = new Vector3(0, 0.5f, 3);
			Frames(1);
		}
		// This waits out both the attack and its timer, so the next Swing starts from rest.
		Until(() => knight.attackPhase == 0 && knight.attackTimer <= 0);
	}
	/// <summary>
	/// Counts only the dustStrike clones parented directly to the wall.
	/// </summary>
	static int Dust(scrBrokenWall wall) { return wall.transform.Cast<Transform>().Count(t => t.name == "dustStrike(Clone)"); }

	[Fact]
	public void BrokenWall_BreaksAfterItsHits_AndShowsTheBrokenMesh() {
		scrCrusader knight = PalacePlayer().GetComponent<scrCrusader>();
		// With this weapon each landed strike takes 40, so on 80 hit points two landed hits break
		// the wall.
		knight.haveWeapon = new Vector3(0, 0, 1);
		scrBrokenWall wall = Wall(80);
		wall.tag = "enemy"; // for the lock-on that attacks need
		Frames(2);
		// Mouse 1 and six frames lock on to the wall before the first swing.
		Press("mouse 1");
		Frames(6);
		Swing(knight, wall, 2); // the second contact falls in the first one's cooldown
		Assert.Equal(40f, wall.hitPoints); // the quick strike (weaponEquip 2.2) takes 40
		Assert.Equal(1, Dust(wall));
		Assert.Single(knight.halberdObj.transform.Cast<Transform>(), t => t.name == "enemyHit1(Clone)");
		Assert.True(wall.rendObj);

		// 40 minus 40 leaves 0: the whole mesh is destroyed and the broken one switched on.
		Swing(knight, wall);
		Assert.Equal(0f, wall.hitPoints);
		Assert.False(wall.rendObj);
		Assert.True(wall.rendObj2.active);
		Assert.Equal(4, Dust(wall)); // the hit's and the two of the collapse
	}

	[Fact]
	public void BrokenVase_Breaks_ReleasesItsSpiders_AndItsShardsFadeAndScatter() {
		GameObject room = Obj("Room");
		// The vase sits under Room, and the spiders end up under Room when it breaks, so they
		// survive the vase's removal.
		GameObject v = At(Obj("Vase", room, typeof(AudioSource)), 1, 0.5f, 1);
		v.audio.clip = new AudioClip();
		scrBrokenVase vase = Add<scrBrokenVase>(v);
		vase.wholeVase = Obj("vaseWhole", v); vase.brokenVase = Obj("vaseBroken", v); vase.spiders = Obj("spiders", v);
		GameObject shard = At(Obj("shard", vase.brokenVase, typeof(Renderer)), 1.2f, 0.5f, 1);
		vase.brokenVase.active = vase.spiders.active = false;
		vase.dustStrike = Prefab("dustStrike");
		Frames(1);
		// Break is called directly. One frame later the whole vase is gone, and the broken pieces,
		// the spiders and the break sound are on.
		vase.Break();
		Frames(1);
		Assert.False(vase.wholeVase);
		Assert.True(vase.brokenVase.active && vase.spiders.active && v.audio.isPlaying);
		Assert.Same(room.transform, vase.spiders.transform.parent);
		// The dust spawns 0.1 below the vase, at y 0.4 against the vase's 0.5.
		Assert.Equal(new Vector3(1, 0.4f, 1), GameObject.Find("dustStrike(Clone)").transform.position);

		// By 0.5 s each shard is about half faded and has moved out (x past 1.2, with the vase at
		// x 1) and down.
		Seconds(0.5f);
		Assert.InRange(shard.renderer.material.color.a, 0.4f, 0.6f);
		Assert.True(shard.transform.position.x > 1.2f && shard.transform.position.y < 0.5f);
		// By 1.2 s the vase object and its shards are gone, while the spiders under Room remain.
		Seconds(0.7f);
		Assert.False(v);
		Assert.True(vase.spiders);
	}

	[Fact]
	public void Props_KeepSomeOfTheirTaggedMarkers_SpawnTheMatchingPrefabsThere_AndRemoveThem() {
		GameObject props = Obj("PropSpawn");
		scrProps p = Add<scrProps>(props);
		string[] names = { "aDrape1", "aDrape2", "aChair1", "aCase1", "aTable1", "aPainting1", "aCarpet1", "aVase1" };
		// Each prefab field is named after a marker minus its leading "a", in lower case. case2
		// and case3 are added for the random choice made at aCase1 markers.
		foreach (string n in names.Select(n => n.Substring(1).ToLower()).Concat(new[] { "case2", "case3" }))
			typeof(scrProps).GetField(n).SetValue(p, Prefab(n)); // aDrape1 gets drape1, aCase1 one of case1 to case3
		var markers = new Dictionary<Vector3, string>();
		// Forty markers, five of each of the eight kinds, each at its own x, so the dictionary
		// maps a spawned object's position back to its marker's kind.
		for (int i = 0; i < 40; i++) {
			GameObject m = At(Obj(names[i % 8], props), i, 0, 2);
			m.tag = "props";
			m.transform.localScale = Vector3.one * 2;
			markers[m.transform.position] = names[i % 8];
		}
		// This child has a marker's name but no "props" tag, and it is the only child left after
		// Start.
		GameObject shelf = Obj("aDrape1", props); // untagged: not a marker
		Frames(1);
		// Start removes every tagged marker and keeps its own list of those it picked. Random.seed
		// is set to 1 by the Scene base, so the pick is the same on every run.
		Assert.Equal(new[] { shelf.transform }, props.transform.Cast<Transform>());
		Assert.InRange(p.propList.length, 10, 30); // one marker in two, at random

		// Each clone sits at its marker's position with its marker's scale of 2, and its name
		// without "(Clone)" matches the marker's kind.
		p.SpawnProps();
		Transform[] spawned = props.transform.Cast<Transform>().Where(t => t != shelf.transform).ToArray();
		Assert.Equal(p.propList.length, spawned.Length);
		foreach (Transform t in spawned) {
			string marker = markers[t.position], prefab = t.name.Replace("(Clone)", "");
			Assert.True(prefab == marker.Substring(1).ToLower() || marker == "aCase1" && prefab.StartsWith("case"));
			Assert.Equal(Vector3.one * 2, t.localScale);
		}

		p.KillProps();
		Frames(1);
		Assert.Equal(new[] { shelf.transform }, props.transform.Cast<Transform>());
		p.SpawnProps(); // the same pick again
		// The shelf stays the first child, so Skip(1) leaves the respawned props, which come back
		// in the same order, names and positions.
		Assert.Equal(spawned.Select(t => t.name + t.position), props.transform.Cast<Transform>().Skip(1).Select(t => t.name + t.position));
	}

	[Fact]
	public void GhostProp_FadesInNearThePlayer_FacesThemAndDriftsBack_AndFadesOutAway() {
		GameObject player = PalacePlayer();
		// The ghost starts 0.8 in front of the player at the origin, with both materials fully
		// transparent.
		GameObject g = At(Obj("GhostProp", null, typeof(Renderer)), 0, 0.5f, 0.8f);
		g.renderer.materials = new[] { new Material { color = new Color(1, 1, 1, 0) }, new Material { color = new Color(1, 1, 1, 0) } };
		Add<scrGhostProp>(g).propType = 1;
		Frames(10);
		// Within ten frames both materials reach alpha 0.2 and the ghost turns to yaw 180, facing
		// the player along -z.
		Assert.All(g.renderer.materials, m => Assert.Equal(0.2f, m.color.a, 3));
		Assert.Equal(180, g.transform.eulerAngles.y, 0);
		Seconds(1);
		Assert.True(g.transform.position.z > 0.9f); // backing away from a player closer than 1.1

		// At z -4 the player is 4.8 away, and a second later both materials are at alpha 0 or
		// below.
		player.transform.position = new Vector3(0, 0.5f, -4);
		Seconds(1);
		Assert.All(g.renderer.materials, m => Assert.True(m.color.a <= 0));
	}

	[Fact]
	public void Handcuff_KeepsTheChainBetweenTheCuffs() {
		scrHandcuff chain = Add<scrHandcuff>(Obj("Chain"));
		chain.cuff1 = At(Obj("Cuff1"), 1, 0, 0).transform;
		chain.cuff2 = At(Obj("Cuff2"), 3, 2, 0).transform;
		Frames(1);
		// The chain sits at the cuffs' midpoint: (1,0,0) and (3,2,0) give (2,1,0). Moving cuff2 to
		// (1,0,4) gives (1,0,2) one frame later.
		Assert.Equal(new Vector3(2, 1, 0), chain.transform.position);
		chain.cuff2.position = new Vector3(1, 0, 4);
		Frames(1);
		Assert.Equal(new Vector3(1, 0, 2), chain.transform.position);
	}

	static scrMisc Misc(int type, float x = 3, float lifeTime = 0) {
		scrMisc m = Add<scrMisc>(At(Obj("misc" + type), x, 1, 0));
		m.miscType = type; m.lifeTime = lifeTime;
		return m;
	}

	[Theory]
	[InlineData(2, 3f)] // lifeTime 0 falls back to 3
	[InlineData(10, 0.5f)]
	[InlineData(16, 2f)]
	[InlineData(17, 4f)]
	[InlineData(18, 1f)]
	[InlineData(19, 3f)]
	public void Misc_TimedTypesRemoveThemselves(int type, float seconds) {
		PalacePlayer();
		scrMisc m = Misc(type);
		// Each type must still exist 0.1 s before its time and be gone 0.1 s after it.
		Seconds(seconds - 0.1f);
		Assert.True(m);
		Seconds(0.2f);
		Assert.False(m);
	}

	[Fact]
	public void Misc_StartTypes_HideAtOnce_SlowTimeBriefly_OrAreAWeaponFrom03To08Seconds() {
		PalacePlayer();
		scrMisc hidden = Misc(1), blade = Misc(11);
		Frames(1);
		Assert.False(hidden.gameObject.active);
		// Type 11 is untagged at 0.2 s, "weapon2" at 0.5 s and untagged again at 1 s, which tests
		// inside and on either side of its 0.3 to 0.8 s window.
		Seconds(0.2f);
		Assert.Equal("Untagged", blade.tag);
		Seconds(0.3f);
		Assert.Equal("weapon2", blade.tag);
		Seconds(0.5f);
		Assert.Equal("Untagged", blade.tag);

		// Type 8 drops timeScale to 0.05 in its first frame. It is still 0.05 after nine frames,
		// and back at 1 with the object gone after thirteen.
		scrMisc slow = Misc(8);
		Frames(1);
		Assert.Equal(0.05f, Time.timeScale);
		Frames(8);
		Assert.Equal(0.05f, Time.timeScale);
		Frames(4); // 0.05 s of scaled time
		Assert.Equal(1f, Time.timeScale);
		Assert.False(slow);
	}

	[Fact]
	public void Misc_Shots_DriftFlyStraightAndFizzleOnContact_Home_Spin_AndHideFarFromThePlayer() {
		GameObject player = PalacePlayer();
		// The ember sits at x 3, the spinner at x 6 and the lamp at x 4, all at height 1. The
		// homing one is moved to (-2,0.5,-2), facing +x.
		scrMisc ember = Misc(16, 3), spinner = Misc(20, 6), lamp = Misc(15, 4), homing = Misc(19, -2);
		homing.transform.position = new Vector3(-2, 0.5f, -2);
		homing.transform.rotation = Quaternion.Euler(0, 90, 0);
		Add<Renderer>(lamp.gameObject);
		scrMisc shot = Misc(17, 10);
		shot.tag = "weapon2";
		Light light = Add<Light>(shot.gameObject); AudioSource hum = Add<AudioSource>(shot.gameObject);
		ParticleSystem sparks = Add<ParticleSystem>(Obj("sparks", shot.gameObject));
		// The pillar's box, of default size 1, spans z 2 to 3 at x 10, across the path of the shot
		// starting from x 10.
		At(Obj("Pillar", null, typeof(BoxCollider)), 10, 1, 2.5f);
		Seconds(0.5f);
		Assert.Equal(1, ember.transform.position.z, 1); // 2 units a second ahead
		Assert.True(ember.transform.position.y < 0.6f);
		// Sixty degrees in half a second is a spin of 120 degrees a second.
		Assert.Equal(60, spinner.transform.eulerAngles.y, 0);
		Assert.True(lamp.gameObject.active); // within 6 of the player
		Assert.InRange(homing.transform.eulerAngles.y, 35, 45); // turned from +x onto the player
		// Type 17 moves along +z at 3 units a second, so it is at 1.5 after half a second.
		Assert.Equal(1.5f, shot.transform.position.z, 2); // 3 units a second

		// From 0.5 s to 0.7 s it would go from z 1.5 to about 2.1, inside the pillar's box.
		Seconds(0.2f); // the shot reaches the pillar
		// On contact the shot becomes type -10, drops its tag, sets its hum to 0.5, loses its
		// light and stops its sparks. Five more frames leave it where it stopped.
		Assert.Equal((-10, "Untagged", 0.5f), (shot.miscType, shot.tag, hum.volume));
		Assert.False(light || sparks.loop || sparks.enableEmission);
		float z = shot.transform.position.z;
		Frames(5);
		Assert.Equal(z, shot.transform.position.z);

		// At z -5 the lamp at (4,1,0) is about 6.4 away, past the 6 within which it was shown.
		player.transform.position = new Vector3(0, 0.5f, -5);
		Frames(1);
		Assert.False(lamp.gameObject.active); // the renderer's active switches its whole object off
		Assert.True(homing.attackTimer >= 50); // it came within 0.5 of the player
	}

	[Fact]
	public void ItemCue_StaysHiddenWhenThePlayerFacesAway_AndHidesAtOnceWhenPaused() {
		GameObject player = PalacePlayer();
		// Both cues are in range 1, one 0.3 behind the player and one 0.3 in front, and only the
		// one in front is drawn.
		scrItemCue back = Add<scrItemCue>(At(Obj("itemCue"), 0, 0.5f, -0.3f)), front = Add<scrItemCue>(At(Obj("itemCue"), 0, 0.5f, 0.3f));
		foreach (scrItemCue c in new[] { back, front }) { c.cueRadius = 1; c.lockOn = new Texture2D(); }
		Frames(10);
		Assert.Equal(0f, back.drawAlpha);
		Assert.Contains(GUI.drawn, d => d.image == front.lockOn && d.color.a > 0.3f);
		// With time stopped, the front cue's drawAlpha falls to 0 within one frame.
		Time.timeScale = 0;
		Frames(1);
		Assert.Equal(0f, front.drawAlpha);
	}

	[Fact]
	public void CombineMesh_MergesItsChildrensMeshesIntoItsOwn() {
		GameObject room = At(Obj("Room"), 10, 0, 0);
		GameObject merged = Obj("Walls", room, typeof(MeshFilter), typeof(Renderer));
		merged.transform.localPosition = new Vector3(1, 0, 0);
		Add<scrCombineMesh>(merged);
		Material stone = new Material();
		GameObject a = Obj("WallA", merged, typeof(MeshFilter), typeof(Renderer)), b = Obj("WallB", merged, typeof(MeshFilter), typeof(Renderer));
		a.transform.localPosition = new Vector3(0, 0, 2);
		b.transform.localPosition = new Vector3(0, 3, 0);
		b.transform.localRotation = Quaternion.Euler(0, 90, 0);
		// WallA's two vertices and WallB's one are given in each child's own space.
		a.GetComponent<MeshFilter>().sharedMesh = new Mesh { vertices = new[] { Vector3.zero, Vector3.right } };
		b.GetComponent<MeshFilter>().sharedMesh = new Mesh { vertices = new[] { Vector3.forward } };
		a.renderer.material = stone;
		Frames(1);
		// The merged vertices are in Walls' space. A at local (0,0,2) gives (0,0,2) and (1,0,2).
		// B, turned 90 degrees and raised to y 3, maps forward (0,0,1) to (1,0,0) and then to
		// (1,3,0).
		Assert.Equal(new[] { new Vector3(0, 0, 2), new Vector3(1, 0, 2), new Vector3(1, 3, 0) }, merged.GetComponent<MeshFilter>().mesh.vertices);
		// The merged renderer takes WallA's material, and both children are destroyed.
		Assert.Same(stone, merged.renderer.material);
		Assert.False(a || b);
		Assert.Same(room.transform, merged.transform.parent);
		Assert.Equal(room.transform.position, merged.transform.position);
		Assert.Equal(Vector3.one * 0.5f, merged.transform.localScale); // under a parent away from the origin
	}

	[Fact]
	public void MeshLoad_StartsAtTheSpawnPoint_AndStreamsThePalacePartsOneAfterAnotherInItsOrder() {
		GameObject player = PalacePlayer(0.3f);
		scrMeshLoad load = Add<scrMeshLoad>(Obj("MeshLoad"));
		// With loadPhase -1 nothing is requested while the player is away from the spawn point
		// held in savePos[7].
		load.loadPhase = -1;
		load.savePos[7] = new Vector3(-12, 0.8f, -20);
		// The requests below follow meshOrder4: 3, 1, 5, 2 and 4 come out as IntB, Ext, Ceil, IntA
		// and IntD.
		load.meshOrder4 = new[] { 3, 1, 5, 2, 4 };
		Frames(3);
		Assert.Empty(Engine.levelsRequested);

		// (-12.5, -21.5) is about 1.6 from the spawn point's (-12, -20) in x and z, close enough
		// to start the load, which sets meshOrder to 4.
		player.transform.position = new Vector3(-12.5f, 0.8f, -21.5f);
		Frames(1);
		Assert.Equal(4, load.meshOrder);
		Assert.Single(Engine.levelsRequested); // the next waits for this one
		Frames(30);
		// The ten characters of "PalaceMesh" are cut off to leave the part's name. All five parts
		// are requested within 30 frames, every meshDone flag is set and loadPhase ends at 5.
		Assert.Equal(new[] { "IntB", "Ext", "Ceil", "IntA", "IntD" }, Engine.levelsRequested.Select(n => n.Substring(n.IndexOf("PalaceMesh") + 10)));
		Assert.All(load.meshDone, Assert.True);
		Assert.Equal(5, load.loadPhase);
	}

	// ---- effects ----

	static scrHitEffect HitSpark(float hitTimer) {
		// The settings go on the prefab, and Instantiate makes the clone that runs; the test
		// watches that clone.
		GameObject fx = Prefab("enemyHit1", typeof(ParticleSystem), typeof(scrHitEffect));
		scrHitEffect hit = fx.GetComponent<scrHitEffect>();
		hit.partSystem = fx.particleSystem; hit.hitTimer = hitTimer;
		return (scrHitEffect)Object.Instantiate(hit);
	}

	[Fact]
	public void HitEffect_FreezesTimeForAFewFrames_ScalesItsParticlesByPowMod_AndGoes() {
		GameObject player = PalacePlayer();
		player.GetComponent<scrCrusader>().powMod = 1.5f;
		Frames(1);
		scrHitEffect hit = HitSpark(1);
		Frames(1);
		// powMod 1.5 scales the spark to startSize 1.5 and emissionRate 15.
		Assert.Equal(1.5f, hit.partSystem.startSize);
		Assert.Equal(15f, hit.partSystem.emissionRate);
		Assert.Equal(0.001f, Time.timeScale);
		Frames(2);
		Assert.Equal(0.001f, Time.timeScale);
		Frames(1); // hitTimer 1 holds four frames
		Assert.Equal(1f, Time.timeScale);
		// The spark is still there at 0.7 s and gone by 0.85 s.
		Seconds(0.7f);
		Assert.True(hit);
		Seconds(0.15f);
		Assert.False(hit);
	}

	[Fact]
	public void HitEffect_LeavesAPauseAlone_AndATypeSetAfterInstantiateSkipsTheFreeze() {
		PalacePlayer();
		Frames(1);
		scrHitEffect hit = HitSpark(1);
		// Time already stands at 0, and over five frames the spark neither changes it nor counts
		// down hitTimer.
		Time.timeScale = 0;
		Frames(5);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(1f, hit.hitTimer);
		// Once time runs again, the spark is gone within a second.
		Time.timeScale = 1;
		Seconds(1);
		Assert.False(hit);

		scrHitEffect quiet = HitSpark(1);
		quiet.hitType = -5; // as a caller sets it before the spark's Start
		Frames(1);
		// The quiet spark leaves time at 1 and its startSize unscaled at 1.
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(1f, quiet.partSystem.startSize);
	}

	[Fact]
	public void StrikeEffect_IsAWeaponInTheSecondSixthOfItsLife_ThenShrinksAndGoes_OrLoops() {
		scrStrikeEffect strike = Add<scrStrikeEffect>(Obj("bigStrike"));
		strike.colliderObj = Add<SphereCollider>(strike.gameObject);
		strike.colliderObj.radius = 0.1f;
		strike.strikeType = 1; strike.lifeTime = 30; // a second
		scrStrikeEffect hazard = Add<scrStrikeEffect>(Obj("fireFloor", null, typeof(ParticleSystem)));
		hazard.colliderObj = Add<SphereCollider>(hazard.gameObject);
		hazard.particleObj = hazard.particleSystem;
		hazard.strikeType = 2; hazard.lifeTime = 30;
		// With lifeTime 30, the second sixth of life runs from frame 5 to frame 10. The strike is
		// untagged at frame 4, and "weapon2" at frame 8 with its collider grown past 0.1.
		Frames(4);
		Assert.Equal("Untagged", strike.tag);
		Frames(4);
		Assert.Equal("weapon2", strike.tag);
		Assert.True(strike.colliderObj.radius > 0.1f);
		float widest = strike.colliderObj.radius;
		// By frame 18 the tag is off again and the collider is shrinking from its widest.
		Frames(10);
		Assert.Equal("Untagged", strike.tag);
		Assert.True(strike.colliderObj.radius < widest);
		// The count is set to 7 so the loop's clearing shows. By frame 32 the strike is gone,
		// while the type 2 hazard is still there with its count back at 0.
		hazard.particleObj.particleCount = 7;
		Frames(14);
		Assert.False(strike);
		Assert.True(hazard);
		Assert.Equal(0, hazard.particleObj.particleCount); // cleared and replayed
	}

	[Fact]
	public void EffectAudio_PlaysItsClipWithTheCallersSettings_AndGoesAfterTwoSeconds() {
		// The prefab comes from the player's effectAudioObj. Sound clones it and sets the clip and
		// audioParam before the clone's first frame.
		scrEffectAudio prefab = PalacePlayer().GetComponent<scrCrusader>().effectAudioObj.GetComponent<scrEffectAudio>();
		scrEffectAudio Sound(Vector3 param) { // as the player and enemies spawn one
			scrEffectAudio e = (scrEffectAudio)Object.Instantiate(prefab);
			e.audioClip = new AudioClip(); e.audioParam = param;
			return e;
		}
		// audioParam holds volume, pitch and maxDistance: swish plays at 0.5, 1.2 and 30, and
		// near's maxDistance of 0 becomes 500.
		scrEffectAudio swish = Sound(new Vector3(0.5f, 1.2f, 30)), near = Sound(new Vector3(1, 1, 0)), silent = Sound(Vector3.one);
		// With audioType 1 the clone plays nothing and is still there after two seconds, when the
		// other two are gone.
		silent.audioType = 1;
		Frames(1);
		Assert.True(swish.sAudio.clip == swish.audioClip && swish.sAudio.isPlaying);
		Assert.Equal(new Vector3(0.5f, 1.2f, 30), new Vector3(swish.sAudio.volume, swish.sAudio.pitch, swish.sAudio.maxDistance));
		Assert.Equal(500f, near.sAudio.maxDistance);
		Assert.Empty(silent.sAudio.played);
		Seconds(2);
		Assert.False(swish || near);
		Assert.True(silent);
	}

	[Fact]
	public void ParticleAutodestroy_RemovesTheObjectOnceItsParticlesAndItsChildrensAreDone() {
		GameObject burst = Obj("burst", null, typeof(ParticleSystem), typeof(scrParticleAutodestroy));
		burst.particleSystem.loop = false; burst.particleSystem.startLifetime = 0.5f; // 1 s of emission
		// The trail's 1 s particles outlast the burst's own, so the burst lives at 1.7 s and is
		// removed by 2.1 s.
		ParticleSystem trail = Add<ParticleSystem>(Obj("trail", burst));
		trail.loop = false; trail.startLifetime = 1;
		GameObject bare = Obj("bare", null, typeof(scrParticleAutodestroy));
		Seconds(1.7f);
		Assert.True(burst); // the child's particles still live
		Seconds(0.4f);
		Assert.False(burst);
		Assert.True(bare); // nothing to wait for
	}

	[Fact]
	public void Fade_FadesTheScreenOut_ThenBackIn() {
		PalacePlayer();
		scrFade fade = GameObject.Find("Main Camera").GetComponent<scrFade>();
		// The cover is the single GUI draw that uses fadeOutTexture.
		GUI.Drawn Cover() { return GUI.drawn.Single(d => d.image == fade.fadeOutTexture); }
		Frames(1);
		// fadeOut takes about two seconds: alpha is between 0.3 and 0.9 after one second and 1
		// after two. The cover spans the whole screen at depth -1000.
		fade.fadeOut();
		Seconds(1);
		Assert.InRange(Cover().color.a, 0.3f, 0.9f);
		Seconds(1);
		Assert.Equal(1f, Cover().color.a);
		Assert.Equal((-1000, new Rect(0, 0, Screen.width, Screen.height)), (Cover().depth, Cover().position));
		// fadeIn brings alpha back to 0 within two seconds.
		fade.fadeIn();
		Seconds(2);
		Assert.Equal(0f, fade.alpha);
	}

	// ---- achievements ----

	scrMalebolgiaAchievements Achievements(GameObject player) {
		scrMalebolgiaAchievements a = Add<scrMalebolgiaAchievements>(Obj("Achievements"));
		a.playerChar = player;
		// checkObj1 to checkObj8 are set by reflection. In these tests, destroying a check object
		// is what meets its condition.
		for (int i = 1; i <= 8; i++) typeof(scrMalebolgiaAchievements).GetField("checkObj" + i).SetValue(a, Obj("check" + i));
		At(a.checkObj4, 6, 0.5f, 6); // the altar
		return a;
	}
	/// <summary>
	/// The flags are gathered in a fixed order so Assert.All can check all six at once.
	/// </summary>
	static bool[] Flags(scrMalebolgiaAchievements a) { return new[] { a.gotAlastor, a.gotOrlando, a.gotCerebrus, a.gotBaal, a.gotBehemoth, a.gotDecarabia }; }

	[Fact]
	public void Achievements_SetEachFlagWhenItsConditionIsMet() {
		GameObject player = PalacePlayer();
		scrMalebolgiaAchievements a = Achievements(player);
		Frames(2);
		Assert.All(Flags(a), Assert.False);
		// powMod 1.4, five check objects destroyed and the player 1 unit from the altar at
		// (6,0.5,6) set all six flags within two frames.
		player.GetComponent<scrCrusader>().powMod = 1.4f;
		foreach (GameObject done in new[] { a.checkObj1, a.checkObj2, a.checkObj3, a.checkObj5, a.checkObj7 }) Object.Destroy(done);
		player.transform.position = new Vector3(5, 0.5f, 6);
		Frames(2);
		Assert.All(Flags(a), Assert.True);
	}

	[Fact]
	public void Achievements_StrengthNeedsBothItsCheckAndPowMod_AndFlagsStayOn() {
		GameObject player = PalacePlayer();
		scrMalebolgiaAchievements a = Achievements(player);
		scrCrusader knight = player.GetComponent<scrCrusader>();
		// powMod 1.5 with checkObj1 alive, and 1.3 with it destroyed, both leave gotAlastor false.
		// 1.4 with it destroyed sets it.
		knight.powMod = 1.5f;
		Frames(2);
		Assert.False(a.gotAlastor);
		knight.powMod = 1.3f;
		Object.Destroy(a.checkObj1);
		Frames(2);
		Assert.False(a.gotAlastor);
		knight.powMod = 1.4f;
		// One unit from the altar sets gotBaal in the same frame.
		player.transform.position = new Vector3(6, 0.5f, 5);
		Frames(1);
		Assert.True(a.gotAlastor && a.gotBaal);
		// Lowering powMod and walking away afterwards leaves both flags on.
		knight.powMod = 1;
		player.transform.position = new Vector3(0, 0.5f, 0);
		Frames(2);
		Assert.True(a.gotAlastor && a.gotBaal);
	}

	// ---- frame-rate display ----

	[Fact]
	public void FPSDisplay_ShowsTheUnscaledFrameRateInSlowMotion_AndTurnsOffWithoutItsText() {
		GUIText text = Add<GUIText>(Obj("FPS"));
		Add<scrFPSdisplay>(text.gameObject);
		scrFPSdisplay bare = Add<scrFPSdisplay>(Obj("FPS2"));
		// At half time scale, after eight frames, the display reads 30.00, the engine's unscaled
		// frame rate.
		Time.timeScale = 0.5f;
		Frames(8);
		Assert.Equal(30f.ToString("f2"), text.text);
		// The scrFPSdisplay on an object with no GUIText has disabled itself.
		Assert.False(bare.enabled);
	}
}
