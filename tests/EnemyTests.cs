// The enemies and their burning second forms, set up as an editor would and driven frame by
// frame next to the palace player. The stand-in has no animation of bones: when an enemy's code arms a part
// (tags it "weapon"/"weapon2"), the test carries it onto the player as the swing would, and the halberd or
// the torch is put on the enemy for a frame as a strike.
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class EnemyTests : Scene {
	readonly GameObject player, halberd, torch;
	readonly scrCrusader hero;

	public EnemyTests() {
		player = PalacePlayer();
		hero = player.GetComponent<scrCrusader>();
		halberd = hero.halberdObj;
		torch = hero.torchObj;
	}

	// ---- the enemies, as the scene and its prefabs would hold them ----

	static GameObject Mesh(string name, GameObject parent, int materials) {
		GameObject go = Obj(name, parent);
		go.transform.localPosition = Vector3.zero;
		go.AddComponent<Renderer>().materials = Enumerable.Range(0, materials).Select(i => new Material()).ToArray();
		return go;
	}
	// A striking part, held above the player's head until a swing carries it.
	static GameObject Weapon(string name, GameObject parent, int materials = 1) {
		GameObject go = Mesh(name, parent, materials);
		go.transform.localPosition = new Vector3(0, 0.7f, 0);
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.isTrigger = true; box.size = Vector3.one * 0.1f;
		return go;
	}
	static GameObject Eyes(GameObject root) {
		GameObject eyes = Obj("eyes", root);
		Obj("glow", eyes, typeof(ParticleSystem));
		return eyes;
	}
	static void Horns(GameObject root) {
		Mesh("Horns3", Child(root, "Armature/Master/Spine1/Neck/Head"), 1).active = false;
	}
	// Blank prefabs for the effects; projectiles carry the tag and trigger that hurt the player.
	static GameObject Prefab(string name) {
		GameObject go = new GameObject(name);
		if (name.StartsWith("fire")) { go.tag = "weapon2"; go.AddComponent<BoxCollider>().isTrigger = true; }
		if (name == "bigStrike2") go.AddComponent<AudioSource>();
		if (name == "effectAudioObj") go.AddComponent<scrEffectAudio>().sAudio = go.AddComponent<AudioSource>();
		return Engine.MakePrefab(go);
	}
	static readonly string[] effects = { "Prefab", "Strike", "Sparkle", "fireB", "fireS", "infExplosion", "infStep", "effectAudioObj", "snowStep", "shotParticle" };
	// The script, with its controller, audio sources, sound clips and effect prefabs filled in.
	static T Wire<T>(GameObject root) where T : MonoBehaviour {
		T s = root.AddComponent<T>();
		foreach (FieldInfo f in typeof(T).GetFields()) {
			if (f.FieldType == typeof(CharacterController)) f.SetValue(s, root.GetComponent<CharacterController>());
			else if (f.FieldType == typeof(AudioSource)) f.SetValue(s, root.GetComponent<AudioSource>());
			else if (f.FieldType == typeof(AudioClip)) f.SetValue(s, new AudioClip());
			else if (f.FieldType == typeof(GameObject) && effects.Any(w => f.Name.Contains(w))) f.SetValue(s, Prefab(f.Name));
		}
		return s;
	}
	static GameObject Body(string name, float z) {
		GameObject go = Obj(name, null, typeof(CharacterController), typeof(Animation), typeof(AudioSource));
		go.tag = "enemy";
		go.transform.position = new Vector3(0, 0.5f, z);
		go.transform.rotation = Quaternion.Euler(0, 180, 0);
		CharacterController cc = go.GetComponent<CharacterController>();
		cc.height = 1; cc.radius = 0.2f;
		Child(go, "Armature/Master/Spine1").tag = "enemy";
		return go;
	}

	// An enemy z ahead of the player, facing it, at rest or on watch.
	static GameObject Enemy(string kind, float z) {
		GameObject e = Body("the" + char.ToUpper(kind[0]) + kind.Substring(1), z);
		switch (kind) {
			case "goblin": {
				scrGoblin s = Wire<scrGoblin>(e); Mesh("theGoblin2", e, 3);
				s.hand1 = Weapon("goblinPaw", e); s.hand2 = Weapon("goblinPaw", e);
				s.hitPoints = 160; s.attackPhase = -1; break;
			}
			case "ghoul": {
				scrGhoul s = Wire<scrGhoul>(e); s.rendObj = Mesh("theGhoul1", e, 6);
				s.hand1 = Weapon("ghoulHand", e); s.hand2 = Weapon("ghoulHand", e); s.eyes = Eyes(e);
				s.ghoulInf = Inf("ghoul"); s.hitPoints = 160; s.attackPhase = -1; break;
			}
			case "gargoyle": {
				scrGargoyle s = Wire<scrGargoyle>(e); s.rendObj1 = Mesh("theGargoyle1", e, 4);
				s.rendObj2 = Weapon("aSpear2", e, 3); s.spearWeapon = Mesh("aSpear1", e, 1); s.eyes = Eyes(e); Horns(e);
				s.gargoyleInf = Inf("gargoyle"); s.garType = 3; s.hitPoints = 90; s.attackPhase = -1; break;
			}
			case "knight": {
				scrKnight s = Wire<scrKnight>(e); s.rendObj1 = Mesh("theKnight1", e, 1); s.rendObj2 = Mesh("theKnight2", e, 3);
				s.rendObj3 = Weapon("aKnightSword1", e); s.eyes = Eyes(e); s.hitPoints = 130; s.AIPhase = -1; break;
			}
			case "hunter": {
				e.transform.parent = Spawner().transform;
				scrHunter s = Wire<scrHunter>(e); s.renderObj1 = Mesh("theHunter1", e, 6);
				s.renderObj2 = Weapon("hunterClawR", e, 3); s.renderObj3 = Weapon("hunterClawL", e, 3); s.eyes = Eyes(e);
				s.hunterInf = Inf("hunter"); s.hitPoints = 60; break;
			}
			case "ogre": {
				scrOgre s = Wire<scrOgre>(e); Mesh("theOgre1", e, 6);
				s.hand1 = Weapon("ogrePaw", e); s.hand2 = Weapon("ogrePaw", e); s.body = Weapon("ogreBody", e); s.grab = Weapon("ogreGrab", e);
				s.eyes = Eyes(e); s.hitPoints = 100; break;
			}
			case "spider": {
				scrSpider2 s = Wire<scrSpider2>(e); Mesh("theSpider1", e, 4);
				s.legs = Weapon("spiderBite", e); s.legs2 = Weapon("spiderBite", e); s.spiderGrab = Weapon("spiderGrab", e);
				s.eyes = Eyes(e); s.hitPoints = 160; s.attackPhase = -1; s.attackTimer = 20; break;
			}
			case "owl": {
				scrOwl s = Wire<scrOwl>(e); Mesh("theOwl2", e, 4); s.hitPoints = 100; s.attackPhase = -1; break;
			}
			case "beast": {
				scrBeast s = Wire<scrBeast>(e); s.renderObj1 = Mesh("theBeast1", e, 5);
				s.beastPawL = Weapon("beastPawL", e); s.beastPawR = Weapon("beastPawR", e);
				s.beastHorns = Weapon("beastHorns", e); s.beastJaw = Weapon("beastJaw", e);
				s.eyes = Eyes(e); s.hitPoints = 120;
				if (!GameObject.Find("MalebolgiaClient")) Obj("MalebolgiaClient", null, typeof(MalebolgiaClient));
				break;
			}
			case "deadGhoul": {
				scrDeadGhoul s = Wire<scrDeadGhoul>(e); s.rendObj = Mesh("theDeadGhoul1", e, 6);
				s.fireEffect = Obj("fire", e); s.fireEffect.active = false; s.hitPoints = 1; break;
			}
		}
		return e;
	}

	// The boss spawner a hunter or a usurper stands under; only its boss slots and KillBoss are used here.
	static GameObject Spawner() {
		GameObject go = Obj("BossSpawn", null, typeof(AudioSource));
		go.AddComponent<scrBossSpawn>().enabled = false;
		return go;
	}

	// The burning form's prefab, set to rise: AIPhase 0, attackPhase -1 and a short wait.
	static GameObject Inf(string kind) {
		GameObject e = Body(kind + "Inf", 0);
		switch (kind) {
			case "ghoul": {
				scrGhoulInf s = Wire<scrGhoulInf>(e); s.rendObj = Mesh("body", e, 6);
				s.hand1 = Weapon("ghoulHand", e); s.hand2 = Weapon("ghoulHand", e); s.eyes = Eyes(e);
				s.attackPhase = -1; s.attackTimer = 20; break;
			}
			case "gargoyle": {
				scrGargoyleInf s = Wire<scrGargoyleInf>(e); s.rendObj1 = Mesh("theGargoyle1", e, 4);
				s.rendObj2 = Weapon("aSpear2", e, 3); s.spearWeapon = Mesh("aSpear1", e, 1); s.eyes = Eyes(e); Horns(e);
				s.attackPhase = -1; s.attackTimer = 20; break;
			}
			case "hunter": {
				scrHunterInf s = Wire<scrHunterInf>(e); s.renderObj1 = Mesh("body", e, 6);
				s.renderObj2 = Weapon("hunterClawR", e, 3); s.renderObj3 = Weapon("hunterClawL", e, 3); s.eyes = Eyes(e);
				s.attackPhase = -1; s.attackTimer = 20; break;
			}
			case "usurper": {
				scrUsurperInf s = Wire<scrUsurperInf>(e); s.rendObj = Mesh("body", e, 7);
				s.rendObj2 = Weapon("usurperClub", e); s.rendObj3 = Obj("robe", e); Mesh("cloth", s.rendObj3, 1); s.eyes = Eyes(e);
				s.hitPoints = 100; s.attackPhase = -1; s.attackTimer = 20; break;
			}
		}
		return Engine.MakePrefab(e);
	}

	// ---- what the player does ----

	static dynamic Ai(GameObject e) { return e.GetComponent(typeof(MonoBehaviour)); }
	static string State(dynamic ai) { return ai.AIPhase + "/" + ai.attackPhase; }
	static GameObject Armed(GameObject e) {
		return e.GetComponentsInChildren<Transform>().Select(t => t.gameObject).FirstOrDefault(g => g.tag.StartsWith("weapon"));
	}
	// The armed part's swing reaches the player.
	void Swing(GameObject part) {
		Vector3 at = part.transform.localPosition;
		part.transform.position = player.transform.position;
		Frames(1);
		if (part) part.transform.localPosition = at;
	}
	// One strike of the halberd (or the torch) on the enemy, then the time its hurt timer needs.
	void Strike(GameObject e, GameObject weapon, string tag = "weapon") {
		Collider blade = weapon.GetComponent<Collider>();
		weapon.active = true; weapon.tag = tag; blade.enabled = true;
		weapon.transform.position += e.transform.position - blade.bounds.center;
		Frames(1);
		blade.enabled = false; weapon.tag = "Untagged";
		Frames(12);
	}
	void StepAway() { player.transform.position = new Vector3(0, 0.5f, -30); }

	// ---- the enemies ----

	// Each enemy notices the player (the knight wakes and the player steps back to it), closes in, swings its
	// part into the player, who is hurt where scrCrusader knows the part's name, and dies under the halberd
	// (the corpse under the torch), fading out. The owl takes off instead of attacking.
	[Theory]
	[InlineData("goblin", 1.6f, 1.6f, true)]
	[InlineData("ghoul", 1.6f, 1.6f, true)]
	[InlineData("gargoyle", 1.9f, 1.9f, true)]
	[InlineData("knight", 0.9f, 1.6f, true)]
	[InlineData("hunter", 1.5f, 1.5f, false)]
	[InlineData("ogre", 2f, 2f, true)]
	[InlineData("spider", 1.5f, 1.9f, true)]
	[InlineData("beast", 2f, 2f, true)]
	[InlineData("owl", 1.4f, 0f, false)]
	[InlineData("deadGhoul", 1f, 0f, false)]
	public void EnemiesNoticeCloseInAttackAndDie(string kind, float near, float far, bool hurts) {
		GameObject e = Enemy(kind, near);
		dynamic ai = Ai(e);
		string start = State(ai);
		float soul = hero.soulHealth, closest = far;
		bool noticed = false, attacked = false;
		for (int i = 0, end = 600; i < end && far > 0; i++) {
			Frames(1);
			if (!noticed && State(ai) != start) {
				noticed = true;
				player.transform.position = e.transform.position + (player.transform.position - e.transform.position).normalized * far;
			}
			if (noticed) closest = Mathf.Min(closest, Vector3.Distance(e.transform.position, player.transform.position));
			GameObject part = Armed(e);
			if (part && !attacked) { Swing(part); attacked = true; end = i + 20; }
		}
		if (kind == "owl") { Frames(10); Assert.Equal("0/2", State(ai)); }
		if (far > 0) {
			Assert.True(attacked);
			Assert.True(closest < far - 0.05f, "closes in: " + closest);
			if (hurts) Assert.True(hero.soulHealth < soul, "hurt");
		}

		StepAway();
		GameObject weapon = kind == "deadGhoul" ? torch : halberd;
		for (int i = 0; i < 40 && ai.hitPoints > 0; i++) Strike(e, weapon, kind == "deadGhoul" ? "attackTorch" : "weapon");
		Assert.Equal(-1, (int)ai.AIPhase);
		Assert.Equal(-1, (int)ai.attackPhase);
		Seconds(6);
		Assert.True(e == null, "faded out and gone");
	}

	// The scene's side of the enemies: the candle ambush sprung on "u" (a CandleA gives way to one enemy, other
	// candles to another after a second, and beastMode steps 1, 2, 0), an enemy revealed by proximity, a room's
	// spawner for the time zone switched on and off as the player comes and goes, a dove that flies off, and
	// the hunt level that sets the room's light.
	[Fact]
	public void EncountersRoomSpawnersDovesAndTheHuntLevel() {
		scrTimeController time = GameObject.Find("TimeController").GetComponent<scrTimeController>();
		GameObject candles = Obj("candles");
		GameObject candleA = Obj("CandleA", candles), candleB = Obj("CandleB", candles);
		Obj("flame", candleA, typeof(ParticleSystem)); Obj("flame", candleB, typeof(ParticleSystem));
		candleB.transform.position = new Vector3(1, 0, 0);
		scrEnemySetup ambush = Obj("ambush").AddComponent<scrEnemySetup>();
		ambush.setupID = new Vector3(0, 1, 0); ambush.miscObj1 = time.gameObject; ambush.miscObj2 = candles; ambush.attackTimer = 10;
		ambush.enemyObj1 = Engine.MakePrefab(new GameObject("imp")); ambush.enemyObj2 = Engine.MakePrefab(new GameObject("shade"));
		GameObject hidden = Obj("hidden"); hidden.transform.position = new Vector3(0, 0.5f, 4); hidden.active = false;
		scrEnemySetup reveal = Obj("reveal").AddComponent<scrEnemySetup>();
		reveal.setupID = new Vector3(5, 1, 0); reveal.enemyObj1 = hidden;

		Frames(2);
		Assert.False(hidden.active);
		Press("u");
		Assert.Equal(1, time.beastMode);
		Assert.False(candleA.active);
		Assert.NotNull(GameObject.Find("imp(Clone)"));
		Frames(1);
		Press("u"); // again, while the ambush waits on its candle: it is sprung once
		Seconds(1.1f);
		Assert.False(candleB.active);
		Assert.Equal(new Vector3(1, 0, 0), GameObject.Find("shade(Clone)").transform.position);
		Assert.Equal(1, Engine.objects.Count(o => o.name == "shade(Clone)"));
		Seconds(0.5f);
		Assert.Equal(2, time.beastMode);
		Seconds(1.2f);
		Assert.Equal(0, time.beastMode);
		player.transform.position = new Vector3(0, 0.5f, 2);
		Frames(1);
		Assert.True(hidden.active);

		GameObject room = Obj("room", null, typeof(BoxCollider));
		room.transform.position = new Vector3(10, 0.5f, 0);
		room.GetComponent<BoxCollider>().isTrigger = true; room.GetComponent<BoxCollider>().size = new Vector3(4, 2, 4);
		scrUnitControl unit = room.AddComponent<scrUnitControl>();
		unit.enemySpawn = Obj("spawner1").transform; unit.enemySpawn2 = Obj("spawner2").transform; unit.propSpawn = Obj("props").transform;
		Frames(1);
		Assert.False(unit.enemySpawn.gameObject.active);
		player.transform.position = new Vector3(10, 0.5f, 0);
		Frames(1);
		Assert.True(unit.enemySpawn.gameObject.active && unit.propSpawn.gameObject.active);
		Assert.False(unit.enemySpawn2.gameObject.active);
		player.transform.position = new Vector3(0, 0.5f, 0);
		Frames(1);
		Assert.False(unit.enemySpawn.gameObject.active || unit.propSpawn.gameObject.active);

		GameObject dove = Obj("dove", null, typeof(Animation));
		dove.transform.position = new Vector3(-5, 0.5f, 0);
		dove.transform.rotation = Quaternion.Euler(0, 180, 0);
		dove.AddComponent<scrAnimal>().animalType = 1;
		Frames(2);
		player.transform.position = new Vector3(-5, 0.5f, -0.4f);
		Seconds(1);
		Assert.True(dove.animation.IsPlaying("Fly"));
		Assert.True(dove.transform.position.z > 0.1f);
		player.transform.position = new Vector3(-5, 0.5f, -7);
		Frames(2);
		Assert.True(dove == null);

		scrBeastController hunt = Obj("BeastController").AddComponent<scrBeastController>();
		hunt.gameController = GameObject.Find("GameController"); hunt.defaultHunt = 50; hunt.huntCeil = 100; hunt.huntSpeed = 1;
		Seconds(3);
		Assert.InRange(hunt.currentHunt, 48, 52);
		Assert.Equal(0.015f * (2 - hunt.currentHunt / 50), RenderSettings.ambientLight.r, 4);
	}

	// The dove spots of a level: three seconds after it starts, nine of the tagged spots get a dove and the rest go.
	[Fact]
	public void DoveSpotsArePickedWhenTheLevelStarts() {
		scrAnimal spots = Obj("Doves").AddComponent<scrAnimal>();
		spots.dovePrefab = Engine.MakePrefab(new GameObject("dove"));
		for (int i = 0; i < 12; i++) Obj("spot" + i).tag = "dove";
		Seconds(3.2f);
		Assert.Equal(9, spots.transform.childCount);
		Assert.Empty(GameObject.FindGameObjectsWithTag("dove"));
	}

	// ---- the burning forms ----

	// A first form dies and its CreateInferno raises the burning form (the usurper's boss belongs to BossTests, so
	// its CreateInferno is run here directly). The form rises out of the ground (its clip backwards), burns down
	// with no hit, swings at the player (the ghoul's and the gargoyle's when burnt out, the player far away),
	// dies and fades; the hunter's and the usurper's refill the torch.
	[Theory]
	[InlineData("ghoul", 20f, "DieInf", true, false)]
	[InlineData("gargoyle", 20f, "Die", false, false)]
	[InlineData("hunter", 1.2f, "Hurt2", false, true)]
	[InlineData("usurper", 1.2f, "Die", true, true)]
	public void BurningFormsRiseAttackBurnOutAndDie(string kind, float z, string rise, bool hurts, bool refills) {
		if (kind == "usurper") {
			GameObject boss = Obj("theUsurper", Spawner());
			boss.transform.position = new Vector3(0, 0.5f, z);
			scrUsurper first = boss.AddComponent<scrUsurper>();
			first.enabled = false; first.usurperInf = Inf("usurper");
			hero.StartCoroutine(first.CreateInferno());   // the boss's script is off; the player's runs the routine
		} else {
			object first = Ai(Enemy(kind, z));
			first.GetType().GetField(kind + "InfChance").SetValue(first, 10);
			((dynamic)first).attackPhase = 0; ((dynamic)first).hitPoints = 0f;
		}
		Seconds(0.8f);
		GameObject inf = GameObject.Find(kind + "Inf(Clone)");
		dynamic ai = Ai(inf);
		Frames(1);
		Assert.True(inf.animation[rise].speed < 0, "rises");
		Assert.NotNull(GameObject.Find("infExplosion(Clone)"));
		if (kind == "gargoyle") Assert.True(inf.transform.Find("Armature/Master/Spine1/Neck/Head/Horns3").gameObject.active);
		float hp = ai.hitPoints, soul = hero.soulHealth;
		Seconds(1);
		Assert.True(ai.hitPoints < hp, "burns");
		hero.torchHealth = 0.5f;
		bool attacked = false;
		for (int i = 0; i < 600 && inf; i++) {
			Frames(1);
			GameObject part = inf ? Armed(inf) : null;
			if (part && !attacked) { Swing(part); attacked = true; }
		}
		Assert.True(attacked);
		Assert.True(inf == null, "burnt out and gone");
		if (hurts) Assert.True(hero.soulHealth < soul, "hurt");
		if (refills) Assert.Equal(1f, hero.torchHealth);
	}

	// ---- the rules the jobs rest on ----

	// Struck down before it notices the player, an enemy dies all the same.
	[Theory]
	[InlineData("goblin")]
	[InlineData("ghoul")]
	[InlineData("spider")]
	[InlineData("owl")]
	public void AnEnemyStruckDownWhileIdleDies(string kind) {
		GameObject e = Enemy(kind, 8);
		dynamic ai = Ai(e);
		Frames(2);
		for (int i = 0; i < 40 && ai.hitPoints > 0; i++) Strike(e, halberd);
		Assert.Equal(-1, (int)ai.AIPhase);
	}

	// A horned ghoul, scared at its last hit points, shrugs off all but the strongest halberds.
	[Fact]
	public void AScaredHornedGhoulTakesOnlyTheStrongestHalberds() {
		GameObject e = Enemy("ghoul", 8);
		scrGhoul ghoul = e.GetComponent<scrGhoul>();
		ghoul.horns = Mesh("Horns", e, 1);
		ghoul.scared = 2; ghoul.hitPoints = 5;
		Frames(2);
		hero.weaponEquip = 2.2f;
		Strike(e, halberd);
		Assert.Equal(5, ghoul.hitPoints);
		hero.weaponEquip = 2;
		Strike(e, halberd);
		Assert.Equal(-1, ghoul.AIPhase);
	}

	// The halberd's damage is a base for weaponEquip 2, 2.2, 2.3, 2.4 and 2.5 times powMod (1.5 here); the
	// owl's ignores powMod, the spider's is also scaled by 2 - sizeMod (0.5 here), the corpse takes none. A
	// dodged or blocked strike leaves hitPoints as they were, so each value strikes until one lands.
	[Theory]
	[InlineData("goblin", 120f, 60f, 120f, 60f, 90f)]
	[InlineData("ghoul", 120f, 60f, 120f, 60f, 90f)]
	[InlineData("gargoyle", 67.5f, 30f, 67.5f, 30f, 45f)]
	[InlineData("knight", 97.5f, 45f, 97.5f, 45f, 67.5f)]
	[InlineData("hunter", 45f, 22.5f, 45f, 22.5f, 37.5f)]
	[InlineData("ogre", 75f, 45f, 75f, 45f, 60f)]
	[InlineData("spider", 180f, 90f, 180f, 90f, 135f)]
	[InlineData("beast", 90f, 45f, 90f, 45f, 67.5f)]
	[InlineData("owl", 100f, 60f, 20f, 60f, 80f)]
	[InlineData("deadGhoul", 0f, 0f, 0f, 0f, 0f)]
	public void HalberdDamageIsTheWeaponsBaseTimesPowMod(string kind, float d2, float d22, float d23, float d24, float d25) {
		StepAway();
		GameObject e = Enemy(kind, 2);
		dynamic ai = Ai(e);
		ai.hitPoints = 1000f;
		if (kind == "knight") ai.AIPhase = 0;
		if (kind == "spider") ai.sizeMod = 0.5f;
		hero.powMod = 1.5f;
		Frames(2);
		float[] weapons = { 2, 2.2f, 2.3f, 2.4f, 2.5f }, damage = { d2, d22, d23, d24, d25 };
		for (int w = 0; w < 5; w++) {
			float hp = ai.hitPoints;
			int tries = 0;
			do { hero.weaponEquip = weapons[w]; Strike(e, halberd); } while (++tries < 10 && ai.hitPoints == hp && damage[w] > 0);
			Assert.Equal(damage[w], hp - (float)ai.hitPoints, 3);
		}
	}

	// A halberd strike on a goblin, ghoul, gargoyle or ogre on the move is dodged with a backdash only when the
	// line behind it is clear: with a wall just behind every strike lands, in the open some do not. The knight
	// blocks some strikes while it stands or walks, and none in its own swing.
	[Fact]
	public void DodgesNeedRoomBehindAndTheKnightBlocksOnlyOutOfItsSwing() {
		StepAway();
		GameObject wall = Obj("wall", null, typeof(BoxCollider));
		wall.GetComponent<BoxCollider>().size = new Vector3(2, 2, 0.2f);
		foreach (string kind in new[] { "goblin", "ghoul", "gargoyle", "ogre" }) {
			GameObject e = Enemy(kind, 2);
			dynamic ai = Ai(e);
			ai.hitPoints = 10000f; ai.attackPhase = 0;
			Frames(2);
			wall.active = true;
			Assert.Equal(16, Landed(e, 16, wall));
			wall.active = false;
			Assert.True(Landed(e, 16, wall) < 16, kind + " dodges");
			Object.Destroy(e);
		}
		player.transform.position = new Vector3(0, 0.5f, 0);
		GameObject k = Enemy("knight", 0.9f);
		dynamic knight = Ai(k);
		knight.AIPhase = 0; knight.hitPoints = 10000f;
		Frames(2);
		bool blocked = false, swung = false;
		for (int i = 0; i < 20; i++) {
			int phase = knight.AIPhase;
			float hp = knight.hitPoints;
			Strike(k, halberd);
			if (phase == 1) Assert.True(knight.hitPoints < hp, "no block in a swing");
			else blocked |= knight.hitPoints == hp;
			swung |= phase == 1;
		}
		Assert.True(blocked && swung);
	}
	int Landed(GameObject e, int strikes, GameObject wall) {
		dynamic ai = Ai(e);
		int landed = 0;
		for (int i = 0; i < strikes; i++) {
			wall.transform.position = e.transform.position - e.transform.forward * 0.4f;
			float hp = ai.hitPoints;
			Strike(e, halberd);
			if (ai.hitPoints < hp) landed++;
		}
		return landed;
	}

	// A dying ghoul, gargoyle or hunter raises its burning form when Random.Range(0, 10) falls below its chance:
	// never at 0, always at 10, for some of ten deaths at 3.
	[Fact]
	public void BurningFormRisesWithItsChanceOutOfTen() {
		StepAway();
		foreach (string kind in new[] { "ghoul", "gargoyle", "hunter" })
			foreach (int chance in new[] { 0, 3, 10 }) {
				for (int i = 0; i < 10; i++) {
					GameObject e = Enemy(kind, 3);
					e.transform.position += Vector3.right * (i * 3 + chance * 40);
					object ai = Ai(e);
					ai.GetType().GetField(kind + "InfChance").SetValue(ai, chance);
					((dynamic)ai).attackPhase = 0; ((dynamic)ai).hitPoints = 0f;
				}
				Seconds(0.8f);
				int risen = Engine.objects.Count(o => o.name == kind + "Inf(Clone)");
				foreach (GameObject o in Engine.objects.Where(o => o.name == kind + "Inf(Clone)").ToArray()) Object.Destroy(o);
				Frames(1);
				if (chance == 3) Assert.InRange(risen, 1, 9); else Assert.Equal(chance, risen);
			}
	}
}
