/*
 * Drives one melee enemy. Each frame, Update refreshes the player's position, counts down the hit
 * cooldown and checks for death, then AIRoutine advances a state machine and Animate cross-fades
 * to the clip for the same state. The state is the pair AIPhase and attackPhase: AIPhase -1 is
 * dying, 0 covers waiting, tracking, walking and backdashing, and 1 covers the four attacks.
 * attackTimer counts down inside each state to time its movement, sounds and the window in which
 * rendObj2 carries the "weapon" tag. OnTriggerEnter applies damage from the player's halberd or
 * torch or dodges with Backdash. At zero hit points the body fades out, may leave a scrGargoyleInf
 * behind through a coroutine, and destroys itself.
 */
using System;
using UnityEngine;
using System.Collections;
using Boo.Lang;

[Serializable]
public  class scrGargoyle : MonoBehaviour
{
	public CharacterController charController ;
	
	public Vector3 moveDir;

	public float moveSpeed;

	/// <summary>
	/// State selector read by AIRoutine, Animate and OnTriggerEnter: -1 dying, 0 non-attack states,
	/// 1 attacks; Animate also maps the pair 5/5 to "Idle".
	/// </summary>
	public int AIPhase;
	
	/// <summary>
	/// Sub-state within AIPhase; under AIPhase 0, -3, -2 and -1 are waiting states that only turn
	/// toward the player or wait for proximity.
	/// </summary>
	public float attackPhase;

	/// <summary>
	/// Countdown in frame units scaled by Time.deltaTime * 30; its rate per second differs per
	/// state, for example 0.7 * 30 = 21 per second while tracking.
	/// </summary>
	public float attackTimer;
	
	public int attackType;

	public int garType;
	
	public float hitPoints;

	/// <summary>
	/// 0 means hits are accepted; a positive value counts down at 36 per second and Update snaps it
	/// back to exactly 0, which OnTriggerEnter compares with ==; -1 while dying keeps hits shut
	/// out.
	/// </summary>
	public float hurtTimer;
	
	public Vector3 targetPos;
	
	public GameObject playerChar;
	
	public Vector3 playerPos;

	/// <summary>
	/// Proximity radius for the two wake-up states, widened when the player moves faster than
	/// 0.025.
	/// </summary>
	public float checkDist;

	public GameObject enemyHit1Prefab;
	
	public GameObject enemyHitFire1Prefab;
	
	public GameObject gargoyleInf;

	/// <summary>
	/// Spawn chance out of 10 used by CreateInferno; 3 gives a 30% chance, and 10 or more always
	/// spawns.
	/// </summary>
	public int gargoyleInfChance;
	
	public GameObject spearWeapon;

	public GameObject fireBreath2;

	/// <summary>
	/// Fire-breath spawn point, frozen once attackTimer drops to 21 so the breath stays where it
	/// was aimed while the body backs away.
	/// </summary>
	public Vector3 createPos;
	
	public GameObject rendObj1;

	public GameObject rendObj2;

	/// <summary>
	/// Horn object picked by garType in Start; fades with the body when present.
	/// </summary>
	public GameObject rendObj3;
	
	public AudioClip sfx_swish2;
	
	public AudioClip sfx_fire1;
	
	public AudioClip sfx_step1;
	
	public AudioClip sfx_gargoyle1;

	public AudioSource stepAudio;

	public AudioSource effectAudio;

	public GameObject eyes;

	public GameObject glowEyeSparkle1;

	/// <summary>
	/// Seeds targetPos one unit ahead so the first Lerp-based LookAt starts from the current facing
	/// instead of snapping.
	/// </summary>
	public virtual void  Start (){
		moveSpeed = 0.01f;
		targetPos = transform.position + (transform.rotation * new Vector3 ( 0f,0f,1f));
		SetAnimation ();
		// garType 1-8 and 10-12 select a horn child by path; any other value leaves rendObj3 as
		// set in the inspector. transform.Find returns null for a missing path, so these lines
		// need the path to exist in the model.
		if (garType == 1)
			rendObj3 = transform.Find ("Armature/Master/Spine1/Neck/Head/Horns1").gameObject;
		if (garType == 2)
			rendObj3 = transform.Find ("Armature/Master/Spine1/Neck/Head/Horns2").gameObject;
		if (garType == 3)
			rendObj3 = transform.Find ("Armature/Master/Spine1/Neck/Head/Horns3").gameObject;
		if (garType == 4)
			rendObj3 = transform.Find ("Armature/Master/Spine1/Neck/Head/Horns4").gameObject;
		if (garType == 5)
			rendObj3 = transform.Find ("Armature/Master/Spine1/Neck/Head/Horns5").gameObject;
		if (garType == 6)
			rendObj3 = transform.Find ("Armature/Master/Spine1/Neck/Head/Horns6").gameObject;
		if (garType == 7)
			rendObj3 = transform.Find ("Armature/Master/Spine1/Neck/Head/Horns7").gameObject;
		if (garType == 8)
			rendObj3 = transform.Find ("Armature/Master/Spine1/Neck/Head/Horns8").gameObject;
		if (garType == 10)
			rendObj3 = transform.Find ("Armature/Master/Spine1/Neck/Head/Horns10").gameObject;
		if (garType == 11)
			rendObj3 = transform.Find ("Armature/Master/Spine1/Neck/Head/Horns11").gameObject;
		if (garType == 12)
			rendObj3 = transform.Find ("Armature/Master/Spine1/Neck/Head/Horns12").gameObject;
		if (rendObj3) {
			rendObj3.active = true;
			rendObj3.transform.localScale = new Vector3 (0.7f, 0.7f, 0.7f);
		}
	}

	/// <summary>
	/// Looping clips cover idle and walk. Attack, backdash and death clips use ClampForever, so
	/// they hold their last frame, which is why AIRoutine calls Rewind when it starts an attack or
	/// backdash.
	/// </summary>
	public virtual void  SetAnimation (){
		animation ["Blank"].wrapMode = WrapMode.Loop;
		animation ["Idle"].wrapMode = WrapMode.Loop;
		animation ["Idle2"].wrapMode = WrapMode.Loop;
		animation ["Idle3"].wrapMode = WrapMode.Loop;
		animation ["Walk"].wrapMode = WrapMode.Loop;
		animation ["Attack1"].wrapMode = WrapMode.ClampForever;
		animation ["Attack2"].wrapMode = WrapMode.ClampForever;
		animation ["Attack3"].wrapMode = WrapMode.ClampForever;
		animation ["Attack4"].wrapMode = WrapMode.ClampForever;
		animation ["Backdash"].wrapMode = WrapMode.ClampForever;
		animation ["Die"].wrapMode = WrapMode.ClampForever;
		
		animation ["Idle"].speed = 1.2f;
		animation ["Idle2"].speed = 0.6f;
		animation ["Idle3"].speed = 0.7f;
		animation ["Walk"].speed = 0.8f;
		animation ["Attack1"].speed = 0.6f;
		animation ["Attack2"].speed = 0.455f;
		animation ["Attack3"].speed = 0.375f;
		animation ["Attack4"].speed = 0.5f;
		animation ["Backdash"].speed = 0.9f;
		animation ["Die"].speed = 0.3f;
		
		animation.Stop ();
		animation.Play ("Idle2");
	}

	public virtual void  Update (){
		if (playerChar == null) {
			playerChar = GameObject.FindWithTag ("Player");
		}
		
		// Flattening the player's height to this object's height keeps LookAt and the distance
		// checks horizontal.
		playerPos = playerChar.transform.position;
		playerPos.y = this.transform.position.y;
		// Scaled by deltaTime * 30, so at 30 fps it drops 1.2 per frame; a hurtTimer of 10 blocks
		// hits for about 0.28 seconds.
		if (hurtTimer > 0) {
			hurtTimer -= 1.2f * Time.deltaTime * 30;
		} else {
			if (AIPhase != -1) {
				hurtTimer = 0;
			}
		}
		// The guards make this run once: it sets attackPhase to -1 itself. It also does not fire
		// while attackPhase is already -1 in the waiting state, or while AIPhase is 2.
		if (hitPoints <= 0) {
			if (attackPhase != -1) {
				if (AIPhase != 2) {
					AIPhase = -1;
					attackPhase = -1;
					int i = 0;
					// Untagging every child, including this object, removes every tag-based role
					// from the corpse, such as the "weapon" tag on rendObj2.
					Transform[] components = gameObject.GetComponentsInChildren<Transform> ();
					for (int i_ = components.Length; i < i_; i++) {
						Transform component = components [i];
						(component as Transform).gameObject.tag = "Untagged";
					}
					effectAudio.volume = 0.4f;
					effectAudio.pitch = 0.8f;
					effectAudio.clip = sfx_gargoyle1;
					effectAudio.Play ();
					StartCoroutine (CreateInferno ());
				}
			}
		}
		AIRoutine ();
		Animate ();
	}

	/// <summary>
	/// After 0.7 seconds, Random.Range(0, 10) returns an integer from 0 to 9, so the spawn happens
	/// with probability gargoyleInfChance / 10. The spawned object inherits garType so it can match
	/// this variant.
	/// </summary>
	public virtual IEnumerator  CreateInferno (){
		yield return new WaitForSeconds (0.7f);
		if (UnityEngine.Random.Range (0, 10) < gargoyleInfChance) {
			scrGargoyleInf grgyleinf;
			grgyleinf =  ((GameObject) (Instantiate (gargoyleInf, transform.position + new Vector3 ( 0f,0.03f,0f), transform.rotation))) .GetComponent(typeof(scrGargoyleInf)) as scrGargoyleInf;
			grgyleinf.garType = garType;
		}
	}

	public virtual void  AIRoutine (){
		if (AIPhase == -1) {
			if (attackPhase == -1) {
				// -1 is neither > 0 nor == 0, so Update never resets it while dying and
				// OnTriggerEnter stays closed.
				hurtTimer = -1;
				Destroy (charController);
				if (eyes) {
					Destroy (eyes);
				}
				spearWeapon.tag = "Untagged";
				// Runs every frame while dying. Alpha drops by 0.01 per 30-fps frame, or 0.3 per
				// second, so a fully opaque body takes about 3.3 seconds. The loop ends on the
				// alpha of the first material of the child "theGargoyle1", not of rendObj1 or
				// rendObj2.
				if (transform.Find ("theGargoyle1").renderer.materials [0].color.a > 0) {
					Color tempAlpha0 = rendObj1.renderer.materials [0].color;
					rendObj1.renderer.materials [0].color = tempAlpha0 = new Color (tempAlpha0.r, tempAlpha0.g, tempAlpha0.b, rendObj1.renderer.materials [0].color.a - 0.01f * Time.deltaTime * 30);
					Color tempAlpha1 = rendObj1.renderer.materials [1].color;
					rendObj1.renderer.materials [1].color = tempAlpha1 = new Color (tempAlpha1.r, tempAlpha1.g, tempAlpha1.b, rendObj1.renderer.materials [1].color.a - 0.01f * Time.deltaTime * 30);
					Color tempAlpha2 = rendObj1.renderer.materials [2].color;
					rendObj1.renderer.materials [2].color = tempAlpha2 = new Color (tempAlpha2.r, tempAlpha2.g, tempAlpha2.b, rendObj1.renderer.materials [2].color.a - 0.01f * Time.deltaTime * 30);
					Color tempAlpha3 = rendObj1.renderer.materials [3].color;
					rendObj1.renderer.materials [3].color = tempAlpha3 = new Color (tempAlpha3.r, tempAlpha3.g, tempAlpha3.b, rendObj1.renderer.materials [3].color.a - 0.01f * Time.deltaTime * 30);
					
					Color tempAlpha4 = rendObj2.renderer.materials [0].color;
					rendObj2.renderer.materials [0].color = tempAlpha4 = new Color (tempAlpha4.r, tempAlpha4.g, tempAlpha4.b, rendObj2.renderer.materials [0].color.a - 0.01f * Time.deltaTime * 30);
					Color tempAlpha5 = rendObj2.renderer.materials [1].color;
					rendObj2.renderer.materials [1].color = tempAlpha5 = new Color (tempAlpha5.r, tempAlpha5.g, tempAlpha5.b, rendObj2.renderer.materials [1].color.a - 0.01f * Time.deltaTime * 30);
					Color tempAlpha6 = rendObj2.renderer.materials [2].color;
					rendObj2.renderer.materials [2].color = tempAlpha6 = new Color (tempAlpha6.r, tempAlpha6.g, tempAlpha6.b, rendObj2.renderer.materials [2].color.a - 0.01f * Time.deltaTime * 30);
					if (rendObj3) {
						Color tempAlpha7 = rendObj3.renderer.materials [0].color;
						rendObj3.renderer.materials [0].color = tempAlpha7 = new Color (tempAlpha7.r, tempAlpha7.g, tempAlpha7.b, rendObj3.renderer.materials [0].color.a - 0.01f * Time.deltaTime * 30);
					}
				} else {
					Destroy (gameObject);
				}
			}
		}
		// Every movement state below uses the same pattern: moveDir is local and is rotated by
		// TransformDirection. Gravity adds -0.05 to y per frame, not scaled by time, while
		// airborne, and clears y on the ground.
		if (AIPhase == 0) {
			// Waiting state: rendObj2 keeps the "weapon" tag until the player comes within
			// checkDist of a point checkDist / 2.5 ahead. For example, a running player gives a
			// 1.2 radius around a point 0.48 in front.
			if (attackPhase == -3) {
				moveDir.x = 0;
				moveDir.z = 0;
				moveSpeed = 0.01f;
				if (!charController.isGrounded) {
					moveDir.y = moveDir.y - 0.05f;
				} else {
					moveDir.y = 0;
				}
				charController.Move (transform.TransformDirection (moveDir) * moveSpeed * Time.deltaTime * 30);
				if (((playerChar.GetComponent(typeof(scrCrusader)) as scrCrusader)).moveSpeed > 0.025f) {
					checkDist = 1.2f;
				} else {
					checkDist = 0.8f;
				}
				if (Vector3.Distance (((transform.position + (transform.rotation * new Vector3 ( 0f,0f,checkDist / 2.5f)))), playerChar.transform.position) < checkDist) {
					rendObj2.tag = "Untagged";
					AIPhase = 0;
					attackPhase = 0;
					attackTimer = 5;
					targetPos = transform.position + (transform.rotation * new Vector3 ( 0f,0f,0.1f));
					// The return skips the tracking block for this frame; the -1 wake-up below has
					// no return, so tracking runs in the same frame.
					return;
				} else {
					rendObj2.tag = "weapon";
				}
			}

			if (attackPhase == -2) {
				// Lerping targetPos at rate 2 per second makes the turn toward the player gradual
				// rather than instant.
				targetPos = Vector3.Lerp (targetPos, playerPos, Time.deltaTime * 2);
				targetPos.y = this.transform.position.y;
				transform.LookAt (targetPos);
				moveDir.x = 0;
				moveDir.z = 0;
				moveSpeed = 0.01f;
				if (!charController.isGrounded) {
					moveDir.y = moveDir.y - 0.05f;
				} else {
					moveDir.y = 0;
				}
				charController.Move (transform.TransformDirection (moveDir) * moveSpeed * Time.deltaTime * 30);
			}

			if (attackPhase == -1) {
				moveDir.x = 0;
				moveDir.z = 0;
				moveSpeed = 0.01f;
				if (!charController.isGrounded) {
					moveDir.y = moveDir.y - 0.05f;
				} else {
					moveDir.y = 0;
				}
				charController.Move (transform.TransformDirection (moveDir) * moveSpeed * Time.deltaTime * 30);
				if (((playerChar.GetComponent(typeof(scrCrusader)) as scrCrusader)).moveSpeed > 0.025f) {
					checkDist = 2.3f;
				} else {
					checkDist = 1.4f;
				}
				if (Vector3.Distance (((transform.position + (transform.rotation * new Vector3 ( 0f,0f,checkDist / 2.5f)))), playerChar.transform.position) < checkDist) {
					AIPhase = 0;
					attackPhase = 0;
					attackTimer = 5;
					targetPos = transform.position + (transform.rotation * new Vector3 ( 0f,0f,0.1f));
				}
			}

			if (attackPhase == 0) {
				targetPos = Vector3.Lerp (targetPos, playerPos, Time.deltaTime * 2);
				targetPos.y = this.transform.position.y;
				transform.LookAt (targetPos);
				moveDir.x = 0;
				moveDir.z = 0;
				moveSpeed = 0.01f;
				if (!charController.isGrounded) {
					moveDir.y = moveDir.y - 0.05f;
				} else {
					moveDir.y = 0;
				}
				charController.Move (transform.TransformDirection (moveDir) * moveSpeed * Time.deltaTime * 30);
				attackTimer -= 0.7f * Time.deltaTime * 30;
				// Integer Random.Range(0, 4) yields 0 to 3 evenly, so Floor changes nothing. 0
				// starts Attack1, 1 Attack2, 2 Attack3 (fire) only when farther than 1.1, and 3 a
				// backdash. A 2 roll too close to the player falls through and retries after
				// attackTimer = 5.
				if (Vector3.Distance (transform.position, playerPos) < 1.6f) {
					if (attackTimer < 0) {
						float attackRand = Mathf.Floor (UnityEngine.Random.Range (0, 4));
						if (attackRand == 0) {
							AIPhase = 1;
							attackPhase = 0;
							attackTimer = 40;
							animation.Rewind ("Attack1");
							return;
						}
						if (attackRand == 1) {
							AIPhase = 1;
							attackPhase = 1;
							attackTimer = 40;
							animation.Rewind ("Attack2");
							return;
						}
						if (attackRand == 2) {
							if (Vector3.Distance (transform.position, playerPos) > 1.1f) {
								AIPhase = 1;
								attackPhase = 2;
								attackTimer = 40;
								animation.Rewind ("Attack3");
								Sparkle ();
								return;
							}
						}
						if (attackRand == 3) {
							Backdash ();
							return;
						}
						attackTimer = 5;
					}
				}
				// Beyond 1.5 the enemy switches to walking. Because these ifs run in sequence, the
				// walk block below also executes in this same frame.
				if (Vector3.Distance (transform.position, playerPos) > 1.5f) {
					attackPhase = 1;
					attackTimer = 10;
				}
			}
			if (attackPhase == 1) {
				targetPos = Vector3.Lerp (targetPos, playerPos, Time.deltaTime * 2.5f);
				targetPos.y = this.transform.position.y;
				transform.LookAt (targetPos);
				moveDir.x = 0;
				moveDir.z = 1;
				moveSpeed = 0.025f;
				if (!charController.isGrounded) {
					moveDir.y = moveDir.y - 0.05f;
				} else {
					moveDir.y = 0;
				}
				charController.Move (transform.TransformDirection (moveDir) * moveSpeed * Time.deltaTime * 30);
				attackTimer -= 1 * Time.deltaTime * 30;
				// After each 8-unit wait within 2.5, there is a one-in-three roll for the Attack4
				// charge, which needs more than 1.2 of distance. Below 1 the enemy returns to
				// tracking, so the 1 to 1.5 band keeps whichever state it was in.
				if (Vector3.Distance (transform.position, playerPos) < 2.5f) {
					if (attackTimer < 0) {
						if (Mathf.Floor (UnityEngine.Random.Range (0, 3)) == 0) {
							if (Vector3.Distance (transform.position, playerPos) > 1.2f) {
								AIPhase = 1;
								attackPhase = 3;
								attackTimer = 40;
								animation.Rewind ("Attack4");
								return;
							}
						}
						attackTimer = 8;
					}
				}
				if (Vector3.Distance (transform.position, playerPos) < 1) {
					AIPhase = 0;
					attackPhase = 0;
					attackTimer = 5;
				}
			}
			// Backdash state: Backdash sets the timer to 20 and it drops 30 per second. The enemy
			// faces the player above 15, slides back below 15, and returns to tracking below -5,
			// about 0.83 seconds in all.
			if (attackPhase == 2) {
				moveDir.x = 0;
				moveDir.z = 0;
				if (attackTimer < 15) {
					moveDir.z = -1.5f;
				}
				moveSpeed = 0.03f;
				if (attackTimer > 15) {
					targetPos = Vector3.Lerp (targetPos, playerPos, Time.deltaTime * 3);
					targetPos.y = this.transform.position.y;
					transform.LookAt (targetPos);
				}
				if (!charController.isGrounded) {
					moveDir.y = moveDir.y - 0.05f;
				} else {
					moveDir.y = 0;
				}
				charController.Move (transform.TransformDirection (moveDir) * moveSpeed * Time.deltaTime * 30);
				attackTimer -= 1 * Time.deltaTime * 30;
				if (attackTimer < -5) {
					AIPhase = 0;
					attackPhase = 0;
					attackTimer = 10;
					targetPos = transform.position + (transform.rotation * new Vector3 ( 0f,0f,0.1f));
				}
			}
		}
		//Attack phases
		if (AIPhase == 1) {
			// Attack1: the timer starts at 40 and drops 36 per second. The enemy steps back above
			// 20 and lunges between 20 and 18. The lunge stops early when closer than 1.1, and
			// always below 12.
			if (attackPhase == 0) {
				moveDir.x = 0;
				if (attackTimer > 20) {
					moveDir.z = -1;
				}
				if (attackTimer < 20) {
					if (attackTimer > 18) {
						moveDir.z = 2.5f;
					}
				}
				if (attackTimer < 12) {
					moveDir.z = 0f;
				}
				if (attackTimer < 16) {
					if (Vector3.Distance (transform.position, playerPos) < 1.1f) {
						moveDir.z = 0f;
					}
				}
				moveSpeed = 0.03f;
				if (attackTimer > 13) {
					targetPos = Vector3.Lerp (targetPos, playerPos, Time.deltaTime * 5);
					targetPos.y = this.transform.position.y;
					transform.LookAt (targetPos);
				}
				if (!charController.isGrounded) {
					moveDir.y = moveDir.y - 0.05f;
				} else {
					moveDir.y = 0;
				}
				charController.Move (transform.TransformDirection (moveDir) * moveSpeed * Time.deltaTime * 30);
				attackTimer -= 1.2f * Time.deltaTime * 30;
				// rendObj2 carries the "weapon" tag from 18 down to 8, which is the attack's
				// damage window.
				if (attackTimer < 18) {
					rendObj2.tag = "weapon";
				}
				if (attackTimer < 8) {
					rendObj2.tag = "Untagged";
				}
				// The swish plays when the timer first enters 21 to 23, and the clamp to 21 moves
				// it out of that window so the sound does not repeat.
				if (attackTimer < 23) {
					if (attackTimer > 21) {
						effectAudio.volume = 0.25f;
						effectAudio.pitch = 0.8f;
						effectAudio.clip = sfx_swish2;
						effectAudio.Play ();
						attackTimer = 21;
					}
				}
				if (attackTimer < 0) {
					attackTimer = 12;
					attackPhase = 0;
					AIPhase = 0;
					targetPos = transform.position + (transform.rotation * new Vector3 ( 0f,0f,0.1f));
				}
			}
			// Attack2: the timer starts at 40 and drops 27.3 per second; the lunge is at 1.6
			// between 18 and 16, and the damage window runs from 16 to 8.
			if (attackPhase == 1) {
				moveDir.x = 0;
				if (attackTimer > 18) {
					moveDir.z = 0;
				}
				if (attackTimer < 18) {
					if (attackTimer > 16) {
						moveDir.z = 1.6f;
					}
				}
				if (attackTimer < 12) {
					moveDir.z = 0f;
				}
				if (attackTimer < 16) {
					if (Vector3.Distance (transform.position, playerPos) < 1) {
						moveDir.z = 0f;
					}
				}
				moveSpeed = 0.03f;
				if (attackTimer > 13) {
					targetPos = Vector3.Lerp (targetPos, playerPos, Time.deltaTime * 5);
					targetPos.y = this.transform.position.y;
					transform.LookAt (targetPos);
				}
				if (!charController.isGrounded) {
					moveDir.y = moveDir.y - 0.05f;
				} else {
					moveDir.y = 0;
				}
				charController.Move (transform.TransformDirection (moveDir) * moveSpeed * Time.deltaTime * 30);
				attackTimer -= 0.91f * Time.deltaTime * 30;
				if (attackTimer < 16) {
					rendObj2.tag = "weapon";
				}
				if (attackTimer < 8) {
					rendObj2.tag = "Untagged";
				}
				if (attackTimer < 24) {
					if (attackTimer > 22) {
						effectAudio.volume = 0.25f;
						effectAudio.pitch = 0.8f;
						effectAudio.clip = sfx_swish2;
						effectAudio.Play ();
						attackTimer = 22;
					}
				}
				// Passing through 5 to 7 once, the timer jumps to 2 so this roll cannot repeat. A
				// one-in-three result chains into Attack1 with a fresh timer of 40, but without
				// the Rewind used when Attack1 starts from tracking.
				if (attackTimer < 7) {
					if (attackTimer > 5) {
						attackTimer = 2;
						if (Mathf.Floor (UnityEngine.Random.Range (0, 3)) == 0) {
							AIPhase = 1;
							attackPhase = 0;
							attackTimer = 40;
							return;
						}
					}
				}
				if (attackTimer < -4) {
					attackTimer = 12;
					attackPhase = 0;
					AIPhase = 0;
					targetPos = transform.position + (transform.rotation * new Vector3 ( 0f,0f,0.1f));
				}
			}
			// Attack3: aim and spawn point track the player above 21. While the timer is between
			// 19 and 13, a fireBreath2 is spawned every frame, so the count depends on frame rate:
			// 6 units at 22.5 per second is about 8 instances at 30 fps.
			if (attackPhase == 2) {
				moveDir.x = 0;
				moveDir.z = 0;
				if (attackTimer < 22) {
					if (attackTimer > 4) {
						moveDir.z = -1;
					}
				}
				moveSpeed = 0.03f;
				if (attackTimer > 21) {
					targetPos = Vector3.Lerp (targetPos, playerPos, Time.deltaTime * 2);
					targetPos.y = this.transform.position.y;
					transform.LookAt (targetPos);
					createPos = transform.position + (transform.rotation * new Vector3 ( 0f,0.05f,0.05f));
				}
				if (attackTimer < 19) {
					if (attackTimer > 13) {
						Instantiate (fireBreath2, createPos, this.transform.rotation);
					}
				}
				if (attackTimer < 23) {
					if (attackTimer > 21) {
						effectAudio.volume = 0.03f;
						effectAudio.pitch = 0.9f;
						effectAudio.clip = sfx_fire1;
						effectAudio.Play ();
						attackTimer = 21;
					}
				}
				if (!charController.isGrounded) {
					moveDir.y = moveDir.y - 0.05f;
				} else {
					moveDir.y = 0;
				}
				charController.Move (transform.TransformDirection (moveDir) * moveSpeed * Time.deltaTime * 30);
				attackTimer -= 0.75f * Time.deltaTime * 30;
				if (attackTimer < 0) {
					AIPhase = 0;
					attackPhase = 0;
					attackTimer = 15;
					targetPos = transform.position + (transform.rotation * new Vector3 ( 0f,0f,0.1f));
				}
			}
			if (attackPhase == 3) {
				// Works because the switch into this state returns before any decrement, so the
				// next frame sees exactly 40 once. Above 22, moveDir.z is not assigned here, so it
				// keeps its value from the walk state (1).
				if (attackTimer == 40) {
					effectAudio.volume = 0.6f;
					effectAudio.pitch = 1.2f;
					effectAudio.clip = sfx_gargoyle1;
					effectAudio.Play ();
				}
				moveDir.x = 0;
				if (attackTimer < 22) {
					moveDir.z = 0;
				}
				if (attackTimer < 22) {
					if (attackTimer > 20) {
						// 4.5 at moveSpeed 0.04 is a short burst of 0.18 per 30-fps frame between
						// 22 and 20, stopped early when within 1 of the player.
						moveDir.z = 4.5f;
					}
				}
				if (attackTimer < 16) {
					moveDir.z = 0f;
				}
				if (attackTimer < 20) {
					if (Vector3.Distance (transform.position, playerPos) < 1) {
						moveDir.z = 0f;
					}
				}
				moveSpeed = 0.04f;
				if (attackTimer > 18) {
					targetPos = Vector3.Lerp (targetPos, playerPos, Time.deltaTime * 5);
					targetPos.y = this.transform.position.y;
					transform.LookAt (targetPos);
				}
				if (!charController.isGrounded) {
					moveDir.y = moveDir.y - 0.05f;
				} else {
					moveDir.y = 0;
				}
				charController.Move (transform.TransformDirection (moveDir) * moveSpeed * Time.deltaTime * 30);
				attackTimer -= 1 * Time.deltaTime * 30;
				if (attackTimer < 22) {
					rendObj2.tag = "weapon";
				}
				if (attackTimer < 12) {
					rendObj2.tag = "Untagged";
				}
				if (attackTimer < 20) {
					if (attackTimer > 18) {
						effectAudio.volume = 0.6f;
						effectAudio.pitch = 0.6f;
						effectAudio.clip = sfx_swish2;
						effectAudio.Play ();
						attackTimer = 18;
					}
				}
				if (attackTimer < -5) {
					attackTimer = 12;
					attackPhase = 0;
					AIPhase = 0;
					targetPos = transform.position + (transform.rotation * new Vector3 ( 0f,0f,0.1f));
				}
			}
		}
	}

	public virtual void  PlayStepSound (){
		stepAudio.clip = sfx_step1;
		stepAudio.pitch = UnityEngine.Random.Range (0.5f, 0.7f);
		stepAudio.volume = 0.8f;
		stepAudio.Play ();
	}

	/// <summary>
	/// Adds a glowEyeSparkle1 instance to every transform under eyes that has a ParticleSystem;
	/// GetComponentsInChildren includes eyes itself. Parenting makes each instance follow the eye
	/// it was placed on.
	/// </summary>
	public virtual void  Sparkle (){	
		int i = 0;
		Transform[] components = eyes.GetComponentsInChildren<Transform> ();
		for (int i_ = components.Length; i < i_; i++) {
			Transform component = components [i];
			if ((component as Transform).GetComponent(typeof(ParticleSystem))) {
				Transform particle;
				particle = ((GameObject)(Instantiate (glowEyeSparkle1, ((component as Transform)).position, ((component as Transform)).rotation))).transform;
				particle.parent = (component as Transform);
			}
		}
	}
	
	/// <summary>
	/// Called every frame after AIRoutine, so the clip always follows the current state pair;
	/// repeated CrossFade calls to the already playing clip keep it going.
	/// </summary>
	public virtual void  Animate (){
		if (AIPhase == -1) {
			if (attackPhase == -1) {
				animation.CrossFade ("Die", 0.4f);
			}
		}
		if (AIPhase == 0) {
			if (attackPhase == -3) {
				animation.CrossFade ("Idle3");
			}
			if (attackPhase == -2) {
				animation.CrossFade ("Idle2");
			}
			if (attackPhase == -1) {
				animation.CrossFade ("Idle2");
			}
			if (attackPhase == 0) {
				animation.CrossFade ("Idle2");
			}
			if (attackPhase == 1) {
				animation.CrossFade ("Walk");
			}
			if (attackPhase == 2) {
				animation.CrossFade ("Backdash");
			}
		}
		//Attack phases
		if (AIPhase == 1) {
			if (attackPhase == 0) {
				animation.CrossFade ("Attack1");
			}
			if (attackPhase == 1) {
				animation.CrossFade ("Attack2");
			}
			if (attackPhase == 2) {
				animation.CrossFade ("Attack3");
			}
			if (attackPhase == 3) {
				animation.CrossFade ("Attack4");
			}
		}
		if (AIPhase == 5) {
			if (attackPhase == 5) {
				animation.CrossFade ("Idle");
			}
		}
	}

	/// <summary>
	/// Can interrupt any state, including an attack. Clearing rendObj2's tag ends any open damage
	/// window; the movement itself is done by the AIPhase 0 / attackPhase 2 block.
	/// </summary>
	public virtual void  Backdash (){
		AIPhase = 0;
		attackPhase = 2;
		attackTimer = 20;
		effectAudio.clip = sfx_swish2;
		effectAudio.pitch = 0.5f;
		effectAudio.volume = 0.1f;
		effectAudio.Play ();
		animation.Rewind ("Backdash");
		rendObj2.tag = "Untagged";
	}

	/// <summary>
	/// Hits count only when the weapon object is named "aHalberd1" or tagged "attackTorch",
	/// hurtTimer is exactly 0 and the enemy is not dying.
	/// </summary>
	public virtual void  OnTriggerEnter ( Collider other  ){
		if (other.tag == "weapon") {
			if (other.gameObject.name == "aHalberd1") {
				if (hurtTimer == 0) {
					if (AIPhase != -1) {
						if (AIPhase == 0) {
							// While walking or backdashing, integer Random.Range(0, 5) gives a 1
							// in 5 dodge. The dodge needs a clear Linecast one unit behind, takes
							// no damage and sets a longer 15 cooldown.
							if (attackPhase > 0) {
								if (Mathf.Floor (UnityEngine.Random.Range (0, 5)) == 0) {
									if (!Physics.Linecast (this.transform.position, this.transform.position + (transform.rotation * new Vector3 ( 0f,0f,-1f)))) {
										Backdash ();
										hurtTimer = 15;
										return;
									}
								}
							}
						}
						// For weaponEquip 2 or 2.3 there is a second roll. The float
						// Random.Range(0, 2.5) floors to 0 when below 1, roughly a 40% dodge.
						if ((playerChar.GetComponent(typeof(scrCrusader)) as scrCrusader).weaponEquip == 2 || 
						    (playerChar.GetComponent(typeof(scrCrusader)) as scrCrusader).weaponEquip == 2.3f) {
							if (AIPhase == 0) {
								if (attackPhase > 0) {
									if (Mathf.Floor (UnityEngine.Random.Range (0, 2.5f)) == 0) {
										if (!Physics.Linecast (this.transform.position, this.transform.position + (transform.rotation * new Vector3 ( 0f,0f,-1f)))) {
											Backdash ();
											hurtTimer = 15;
											return;
										}
									}
								}
							}
						}
						// Base damage by weaponEquip: 2 and 2.3 deal 45, 2.2 and 2.4 deal 20, 2.5
						// deals 30, each times powMod; with powMod 1.5, weapon 2 removes 67.5. Any
						// other value deals nothing but still sets the cooldown and spawns the hit
						// effect.
						float powMod = (playerChar.GetComponent(typeof(scrCrusader)) as scrCrusader).powMod;
						if ((playerChar.GetComponent(typeof(scrCrusader)) as scrCrusader).weaponEquip == 2) {
							hitPoints -= 45 * powMod;
						}
						if ((playerChar.GetComponent(typeof(scrCrusader)) as scrCrusader).weaponEquip == 2.2f) {
							hitPoints -= 20 * powMod;
						}
						if ((playerChar.GetComponent(typeof(scrCrusader)) as scrCrusader).weaponEquip == 2.3f) {
							hitPoints -= 45 * powMod;
						}
						if ((playerChar.GetComponent(typeof(scrCrusader)) as scrCrusader).weaponEquip == 2.4f) {
							hitPoints -= 20 * powMod;
						}
						if ((playerChar.GetComponent(typeof(scrCrusader)) as scrCrusader).weaponEquip == 2.5f) {
							hitPoints -= 30 * powMod;
						}
						hurtTimer = 10;
						GameObject clone1;
						clone1 = (GameObject) Instantiate (enemyHit1Prefab, other.transform.position, other.transform.rotation);
						clone1.transform.parent = other.transform;
						clone1.transform.localPosition = new Vector3 ( 0f,0.05f,0f);
						// A hit wakes the proximity-waiting state directly into tracking and
						// clears its "weapon" tag.
						if (AIPhase == 0) {
							if (attackPhase == -3) {
								attackPhase = 0;
								rendObj2.tag = "Untagged";
							}
						}
					}
				}
			}
		}
		if (other.tag == "attackTorch") {
			if (hurtTimer == 0) {
				if (AIPhase != -1) {
					// Torch hits are ignored during Attack2; otherwise they always force a
					// backdash and deal a flat 10 regardless of powMod.
					if (AIPhase == 1) {
						if (attackPhase == 1) {
							return;
						}
					}
					Backdash ();
					hitPoints -= 10;
					hurtTimer = 10;
					GameObject clone1;
					clone1 = (GameObject) Instantiate (enemyHitFire1Prefab, other.transform.position, other.transform.rotation);
					clone1.transform.parent = other.transform;
					clone1.transform.localPosition = new Vector3 ( 0f,0.1f,0f);
				}
			}
		}
	}

	public virtual void  Main (){
	}
}
