// The objects the game's scripts look up, by the names, tags, child paths and fields their code uses:
// blank placeholders for art, sound and clips, and the numbers an editor would set where a zero would
// break the code. No level design beyond that. Each builder returns its main object.
using System;
using UnityEngine;

public static class World {
	const string HandL = "Armature/Master/Spine1/Shoulder_l/Arm1_l/Arm2_l/Hand1_l";
	const string HandR = "Armature/Master/Spine1/Shoulder_r/Arm1_r/Arm2_r/Hand1_r";

	static GameObject Obj(string name, GameObject parent = null, string tag = "Untagged") {
		GameObject go = new GameObject(name) { tag = tag };
		if (parent != null) {
			go.transform.parent = parent.transform;
			go.transform.localPosition = Vector3.zero;
			go.transform.localRotation = Quaternion.identity;
		}
		return go;
	}
	// A child path such as "Armature/Master/Spine1" made of empty objects; returns the last.
	static GameObject Child(GameObject root, string path) {
		Transform t = root.transform;
		foreach (string part in path.Split('/')) {
			Transform next = t.Find(part);
			t = next != null ? next : Obj(part, t.gameObject).transform;
		}
		return t.gameObject;
	}
	// A blank prefab with the components the code fetches from its copies.
	static GameObject Prefab(string name, params Type[] components) {
		GameObject go = Obj(name);
		foreach (Type t in components) go.AddComponent(t);
		return Engine.MakePrefab(go);
	}
	static GameObject EffectAudio() {
		GameObject go = Obj("effectAudio");
		go.AddComponent<scrEffectAudio>().sAudio = go.AddComponent<AudioSource>();
		return Engine.MakePrefab(go);
	}
	// A model with as many blank materials as the code indexes.
	static GameObject Model(string name, GameObject parent, int materials) {
		GameObject go = Obj(name, parent);
		Material[] m = new Material[materials];
		for (int i = 0; i < materials; i++) m[i] = new Material();
		go.AddComponent<Renderer>().materials = m;
		return go;
	}
	static BoxCollider Trigger(GameObject go, Vector3 size, Vector3 center) {
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.isTrigger = true; box.size = size; box.center = center;
		return box;
	}
	static Texture2D[] Textures(int n) {
		Texture2D[] t = new Texture2D[n];
		for (int i = 0; i < n; i++) t[i] = new Texture2D();
		return t;
	}

	// A wide floor whose top is at the given height.
	public static GameObject Floor(float top = 0) {
		GameObject f = Obj("Floor");
		f.transform.position = new Vector3(0, top - 0.5f, 0);
		f.AddComponent<BoxCollider>().size = new Vector3(1000, 1, 1000);
		return f;
	}

	// The knight both player scripts drive: the Player tag, a controller standing on the floor, the bones
	// they look up, the halberd the enemies' triggers know by name, and the cape.
	static GameObject Knight(out GameObject halberd, out GameObject cape) {
		GameObject p = Obj("theCrusader", null, "Player");
		p.transform.position = new Vector3(0, 0.5f, 0);
		CharacterController cc = p.AddComponent<CharacterController>();
		cc.height = 1; cc.radius = 0.2f;
		p.AddComponent<Animation>();
		p.AddComponent<AudioSource>();
		p.AddComponent<AudioSource>();
		Child(p, "Armature/Master/Heel_r");
		Child(p, "Armature/Master/Heel_l");
		Child(p, HandL + "/Hand2_l");
		Child(p, HandR + "/Hand2_r");
		halberd = Model("aHalberd1", Child(p, HandR), 1);
		Trigger(halberd, new Vector3(0.1f, 0.1f, 1.2f), new Vector3(0, 0, 0.6f));
		cape = Obj("Cape", p);
		cape.AddComponent<Animation>();
		cape.AddComponent<scrCape>();
		return p;
	}

	// The palace player (scrCrusader) with its torch, at the origin.
	public static GameObject Player() {
		GameObject p = Knight(out GameObject halberd, out GameObject cape);
		GameObject torch = Obj("aTorch1", Child(p, HandL));
		Light light = torch.AddComponent<Light>();
		torch.AddComponent<scrTorchlight>().torchLight = torch;
		Trigger(torch, new Vector3(0.2f, 0.2f, 0.2f), new Vector3(0, 0, 0.5f));
		scrCrusader c = p.AddComponent<scrCrusader>();
		AudioSource[] audio = p.GetComponentsInChildren<AudioSource>();
		c.charController = p.GetComponent<CharacterController>();
		c.halberdObj = halberd; c.capeObj = cape; c.torchObj = torch; c.torchObjLight = light;
		c.stepAudio = audio[0]; c.effectAudio = audio[1];
		c.playerHit1Prefab = Prefab("playerHit1", typeof(AudioSource));
		c.sparkStrike1 = Prefab("sparkStrike1");
		c.blockStrike1 = Prefab("blockStrike1");
		c.soulBurst1 = Prefab("soulBurst1");
		c.snowStep = Prefab("snowStep");
		c.effectAudioObj = EffectAudio();
		c.sfx_footstep1 = new AudioClip(); c.sfx_torch1 = new AudioClip(); c.sfx_torch2 = new AudioClip();
		c.sfx_item1 = new AudioClip(); c.sfx_swish2 = new AudioClip(); c.sfx_unlock1 = new AudioClip();
		c.torchHealth = 1; c.soulHealth = 1; c.powMod = 1; c.weaponEquip = 2; c.enemyDist = 5; c.currentKey = -1;
		return p;
	}

	// The title scene's player (scrCrusaderAlt), armed for the intro fight.
	public static GameObject PlayerAlt() {
		GameObject p = Knight(out GameObject halberd, out GameObject cape);
		scrCrusaderAlt c = p.AddComponent<scrCrusaderAlt>();
		AudioSource[] audio = p.GetComponentsInChildren<AudioSource>();
		c.charController = p.GetComponent<CharacterController>();
		c.halberdObj = halberd; c.capeObj = cape;
		c.stepAudio = audio[0]; c.effectAudio = audio[1];
		c.playerHit1Prefab = Prefab("playerHit1", typeof(AudioSource));
		c.sparkStrike1 = Prefab("sparkStrike1");
		c.blockStrike1 = Prefab("blockStrike1");
		c.snowStep = Prefab("snowStep");
		c.effectAudioObj = EffectAudio();
		c.sfx_footstep1 = new AudioClip(); c.sfx_swish2 = new AudioClip();
		c.torchHealth = 1; c.soulHealth = 1; c.powMod = 1; c.weaponEquip = 2; c.enemyDist = 5;
		c.haveWeapon = new Vector3(0, 0, 1);
		return p;
	}

	// "Main Camera": the orbit camera following the Player (if built), fades, and the sky gradient.
	public static GameObject MainCamera() {
		GameObject cam = Obj("Main Camera", null, "MainCamera");
		cam.AddComponent<Camera>();
		scrMouseOrbit orbit = cam.AddComponent<scrMouseOrbit>();
		GameObject player = GameObject.FindWithTag("Player");
		if (player != null) {
			orbit.target = player.transform;
			cam.transform.position = player.transform.position + new Vector3(0, 0.5f, -2);
		}
		orbit.currentDistance = 2; orbit.targetDistance = 2; orbit.minDistance = 0.5f;
		orbit.xSpeed = 5; orbit.ySpeed = 5;
		orbit.invertMod1 = 1; orbit.invertMod2 = 1; orbit.invertModx1 = 1; orbit.invertModx2 = 1;
		scrFade fade = cam.AddComponent<scrFade>();
		fade.fadeOutTexture = new Texture2D(); fade.fadeOutTexture2 = new Texture2D();
		cam.AddComponent<scrGradientCamera>();
		return cam;
	}

	// "GameController": pause and options menu; wired to the Player, "TimeController", "Main Camera" and
	// the map camera when they are built first.
	public static GameObject GameController() {
		GameObject go = Obj("GameController");
		go.AddComponent<AudioSource>();
		scrGameController g = go.AddComponent<scrGameController>();
		g.playerChar = GameObject.FindWithTag("Player");
		g.timeController = GameObject.Find("TimeController");
		g.mainCam = GameObject.Find("Main Camera");
		g.mapCam = GameObject.Find("MapCamera") ?? Obj("MapCamera");
		g.cantoStyle = new GUIStyle(); g.cantoBG = new GUIStyle();
		g.sfx_menu1 = new AudioClip();
		g.buttonSet1 = Textures(12);
		g.loadProgress = 11; g.scaleMod = 1; g.gammaMod = 1; g.volumeMod = 1;
		g.invertMod1 = -1; g.invertMod2 = -1; g.invertModx1 = -1; g.invertModx2 = -1;
		return go;
	}

	// "TimeController": time of day, at time zone 1; lights the Player's torch light.
	public static GameObject TimeController() {
		GameObject go = Obj("TimeController");
		go.AddComponent<AudioSource>();
		scrTimeController t = go.AddComponent<scrTimeController>();
		t.mainCamera = GameObject.Find("Main Camera");
		GameObject player = GameObject.FindWithTag("Player");
		Light[] lights = player != null ? player.GetComponentsInChildren<Light>() : new Light[0];
		t.playerCharLight = lights.Length > 0 ? lights[0] : go.AddComponent<Light>();
		t.timeZone = 1; t.gammaMod = 1;
		return go;
	}

	// "MapController": the map with its marker, camera and floors, the five rooms whose flags open up
	// floors (mapObj5, 7, 9, 15, 16), and the icon list.
	public static GameObject MapController() {
		GameObject go = Obj("MapController");
		scrMap map = go.AddComponent<scrMap>();
		go.AddComponent<scrMapIcons>();
		map.playerObj = Model("mapPlayer", go, 1);
		map.mapCam = Obj("MapCamera");
		map.mapCam.AddComponent<Camera>().orthographic = true;
		map.mapCam.AddComponent<scrMapCam>().mapObj = go;
		map.floorObj = Obj("mapFloors", go);
		map.floorObj.AddComponent<scrMapFloor>();
		GameObject[] rooms = new GameObject[5];
		int[] numbers = { 5, 7, 9, 15, 16 };
		for (int i = 0; i < rooms.Length; i++) {
			rooms[i] = Obj("mapTrigger" + numbers[i], go, "mapTrigger");
			scrMapTrigger room = rooms[i].AddComponent<scrMapTrigger>();
			room.mapObjInt = Model("mapInt" + numbers[i], go, 1);
			room.mapID = new Vector2(1, numbers[i]);
			room.mapLow = 1; room.mapHigh = 6;
		}
		map.mapObj5 = rooms[0]; map.mapObj7 = rooms[1]; map.mapObj9 = rooms[2]; map.mapObj15 = rooms[3]; map.mapObj16 = rooms[4];
		map.mapSelectedObj = rooms[0];
		map.cantoStyle = new GUIStyle(); map.cantoBG = new GUIStyle();
		map.scaleFactor = 20; map.textTimeDefault = 90; map.mapLow = 3; map.mapHigh = 3;
		return go;
	}

	// "TextController": the dialogue and reading panels.
	public static GameObject TextController() {
		GameObject go = Obj("TextController");
		scrTextController t = go.AddComponent<scrTextController>();
		t.cantoStyle = new GUIStyle(); t.cantoBG = new GUIStyle();
		t.buttonSet1 = Textures(22);
		return go;
	}

	// "SceneControllerA" to "SceneControllerF", with no scene events yet; returns A.
	public static GameObject SceneControllers() {
		GameObject first = null;
		foreach (char c in "ABCDEF") {
			GameObject go = Obj("SceneController" + c);
			go.AddComponent<scrSceneController>();
			if (first == null) first = go;
		}
		return first;
	}

	// One save point, a little ahead of the player; the lock-on button reads it through its "itemCue".
	public static GameObject SavePoint() {
		GameObject go = Obj("SavePoint", null, "item");
		go.transform.position = new Vector3(0, 0.5f, 3);
		Model("itemCue", go, 1);
		go.AddComponent<AudioSource>();
		scrSave s = go.AddComponent<scrSave>();
		s.cantoStyle = new GUIStyle(); s.cantoBG = new GUIStyle();
		s.pointerButton = new Texture2D();
		s.sfx_bell1 = new AudioClip(); s.sfx_clock1 = new AudioClip(); s.sfx_menu1 = new AudioClip();
		return go;
	}

	// The palace core; returns the player.
	public static GameObject Palace() {
		Floor();
		GameObject player = Player();
		MainCamera();
		TimeController();
		MapController();
		GameController();
		TextController();
		SceneControllers();
		SavePoint();
		return player;
	}

	// The ghoul of the intro fight: horned and chainless, so that it is pinned at 5 hit points before the
	// finishing blow; it waits for the player, facing the origin. Its chest ("Armature/Master/Spine1") is the
	// lock-on point, untagged until something makes it a target: a little ahead of its feet, so that it is the
	// nearest "enemy" to a player in front.
	public static GameObject Ghoul() {
		GameObject g = Obj("Ghoul", null, "enemy");
		g.transform.position = new Vector3(0, 0.5f, 3);
		g.transform.rotation = Quaternion.Euler(0, 180, 0);
		CharacterController cc = g.AddComponent<CharacterController>();
		cc.height = 1; cc.radius = 0.2f;
		g.AddComponent<Animation>();
		g.AddComponent<Renderer>(); // the camera watches a locked-on target's renderer
		scrGhoul s = g.AddComponent<scrGhoul>();
		s.charController = cc;
		s.stepAudio = g.AddComponent<AudioSource>(); s.effectAudio = g.AddComponent<AudioSource>();
		s.sfx_step1 = new AudioClip(); s.sfx_growl1 = new AudioClip(); s.sfx_swish2 = new AudioClip();
		s.rendObj = Model("ghoulBody", g, 6);
		s.horns = Model("ghoulHorns", g, 1);
		s.hand1 = Obj("ghoulHand", g);
		s.hand2 = Obj("ghoulHand", g);
		Trigger(s.hand1, new Vector3(0.1f, 0.1f, 0.6f), new Vector3(0, 0, 0.3f));
		Trigger(s.hand2, new Vector3(0.1f, 0.1f, 0.6f), new Vector3(0, 0, 0.3f));
		s.enemyHit1Prefab = Prefab("enemyHit1");
		s.enemyHitFire1Prefab = Prefab("enemyHitFire1");
		s.blockStrike1Prefab = Prefab("blockStrike1");
		s.dustStrike3Prefab = Prefab("dustStrike3");
		s.ghoulInf = Prefab("ghoulInf");
		s.hitPoints = 30; s.scared = -1; s.checkDist = 1.2f; s.attackPhase = -1;
		Model("Spine1", Child(g, "Armature/Master"), 1).transform.localPosition = new Vector3(0, 0.3f, 0.2f);
		return g;
	}

	// The title scene: the intro controller (press any key, menu), the tutorial of the intro fight, the
	// player (scrCrusaderAlt) and the ghoul, the camera with its fades, "Camera" (the title view),
	// "PrinceBoss" and the shrine shown when loading starts. Returns the intro controller.
	public static GameObject Title() {
		Floor();
		GameObject player = PlayerAlt();
		GameObject cam = MainCamera();
		Obj("Camera").AddComponent<Camera>();
		GameObject shrine = Obj("Shrine");
		shrine.active = false;
		GameObject boss = Obj("PrinceBoss");
		boss.AddComponent<AudioSource>();
		boss.AddComponent<scrBossSpawn>().cantoStyle = new GUIStyle();
		GameObject ghoul = Ghoul();
		// The lock-on point, tagged "enemy" by the tutorial once the player comes near.
		GameObject lockon = Child(ghoul, "Armature/Master/Spine1");

		GameObject tutorial = Obj("TutorialController");
		scrTutorialScript t = tutorial.AddComponent<scrTutorialScript>();
		t.playerChar = player; t.enemyChar = ghoul; t.enemyCharLockon = lockon.transform;
		t.talkProgress = -1; t.ghostTalk = new Vector2(1, 101);
		t.cantoStyle = new GUIStyle(); t.cantoBG = new GUIStyle();
		t.buttonSet1 = Textures(22);

		GameObject go = Obj("IntroController");
		AudioSource audio = go.AddComponent<AudioSource>();
		scrIntroController intro = go.AddComponent<scrIntroController>();
		intro.tutorialController = tutorial; intro.playerChar = player; intro.mainCam = cam; intro.shrineObj = shrine;
		intro.bgAudio = audio; intro.sfx_menu1 = new AudioClip();
		intro.cantoStyle = new GUIStyle(); intro.cantoStyle2 = new GUIStyle();
		intro.cantoBG = new GUIStyle(); intro.cantoBG2 = new GUIStyle();
		intro.pointerButton = new Texture2D();
		intro.loadProgress = -1; intro.gammaMod = 1; intro.volumeMod = 1;
		return go;
	}
}
