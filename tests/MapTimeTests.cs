// The map (scrMap, scrMapTrigger, scrMapFloor, scrMapIcon(s), scrMapCam, scrMapController) and the time of
// day (scrTimeController, scrClockFace, scrExtEffect, scrLitRoom, scrSkybox, scrGradientCamera, and the time
// switch of a scene's fade), driven in the palace World builds.
using System;
using UnityEngine;
using Xunit;

public class MapTimeTests : Scene {
	/// <summary>
	/// Index n here feeds topColorN+1 and bottomColorN+1 through Colours. The zone tests expect
	/// zone 1's background to be tops[0], zones 2 to 4 to use bottoms[zone - 1], and zone 5 to
	/// repeat index 3.
	/// </summary>
	static readonly Color[] tops = { new Color(0.1f, 0.2f, 0.9f), new Color(0.3f, 0.4f, 0.8f), new Color(0.8f, 0.4f, 0.2f), new Color(0.1f, 0.1f, 0.3f) };
	static readonly Color[] bottoms = { new Color(0.7f, 0.8f, 1f), new Color(0.9f, 0.8f, 0.6f), new Color(0.9f, 0.5f, 0.3f), new Color(0.05f, 0.05f, 0.1f) };

	static scrMap Map() { return GameObject.Find("MapController").GetComponent<scrMap>(); }
	static scrTimeController TimeController() { return GameObject.Find("TimeController").GetComponent<scrTimeController>(); }
	/// <summary>
	/// Map pieces and icons are faded by the alpha of their first material, so the map assertions
	/// compare against exact alphas such as 0.55 or 0.05.
	/// </summary>
	static float Alpha(GameObject go) { return go.renderer.materials[0].color.a; }
	/// <summary>
	/// Wraps an angle into -180..180 so differences of Euler angles survive the 0..360 wrap. For
	/// example, 1 - 355 = -354 becomes 6, and -200 becomes 160.
	/// </summary>
	static float Signed(float angle) { angle %= 360; return angle > 180 ? angle - 360 : angle < -180 ? angle + 360 : angle; }

	// The palace; the player's body capsule (the collider the map triggers know); "mapTrigger7" (the
	// Entrance Hall) laid out ahead of the player, its piece on floor 3 and another piece on floor 2; and
	// one icon, for a fountain beside the way there, shown in every time zone.
	static GameObject MapPalace() {
		GameObject player = World.Palace();
		// A kinematic Rigidbody lets the trigger colliders report the player's body capsule
		// without physics pushing the player.
		player.AddComponent<Rigidbody>().isKinematic = true;
		GameObject body = Obj("Body", player, typeof(CapsuleCollider));
		body.tag = "Player";
		body.transform.localPosition = Vector3.zero;
		body.GetComponent<CapsuleCollider>().isTrigger = true;
		scrMap map = Map();
		GameObject hall = map.mapObj7;
		// With a box depth of 2 centred at z 6, the hall's trigger spans z 5 to 7. WalkTo(player,
		// 5.5f) therefore stops inside it.
		hall.transform.position = new Vector3(0, 1, 6);
		BoxCollider box = hall.AddComponent<BoxCollider>();
		box.isTrigger = true; box.size = new Vector3(6, 4, 2);
		scrMapFloor floors = map.floorObj.GetComponent<scrMapFloor>();
		// The hall trigger's own piece is registered as floor 3's piece. A second renderer stands
		// in for floor 2, so the floor fading can be compared.
		floors.mapIntA_F3a = hall.GetComponent<scrMapTrigger>().mapObjInt;
		floors.mapIntA_F2a = Obj("mapIntA_F2a", map.gameObject, typeof(Renderer));
		GameObject fountain = Obj("Fountain");
		fountain.transform.position = new Vector3(1.5f, 0.5f, 1.5f);
		MapIcon(1, fountain);
		return player;
	}
	static void WalkTo(GameObject player, float z) {
		// The axis is held only until z is reached or 300 frames pass. It is then released so
		// later frames do not keep moving the player.
		Input.SetAxis("Vertical", 1);
		for (int i = 0; i < 300 && player.transform.position.z < z; i++) Frames(1);
		Input.SetAxis("Vertical", 0);
	}

	[Fact]
	public void EnteringAnAreaRevealsNamesAndSelectsIt_TheMapScreenShowsFloorsIconsAndRoom() {
		GameObject player = MapPalace();
		scrMap map = Map();
		scrMapTrigger hall = map.mapObj7.GetComponent<scrMapTrigger>();
		GameObject piece = hall.mapObjInt, icon = map.GetComponent<scrMapIcons>().iconObj1;
		// Before the hall is entered, its piece stays inactive and the fountain icon unrendered.
		Frames(5);
		Assert.False(piece.active);
		Assert.False(icon.renderer.enabled);

		WalkTo(player, 5.5f);
		Assert.True(hall.isInside);
		Assert.True(hall.hasChecked);
		Assert.True(piece.active);
		// Entering mapTrigger7 sets both the current and the selected map ID to (1, 7) and selects
		// the trigger's object.
		Assert.Equal(new Vector2(1, 7), map.mapID);
		Assert.Equal(new Vector2(1, 7), map.mapSelected);
		Assert.Same(hall.gameObject, map.mapSelectedObj);
		Assert.Contains("- Entrance Hall -", ScreenText());
		Assert.True(icon.GetComponent<scrMapIcon>().hasChecked);      // passed the fountain
		// The area name is on screen only briefly; two seconds later it is gone.
		Seconds(2);
		Assert.DoesNotContain("- Entrance Hall -", ScreenText());

		// Tab opens the map screen with gamePaused at 2. The map camera starts on the player's
		// floor, 3.
		Press("tab");
		Frames(2);
		Assert.Equal(2, GameObject.Find("GameController").GetComponent<scrGameController>().gamePaused);
		Assert.True(map.mapCam.active);
		Assert.Contains("Map", ScreenText());
		Assert.Contains("- Entrance Hall -", ScreenText());
		Assert.Equal(3, map.currentFloor);
		Assert.Equal(0.55f, Alpha(piece), 3);                         // the room's piece on this floor
		Assert.Equal(0.05f, Alpha(GameObject.Find("mapIntA_F2a")), 3); // other floors faint
		Assert.Equal(0.65f, Alpha(map.playerObj), 3);                 // the player is in the room
		Assert.True(icon.renderer.enabled);
		Assert.Equal(0.75f, Alpha(icon), 3);

		// "f" steps the shown floor to 4, so the hall's floor-3 piece drops from 0.55 to 0.15.
		Press("f");                                                   // next floor: the room's piece dims
		Assert.Equal(4, map.currentFloor);
		Assert.Equal(0.15f, Alpha(piece), 3);

		Camera cam = map.mapCam.camera;
		Frames(30);
		// The expected camera spot comes from the hall position scaled by a third, pushed back 300
		// and offset. For the hall at (0, 1, 6) that gives (-9, 7.33, -289).
		Vector3 whole = hall.transform.position / 3 - new Vector3(0, 0, 300) + new Vector3(-9, 7, 9);
		Assert.True(Vector3.Distance(whole, cam.transform.position) < 0.01f);
		Assert.Equal(3.75f, cam.orthographicSize, 2);
		// A click moves the map camera to a fixed offset from the map object and widens the
		// orthographic size from 3.75 to 14.
		Press("mouse 0");
		Frames(30);
		Assert.True(Vector3.Distance(map.transform.position + new Vector3(-12, 8, 5), cam.transform.position) < 0.01f);
		Assert.Equal(14f, cam.orthographicSize, 2);
	}

	[Fact]
	public void AnIconTiedToATimeZoneShowsOnlyInThatZone() {
		GameObject player = World.Palace();
		// The icon's extra argument ties it to time zone 4. Once shown, hasChecked stays true
		// after the zone changes back, but the renderer turns off again.
		scrMapIcon icon = MapIcon(1, player, 4);
		Frames(3);
		Assert.False(icon.rendObj.enabled);
		Assert.False(icon.hasChecked);
		TimeController().timeZone = 4;
		Frames(1);
		Assert.True(icon.hasChecked);
		Assert.True(icon.rendObj.enabled);
		TimeController().timeZone = 1;
		Frames(1);
		Assert.False(icon.rendObj.enabled);
		Assert.True(icon.hasChecked);
	}

	[Fact]
	public void CollectedMapPickupsAreRemovedAndTheirTilesShownOnRestore() {
		// The same layout is built twice: once to collect a pickup and save, then again after
		// Engine.Reset, as a reload would. Each item's child name (itemMapA1_1) links it to the
		// map tile of the same suffix (mapA1_1).
		Func<scrMapController> build = () => {
			scrMapController c = Add<scrMapController>(Obj("MapItems"));
			GameObject[] items = new GameObject[5];
			for (int i = 0; i < 5; i++) items[i] = Obj("mapItem" + (i + 1));
			c.mapItem1 = items[0]; c.mapItem2 = items[1]; c.mapItem3 = items[2]; c.mapItem4 = items[3]; c.mapItem5 = items[4];
			Child(items[0], "itemMapA1_1"); Child(items[1], "itemMapB1_2");
			Obj("mapA1_1", null, typeof(Renderer)); Obj("mapB1_2", null, typeof(Renderer));
			return c;
		};
		scrMapController items = build();
		Frames(1);
		UnityEngine.Object.Destroy(items.mapItem1);                   // picked up
		Frames(1);
		// CheckActive returns one flag per pickup, false for one already destroyed, which is the
		// array a save would keep.
		bool[] saved = items.CheckActive();
		Assert.Equal(new[] { false, true, true, true, true }, saved);

		Engine.Reset();
		items = build();
		Frames(1);
		// Restoring removes pickups flagged false. The collected item's tile is then drawn at 0.7
		// alpha while untouched tiles stay at 1.
		items.SetActive(saved);
		Frames(1);
		Assert.False(items.mapItem1);
		Assert.True(items.mapItem2 && items.mapItem5);
		Assert.Equal(0.7f, Alpha(GameObject.Find("mapA1_1")), 3);
		Assert.Equal(1f, Alpha(GameObject.Find("mapB1_2")), 3);
	}

	// A scene whose fade passes timeInc (the chest room's (1,1,2)) moves the time zone on, with the chime.
	[Fact]
	public void TimeSwitchSceneMovesTheTimeZoneOn() {
		World.Palace();
		scrSceneEvent room = Add<scrSceneEvent>(Obj("ChestRoom"));
		room.currentScene = new Vector3(1, 1, 2);
		room.sceneObj6 = Obj("Cutscene");
		// The cutscene script is disabled so only the scene event's own time switch runs.
		Add<scrCutsceneEvent>(room.sceneObj6).enabled = false;
		Frames(2);
		// The fade step advances the scene from (1,1,2) to (1,1,3), sets time zone 2 and plays
		// exactly one clip on the time controller.
		Assert.Equal(new Vector3(1, 1, 3), room.currentScene);
		Assert.Equal(2f, TimeController().timeZone);
		Assert.Single(TimeController().audio.played); // the chime
	}

	static scrTimeController Colours() {
		scrTimeController t = TimeController();
		t.topColor1 = tops[0]; t.topColor2 = tops[1]; t.topColor3 = tops[2]; t.topColor4 = tops[3];
		t.bottomColor1 = bottoms[0]; t.bottomColor2 = bottoms[1]; t.bottomColor3 = bottoms[2]; t.bottomColor4 = bottoms[3];
		return t;
	}

	[Fact]
	public void ZoneFourDarkensSkyAndFog_TurnsTheClock_BringsLightning_CoverHidesWhileInside() {
		GameObject player = World.Palace();
		scrTimeController time = Colours();
		GameObject cam = GameObject.Find("Main Camera");
		scrClockFace face = Add<scrClockFace>(Obj("Clock"));
		face.tag = "clock";
		face.timeController = time.gameObject;
		face.clockTime1 = Obj("time1", face.gameObject); face.clockTime2 = Obj("time2", face.gameObject);
		face.clockTime3 = Obj("time3", face.gameObject); face.clockTime4 = Obj("time4", face.gameObject);
		face.clockTime5 = Obj("time5", face.gameObject);
		scrExtEffect storm = Add<scrExtEffect>(Obj("Storm", null, typeof(AudioSource)));
		storm.lightning = Obj("Lightning", null, typeof(Light));
		storm.lightning.light.intensity = 0;
		storm.sfx_lightning = new AudioClip();
		// The cover sits over the same spot as the hall area, so walking to z 5.5 puts the player
		// inside its trigger.
		GameObject cover = Obj("RoomCover", null, typeof(Renderer), typeof(BoxCollider), typeof(scrLitRoom));
		cover.transform.position = new Vector3(0, 1, 6);
		cover.GetComponent<BoxCollider>().isTrigger = true;
		cover.GetComponent<BoxCollider>().size = new Vector3(4, 4, 2);
		scrSkybox sky = Add<scrSkybox>(Obj("Skybox", cam));
		sky.rotSpeed = 6;

		Frames(2);
		Assert.Equal(tops[0], cam.camera.backgroundColor);
		Assert.True(face.clockTime1.active && !face.clockTime4.active);
		// Four seconds in zone 1 must pass with no lightning light and no sound.
		Seconds(4);
		Assert.Equal(0f, storm.lightning.light.intensity);
		Assert.Empty(storm.audio.played);

		time.timeZone = 4;
		float brightest = 0;
		// Flashes are brief, so the brightest intensity over 120 frames is kept instead of a
		// single frame's reading.
		for (int i = 0; i < 120; i++) { Frames(1); brightest = Math.Max(brightest, storm.lightning.light.intensity); }
		Assert.Equal(bottoms[3], cam.camera.backgroundColor);
		Assert.Equal(bottoms[3], RenderSettings.fogColor);
		Assert.Equal(9f, time.playerCharLight.range);
		Assert.True(face.clockTime4.active && !face.clockTime1.active && !face.clockTime5.active);
		Assert.True(brightest > 0);
		Assert.Contains(storm.sfx_lightning, storm.audio.played);

		WalkTo(player, 5.5f);
		Frames(1);
		Assert.False(cover.renderer.enabled);
		player.transform.position = new Vector3(0, 0.5f, 0);
		Frames(2);
		Assert.True(cover.renderer.enabled);

		// The sky turns rotSpeed degrees a second and sways its pitch with the clock.
		float yaw = sky.transform.localEulerAngles.y;
		Seconds(1);
		// With rotSpeed 6, one second adds 6 degrees of yaw, checked after wrapping by Signed.
		Assert.Equal(6f, Signed(sky.transform.localEulerAngles.y - yaw), 1);
		// The pitch is checked against the clock one fixed step back. -15 + PingPong(t, 30) sways
		// between -15 and 15 degrees; for example, t = 40 gives -15 + 20 = 5.
		float t = Time.time - Time.fixedDeltaTime;
		Assert.Equal(-15 + Mathf.PingPong(t, 30), Signed(sky.transform.localEulerAngles.x), 1);
	}

	// The sky is the gradient plane behind the main camera: bottomColor at its foot and topColor at its top,
	// seen only by the gradient camera.
	[Fact]
	public void EachTimeZoneSetsItsOwnBackgroundFogAndSkyColours() {
		World.Palace();
		scrTimeController time = Colours();
		Camera cam = GameObject.Find("Main Camera").camera;
		// The gradient value indexes tops and bottoms. -1 marks zones (6 and -1) whose gradient
		// plane colours are not checked.
		var zones = new (float zone, Color sky, float fogEnd, int gradient)[] {
			(1, tops[0], 150, 0), (2, bottoms[1], 60, 1), (3, bottoms[2], 100, 2), (4, bottoms[3], 50, 3),
			(5, bottoms[3], 50, 3), (6, bottoms[0], 66, -1), (-1, bottoms[0], 12, -1) };
		Frames(1);
		GameObject plane = GameObject.Find("GradientPlane");
		// The plane's layer is the only one the gradient camera draws and is left out of the main
		// camera's mask.
		Assert.Equal(1 << plane.layer, GameObject.Find("GradientCamera").camera.cullingMask);
		Assert.Equal(0, cam.cullingMask & (1 << plane.layer));
		foreach (var z in zones) {
			time.timeZone = z.zone;
			Frames(1);
			Assert.Equal(z.sky, cam.backgroundColor);
			Assert.Equal(z.sky, RenderSettings.fogColor);
			Assert.Equal(z.fogEnd, RenderSettings.fogEndDistance);
			Assert.Equal(1f, RenderSettings.fogStartDistance);
			if (z.gradient < 0) continue;
			Color top = tops[z.gradient], bottom = bottoms[z.gradient];
			// The mesh lists its two foot vertices first, so colours run bottom, bottom, top, top.
			Assert.Equal(new[] { bottom, bottom, top, top }, plane.GetComponent<MeshFilter>().mesh.colors);
		}
		Assert.Equal(new Color(0.3f, 0.3f, 0.3f, 1), RenderSettings.ambientLight);   // set by zone 6
		Assert.Equal(80f, cam.farClipPlane);
	}
}
