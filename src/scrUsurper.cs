/*
 * Runs a boss enemy as a per-frame state machine keyed by AIPhase (-1 dying, 0 idle or
 * approaching, 1 attacking) and attackPhase (the sub-state within a phase). Each Update first
 * refreshes the player position, then runs AIRoutine, which moves, turns and changes state, and
 * then Animate, which cross-fades to the clip for the resulting state. Attacks are driven by
 * attackTimer counting down. Sounds, dust, projectiles and the "weapon"/"weapon2" tags that make
 * rendObj2 and hand1 damaging fire when the timer is in set windows. Trigger hits lower hitPoints,
 * and at zero the boss fades out while CreateInferno hands the spawner a replacement object.
 */
using UnityEngine;
using System.Collections;

 [System.Serializable]
	public  class scrUsurper : MonoBehaviour {
	/// <summary>
	/// Every movement goes through this controller. The death branch destroys it.
	/// </summary>
	public CharacterController charController;
	/// <summary>
	/// Local-space step direction: z is forward and y builds up falling speed while airborne. It is
	/// turned to world space with TransformDirection before each Move.
	/// </summary>
	public Vector3 moveDir;
	/// <summary>
	/// Per-frame scale in 30-per-second units. The displacement is moveDir * moveSpeed * deltaTime
	/// * 30, so walking with z = 1 at 0.03 covers 0.9 units per second.
	/// </summary>
	public float moveSpeed;
	/// <summary>
	/// Smoothed look-at point that lerps toward playerPos, so the boss turns with a lag rather than
	/// snapping to the player.
	/// </summary>
	public Vector3 targetPos;
	public int AIPhase;
	public int attackPhase;
	/// <summary>
	/// Countdown in frame units: a decrement of k * deltaTime * 30 removes 30k units per second.
	/// States compare it against fixed windows to time their events.
	/// </summary>
	public float attackTimer;
	public GameObject playerChar;
	/// <summary>
	/// Player position flattened to the boss's own height, so LookAt and the distance checks ignore
	/// vertical offset.
	/// </summary>
	public Vector3 playerPos;
	public float hitPoints;
	/// <summary>
	/// Invulnerability window. Hits are accepted only while it is exactly 0, Update snaps small
	/// negatives back to 0, and the death branch holds it at -1.
	/// </summary>
	public float hurtTimer;
	/// <summary>
	/// Material slots 0 to 6 of this renderer are faded on death, and slot 0's alpha decides when
	/// the object is destroyed.
	/// </summary>
	public GameObject rendObj;
	/// <summary>
	/// Main weapon object. It is tagged "weapon" during strike windows, and Attack1 spawns its dust
	/// at this object.
	/// </summary>
	public GameObject rendObj2;
	public GameObject rendObj3;
	public GameObject enemyHit1Prefab;
	public GameObject enemyHitFire1Prefab;
	public GameObject dustStrike1;
	public GameObject fireShot1;
	/// <summary>
	/// Grab hand. It is tagged "weapon2" during the grab lunge, and GotPlayer parents the caught
	/// player to it.
	/// </summary>
	public GameObject hand1;
	public GameObject usurperInf;
	public AudioSource stepAudio;
	public AudioSource effectAudio;
	public AudioClip sfx_step1;
	public AudioClip sfx_boom1;
	public AudioClip sfx_swish2;
	public AudioClip sfx_growl1;
	/// <summary>
	/// Child transforms holding particle systems get sparkles, and the fire shot spawns relative to
	/// this object. It is destroyed on death.
	/// </summary>
	public GameObject eyes;
	public GameObject glowEyeSparkle1;

	public void Start(){
		// Start the look target one unit ahead so the first lerps begin from the current facing
		// instead of the world origin.
		targetPos = transform.position + (transform.rotation * new Vector3(0, 0, 1));	
		SetAnimation();
	}

	/// <summary>
	/// Configures every clip used here. Looping clips are for idle, walk and the grab hold.
	/// ClampForever clips keep their final pose, so AIRoutine restarts them with Rewind when an
	/// attack begins.
	/// </summary>
	public virtual void SetAnimation() {
		animation["Blank"].wrapMode = WrapMode.Loop;
		animation["Idle"].wrapMode = WrapMode.Loop;
		animation["Idle4"].wrapMode = WrapMode.Loop;
		animation["Walk"].wrapMode = WrapMode.Loop;
		animation["Die"].wrapMode = WrapMode.ClampForever;
		animation["Fireshot"].wrapMode = WrapMode.ClampForever;
		animation["Attack1"].wrapMode = WrapMode.ClampForever;
		animation["Attack2L"].wrapMode = WrapMode.ClampForever;
		animation["Attack2R"].wrapMode = WrapMode.ClampForever;
		animation["Attack3"].wrapMode = WrapMode.ClampForever;
		animation["Backdash"].wrapMode = WrapMode.ClampForever;
		animation["Grab2"].wrapMode = WrapMode.Loop;
		animation["Grab1"].wrapMode = WrapMode.ClampForever;
		animation["Grab3"].wrapMode = WrapMode.ClampForever;
		animation["Walk"].speed = 0.7f;
		animation["Idle"].speed = 0.3f;
		animation["Idle4"].speed = 0.1f;
		animation["Die"].speed = 0.5f;
		animation["Attack1"].speed = 0.44f;
		animation["Attack2L"].speed = 0.44f;
		animation["Attack2R"].speed = 0.44f;
		animation["Attack3"].speed = 0.5f;
		animation["Fireshot"].speed = 0.45f;
		animation["Grab1"].speed = 0.5f;
		animation["Grab2"].speed = 0.7f;
		animation["Grab3"].speed = 0.5f;
		animation["Backdash"].speed = 0.98f;
		// Stop everything before starting Idle, so no clip left from the scene starts out blended
		// in.
		animation.Stop();
		animation.Play("Idle");
	}

	public virtual void Update() {
		// The player is looked up by tag on the first frame and cached afterwards.
		if ((playerChar == null)) {
			playerChar = GameObject.FindWithTag("Player");
			GameObject  aTorch1;
 			aTorch1 = GameObject.Find("aTorch1");
		}
		playerPos = playerChar.transform.position;
		// Flatten to the boss's height before AIRoutine uses the value for facing and range
		// checks.
		playerPos.y = transform.position.y;
		AIRoutine();
		Animate();
		// At zero or below, the timer is pinned to 0 so OnTriggerEnter's equality check can pass
		// again. During death it is left at -1, which blocks further hits.
		if ((hurtTimer <= 0)) {
			if ((AIPhase != -1)) {
				hurtTimer = 0;
			}
		}
		else {
			// Drops 36 units per second, so a normal hit's 10 units of immunity last about 0.28 s.
			hurtTimer -= 1.2f * Time.deltaTime * 30;
		}
		if ((!(hitPoints > 0))) {
			// attackPhase becomes -1 here, so this block runs once. Later frames skip it while
			// AIRoutine's death branch does the fading.
			if ((attackPhase != -1)) {
				AIPhase = -1;
				attackPhase = -1;
				int  y;
				y = 0;
 				int  yn;
				// GetComponentsInChildren includes this object, so the boss itself and every child
				// lose their tags. Tag checks made by other objects then stop matching the dying
				// boss.
				yn = ((Component[]) gameObject.GetComponentsInChildren(typeof(Transform))).Length;
				for (; (y < yn); ++y) {
					((Component) ((Transform) gameObject.GetComponentsInChildren(typeof(Transform))[y])).gameObject.tag = "Untagged";
				}
				effectAudio.volume = 0.15f;
				effectAudio.pitch = 0.6f;
				effectAudio.clip = sfx_growl1;
				effectAudio.Play();
				// The replacement spawn is delayed by the coroutine while the fade continues each
				// frame.
				StartCoroutine(CreateInferno());
			}
		}
	}

	/// <summary>
	/// After 0.7 s, clears bossObj on the parent's scrBossSpawn, spawns usurperInf slightly above
	/// the boss, and records it as bossObj2 under the same parent. The boss must have a parent
	/// carrying scrBossSpawn.
	/// </summary>
	public  virtual IEnumerator CreateInferno(){
		yield return new WaitForSeconds(0.7f);
		((scrBossSpawn) ((Component) transform.parent).GetComponent(typeof(scrBossSpawn))).bossObj = null;
		GameObject  infUsurper;
		infUsurper = (GameObject)Instantiate(usurperInf, (transform.position + new Vector3(0, 0.05f, 0)), transform.rotation);
		((scrBossSpawn) ((Component) transform.parent).GetComponent(typeof(scrBossSpawn))).bossObj2 = infUsurper;
		infUsurper.transform.parent = transform.parent;
	}

	public  virtual void AIRoutine(){
		// Death branch, run every frame until the object is destroyed. Alpha drops by 0.6 per
		// second, so a fully opaque material takes about 1.7 s to reach 0, and then the else
		// branch destroys the boss.
		if ((AIPhase == -1)) {
			if ((attackPhase == -1)) {
				// Kept at -1 so Update's reset doesn't re-open the hit window.
				hurtTimer = -1;
				Destroy(charController);
				if (eyes) {
					Destroy(eyes);	
				}
				// Clearing both damage tags stops a strike that was underway from hurting the
				// player during the fade.
				rendObj2.tag = "Untagged";
				hand1.tag = "Untagged";
				if ((rendObj.renderer.materials[0].color.a > 0)) {
					rendObj.renderer.materials[0].color = ((Color) new Color(rendObj.renderer.materials[0].color.r, rendObj.renderer.materials[0].color.g,rendObj.renderer.materials[0].color.b, (rendObj.renderer.materials[0].color.a - 0.02f * Time.deltaTime * 30)));
					rendObj.renderer.materials[1].color = ((Color) new Color(rendObj.renderer.materials[1].color.r, rendObj.renderer.materials[1].color.g,rendObj.renderer.materials[1].color.b, (rendObj.renderer.materials[1].color.a - 0.02f * Time.deltaTime * 30)));
					rendObj.renderer.materials[2].color = ((Color) new Color(rendObj.renderer.materials[2].color.r, rendObj.renderer.materials[2].color.g,rendObj.renderer.materials[2].color.b, (rendObj.renderer.materials[2].color.a - 0.02f * Time.deltaTime * 30)));
					rendObj.renderer.materials[3].color = ((Color) new Color(rendObj.renderer.materials[3].color.r, rendObj.renderer.materials[3].color.g,rendObj.renderer.materials[3].color.b, (rendObj.renderer.materials[3].color.a - 0.02f * Time.deltaTime * 30)));
					rendObj.renderer.materials[4].color = ((Color) new Color(rendObj.renderer.materials[4].color.r, rendObj.renderer.materials[4].color.g,rendObj.renderer.materials[4].color.b, (rendObj.renderer.materials[4].color.a - 0.02f * Time.deltaTime * 30)));
					rendObj.renderer.materials[5].color = ((Color) new Color(rendObj.renderer.materials[5].color.r, rendObj.renderer.materials[5].color.g,rendObj.renderer.materials[5].color.b, (rendObj.renderer.materials[5].color.a - 0.02f * Time.deltaTime * 30)));
					rendObj.renderer.materials[6].color = ((Color) new Color(rendObj.renderer.materials[6].color.r, rendObj.renderer.materials[6].color.g,rendObj.renderer.materials[6].color.b, (rendObj.renderer.materials[6].color.a - 0.02f * Time.deltaTime * 30)));
					rendObj2.renderer.materials[0].color = ((Color) new Color(rendObj2.renderer.materials[0].color.r, rendObj2.renderer.materials[0].color.g,rendObj2.renderer.materials[0].color.b, (rendObj2.renderer.materials[0].color.a - 0.02f * Time.deltaTime * 30)));
					int  x;
					x = 0;
	 				int  xn;
					xn = ((Component[]) rendObj3.GetComponentsInChildren(typeof(Renderer))).Length;
					for (; (x < xn); ++x) {
						((Renderer) rendObj3.GetComponentsInChildren(typeof(Renderer))[x]).materials[0].color = ((Color) new Color(((Renderer) rendObj3.GetComponentsInChildren(typeof(Renderer))[x]).materials[0].color.r, ((Renderer) rendObj3.GetComponentsInChildren(typeof(Renderer))[x]).materials[0].color.g,((Renderer) rendObj3.GetComponentsInChildren(typeof(Renderer))[x]).materials[0].color.b, (((Renderer) rendObj3.GetComponentsInChildren(typeof(Renderer))[x]).materials[0].color.a - 0.02f * Time.deltaTime * 30)));
					}
					// Scene dimming runs only when the boss is parented and the spawner has
					// sceneObj3 set.
					if (((transform.parent) && ((scrBossSpawn) ((Component) transform.parent).GetComponent(typeof(scrBossSpawn))).sceneObj3)) {
						Transform  sceneLight;
 						sceneLight = ((scrBossSpawn) ((Component) transform.parent).GetComponent(typeof(scrBossSpawn))).sceneObj3.transform;
						int  w;
						w = 0;
 						int  wn;
						wn = ((Component[]) sceneLight.GetComponentsInChildren(typeof(Light))).Length;
						for (; (w < wn); ++w) {
							((Light) sceneLight.GetComponentsInChildren(typeof(Light))[w]).range = Mathf.Lerp(((Light) sceneLight.GetComponentsInChildren(typeof(Light))[w]).range, 0, (Time.deltaTime * 2));
						}
						int  z;
						z = 0;
 						int  zn;
						zn = ((Component[]) sceneLight.GetComponentsInChildren(typeof(ParticleSystem))).Length;
						for (; (z < zn); ++z) {
							((ParticleSystem) sceneLight.GetComponentsInChildren(typeof(ParticleSystem))[z]).loop = false;
						}
					}
				}
				else {
					Destroy(gameObject);
				}
			}
		}
		// Non-attacking states: -1 stands still, 0 faces the player and waits, 1 walks toward the
		// player, and 2 advances with the weapon tag on.
		if ((AIPhase == 0)) {
			if ((attackPhase == -1)) {
				moveDir.x = 0;
				moveDir.z = 0;
				moveSpeed = 0.01f;
				if ((charController.isGrounded == false)) {
					// Gravity grows by 0.05 per frame, not per second, while airborne. Landing
					// resets it to 0.
					moveDir.y = (moveDir.y - 0.05f);
				}
				else {
					moveDir.y = 0;
				}
				charController.Move(transform.TransformDirection(moveDir) * (moveSpeed * Time.deltaTime) * 30);
			}
			if ((attackPhase == 0)) {
				moveDir.x = 0;
				moveDir.z = 0;
				moveSpeed = 0.01f;
				// Lerp by deltaTime moves the target about deltaTime of the way each frame, so
				// turning lags behind a moving player.
				targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime);
				targetPos.y = transform.position.y;
				transform.LookAt(targetPos);
				if ((charController.isGrounded == false)) {
					moveDir.y = (moveDir.y - 0.05f);
				}
				else {
					moveDir.y = 0;
				}
				charController.Move(transform.TransformDirection(moveDir) * (moveSpeed * Time.deltaTime) * 30);
				// Beyond 1.4 units the boss switches to walking, with a short 10-unit delay before
				// it may choose a ranged move.
				if ((Vector3.Distance(transform.position, playerPos) > 1.4f)) {
					attackPhase = 1;
					attackTimer = 10;
				}
				// Drains 18 units per second. Combined with the 1.5 range check, the boss picks an
				// attack only after it has stood close long enough.
				attackTimer -= 0.6f * Time.deltaTime * 30;
				if (((Vector3.Distance(transform.position, playerPos) < 1.5f) && (attackTimer < 0))) {
					float  r;
					// The float overload of Random.Range is used, so the floor gives 0 to 3.
					// Values 0, 1 and 2 each cover 1 of 3.7 (about 27%), and 3 only covers [3,
					// 3.7) (about 19%), so Backdash is the least likely.
					r = Mathf.Floor(Random.Range(0, 3.7f));
					if ((r == 0)) {
						AIPhase = 1;
						attackPhase = 0;
						attackTimer = 70;
						animation.Rewind("Attack1");
						return;
					}
					else {
						if ((r == 1)) {
							AIPhase = 1;
							attackPhase = 1;
							attackTimer = 70;
							animation.Rewind("Attack2L");
							animation.Rewind("Attack2R");
							return;
						}
						else {
							if ((r == 2)) {
								AIPhase = 1;
								attackPhase = 9;
								attackTimer = 50;
								animation.Rewind("Fireshot");
								// Eye sparkles announce the fire shot, and Grab1 gets the same
								// cue.
								Sparkle();
								return;
							}
							else {
								if ((r == 3)) {
									Backdash();
									return;
								}
							}
						}
					}
				}
			}
			if ((attackPhase == 1)) {
				moveDir.x = 0;
				moveDir.z = 1;
				moveSpeed = 0.03f;
				targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime);
				targetPos.y = transform.position.y;
				transform.LookAt(targetPos);
				if ((charController.isGrounded == false)) {
					moveDir.y = (moveDir.y - 0.05f);
				}
				else {
					moveDir.y = 0;
				}
				charController.Move(transform.TransformDirection(moveDir) * (moveSpeed * Time.deltaTime) * 30);
				// Drains 15 units per second while walking.
				attackTimer -= 0.5f * Time.deltaTime * 30;
				// A ranged move is chosen only inside the 1.4 to 2.4 ring and once the timer has
				// run out.
				if ((((Vector3.Distance(transform.position, playerPos) > 1.4f) && (Vector3.Distance(transform.position, playerPos) < 2.4f)) && (attackTimer < 0))) {
					float  r1;
					// Both bounds are ints, so the int overload returns 0 to 3 with the maximum
					// excluded. Each result has a 25% chance, and 3 just re-arms the timer for
					// another roll.
					r1 = Mathf.Floor(Random.Range(0, 4));
					if ((r1 == 0)) {
						AIPhase = 1;
						attackPhase = 3;
						attackTimer = 40;
						animation.Rewind("Attack3");
						return;
					}
					else {
						if ((r1 == 1)) {
							AIPhase = 1;
							attackPhase = 6;
							attackTimer = 40;
							animation.Rewind("Grab1");
							Sparkle();
							return;
						}
						else {
							if ((r1 == 2)) {
								AIPhase = 1;
								attackPhase = 9;
								attackTimer = 50;
								animation.Rewind("Fireshot");
								Sparkle();
								return;
							}
							else {
								attackTimer = 10;
							}
						}
					}
				}
				// Within 1.2 units the walk ends and the boss faces the player, with a 5-unit wait
				// before a melee roll.
				if ((Vector3.Distance(transform.position, playerPos) < 1.2f)) {
					attackPhase = 0;
					attackTimer = 5;
				}
			}
			if ((attackPhase == 2)) {
				moveDir.x = 0;
				moveDir.z = 1;
				moveSpeed = 0.02f;
				targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime);
				targetPos.y = transform.position.y;
				transform.LookAt(targetPos);
				// The weapon is live the whole time it is advancing in this state. The tag is
				// cleared again when the timer runs out.
				rendObj2.tag = "weapon";
				if ((charController.isGrounded == false)) {
					moveDir.y = (moveDir.y - 0.05f);
				}
				else {
					moveDir.y = 0;
				}
				charController.Move(transform.TransformDirection(moveDir) * (moveSpeed * Time.deltaTime) * 30);
				if ((Vector3.Distance(transform.position, playerPos) < 1)) {
					attackPhase = 0;
					attackTimer = 5;
				}
				attackTimer -= 1 * Time.deltaTime * 30;
				if ((attackTimer < 0)) {
					rendObj2.tag = "Untagged";
					AIPhase = 1;
					attackPhase = 5;
					attackTimer = 100;
					return;
				}
			}
		}
		if ((AIPhase == 1)) {
			// Attack1 starts at 70 and drains 42.9 units per second. It keeps tracking the player
			// while above 30, plays the swish at about 35, is live from below 30 to below 18,
			// plays the boom at about 26 and spawns dust at about 16.
			if ((attackPhase == 0)) {
				if ((attackTimer > 30)) {
					targetPos = Vector3.Lerp(targetPos, playerPos, (Time.deltaTime * 3));
					targetPos.y = transform.position.y;
					transform.LookAt(targetPos);
				}
				// Each event fires when the timer falls into a 2-unit window and is then snapped
				// to the window's lower edge. The strict > check then fails on later frames, so
				// the event fires once.
				if ((((attackTimer < 27) && (attackTimer > 25)) )) {
					attackTimer = 25;
					effectAudio.volume = 0.8f;
					effectAudio.pitch = 0.8f;
					effectAudio.clip = sfx_boom1;
					effectAudio.Play();
				}
				if ((((attackTimer < 17) && (attackTimer > 15)) )) {
					attackTimer = 15;
					Instantiate(dustStrike1, rendObj2.transform.TransformPoint(0, 0.1f, 0), transform.rotation);
				}
				if ((((attackTimer < 36) && (attackTimer > 34)) )) {
					attackTimer = 34;
					effectAudio.volume = 0.7f;
					effectAudio.pitch = 0.7f;
					effectAudio.clip = sfx_swish2;
					effectAudio.Play();
				}
				moveDir.x = 0;
				moveDir.z = 0;
				moveSpeed = 0.01f;
				if ((charController.isGrounded == false)) {
					moveDir.y = (moveDir.y - 0.05f);
				}
				else {
					moveDir.y = 0;
				}
				charController.Move(transform.TransformDirection(moveDir) * (moveSpeed * Time.deltaTime) * 30);
				attackTimer -= 1.43f * Time.deltaTime * 30;
				if ((attackTimer < 30)) {
					rendObj2.tag = "weapon";
				}
				if ((attackTimer < 18)) {
					rendObj2.tag = "Untagged";
				}
				if ((attackTimer < 0)) {
					AIPhase = 0;
					attackPhase = 0;
					attackTimer = 20;
					// Re-seeding the look target 0.3 ahead makes the next idle tracking start from
					// the current facing, not from an old target.
					targetPos = (transform.position + (transform.rotation * new Vector3(0, 0, 0.3f)));
					return;
				}
			}
			// Attack2L starts at 70 and drains 36.3 units per second. It tracks above 35, swishes
			// at about 45, is live from below 36 to below 12, and spawns three dust strikes in a
			// forward arc at about 25.
			if ((attackPhase == 1)) {
				if ((attackTimer > 35)) {
					targetPos = Vector3.Lerp(targetPos, playerPos, (Time.deltaTime * 2.5f));
					targetPos.y = transform.position.y;
					transform.LookAt(targetPos);
				}
				if ((((attackTimer < 46) && (attackTimer > 44)) )) {
					attackTimer = 44;
					effectAudio.volume = 0.7f;
					effectAudio.pitch = 0.6f;
					effectAudio.clip = sfx_swish2;
					effectAudio.Play();
				}
				moveDir.x = 0;
				moveDir.z = 0;
				moveSpeed = 0.01f;
				if ((charController.isGrounded == false)) {
					moveDir.y = (moveDir.y - 0.05f);
				}
				else {
					moveDir.y = 0;
				}
				charController.Move(transform.TransformDirection(moveDir) * (moveSpeed * Time.deltaTime) * 30);
				attackTimer -= 1.21f * Time.deltaTime * 30;
				if ((attackTimer < 36)) {
					rendObj2.tag = "weapon";
				}
				if ((attackTimer < 12)) {
					rendObj2.tag = "Untagged";
				}
				if ((((attackTimer < 26) && (attackTimer > 24)) )) {
					attackTimer = 24;
					Instantiate(dustStrike1, (transform.position + (transform.rotation * new Vector3(0.5f, (-0.9f), 0.8f))), transform.rotation);
					Instantiate(dustStrike1, (transform.position + (transform.rotation * new Vector3(0, (-0.9f), 1))), transform.rotation);
					Instantiate(dustStrike1, (transform.position + (transform.rotation * new Vector3((-0.5f), (-0.9f), 0.8f))), transform.rotation);
				}
				// At about 9 a combo is rolled with the int overload, giving 0 to 3. 0 chains into
				// Attack2R, 1 chains into Attack1 with the timer back at 70, and 2 or 3 snap to 8
				// and let the swing end normally. AIPhase stays 1 when chaining.
				if ((((attackTimer < 10) && (attackTimer > 8)) )) {
					float  r2;
					r2 = Mathf.Floor(Random.Range(0, 4));
					if ((r2 == 0)) {
						attackPhase = 2;
						attackTimer = 70;
						return;
					}
					else {
						if ((r2 == 1)) {
							attackPhase = 0;
							attackTimer = 70;
							return;
						}
						else {
							attackTimer = 8;
						}
					}
				}
				if ((attackTimer < 0)) {
					AIPhase = 0;
					attackPhase = 0;
					attackTimer = 20;
					targetPos = (transform.position + (transform.rotation * new Vector3(0, 0, 0.3f)));
					return;
				}
			}
			// Attack2R has the same timing and dust as Attack2L, but its combo roll only chains to
			// Attack1.
			if ((attackPhase == 2)) {
				if ((attackTimer > 35)) {
					targetPos = Vector3.Lerp(targetPos, playerPos, (Time.deltaTime * 2.5f));
					targetPos.y = transform.position.y;
					transform.LookAt(targetPos);
				}
				if ((((attackTimer < 46) && (attackTimer > 44)) )) {
					attackTimer = 44;
					effectAudio.volume = 0.8f;
					effectAudio.pitch = 0.6f;
					effectAudio.clip = sfx_swish2;
					effectAudio.Play();
				}
				moveDir.x = 0;
				moveDir.z = 0;
				moveSpeed = 0.01f;
				if ((charController.isGrounded == false)) {
					moveDir.y = (moveDir.y - 0.05f);
				}
				else {
					moveDir.y = 0;
				}
				charController.Move(transform.TransformDirection(moveDir) * (moveSpeed * Time.deltaTime) * 30);
				attackTimer -= 1.21f * Time.deltaTime * 30;
				if ((attackTimer < 36)) {
					rendObj2.tag = "weapon";
				}
				if ((attackTimer < 12)) {
					rendObj2.tag = "Untagged";
				}
				if ((((attackTimer < 26) && (attackTimer > 24)) )) {
					attackTimer = 24;
					Instantiate(dustStrike1, (transform.position + (transform.rotation * new Vector3(0.5f, (-0.9f), 0.8f))), transform.rotation);
					Instantiate(dustStrike1, (transform.position + (transform.rotation * new Vector3(0, (-0.9f), 1))), transform.rotation);
					Instantiate(dustStrike1, (transform.position + (transform.rotation * new Vector3((-0.5f), (-0.9f), 0.8f))), transform.rotation);
				}
				if ((((attackTimer < 10) && (attackTimer > 8)) )) {
					float  r3;
					// This roll gives 0 to 2, so Attack1 follows one time in three.
					r3 = Mathf.Floor(Random.Range(0, 3));
					if ((r3 == 0)) {
						attackPhase = 0;
						attackTimer = 70;
						return;
					}
					else {
						attackTimer = 8;
					}
				}
				if ((attackTimer < 0)) {
					AIPhase = 0;
					attackPhase = 0;
					attackTimer = 20;
					targetPos = (transform.position + (transform.rotation * new Vector3(0, 0, 0.3f)));
					return;
				}
			}
			// Attack3 is a lunge. It starts at 40 and drains 30 units per second, and it ends at
			// -5, about 1.5 s after starting.
			if ((attackPhase == 3)) {
				if ((attackTimer > 15)) {
					targetPos = Vector3.Lerp(targetPos, playerPos, (Time.deltaTime * 5));
					targetPos.y = transform.position.y;
					transform.LookAt(targetPos);
				}
				if ((((attackTimer < 24) && (attackTimer > 22)) )) {
					attackTimer = 22;
					effectAudio.volume = 0.8f;
					effectAudio.pitch = 0.8f;
					effectAudio.clip = sfx_swish2;
					effectAudio.Play();
				}
				moveDir.x = 0;
				moveDir.z = 0;
				if ((attackTimer < 18)) {
					// Between 18 and 12, z = 5 at speed 0.03 gives 4.5 units per second for about
					// 0.2 s, roughly 0.9 units forward.
					moveDir.z = 5;
				}
				if ((attackTimer < 12)) {
					moveDir.z = 0;
				}
				moveSpeed = 0.03f;
				if ((charController.isGrounded == false)) {
					moveDir.y = (moveDir.y - 0.05f);
				}
				else {
					moveDir.y = 0;
				}
				charController.Move(transform.TransformDirection(moveDir) * (moveSpeed * Time.deltaTime) * 30);
				attackTimer -= 1 * Time.deltaTime * 30;
				if ((attackTimer < 18)) {
					rendObj2.tag = "weapon";
				}
				if ((attackTimer < 10)) {
					rendObj2.tag = "Untagged";
				}
				if ((((attackTimer < 14) && (attackTimer > 12)) )) {
					attackTimer = 12;
					Instantiate(dustStrike1, (transform.position + (transform.rotation * new Vector3(0, (-0.9f), 1.1f))), transform.rotation);
					Instantiate(dustStrike1, (transform.position + (transform.rotation * new Vector3(0, (-0.9f), 1.6f))), transform.rotation);
				}
				if ((attackTimer < -5)) {
					AIPhase = 0;
					attackPhase = 0;
					attackTimer = 20;
					targetPos = (transform.position + (transform.rotation * new Vector3(0, 0, 0.3f)));
					return;
				}
			}
			// Backdash starts at 70 and drains 75.6 units per second. Between 45 and 5, z = -6 at
			// speed 0.01 moves it back 1.8 units per second for about 0.53 s, close to 1 unit.
			if ((attackPhase == 4)) {
				if ((attackTimer > 40)) {
					targetPos = Vector3.Lerp(targetPos, playerPos, (Time.deltaTime * 5));
					targetPos.y = transform.position.y;
					transform.LookAt(targetPos);
				}
				if ((((attackTimer < 44) && (attackTimer > 42)) )) {
					attackTimer = 42;
					effectAudio.volume = 0.1f;
					effectAudio.pitch = 0.7f;
					effectAudio.clip = sfx_swish2;
					effectAudio.Play();
				}
				moveDir.x = 0;
				if ((((attackTimer < 45) && (attackTimer > 5)) )) {
					moveDir.z = (-6);
				}
				else {
					moveDir.z = 0;
				}
				moveSpeed = 0.01f;
				if ((charController.isGrounded == false)) {
					moveDir.y = (moveDir.y - 0.05f);
				}
				else {
					moveDir.y = 0;
				}
				charController.Move(transform.TransformDirection(moveDir) * (moveSpeed * Time.deltaTime) * 30);
				attackTimer -= 2.52f * Time.deltaTime * 30;
				// This 3-unit window isn't snapped, so every frame inside it rolls again. Results
				// 0 to 2 start Attack3, Grab1 or Fireshot. On 3 or 4 the state waits until -15 and
				// then returns to idle.
				if ((((attackTimer < -10) && (attackTimer > -13)) )) {
					float  r4;
					r4 = Mathf.Floor(Random.Range(0, 5));
					if ((r4 == 0)) {
						AIPhase = 1;
						attackPhase = 3;
						attackTimer = 40;
						animation.Rewind("Attack3");
						return;
					}
					else {
						if ((r4 == 1)) {
							AIPhase = 1;
							attackPhase = 6;
							attackTimer = 40;
							animation.Rewind("Grab1");
							Sparkle();
							return;
						}
						else {
							if ((r4 == 2)) {
								AIPhase = 1;
								attackPhase = 9;
								attackTimer = 50;
								animation.Rewind("Fireshot");
								Sparkle();
								return;
							}
						}
					}
				}
				if ((attackTimer < -15)) {
					AIPhase = 0;
					attackPhase = 0;
					attackTimer = 20;
					targetPos = (transform.position + (transform.rotation * new Vector3(0, 0, 0.3f)));
					return;
				}
			}
			if ((attackPhase == 5)) {
			}
			// Grab1 starts at 40. The exact == 40 growl can only pass on the first frame, before
			// the first decrement.
			if ((attackPhase == 6)) {
				if ((attackTimer == 40)) {
					effectAudio.volume = Random.Range(0.2f, 0.3f);
					effectAudio.pitch = Random.Range(0.6f, 0.8f);
					effectAudio.clip = sfx_growl1;
					effectAudio.Play();
				}
				if ((attackTimer > 16)) {
					targetPos = Vector3.Lerp(targetPos, playerPos, (Time.deltaTime * 4));
					targetPos.y = transform.position.y;
					transform.LookAt(targetPos);
				}
				if ((((attackTimer < 24) && (attackTimer > 22)) )) {
					attackTimer = 22;
					effectAudio.volume = 0.6f;
					effectAudio.pitch = 0.7f;
					effectAudio.clip = sfx_swish2;
					effectAudio.Play();
				}
				moveDir.x = 0;
				moveDir.z = 0;
				if ((attackTimer < 20)) {
					// The grab lunges forward at 3.6 units per second between 20 and 10, while
					// hand1 carries "weapon2" from below 18 to below 8. GotPlayer moves a
					// successful grab into the hold state.
					moveDir.z = 4;
				}
				if ((attackTimer < 10)) {
					moveDir.z = 0;
				}
				moveSpeed = 0.03f;
				if ((charController.isGrounded == false)) {
					moveDir.y = (moveDir.y - 0.05f);
				}
				else {
					moveDir.y = 0;
				}
				charController.Move(transform.TransformDirection(moveDir) * (moveSpeed * Time.deltaTime) * 30);
				attackTimer -= 1 * Time.deltaTime * 30;
				if ((attackTimer < 18)) {
					hand1.tag = "weapon2";
				}
				if ((attackTimer < 8)) {
					hand1.tag = "Untagged";
				}
				if ((attackTimer < -5)) {
					AIPhase = 0;
					attackPhase = 0;
					attackTimer = 20;
					targetPos = (transform.position + (transform.rotation * new Vector3(0, 0, 0.3f)));
					return;
				}
			}
			// Hold state. The player stays parented to hand1 for 50 units at 36 per second, about
			// 1.4 s, then the throw follows with the timer at 40.
			if ((attackPhase == 7)) {
				moveDir.x = 0;
				moveDir.z = 0;
				moveSpeed = 0.01f;
				if ((charController.isGrounded == false)) {
					moveDir.y = (moveDir.y - 0.05f);
				}
				else {
					moveDir.y = 0;
				}
				charController.Move(transform.TransformDirection(moveDir) * (moveSpeed * Time.deltaTime) * 30);
				attackTimer -= 1.2f * Time.deltaTime * 30;
				if ((attackTimer < 0)) {
					attackPhase = 8;
					attackTimer = 40;
				}
			}
			if ((attackPhase == 8)) {
				moveDir.x = 0;
				moveDir.z = 0;
				moveSpeed = 0.02f;
				float prevTimer = attackTimer;
				attackTimer -= 1 * Time.deltaTime * 30;
				// The event is detected by the timer crossing 16 from above 14. After the snap to
				// 14, prevTimer is 14 and fails the > 14 test, so the release happens once.
				if ((((attackTimer < 16) && (prevTimer > 14)) )) {
					attackTimer = 14;
					// The player is unparented, rotated to the boss's facing and then turned 180
					// degrees to face the boss, before being hurt through scrCrusader.GetHurt.
					playerChar.transform.parent = null;
					playerChar.transform.rotation = transform.rotation;
					Vector3  playerAngles;
					playerAngles = playerChar.transform.localEulerAngles;
					playerAngles.y += 180;
					playerChar.transform.localEulerAngles = playerAngles;
					((scrCrusader) playerChar.GetComponent(typeof(scrCrusader))).GetHurt(0.35f, transform, 2, false);
				}
				if ((attackTimer < 0)) {
					AIPhase = 0;
					attackPhase = 0;
					attackTimer = 20;
					targetPos = (transform.position + (transform.rotation * new Vector3(0, 0, 0.3f)));
				}
			}
			// Fireshot starts at 50 and drains 27 units per second. The growl plays on the first
			// frame only, and the boss tracks above 22.
			if ((attackPhase == 9)) {
				if ((attackTimer == 50)) {
					effectAudio.volume = Random.Range(0.2f, 0.3f);
					effectAudio.pitch = Random.Range(0.8f, 1);
					effectAudio.clip = sfx_growl1;
					effectAudio.Play();
				}
				if ((attackTimer > 22)) {
					targetPos = Vector3.Lerp(targetPos, playerPos, (Time.deltaTime * 2));
					targetPos.y = transform.position.y;
					transform.LookAt(targetPos);
				}
				if ((((attackTimer < 22) && (attackTimer > 20)) )) {
					attackTimer = 20;
					// The projectile spawns relative to the eyes: 0.25 below and 0.2 ahead in the
					// boss's frame.
					Instantiate(fireShot1, (eyes.transform.position + (transform.rotation * new Vector3(0, (-0.25f), 0.2f))), transform.rotation);
				}
				moveDir.x = 0;
				moveDir.z = 0;
				if ((attackTimer < 28)) {
					// The boss steps back at 1.2 units per second between 28 and 12, pulling away
					// after the shot.
					moveDir.z = (-1);
				}
				if ((attackTimer < 12)) {
					moveDir.z = 0;
				}
				moveSpeed = 0.04f;
				if ((charController.isGrounded == false)) {
					moveDir.y = (moveDir.y - 0.05f);
				}
				else {
					moveDir.y = 0;
				}
				charController.Move(transform.TransformDirection(moveDir) * (moveSpeed * Time.deltaTime) * 30);
				attackTimer -= 0.9f * Time.deltaTime * 30;
				if ((attackTimer < 0)) {
					AIPhase = 0;
					// Unlike the other attacks, Fireshot ends by walking (attackPhase 1) with the
					// timer at 15, so it moves back toward the player.
					attackPhase = 1;
					attackTimer = 15;
					targetPos = (transform.position + (transform.rotation * new Vector3(0, 0, 0.3f)));
				}
			}
		}
	}

	/// <summary>
	/// Does something only while the boss is in the grab lunge (AIPhase 1, attackPhase 6). hand1 is
	/// untagged first so the same grab can't trigger again, and the player is then attached to the
	/// hand with a fixed local pose.
	/// </summary>
	public  virtual void GotPlayer(){
		if ((AIPhase == 1)) {
			if ((attackPhase == 6)) {
				AIPhase = 1;
				attackPhase = 7;
				attackTimer = 50;
				hand1.tag = "Untagged";
				playerChar.transform.parent = hand1.transform;
				playerChar.transform.localEulerAngles = new Vector3(0, 85, 185);
				playerChar.transform.localPosition = new Vector3((-0.2f), (-0.2f), (-0.3f));
			}
		}
	}

	/// <summary>
	/// For each transform under eyes that has a ParticleSystem, eyes itself included, spawns a
	/// glowEyeSparkle1 parented to it so the sparkle follows the eyes.
	/// </summary>
	public  virtual void Sparkle(){
		int  s;
		s = 0;
 		int  sn;
		sn = ((Component[]) eyes.GetComponentsInChildren(typeof(Transform))).Length;
		for (; (s < sn); ++s) {
			if (((ParticleSystem) ((Transform) eyes.GetComponentsInChildren(typeof(Transform))[s]).GetComponent(typeof(ParticleSystem)))) {
				GameObject  instance;
				instance = (GameObject)Instantiate(glowEyeSparkle1, ((Transform) eyes.GetComponentsInChildren(typeof(Transform))[s]).position, ((Transform) eyes.GetComponentsInChildren(typeof(Transform))[s]).rotation);
				instance.transform.parent = ((Transform) eyes.GetComponentsInChildren(typeof(Transform))[s]);
			}
		}
	}

	public  virtual void PlayStepSound(){
		// Pitch is randomized between 0.4 and 0.6 on each call, so repeated steps don't sound
		// identical.
		stepAudio.pitch = Random.Range(0.4f, 0.6f);
		stepAudio.volume = 0.6f;
		stepAudio.Play();
	}

	/// <summary>
	/// Can override any state, so it also clears both damage tags to stop a strike that was cut off
	/// from dealing damage.
	/// </summary>
	public  virtual void Backdash(){
		AIPhase = 1;
		attackPhase = 4;
		attackTimer = 70;
		rendObj2.tag = "Untagged";
		hand1.tag = "Untagged";
	}

	/// <summary>
	/// Called every frame after AIRoutine and mirrors the current state in the animation. Repeated
	/// CrossFade calls to the clip already playing keep it going.
	/// </summary>
	public  virtual void Animate(){
		if ((AIPhase == -1)) {
			if ((attackPhase == -1)) {
				animation.CrossFade("Die", 0.6f);
			}
		}
		if ((AIPhase == 0)) {
			if ((attackPhase == -1)) {
				animation.CrossFade("Idle4");
			}
			if ((attackPhase == 0)) {
				animation.CrossFade("Idle", 0.6f);
			}
			if ((attackPhase == 1)) {
				animation.CrossFade("Walk", 0.6f);
			}
			if ((attackPhase == 2)) {
				animation.CrossFade("Rampage");
			}
		}
		if ((AIPhase == 1)) {
			if ((attackPhase == 0)) {
				animation.CrossFade("Attack1", 0.7f);
			}
			if ((attackPhase == 1)) {
				animation.CrossFade("Attack2L", 0.6f);
			}
			if ((attackPhase == 2)) {
				animation.CrossFade("Attack2R", 0.6f);
			}
			if ((attackPhase == 3)) {
				animation.CrossFade("Attack3", 0.6f);
			}
			if ((attackPhase == 4)) {
				// Once the backdash timer drops below 0 during the wait for the roll, the pose
				// blends back to Idle.
				if ((attackTimer > 0)) {
					animation.CrossFade("Backdash");
				}
				else {
					animation.CrossFade("Idle");
				}
			}
			if ((attackPhase == 5)) {
			}
			if ((attackPhase == 6)) {
				animation.CrossFade("Grab1", 0.6f);
			}
			if ((attackPhase == 7)) {
				animation.CrossFade("Grab2");
			}
			if ((attackPhase == 8)) {
				animation.CrossFade("Grab3");
			}
			if ((attackPhase == 9)) {
				animation.CrossFade("Fireshot");
			}
		}
	}

	public  virtual void OnTriggerEnter(Collider other){
		// Halberd hits count only for a "weapon"-tagged object named aHalberd1, only while
		// hurtTimer is exactly 0, and only while the boss is alive.
		if ((((other.tag == "weapon") && (other.gameObject.name == "aHalberd1")) && (hurtTimer == 0)) && (AIPhase != -1))
		{
			if ((AIPhase == 0)) {
				// The int overload returns 0 to 3, so one time in four an idle or walking boss
				// dodges instead of taking damage and gets 15 units of immunity.
				if ((Mathf.Floor(Random.Range(0, 4)) == 0)) {
					Backdash();
					hurtTimer = 15;
					return;
				}
			}
			float  p;
			// Damage is base times powMod, and the base is chosen by exact equality on
			// weaponEquip. For example, weaponEquip 2.5 with powMod 1.5 removes 90. Any other
			// value removes nothing but still sets immunity and spawns the effect.
			p = ((scrCrusader) playerChar.GetComponent(typeof(scrCrusader))).powMod;
			if ((((scrCrusader) playerChar.GetComponent(typeof(scrCrusader))).weaponEquip == 2)) {
				hitPoints -= (55 * p);
			}
			if ((((scrCrusader) playerChar.GetComponent(typeof(scrCrusader))).weaponEquip == 2.2f)) {
				hitPoints -= (35 * p);
			}
			if ((((scrCrusader) playerChar.GetComponent(typeof(scrCrusader))).weaponEquip == 2.3f)) {
				hitPoints -= (55 * p);
			}
			if ((((scrCrusader) playerChar.GetComponent(typeof(scrCrusader))).weaponEquip == 2.4f)) {
				hitPoints -= (35 * p);
			}
			if ((((scrCrusader) playerChar.GetComponent(typeof(scrCrusader))).weaponEquip == 2.5f)) {
				hitPoints -= (60 * p);
			}
			hurtTimer = 10;
			GameObject  hitEffect;
			hitEffect = (GameObject)Instantiate(enemyHit1Prefab, other.transform.position, other.transform.rotation);
			// The hit effect is parented to the weapon, 0.1 above its origin, so it moves with the
			// weapon.
			hitEffect.transform.parent = other.transform;
			hitEffect.transform.localPosition = new Vector3(0, 0.1f, 0);
		}
		if (((other.tag == "attackTorch") && (hurtTimer == 0)) && (AIPhase != -1)) {
			if ((AIPhase == 1)) {
				// Torch hits are ignored during the grab, hold, throw and fire-shot states.
				if ((attackPhase > 4)) {
					return;
				}
			}
 			// Linecast returns false when no collider lies within 1 unit behind, and only then
 			// does the torch knock the boss into a backdash. The 10 damage applies either way.
 			if (!Physics.Linecast(transform.position, transform.position + (transform.rotation * new Vector3(0, 0, -1)))) {
				Backdash();
			}
			hitPoints -= 10;
			hurtTimer = 10;
			GameObject  hitEffectFire;
			hitEffectFire = (GameObject)Instantiate(enemyHitFire1Prefab, other.transform.position, other.transform.rotation);
			hitEffectFire.transform.parent = other.transform;
			hitEffectFire.transform.localPosition = new Vector3(0, 0.1f, 0);
		}
	}

	public void Main(){
	}
}
