// Bosses and encounters, the achievements three of them report, and the slips mended in their fights.
// Each test builds the objects a fight's code looks up (named as the player's hit and grab code expects),
// drives frames through the stand-in and reads what the game's code computes. The model's animation does not
// move limbs here, so a test moves a weapon part onto the player while the boss's code has it tagged as a
// weapon, as the swing would.
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class BossTests : Scene {
	readonly GameObject player, halberd;
	readonly scrCrusader hero;
	readonly MalebolgiaClient client;
	static readonly Vector3 Away = new Vector3(0, -50, 0), Home = new Vector3(0, 3, 0);

	class Fight { public GameObject boss; public MonoBehaviour ai; public GameObject[] weapons; public bool refills; }

	public BossTests() {
		player = PalacePlayer();
		hero = player.GetComponent<scrCrusader>();
		hero.soulHealth = 0;
		// A short blade by the halberd's name, held away until a strike: the player's own is untagged by its
		// code outside a swing and reaches 1.2 ahead.
		halberd = Obj("aHalberd1");
		halberd.tag = "weapon";
		Trigger(halberd, 0.2f);
		halberd.transform.position = Away;
		client = Obj("MalebolgiaClient", null, typeof(MalebolgiaClient)).GetComponent<MalebolgiaClient>();
	}

	// ---- scene building ----

	static void Trigger(GameObject go, float size) { BoxCollider c = go.AddComponent<BoxCollider>(); c.isTrigger = true; c.size = Vector3.one * size; }

	// Model parts: "field" or "field=objectName" (a field of the boss set to a new part), or a bare child name the
	// code finds by path. Each part has a renderer with as many materials as any fade indexes, and a trigger box.
	static void Parts(MonoBehaviour c, params string[] specs) {
		foreach (string spec in specs) {
			string[] s = spec.Split('=');
			GameObject p = Obj(s.Last(), c.gameObject);
			p.transform.localPosition = Home;
			p.AddComponent<Renderer>().materials = Enumerable.Range(0, 7).Select(i => new Material()).ToArray();
			Trigger(p, 0.4f);
			c.GetType().GetField(s[0])?.SetValue(c, p);
		}
	}
	static GameObject Prefab(string name) {
		GameObject p = Obj(name, null, typeof(AudioSource), typeof(ParticleSystem));
		if (name == "effectAudioObj") p.AddComponent<scrEffectAudio>().sAudio = p.audio;
		if (name == "thunderShot1") p.AddComponent<scrMisc>();
		return Engine.MakePrefab(p);
	}
	static readonly string[] NotSet = { "playerChar", "healTarget", "tempHealObj1", "tempHealObj2", "shotParticle", "newParticle" };
	// What the editor sets on a boss besides its parts: blank prefabs, its own sound source and controller.
	static void Fill(MonoBehaviour c) {
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			if (f.GetValue(c) == null && !NotSet.Contains(f.Name)) {
				if (f.FieldType == typeof(GameObject)) f.SetValue(c, Prefab(f.Name));
				if (f.FieldType == typeof(AudioSource)) f.SetValue(c, c.audio);
				if (f.FieldType == typeof(AudioClip)) f.SetValue(c, new AudioClip());
				if (f.FieldType == typeof(CharacterController)) f.SetValue(c, c.GetComponent<CharacterController>());
			}
	}
	// A boss root 1.3 ahead of the player, facing it.
	static T Boss<T>(string name, GameObject parent, float x) where T : MonoBehaviour {
		GameObject b = Obj(name, parent, typeof(CharacterController), typeof(Animation), typeof(AudioSource));
		b.transform.position = new Vector3(x, 1, 1.3f);
		b.transform.LookAt(new Vector3(x, 1, 0));
		b.GetComponent<CharacterController>().radius = 0.3f;
		return b.AddComponent<T>();
	}
	// A model unit driven by the boss root (rider, horse, the spider's two bodies).
	static GameObject Unit(MonoBehaviour owner, string field, int kind) {
		GameObject u = Obj("unit" + kind, owner.gameObject, typeof(Animation));
		u.transform.localPosition = Vector3.zero;
		Component c = u.AddComponent(owner.GetType());
		owner.GetType().GetField(field).SetValue(c, kind);
		return u;
	}
	static scrBossSpawn Spawner(int type) {
		GameObject a = Obj("bossArena", null, typeof(AudioSource));
		a.audio.clip = new AudioClip { length = 300 };
		a.audio.loop = true;
		scrBossSpawn s = a.AddComponent<scrBossSpawn>();
		s.bossType = type; s.cantoStyle = new GUIStyle(); s.cantoBG = new GUIStyle(); s.cantoBGBlue = new GUIStyle();
		return s;
	}
	static Fight New(MonoBehaviour ai, float hitPoints, bool refills, params string[] weapons) {
		Fill(ai);
		ai.GetType().GetField("hitPoints").SetValue(ai, hitPoints);
		return new Fight { boss = ai.gameObject, ai = ai, refills = refills, weapons = weapons.Select(w => (GameObject)ai.GetType().GetField(w).GetValue(ai)).ToArray() };
	}

	// Each boss as its code looks it up; the bosses whose code reads or destroys their parent sit in an arena.
	static Fight Build(string which, GameObject arena = null, float x = 0) {
		arena = arena ?? Spawner(0).gameObject;
		switch (which) {
			case "King": {
				scrKing k = Boss<scrKing>("theKing", arena, x);
				Parts(k, "theKing1", "kingSword=theKing1Sword1", "kingGrab", "eyes", "eyes2");
				return New(k, 150, true, "kingSword"); }
			case "Giant": {
				scrGiant g = Boss<scrGiant>("theGiant", arena, x);
				Child(g.gameObject, "Armature/Master/Spine1/Spine2/Leg1.l/Leg2.l/GiantLegL");
				Child(g.gameObject, "Armature/Master/Spine1/Spine2/Leg1.r/Leg2.r/GiantLegR");
				Parts(g, "rendObj1=theGiant1", "giantFootL=GiantFootL", "giantFootR=GiantFootR", "giantHandL=GiantHandL",
					"giantHandR=GiantHandR", "giantBody", "giantGrab=GiantGrab", "eyes");
				g.attackPhase = -1;
				return New(g, 400, true, "giantFootL", "giantFootR", "giantHandL", "giantHandR"); }
			case "Wyvern": {
				scrWyvernKing w = Boss<scrWyvernKing>("theWyvernKing", arena, x);
				Child(w.gameObject, "Armature/Master/Spine1");
				Parts(w, "theWyvern1", "hand1=wyvernPaw", "hand2=wyvernPaw", "tail1=wyvernTail", "tail2=wyvernTail", "body=wyvernBody", "eyes");
				w.attackPhase = -1;
				return New(w, 60, true, "hand1", "hand2", "tail1", "tail2", "body"); }
			case "Princess": {
				scrPrincess p = Boss<scrPrincess>("thePrincess", arena, x);
				Child(p.gameObject, "Armature/Master/Spine1");
				Parts(p, "rendObj1", "rendObj2", "rendObj3", "rendObj4", "rendObj5", "rendObj6", "princessRapier", "eyes");
				return New(p, 150, true, "princessRapier"); }
			case "Usurper": {
				scrUsurper u = Boss<scrUsurper>("theUsurper", arena, x);
				Parts(u, "rendObj", "rendObj2=usurperClub", "rendObj3", "hand1=usurperHand", "eyes");
				return New(u, 100, false, "rendObj2"); }
			case "Inf": {
				scrUsurperInf u = Boss<scrUsurperInf>("usurperInf", null, x);
				Parts(u, "rendObj", "rendObj2=usurperClub", "rendObj3", "eyes");
				return New(u, 300, true, "rendObj2"); }
			case "NPC": {
				scrUsurperNPC n = Boss<scrUsurperNPC>("theUsurperNPC", arena, x);
				n.cloakObj = Obj("cloak", n.gameObject, typeof(Animation));
				Parts(n, "hand1=usurperHand", "eyes");
				Fill(n);
				return new Fight { boss = n.gameObject, ai = n, weapons = new[] { n.hand1 } }; }
			case "Captain": {
				scrRiderCaptain c = Boss<scrRiderCaptain>("theRiderCaptain", arena, x);
				c.riderUnit1 = Unit(c, "riderUnit", 1); c.riderUnit2 = Unit(c, "riderUnit", 2);
				Parts(c, "renderObj1", "renderObj2", "renderObj3", "renderObj4", "renderObj5", "renderObj6=aKnightSword1", "renderObj7",
					"renderObj8", "renderObj9", "renderObj10", "horseDash=theHorseDash", "eyes", "eyes2", "eyes3");
				return New(c, 200, true, "renderObj6", "horseDash"); }
			case "Solo": {
				scrRiderSolo s = Boss<scrRiderSolo>("theRiderSolo", arena, x);
				Parts(s, "renderObj1", "renderObj2", "renderObj3", "renderObj4", "renderObj5=aPike1", "renderObj6", "renderObj7", "eyes", "eyes2");
				return New(s, 200, true, "renderObj5"); }
			case "Rider": {
				scrRiderMini r = Boss<scrRiderMini>("theRider", arena, x);
				r.riderUnit1 = Unit(r, "riderUnit", 1); r.riderUnit2 = Unit(r, "riderUnit", 2);
				Parts(r, "renderObj1", "renderObj2", "renderObj3=aKnightSword1", "horseDash=theHorseDash", "eyes", "eyes2");
				r.attackPhase = -1;
				return New(r, 200, true, "renderObj3", "horseDash"); }
			case "Guardian": {
				scrGuardian g = Boss<scrGuardian>("theGuardian", arena, x);
				Child(g.gameObject, "Armature/Master/Heel_l"); Child(g.gameObject, "Armature/Master/Heel_r");
				Parts(g, "aStatue1_001", "skullObj1", "skullObj2", "skullObj3", "rendObj1", "hand=guardianPaw", "hand2=guardianPaw", "hand3=guardianPaw2", "eyes");
				return New(g, 100, false, "hand", "hand2"); }
			case "Spider": {
				scrGuardianSpider s = Boss<scrGuardianSpider>("theGuardianSpider", arena, x);
				s.guardianObj = Unit(s, "guardianSpiderType", 1); s.spiderObj = Unit(s, "guardianSpiderType", 2);
				Parts(s, "skullObj1", "skullObj2", "skullObj3", "rendObj1", "rendObj2", "guardianPawR=guardianPaw", "guardianPawL=guardianPaw",
					"guardianSkull", "spiderGrab=spiderGuardianGrab", "eyes", "eyes2");
				s.attackPhase = -1;
				return New(s, 150, false, "guardianPawR", "guardianPawL", "guardianSkull"); }
			case "Priest": {
				scrPriest p = Boss<scrPriest>("thePriest", arena, x);
				Parts(p, "rendObj", "rendObj2", "rendObj3", "staffObj=aStaff1", "eyes");
				p.attackPhase = -2;
				p.tag = "enemy"; // how a priest finds the others to heal
				return New(p, 60, false, "staffObj"); }
			case "Beast": {
				scrBeast b = Boss<scrBeast>("theBeast", arena, x);
				Child(b.gameObject, "Armature/Master/Spine1");
				Parts(b, "renderObj1", "beastJaw", "beastPawL", "beastPawR", "beastHorns", "eyes");
				return New(b, 60, false, "beastPawL", "beastPawR"); }
		}
		throw new ArgumentException(which);
	}

	// ---- driving ----

	static float Get(object o, string field) { return Convert.ToSingle(o.GetType().GetField(field).GetValue(o)); }
	static void Wake(MonoBehaviour ai) {
		MethodInfo m = ai.GetType().GetMethod("WakeUp");
		if (m?.Invoke(ai, m.GetParameters().Length == 1 ? new object[] { false } : null) is IEnumerator e) ai.StartCoroutine(e);
	}
	// Runs frames until done; meanwhile each listed weapon part is on the player while tagged a weapon.
	bool Until(Func<bool> done, float seconds, GameObject[] weapons = null) {
		weapons = weapons ?? new GameObject[0];
		for (int i = 0; i < seconds * 30 && !done(); i++) {
			foreach (GameObject w in weapons.Where(w => w))
				if (w.tag.StartsWith("weapon")) w.transform.position = player.transform.position; else w.transform.localPosition = Home;
			Frames(1);
		}
		foreach (GameObject w in weapons.Where(w => w)) w.transform.localPosition = Home;
		return done();
	}
	// The player's halberd swung into the boss, again and again, until done.
	bool StrikeUntil(GameObject boss, Func<bool> done) {
		for (int i = 0; i < 60 && !done() && boss; i++) {
			halberd.transform.position = boss.transform.position;
			Frames(1);
			halberd.transform.position = Away;
			Frames(12);
		}
		return done();
	}
	bool Dies(Fight f) { return StrikeUntil(f.boss, () => Get(f.ai, "AIPhase") == -1); }
	// The solid HP bar: the last label drawn on the boss bar's line.
	static float Bar(float line = 40) {
		GUI.Drawn bar = GUI.drawn.LastOrDefault(d => Math.Abs(d.position.y - (Screen.height - 1.2f * line)) < 0.01f && string.IsNullOrEmpty(d.text));
		return bar == null ? 0 : bar.position.width;
	}

	// ---- encounters ----

	// type > 0: scrBossSpawn of that bossType; type < 0: scrMiniBoss of type -type. barPerHp: the bar's width per
	// hit point (times the GUI scale, 1.2 at 720 lines); a mini-boss bar sums the group.
	[Theory]
	[InlineData(8, "Giant", 1f)]
	[InlineData(4, "Wyvern,Wyvern", 3f)]
	[InlineData(5, "King", 1f)]
	[InlineData(6, "Princess", 1f)]
	[InlineData(-2, "Priest,Priest,Priest", 3f)]
	[InlineData(-4, "Spider", 1f)]
	[InlineData(-5, "Rider,Rider,Rider,Rider", 0.5f)]
	public void EncounterStartsOnEntryWakesShowsTheBarAndEnds(int type, string bosses, float barPerHp) {
		player.transform.position = new Vector3(0, 0.5f, -3);
		GameObject arena = Obj("arena", null, typeof(AudioSource));
		arena.transform.position = new Vector3(0, 1, -1);
		Trigger(arena, 2.6f);
		arena.audio.clip = new AudioClip { length = 300 };
		arena.audio.loop = true;
		GameObject scene1 = Obj("sceneObj1"), cutObj = Obj("cutscene");
		scene1.active = false;
		scrCutsceneEvent cut = cutObj.AddComponent<scrCutsceneEvent>();
		cut.enabled = false; // the cutscene itself is StoryTests'; here it only has to end
		MonoBehaviour spawn = type > 0 ? arena.AddComponent<scrBossSpawn>() : arena.AddComponent<scrMiniBoss>();
		Type st = spawn.GetType();
		st.GetField("bossType").SetValue(spawn, Math.Abs(type));
		foreach (string s in new[] { "cantoStyle", "cantoBG", "cantoBGBlue" }) st.GetField(s)?.SetValue(spawn, new GUIStyle());
		st.GetField("sceneObj1").SetValue(spawn, scene1);
		st.GetField(type == 8 || type == 6 ? "sceneObj3" : "sceneObj2").SetValue(spawn, cutObj);
		if (type == -5) st.GetField("attackTimer").SetValue(spawn, 260f);
		Fight[] f = bosses.Split(',').Select((b, i) => Build(b, arena, 1.5f * i)).ToArray();
		for (int i = 0; i < f.Length; i++) st.GetField(i == 0 ? "bossObj" : "bossObj" + (i + 1)).SetValue(spawn, f[i].boss);
		if (type == 5 || type == 6) { f[0].ai.GetType().GetField("AIPhase").SetValue(f[0].ai, -1); f[0].ai.GetType().GetField("attackPhase").SetValue(f[0].ai, -5f); } // posed until the fight
		Frames(2);
		Assert.Equal(0, Get(spawn, "bossPhase"));
		Func<bool> awake = () => Get(f[0].ai, "AIPhase") >= 0 && Get(f[0].ai, "attackPhase") >= 0;
		Assert.False(awake());

		player.transform.position = new Vector3(0, 0.5f, 0);
		Frames(1);
		Assert.NotEqual(0, Get(spawn, "bossPhase"));
		cut.sceneActive = false;
		Frames(2);
		Assert.Equal(1, Get(spawn, "bossPhase"));
		Assert.True(arena.audio.isPlaying);
		Assert.True(scene1.active);
		Assert.True(awake());
		Func<float> hp = () => type > 0 ? Get(f[0].ai, "hitPoints") : f.Where(x => x.boss).Sum(x => Get(x.ai, "hitPoints"));
		Assert.Equal(barPerHp * 1.2f * hp(), Bar(), 2);

		float full = hp();
		Assert.True(StrikeUntil(f[0].boss, () => hp() < full));
		Frames(1);
		Assert.Equal(barPerHp * 1.2f * hp(), Bar(), 2);
		Assert.True(Bar() < barPerHp * 1.2f * full);

		foreach (Fight x in f) Assert.True(Until(() => Get(x.ai, "attackPhase") != -1, 5) && Dies(x));
		Assert.True(Until(() => !spawn || Get(spawn, "bossPhase") == -1, 15));
		Assert.Equal(0, Bar());
	}

	// ---- each boss's fight ----

	[Theory]
	[InlineData("King")]
	[InlineData("Giant")]
	[InlineData("Wyvern")]
	[InlineData("Princess")]
	[InlineData("Usurper")]
	[InlineData("Captain")]
	[InlineData("Solo")]
	[InlineData("Rider")]
	[InlineData("Guardian")]
	[InlineData("Spider")]
	[InlineData("Priest")]
	public void BossAttacksTakesHitsAndDies(string which) {
		Fight f = Build(which);
		Frames(1);
		Wake(f.ai);
		Assert.True(Until(() => hero.torchHealth < 1, 30, f.weapons), which + " never hurt the player");
		float hp = Get(f.ai, "hitPoints");
		Assert.True(StrikeUntil(f.boss, () => Get(f.ai, "hitPoints") < hp));
		Assert.True(Dies(f));
		float torch = hero.torchHealth;
		Assert.True(Until(() => !f.boss, 10));
		Assert.Equal(f.refills, hero.torchHealth > torch);
	}

	// The three bosses that report to the platform's client reach their death state.
	[Fact]
	public void BeastPrincessAndRiderReportTheirAchievementsAsTheyDie() {
		hero.powMod = 1.4f; // the beast reports only a kill by a player at this strength
		Fight[] f = { Build("Beast", null, -2), Build("Princess", null, 0), Build("Solo", null, 2) };
		Frames(1);
		foreach (Fight x in f) Assert.True(Dies(x));
		Assert.Equal(new[] { 0, 1, 2 }, client.forced);
	}

	// ---- rules the fights rest on ----

	// A boss struck down before it stirs (waiting for the player to come in front, or not yet woken) dies all
	// the same.
	[Theory]
	[InlineData("Guardian")]
	[InlineData("Wyvern")]
	public void ABossStruckDownBeforeItStirsDies(string which) {
		Fight f = Build(which);
		f.ai.GetType().GetField("attackPhase").SetValue(f.ai, -1);
		f.boss.transform.position = new Vector3(0, 1, 8);
		Frames(1);
		Assert.True(Dies(f));
	}

	// A grab hand touching the player parents it to the hand; the boss lets go with a throw, the giant with a
	// kill (the story's usurper keeps holding until the scene takes over). It lets go over long frames too
	// (frame: the frame time the hold runs at, in 30ths of a second).
	[Theory]
	[InlineData("King", "kingGrab", 3f, 1f)]
	[InlineData("Giant", "giantGrab", 1.3f, 1f)]
	[InlineData("Usurper", "hand1", 2f, 1f)]
	[InlineData("Guardian", "hand3", 1.3f, 1f)]
	[InlineData("Spider", "spiderGrab", 2.5f, 1f)]
	[InlineData("NPC", "hand1", 1.3f, 1f)]
	[InlineData("King", "kingGrab", 3f, 9f)]
	[InlineData("Giant", "giantGrab", 1.3f, 10f)]
	[InlineData("Usurper", "hand1", 2f, 10f)]
	[InlineData("Guardian", "hand3", 1.3f, 10f)]
	[InlineData("Spider", "spiderGrab", 2.5f, 10f)]
	public void GrabHoldsThePlayerUntilTheBossLetsGo(string which, string hand, float distance, float frame) {
		Fight f = Build(which);
		f.boss.transform.position = new Vector3(0, 1, distance);
		if (which == "Giant") ((scrGiant)f.ai).hitPoints = 300; // it grabs only in its second stage
		GameObject grab = (GameObject)f.ai.GetType().GetField(hand).GetValue(f.ai);
		Frames(1);
		Wake(f.ai);
		Assert.True(Until(() => player.transform.parent, 40, new[] { grab }));
		Assert.Equal(grab.transform, player.transform.parent);
		Assert.True(hero.torchHealth < 1);
		Time.timeScale = frame;
		if (which == "NPC") {
			Frames(90);
			Assert.Equal(grab.transform, player.transform.parent);
		} else {
			float torch = hero.torchHealth;
			Assert.True(Until(() => !player.transform.parent, 10));
			Assert.True(hero.torchHealth < torch);
		}
	}

	// When the first form dies, the second takes over the HP bar and the name under it.
	[Theory]
	[InlineData(10, "Usurper", "Throne Usurper Abaddon", "Hellfire Lord Abaddon", 2f)]
	[InlineData(1, "Captain", "Duke Eligor of The 1st Trench", "Duke Eligor of The 6th Trench", 1f)]
	public void SecondFormTakesOverTheBar(int type, string first, string name, string name2, float barPerHp) {
		scrBossSpawn spawn = Spawner(type);
		Fight f = Build(first, spawn.gameObject);
		spawn.bossObj = f.boss;
		if (type == 10) {
			Fight inf = Build("Inf");
			((scrUsurper)f.ai).usurperInf = Engine.MakePrefab(inf.boss);
		} else {
			Fight solo = Build("Solo", spawn.gameObject);
			((scrRiderSolo)solo.ai).attackPhase = -1; // fades in when it appears
			solo.boss.active = false;
			spawn.bossObj2 = solo.boss;
		}
		spawn.bossPhase = 1;
		Frames(2);
		Assert.Contains(name, ScreenText());
		Assert.Equal(1.2f * Get(f.ai, "hitPoints"), Bar(), 2);
		Assert.True(Dies(f));
		Assert.True(Until(() => spawn.bossObj2 && spawn.bossObj2.active && !ScreenText().Contains(name), 5));
		Component second = spawn.bossObj2.GetComponent(type == 10 ? "scrUsurperInf" : "scrRiderSolo");
		Frames(40);
		Assert.Contains(name2, ScreenText());
		Assert.Equal(barPerHp * 1.2f * Get(second, "hitPoints"), Bar(), 2);
	}

	[Fact]
	public void PriestHealsAWoundedPriest() {
		GameObject arena = Obj("priests");
		Fight healer = Build("Priest", arena, 4), hurt = Build("Priest", arena, -4);
		healer.boss.transform.position += new Vector3(0, 0, 3);
		Frames(1);
		Wake(healer.ai);
		((scrPriest)hurt.ai).hitPoints = 30;
		Assert.True(Until(() => ((scrPriest)hurt.ai).hitPoints > 30, 10));
		Assert.Equal(hurt.boss, ((scrPriest)healer.ai).healTarget);
	}

	// ---- slips mended in the fights ----

	[Fact]
	public void KingLungesForwardDuringSlash1() {
		Fight f = Build("King");
		scrKing k = (scrKing)f.ai;
		Assert.True(Until(() => k.AIPhase == 1 && k.attackPhase < 1, 30));
		float before = Vector3.Distance(k.transform.position, player.transform.position);
		Assert.True(Until(() => k.attackTimer < 19, 5));
		Assert.True(before - Vector3.Distance(k.transform.position, player.transform.position) > 0.15f);
	}

	[Fact]
	public void GiantFallingIntoItsSecondStageDisarmsBothFeet() {
		Fight f = Build("Giant");
		scrGiant g = (scrGiant)f.ai;
		g.hitPoints = 310;
		Frames(1);
		Wake(g);
		Assert.True(g.giantFootL.collider.enabled && g.giantFootR.collider.enabled);
		Assert.True(StrikeUntil(f.boss, () => g.AIPhase == 2));
		Assert.False(g.giantFootL.collider.enabled);
		Assert.False(g.giantFootR.collider.enabled);
	}

	// A rider's swing and its collapse on death start from their first frame on both models, even when the clip
	// is still playing out (as after a swing) when it is chosen again.
	[Fact]
	public void RiderSwingAndCollapseStartFromTheirFirstFrame() {
		Fight f = Build("Rider");
		scrRiderMini r = (scrRiderMini)f.ai;
		Animation horse = r.riderUnit1.animation, man = r.riderUnit2.animation;
		Frames(1);
		Wake(r);
		// Each swing, chosen standing (the player kept 1.3 away) and chosen backing off (0.9 away), while both
		// models' swing clips are left half played, as the last swing leaves them.
		var chosen = new System.Collections.Generic.HashSet<string>();
		foreach (float d in new[] { 1.3f, 0.9f })
			for (int i = 0; i < 60 * 30 && chosen.Count < (d > 1 ? 2 : 4); i++) {
				foreach (string c in new[] { "AttackR1", "AttackR2" }) { horse[c].enabled = true; horse[c].time = 0.5f; }
				foreach (string c in new[] { "Attack1", "Attack2" }) { man[c].enabled = true; man[c].time = 0.5f; }
				Vector3 to = player.transform.position - r.transform.position;
				to.y = 0;
				player.transform.position = r.transform.position + to.normalized * d + new Vector3(0, -0.5f, 0);
				int was = r.AIPhase;
				float from = r.attackPhase;
				Frames(1);
				if (was != 0 || r.AIPhase != 1 || r.attackPhase >= 2) continue;
				string n = r.attackPhase == 0 ? "1" : "2";
				Assert.True(horse["AttackR" + n].time < 0.1f && man["Attack" + n].time < 0.1f);
				chosen.Add(from + n);
			}
		Assert.Equal(new[] { "01", "02", "11", "12" }, chosen.OrderBy(c => c));

		Assert.True(Until(() => r.AIPhase == 1 && r.attackPhase == 3, 30));
		Frames(20);
		Assert.True(man["Stagger"].time > 0.2f);
		r.hitPoints = 100;
		Assert.True(Dies(f));
		Assert.True(man["Stagger"].time < 0.1f);
		Assert.True(horse["StaggerR"].time < 0.1f);
	}
}
