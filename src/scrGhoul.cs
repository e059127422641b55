/*
 * Drives one melee enemy in Unity. Each frame, Update refreshes the player's position and the
 * hit-immunity timer and handles death. It then runs AIRoutine, which moves the enemy and picks
 * its next action, and Animate, which cross-fades to the clip for the resulting state. Behaviour
 * is a state machine keyed by AIPhase and, within each AIPhase, by attackPhase, and scared selects
 * a variant of each state. attackTimer counts down in 30 fps frame units and drives transitions,
 * hitbox windows and sound cues. OnTriggerEnter applies damage from the player's weapons and
 * torches, and Backdash is the dodge entry shared by the hit handler and the AI.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class scrGhoul : MonoBehaviour {
	
	public CharacterController charController;
	/// <summary>
	/// Local-space movement direction. The x and z parts are set per state and y accumulates
	/// gravity; every Move call rotates the whole vector by the transform and scales it by
	/// moveSpeed.
	/// </summary>
	public Vector3 moveDir;
	/// <summary>
	/// Distance per 30 fps frame per unit of moveDir. For example, 0.02 with moveDir.z of 1 covers
	/// 0.02*30 = 0.6 units per second.
	/// </summary>
	public float moveSpeed;
	
	/// <summary>
	/// Point the enemy turns toward. It is eased toward playerPos each frame rather than snapped to
	/// it, so turning lags behind the player.
	/// </summary>
	public Vector3 targetPos;
	
	/// <summary>
	/// Top-level state: -1 is dying, 0 covers idle, walking and backdash, 1 is attacking, and 2 is
	/// the rendObj5 variant. AIRoutine, Animate and OnTriggerEnter all branch on this together with
	/// attackPhase.
	/// </summary>
	public int AIPhase;
	public int attackPhase;
	/// <summary>
	/// Countdown in 30 fps frames, so 35 is about 1.17 s. Its meaning depends on the state: it can
	/// be the wait before the next decision or the position within an attack swing.
	/// </summary>
	public float attackTimer;
	
	/// <summary>
	/// Variant selector, with values -1, 0, 1 and 2 used. Values above 0 make the enemy keep its
	/// distance and back away from the player. A value of 1 also rules out the left and right
	/// swings, and 2 makes expired timers wait instead of acting.
	/// </summary>
	public int scared;
	
	/// <summary>
	/// Speed multiplier applied to timers, turning and some animation speeds. Start replaces 0 with
	/// 1, because 0 would freeze all of them.
	/// </summary>
	public float slowMod;
	
	public GameObject playerChar;
	public Vector3 playerPos;
	/// <summary>
	/// Radius of the wake-up check, measured from a point checkDist/2.5 ahead of the enemy, so
	/// detection reaches farther in front than behind.
	/// </summary>
	public float checkDist;
	
	public float hitPoints;
	/// <summary>
	/// Hit immunity: OnTriggerEnter accepts hits only while this is exactly 0. Update lowers it by
	/// 1.2 per frame, so a value of 10 gives about 9 frames of immunity. The negative values
	/// AIRoutine rewrites every frame (the dormant -2 state and dying) keep hits out.
	/// </summary>
	public float hurtTimer;
	
	/// <summary>
	/// Hit points of rendObj4. While rendObj4 exists and scared is 0 or 1, hits from weaponEquip 2
	/// or 2.3 come off this instead of hitPoints.
	/// </summary>
	public float chainHP;
	
	public GameObject enemyHit1Prefab;
	public GameObject enemyHitFire1Prefab;
	public GameObject blockStrike1Prefab;
	
	public GameObject dustStrike3Prefab;
	
	public GameObject ghoulInf;
	/// <summary>
	/// Chance out of 10 that CreateInferno spawns ghoulInf on death: 3 gives 30%, 0 never spawns it
	/// and 10 or more always does.
	/// </summary>
	public int ghoulInfChance;
	
	/// <summary>
	/// A hand damages the player only while its tag is "weapon". Attacks set the tag for a timer
	/// window, and Backdash, death and the loss of rendObj4 clear it.
	/// </summary>
	public GameObject hand1, hand2;
	
	public AudioSource stepAudio, effectAudio;
	public AudioClip sfx_step1, sfx_growl1, sfx_swish2;
	
	public GameObject eyes, horns;
	/// <summary>
	/// rendObj needs at least six materials for the death fade. The presence of rendObj4 and
	/// rendObj5 switches on extra behaviour in OnTriggerEnter and in AIPhase 2.
	/// </summary>
	public GameObject rendObj, rendObj2, rendObj3, rendObj4, rendObj5;
	
	public virtual void Start () {
		if (slowMod == 0) {
			slowMod = 1;
		}
		moveSpeed = 0.01f;
		// Placing targetPos one unit straight ahead means the first LookAt keeps the enemy's
		// current facing.
		targetPos = transform.position+transform.rotation*new Vector3(0,0,1);
		SetAnimation();
	}
	
	/// <summary>
	/// Sets the wrap mode and playback speed of every clip. The swing clips are scaled by slowMod
	/// so they stay in step with the swing timers, which AIRoutine also lowers by slowMod per
	/// frame.
	/// </summary>
	public virtual void SetAnimation (){
		animation["Blank"].wrapMode = WrapMode.Loop;
		animation["Idle"].wrapMode = WrapMode.Loop;
		animation["IdleCower"].wrapMode = WrapMode.Loop;
		animation["WalkCower"].wrapMode = WrapMode.Loop;
		animation["Backdash"].wrapMode = WrapMode.Once;
		animation["Die"].wrapMode = WrapMode.Once;
		animation["Attack1L"].wrapMode = WrapMode.Once;
		animation["Attack1R"].wrapMode = WrapMode.Once;
		animation["Attack2"].wrapMode = WrapMode.Once;
		animation["Run"].wrapMode = WrapMode.Loop;
		
		animation["AttackInf1L"].wrapMode = WrapMode.Once;
		animation["AttackInf1R"].wrapMode = WrapMode.Once;
		animation["IdleInf"].wrapMode = WrapMode.Loop;
		animation["WalkInf"].wrapMode = WrapMode.Loop;
		animation["DieInf"].wrapMode = WrapMode.Once;
		animation["BackdashInf"].wrapMode = WrapMode.Once;
		
		animation["IdlePaint"].wrapMode = WrapMode.Loop;
		animation["WalkPaint"].wrapMode = WrapMode.Loop;
		animation["AttackPaint"].wrapMode = WrapMode.Once;
		
				
		// Negative speeds play WalkCower and WalkPaint in reverse. Animate later overwrites
		// WalkPaint's speed to suit each state.
		animation["WalkCower"].speed = -0.7f;
		animation["Idle"].speed = 0.7f;
		animation["IdleCower"].speed = 0.7f;
		animation["Backdash"].speed = 1.5f;
		animation["Die"].speed = 0.4f;
		animation["Attack1L"].speed = 0.63f*slowMod;
		animation["Attack1R"].speed = 0.63f*slowMod;
		animation["Attack2"].speed = 0.5f;
		animation["Run"].speed = 0.7f;
		
		animation["IdleInf"].speed = 0.7f;
		animation["WalkInf"].speed = 0.7f*slowMod;
		animation["AttackInf1L"].speed = 0.63f*slowMod;
		animation["AttackInf1R"].speed = 0.63f*slowMod;
		animation["DieInf"].speed = 0.7f;
		animation["BackdashInf"].speed = 1.5f;
		
		animation["IdlePaint"].speed = 0.7f;
		animation["WalkPaint"].speed = -0.7f;
		animation["AttackPaint"].speed = 0.63f;
		
		// Stop clears any clip started earlier so that Idle begins cleanly.
		animation.Stop();
		animation.Play("Idle");
		
	}
	
	/// <summary>
	/// Frame order matters: refresh the player, count down immunity and handle death, then
	/// AIRoutine changes the state and Animate reads the new state in the same frame.
	/// </summary>
	public virtual void Update () {
		if (playerChar == null) {
			// A Player-tagged object must exist, since the next line reads its transform.
			playerChar = GameObject.FindWithTag("Player");
		}
		playerPos = playerChar.transform.position;
		// Setting the player's height to the enemy's own makes every distance check and LookAt
		// ignore vertical offset.
		playerPos.y = transform.position.y;
		
		if (hurtTimer > 0) {
			// A step of x*Time.deltaTime*30 means x per frame at 30 fps, so timing does not depend
			// on the frame rate.
			hurtTimer -= 1.2f*Time.deltaTime*30;
		} else {
			// A non-positive timer snaps back to exactly 0, the value OnTriggerEnter requires.
			// Dying enemies are excluded so that AIRoutine's negative value stays.
			if (AIPhase!=-1) {
				hurtTimer = 0;
			}
		}
		
		// The AIPhase check makes this block run once. After it, the enemy is in the -1/-1
		// state that AIRoutine fades out.
		if (hitPoints <= 0 && AIPhase!=-1) {
			AIPhase = -1;
			attackPhase = -1;
			// Untags the enemy and every child, so no tag-based check elsewhere matches any of its
			// parts any more.
			for (int i=0, childrenCount = this.gameObject.GetComponentsInChildren(typeof (Transform)).Length; i < childrenCount; i++) { 
        		Transform childTr = (Transform) this.gameObject.GetComponentsInChildren(typeof (Transform))[i];
        		childTr.gameObject.tag = "Untagged";
    		}
    		
    		effectAudio.volume = 0.15f;
			effectAudio.pitch = 0.6f;
			effectAudio.clip = sfx_growl1;
    		effectAudio.Play();
    		
    		
    		// The coroutine delays the spawn 0.7 s without pausing the death fade.
    		StartCoroutine(CreateInferno());
		}
		AIRoutine();
		
		Animate();	
	}
	
	public virtual IEnumerator CreateInferno (){
		yield return new WaitForSeconds (0.7f);
		// The integer Random.Range returns 0 to 9, so the roll succeeds for exactly ghoulInfChance
		// of the ten values.
		if (Random.Range(0, 10) < ghoulInfChance) {
			Instantiate(ghoulInf, (transform.position+new Vector3(0, 0.05f, 0)), transform.rotation);
		}
	}
	
	/// <summary>
	/// Advances the state machine by one frame. Each branch sets moveDir and moveSpeed, applies
	/// gravity and moves through the CharacterController. It then checks distances and attackTimer
	/// to choose the next state. Most transitions return at once, so later branches do not act on
	/// the new state in the same call.
	/// </summary>
	public virtual void AIRoutine () {
		// Always true. It is compared with FireParticle's active flag so that the AIPhase 2 fade
		// runs only once the fire is lit.
		bool isSolid = true;
		Color fadeColor;
		
		if (AIPhase == -1 && attackPhase == -1) {
			// A negative hurtTimer, rewritten every frame, keeps the dying enemy from taking hits.
			hurtTimer = -1;
			
			Destroy(charController);
			if (eyes) {
				Destroy(eyes);
			}
			hand1.tag = "Untagged";
			hand2.tag = "Untagged";
			if (horns) {
				rendObj.renderer.materials[5].shader = rendObj.renderer.materials[2].shader;
			}
			
			// Alpha drops 0.02 per frame, so an opaque material clears in about 50 frames (1.7 s).
			// Only materials[0] is tested, and the whole object is destroyed once it is clear.
			if (rendObj.renderer.materials[0].color.a > 0) {
				fadeColor = rendObj.renderer.materials[0].color;
				fadeColor.a -= 0.02f*Time.deltaTime*30;
				rendObj.renderer.materials[0].color = fadeColor;
				fadeColor = rendObj.renderer.materials[1].color;
				fadeColor.a -= 0.02f*Time.deltaTime*30;
				rendObj.renderer.materials[1].color = fadeColor;
				
				fadeColor = rendObj.renderer.materials[2].color;
				fadeColor.a -= 0.02f*Time.deltaTime*30;
				rendObj.renderer.materials[2].color = fadeColor;
				fadeColor = rendObj.renderer.materials[3].color;
				fadeColor.a -= 0.02f*Time.deltaTime*30;
				rendObj.renderer.materials[3].color = fadeColor;
				fadeColor = rendObj.renderer.materials[4].color;
				fadeColor.a -= 0.02f*Time.deltaTime*30;
				rendObj.renderer.materials[4].color = fadeColor;
				fadeColor = rendObj.renderer.materials[5].color;
				fadeColor.a -= 0.02f*Time.deltaTime*30;
				rendObj.renderer.materials[5].color = fadeColor;
				
				if (rendObj2) {
					fadeColor = rendObj2.renderer.materials[0].color;
					fadeColor.a -= 0.02f*Time.deltaTime*30;
					rendObj2.renderer.materials[0].color = fadeColor;
				}
				if (rendObj3) {
					fadeColor = rendObj3.renderer.materials[0].color;
					fadeColor.a -= 0.02f*Time.deltaTime*30;
					rendObj3.renderer.materials[0].color = fadeColor;
				}
				if (rendObj4) {
					fadeColor = rendObj4.renderer.materials[0].color;
					fadeColor.a -= 0.02f*Time.deltaTime*30;
					rendObj4.renderer.materials[0].color = fadeColor;
				}
				if (horns) {
					fadeColor = horns.renderer.materials[0].color;
					fadeColor.a -= 0.02f*Time.deltaTime*30;
					horns.renderer.materials[0].color = fadeColor;
				}
			} else {
				Destroy(this.gameObject);
			}
			
		}
		
		// attackPhase -3 is a dormant cowering state. It wakes to attackPhase 0 with a 35-frame
		// wait once the player is within 0.8 of a point 0.6 ahead of the enemy.
		if (AIPhase == 0) {
			if (attackPhase == -3) {
				moveDir.x = 0;
				moveDir.z = 0;
				moveSpeed = 0.01f;
				
				
				// Gravity builds in moveDir.y by 0.05 per Update while airborne and resets on the
				// ground. Because the vector is scaled by moveSpeed, the fall speed depends on the
				// current state's moveSpeed.
				if(charController.isGrounded == false) {
					moveDir.y -= 0.05f; 
				} else {
					moveDir.y = 0; 
				}
				
				charController.Move(transform.TransformDirection(moveDir) * moveSpeed*Time.deltaTime*30); 
				
				
				if (Vector3.Distance(transform.position+transform.rotation*new Vector3(0,0,0.6f), playerChar.transform.position)<0.8) {
					attackPhase = 0;
					attackTimer = 35;
					targetPos = transform.position+transform.rotation*new Vector3(0,0,1);
				}
			}
			// attackPhase -2 is a dormant state that cannot be hurt: hurtTimer is held at -10 and
			// set back to 0 only when the enemy wakes.
			if (attackPhase == -2) {
				hurtTimer = -10;
				moveDir.x = 0;
				moveDir.z = 0;
				moveSpeed = 0.01f;
				
				
				if(charController.isGrounded == false) {
					moveDir.y -= 0.05f; 
				} else {
					moveDir.y = 0; 
				}
				
				charController.Move(transform.TransformDirection(moveDir) * moveSpeed*Time.deltaTime*30); 
				
				
				if (Vector3.Distance(transform.position+transform.rotation*new Vector3(0,0,1.5f), playerChar.transform.position)<1.5f) {
					hurtTimer = 0;
					attackPhase = 0;
					targetPos = transform.position+transform.rotation*new Vector3(0,0,1);
				}
			}
			
			if (attackPhase == -1) {
				moveDir.x = 0;
				moveDir.z = 0;
				moveSpeed = 0.01f;
				
				
				if(charController.isGrounded == false) {
					moveDir.y -= 0.05f; 
				} else {
					moveDir.y = 0; 
				}
				
				charController.Move(transform.TransformDirection(moveDir) * moveSpeed*Time.deltaTime*30); 
				
				
				// A running player (moveSpeed above 0.025) is noticed from farther away. For
				// example, checkDist 2 tests a sphere of radius 2 centred 0.8 ahead. Without
				// scrCrusader, checkDist keeps whatever value it already had.
				if (playerChar.GetComponent(typeof(scrCrusader))) {
					if (((scrCrusader)playerChar.GetComponent(typeof(scrCrusader))).moveSpeed>0.025) {
						checkDist = 2;
					} else {
						checkDist = 1.2f;
					}
				}
				
				if (Vector3.Distance(transform.position+transform.rotation*new Vector3(0,0,checkDist/2.5f), playerChar.transform.position)<checkDist) {
					AIPhase = 0;
					attackPhase = 0;
					attackTimer = 10;
					targetPos = transform.position+transform.rotation*new Vector3(0,0,0.1f);
					// Scared enemies wait 35 frames instead of 10 before their first decision.
					if (scared == 1) {
						attackTimer = 35;
					}
				}
				
			}
			if (attackPhase == 0) {
				moveDir.x = 0;
				moveDir.z = 0;
				moveSpeed = 0.01f;
				
				// Easing by 2*slowMod*deltaTime closes about 6.7% of the gap per frame at 30 fps
				// with slowMod 1.
				targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime*2*slowMod);
				targetPos.y = transform.position.y;
				transform.LookAt(targetPos);
				
				
				if(charController.isGrounded == false) {
					moveDir.y -= 0.05f; 
				} else {
					moveDir.y = 0; 
				}
				
				charController.Move(transform.TransformDirection(moveDir) * moveSpeed*Time.deltaTime*30); 
				
				
				// A scared enemy starts retreating when it is within 0.6 of the spot 0.5 in front
				// of the player. This happens only if the 0.5 behind it is free of colliders.
				if (scared > 0) {
				if (Vector3.Distance(transform.position, playerPos+playerChar.transform.rotation*new Vector3(0,0,0.5f))<0.6) {
				if (!Physics.Linecast(transform.position, (transform.position+transform.rotation*new Vector3(0,0,-0.5f)))) {
					AIPhase = 0;
					attackPhase = 1;
					attackTimer = 15;
					return;
				}}}
				
				// An enemy that is not scared starts walking toward the player once it is more
				// than 1.1 away.
				if (scared<1) {
				if (Vector3.Distance(transform.position, playerPos)>1.1f) {
					AIPhase = 0;
					attackPhase = 1;
					attackTimer = 15;
					return;
				}}
				
				// The wait ticks by slowMod squared, so slowMod 0.8 ticks at 0.64 per frame.
				// scared -1 ticks 0.3 per frame faster.
				attackTimer -= 1*(slowMod*slowMod)*Time.deltaTime*30;
				if (scared == -1) {
					attackTimer -= 0.3f*Time.deltaTime*30;
				}
				if (attackTimer < 0) {
					// scared 2 never decides. The timer stays negative, so this check simply
					// returns again each frame.
					if (scared == 2) {
						return;
					}
					if (scared == 1) {
					// The floor of a float drawn from 0 to 3.5 is 0 for about 1 draw in 3.5 (29%),
					// and then the enemy calms to scared 0.
					if (Mathf.Floor(Random.Range(0, 3.5f))==0) {
						scared = 0;
						attackTimer = 10;
						return;
					}}
					
					float randNum;
					// randNum is 0 or 1 for about 40% of draws each and 2 for the rest. Values 0
					// and 1 start the left and right swings (except at scared 1), and 2 starts
					// Attack2 only when the player is more than 1 unit away.
					randNum = Mathf.Floor(Random.Range(0, 2.5f));
					if (scared != 1) {
					if (randNum == 0) {
						AIPhase = 1;
						attackPhase = 0;
						attackTimer = 45;
						// Rewinding both the normal and Inf clips restarts whichever one Animate
						// cross-fades to, since a Once clip that has already played would
						// otherwise stay at its end.
						animation.Rewind("Attack1L");
						animation.Rewind("AttackInf1L");
						return;
					} }
					if (scared != 1) {
					if (randNum == 1) {
						AIPhase = 1;
						attackPhase = 1;
						attackTimer = 45;
						animation.Rewind("Attack1R");
						animation.Rewind("AttackInf1R");
						return;
					}}
					if (randNum == 2) {
					if (Vector3.Distance(transform.position, playerPos)>1) {
						AIPhase = 1;
						attackPhase = 2;
						attackTimer = 52;
						return;
					} }
					// When no action is taken, the decision is retried after 10 frames, or 70 when
					// scared is 1.
					attackTimer = 10;
					if (scared == 1) {
						attackTimer = 70;
					}
				}
			}
			// attackPhase 1 walks forward toward the player normally and backward when scared. The
			// speed depends on the variant: 0.015 when scared, 0.02 at scared 0, and 0.03*slowMod
			// at scared -1.
			if (attackPhase == 1) {
				moveDir.x = 0;
				if (scared>0) {
					moveDir.z = -1;
				} else {
					moveDir.z = 1;
				}
				if (scared>0) {
					moveSpeed = 0.015f;
				}
				if (scared==0) {
					moveSpeed = 0.02f;
				}
				if (scared==-1) {
					moveSpeed = 0.03f*slowMod;
				}
				
				targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime*2*slowMod);
				targetPos.y = transform.position.y;
				transform.LookAt(targetPos);
				
				
				if(charController.isGrounded == false) {
					moveDir.y -= 0.05f; 
				} else {
					moveDir.y = 0; 
				}
				
				charController.Move(transform.TransformDirection(moveDir) * moveSpeed*Time.deltaTime*30); 
				
				// A scared retreat ends once the enemy is more than 0.8 from the spot in front of
				// the player, or when a collider lies within 0.5 behind it.
				if (scared > 0) {
				if (Vector3.Distance(transform.position, playerPos+playerChar.transform.rotation*new Vector3(0,0,0.5f))>0.8) {
					AIPhase = 0;
					attackPhase = 0;
					attackTimer = 20;
					return;
				}}
				
				if (scared > 0) {
				if (Physics.Linecast(transform.position, (transform.position+transform.rotation*new Vector3(0,0,-0.5f)))) {
					AIPhase = 0;
					attackPhase = 0;
					attackTimer = 20;
					return;
				}}
				
				if (scared<1) {
				if (Vector3.Distance(transform.position, playerPos)<0.8) {
					AIPhase = 0;
					attackPhase = 0;
					attackTimer = 10;
					return;
				}}
				
				attackTimer -= 1*Time.deltaTime*30;
				if (attackTimer < 0) {
					if (scared == 2) {
						return;
					}
					if (scared == 1) {
					if (Mathf.Floor(Random.Range(0, 3.5f))==0) {
						scared = 0;
						attackTimer = 10;
						return;
					}}
					
					// About one time in three, the enemy starts Attack2 if the player is within
					// 1.6. Otherwise it keeps walking for another 20 frames.
					if (Mathf.Floor(Random.Range(0, 3))==0) {
					if (Vector3.Distance(transform.position, playerPos)<1.6) {
						AIPhase = 1;
						attackPhase = 2;
						attackTimer = 52;
						return;
					} }
					attackTimer = 20;
					if (scared == 1) {
						attackTimer = 70;
					}
				}
				
			}
			// Backdash sets attackTimer to 18. The enemy holds still for about 3 frames, then
			// moves backward 0.05 per frame until the timer passes -2, about 20 frames in total.
			if (attackPhase == 2) {
				moveDir.x = 0;
				moveDir.z = 0;
				if (attackTimer<15) {
				moveDir.z = -1;
				}
				moveSpeed = 0.05f;
				
				
				if(charController.isGrounded == false) {
					moveDir.y -= 0.05f; 
				} else {
					moveDir.y = 0; 
				}
				
				charController.Move(transform.TransformDirection(moveDir) * moveSpeed*Time.deltaTime*30); 
				
				attackTimer -= 1*Time.deltaTime*30;
				if (attackTimer < -2) {
					AIPhase = 0;
					attackPhase = 0;
					attackTimer = 5;
					return;
				}
			}
		}
		if (AIPhase == 1) {
			if (attackPhase == 0) {
				moveDir.x = 0;
				// Swing timeline counting down from 45: the enemy turns toward the player while
				// the timer is above 26. Between 30 and 22 it steps forward 5*0.01 per frame, and
				// hand1 is a hitbox in that same window.
				if (attackTimer>22&&attackTimer<30) {
				moveDir.z = 5;
				} else {
					moveDir.z = 0;
				}
				
				moveSpeed = 0.01f;
				
				if (attackTimer>26) {
					targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime*3);
					targetPos.y = transform.position.y;
					transform.LookAt(targetPos);
				}
				
				
				if(charController.isGrounded == false) {
					moveDir.y -= 0.05f; 
				} else {
					moveDir.y = 0; 
				}
				
				charController.Move(transform.TransformDirection(moveDir) * moveSpeed*Time.deltaTime*30); 
				
				attackTimer -= 0.99f*slowMod*Time.deltaTime*30;
				if (attackTimer<30) {
					hand1.tag = "weapon";
				}
				if (attackTimer<22) {
					hand1.tag = "Untagged";
				}
				// The condition is true only for 28 < attackTimer < 30. Clamping the timer to 28
				// makes it false afterwards, so the swish plays once per swing.
				if (!(attackTimer>=30)&&!(attackTimer<=28)) {
					attackTimer = 28;
					
					effectAudio.volume = 0.3f;
					effectAudio.pitch = 0.9f;
					effectAudio.clip = sfx_swish2;
					effectAudio.Play();
				}
				
				// Near the end of the swing (timer 13 to 15), an enemy that is not scared 1 and is
				// within 1.3 follows up with the right swing about 29% of the time, restarting the
				// timer at 45.
				if (!(attackTimer>=15)&&!(attackTimer<=13)) {
				if (Vector3.Distance(transform.position, playerPos)<1.3f) {
				if (scared != 1) {
				if (Mathf.Floor(Random.Range(0, 3.5f))==0) {
					attackTimer = 45;
					attackPhase = 1;
				}}}}
				
				// Below 9 the swing ends. An enemy at scared 0 then becomes scared about two times
				// in three, because the floor of a draw from 0 to 1.5 is 0 for draws below 1.
				if (attackTimer<9) {
					attackTimer = 10;
					attackPhase = 0;
					AIPhase = 0;
					targetPos = transform.position+transform.rotation*new Vector3(0,0,0.1f);
					
					if (scared == 0) {
					if (Mathf.Floor(Random.Range(0, 1.5f))==0) {
						scared = 1;
						attackTimer = 20;
						return;
					}}
				}
			}
			if (attackPhase == 1) {
				moveDir.x = 0;
				if (attackTimer>22&&attackTimer<30) {
				moveDir.z = 5;
				} else {
					moveDir.z = 0;
				}
				
				moveSpeed = 0.01f;
				
				if (attackTimer>26) {
					targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime*3);
					targetPos.y = transform.position.y;
					transform.LookAt(targetPos);
				}
				
				
				if(charController.isGrounded == false) {
					moveDir.y -= 0.05f; 
				} else {
					moveDir.y = 0; 
				}
				
				charController.Move(transform.TransformDirection(moveDir) * moveSpeed*Time.deltaTime*30); 
				
				attackTimer -= 0.99f*slowMod*Time.deltaTime*30;
				if (attackTimer<30) {
					hand2.tag = "weapon";
				}
				if (attackTimer<22) {
					hand2.tag = "Untagged";
				}
				if (!(attackTimer>=30)&&!(attackTimer<=28)) {
					attackTimer = 28;
					
					effectAudio.volume = 0.3f;
					effectAudio.pitch = 0.9f;
					effectAudio.clip = sfx_swish2;
					effectAudio.Play();
				}
				
				// The right swing can instead chain into Attack2 when the player is farther than
				// 1.1, about 1 time in 4.5 (22%).
				if (!(attackTimer>=15)&&!(attackTimer<=13)) {
				if (Vector3.Distance(transform.position, playerPos)>1.1f) {
				if (scared != 1) {
				if (Mathf.Floor(Random.Range(0, 4.5f))==0) {
					attackTimer = 52;
					attackPhase = 2;
				}}}}
				
				if (attackTimer<9) {
					attackTimer = 10;
					attackPhase = 0;
					AIPhase = 0;
					targetPos = transform.position+transform.rotation*new Vector3(0,0,0.1f);
					
					if (scared == 0) {
					if (Mathf.Floor(Random.Range(0, 1.5f))==0) {
						scared = 1;
						attackTimer = 20;
						return;
					}}
				}
			}
			// attackTimer is exactly 52 only on the first frame after it is set, so the growl
			// plays once at the start of Attack2.
			if (attackPhase == 2) {
				if (attackTimer==52) {
					effectAudio.volume = Random.Range(0.1f, 0.2f);
					effectAudio.pitch = Random.Range(0.7f, 0.8f);
					effectAudio.clip = sfx_growl1;
					effectAudio.Play();
				}
				moveDir.x = 0;
				// The enemy steps forward 1.5*0.03 per frame only while the timer is between 40
				// and 25 and the player is farther than 0.45, so it stops short of pushing into
				// the player.
				if (Vector3.Distance(transform.position, playerPos)>0.45f && attackTimer>25 && attackTimer<40) {
				moveDir.z = 1.5f;
				} else {
					moveDir.z = 0;
				}
				
				moveSpeed = 0.03f;
				
				if (attackTimer>25) {
					targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime*2);
					targetPos.y = transform.position.y;
					transform.LookAt(targetPos);
				}
				
				
				if(charController.isGrounded == false) {
					moveDir.y -= 0.05f; 
				} else {
					moveDir.y = 0; 
				}
				
				charController.Move(transform.TransformDirection(moveDir) * moveSpeed*Time.deltaTime*30); 
				
				// hand1 is a hitbox from 33 down to 25. The swish plays in the 30 < t < 32 window,
				// which is clamped to 30.
				if (attackTimer<33) {
					hand1.tag = "weapon";
				}
				if (attackTimer<25) {
					hand1.tag = "Untagged";
				}
				if (!(attackTimer>=32)&&!(attackTimer<=30)) {
					attackTimer = 30;
					
					effectAudio.volume = 0.5f;
					effectAudio.pitch = 0.8f;
					effectAudio.clip = sfx_swish2;
					effectAudio.Play();
				}
				
				// This attack ticks 0.85 per frame with no slowMod scaling, so counting down from
				// 52 to 5 takes about 55 frames.
				attackTimer -= 0.85f*Time.deltaTime*30;
				if (attackTimer<5) {
					attackTimer = 10;
					attackPhase = 0;
					AIPhase = 0;
					targetPos = transform.position+transform.rotation*new Vector3(0,0,0.1f);
					
					if (scared == 0) {
					if (Mathf.Floor(Random.Range(0, 1.5f))==0) {
						scared = 1;
						attackTimer = 20;
						return;
					}}
				}
			}
		}
		// Once a torch has lit FireParticle, rendObj5's three materials fade by 0.015 per frame,
		// about 67 frames from opaque. Below 0.75 alpha the fire stops looping. At alpha 0,
		// rendObj5 is destroyed and the enemy drops into AIPhase 0 with scared -1.
		if (AIPhase == 2) {
			if (rendObj5) {
				if (rendObj5.transform.Find("FireParticle").active == isSolid) {
					fadeColor = rendObj5.renderer.materials[0].color;
					fadeColor.a -= 0.015f*Time.deltaTime*30;
					rendObj5.renderer.materials[0].color = fadeColor;
					fadeColor = rendObj5.renderer.materials[1].color;
					fadeColor.a -= 0.015f*Time.deltaTime*30;
					rendObj5.renderer.materials[1].color = fadeColor;
					fadeColor = rendObj5.renderer.materials[2].color;
					fadeColor.a -= 0.015f*Time.deltaTime*30;
					rendObj5.renderer.materials[2].color = fadeColor;
				}
				if (rendObj5.renderer.materials[0].color.a < 0.75f) {
					((ParticleSystem)rendObj5.transform.Find("FireParticle").GetComponent(typeof(ParticleSystem))).loop = false;
				}
				if (rendObj5.renderer.materials[0].color.a <= 0) {
					Destroy(rendObj5);
					AIPhase = 0;
					attackPhase = 0;
					attackTimer = 10;
					scared = -1;
					return;
				}
			}
			// Dormant wake-up like the one in AIPhase 0, but with larger radii of 2.5 or 1.5.
			if (attackPhase == -1) {
				moveDir.x = 0;
				moveDir.z = 0;
				moveSpeed = 0.01f;
				
				
				if(charController.isGrounded == false) {
					moveDir.y -= 0.05f; 
				} else {
					moveDir.y = 0; 
				}
				
				charController.Move(transform.TransformDirection(moveDir) * moveSpeed*Time.deltaTime*30); 
				
				
				// Like the AIPhase 0 check, this reads scrCrusader only when it is present.
				if (playerChar.GetComponent(typeof(scrCrusader)) && ((scrCrusader)playerChar.GetComponent(typeof(scrCrusader))).moveSpeed>0.025) {
					checkDist = 2.5f;
				} else {
					checkDist = 1.5f;
				}
				if (Vector3.Distance(transform.position+transform.rotation*new Vector3(0,0,checkDist/2.5f), playerChar.transform.position)<checkDist) {
					AIPhase = 2;
					attackPhase = 0;
					attackTimer = 10;
					targetPos = transform.position+transform.rotation*new Vector3(0,0,0.1f);
				}
				
			}
			// attackPhase 0 here retreats to phase 1 when the enemy is close in front of the
			// player with room behind it. It approaches in phase 3 when the player is farther than
			// 1.4.
			if (attackPhase == 0) {
				moveDir.x = 0;
				moveDir.z = 0;
				moveSpeed = 0.01f;
				
				targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime*3);
				targetPos.y = transform.position.y;
				transform.LookAt(targetPos);
				
				
				if(charController.isGrounded == false) {
					moveDir.y -= 0.05f; 
				} else {
					moveDir.y = 0; 
				}
				
				charController.Move(transform.TransformDirection(moveDir) * moveSpeed*Time.deltaTime*30); 
				
				
				if (Vector3.Distance(transform.position, playerPos+playerChar.transform.rotation*new Vector3(0,0,0.5f))<0.6) {
				if (!Physics.Linecast(transform.position, (transform.position+transform.rotation*new Vector3(0,0,-0.5f)))) {
					AIPhase = 2;
					attackPhase = 1;
					attackTimer = 30;
					return;
				}}
				
				if (Vector3.Distance(transform.position, playerPos)>1.4f) {
					AIPhase = 2;
					attackPhase = 3;
					attackTimer = 30;
					return;
				}
				
				attackTimer -= 1*Time.deltaTime*30;
				// When the timer runs out, the enemy attacks about half the time if rendObj5 is
				// still at least 0.75 opaque. Once rendObj5 has faded below that, it returns with
				// the timer still negative and draws again next frame.
				if (attackTimer < 0) { 
					if (Mathf.Floor(Random.Range(0, 2))==0) {
					if (rendObj5.renderer.materials[0].color.a >= 0.75f) {
						AIPhase = 2;
						attackPhase = 2;
						attackTimer = 45;
						animation.Rewind("AttackPaint");
						return;
					} else {
						return;
					}} else {
						attackTimer = 20;
					}
				}
				
			}
			if (attackPhase == 1) {
				moveDir.x = 0;
				moveDir.z = -1;
				moveSpeed = 0.015f;
				
				targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime*3);
				targetPos.y = transform.position.y;
				transform.LookAt(targetPos);
				
				
				if(charController.isGrounded == false) {
					moveDir.y -= 0.05f; 
				} else {
					moveDir.y = 0; 
				}
				
				charController.Move(transform.TransformDirection(moveDir) * moveSpeed*Time.deltaTime*30); 
				
				if (Vector3.Distance(transform.position, playerPos+playerChar.transform.rotation*new Vector3(0,0,0.5f))>0.7f) {
					AIPhase = 2;
					attackPhase = 0;
					attackTimer = 30;
					return;
				}
				
				if (Physics.Linecast(transform.position, (transform.position+transform.rotation*new Vector3(0,0,-0.5f)))) {
					AIPhase = 2;
					attackPhase = 0;
					attackTimer = 30;
					return;
				}
				
				if (Vector3.Distance(transform.position, playerPos)>1.4f) {
					AIPhase = 2;
					attackPhase = 3;
					attackTimer = 30;
					return;
				}
				
				attackTimer -= 1*Time.deltaTime*30;
				if (attackTimer < 0) {
					if (Mathf.Floor(Random.Range(0, 2))==0) {
					if (rendObj5.renderer.materials[0].color.a >= 0.75f) {
						AIPhase = 2;
						attackPhase = 2;
						attackTimer = 45;
						animation.Rewind("AttackPaint");
						return;
					} else {
						return;
					}} else {
						attackTimer = 20;
					}
				}
			}
			// AttackPaint timeline from 45: the swish plays in the 36 to 38 window, which clamps
			// the timer to 36. The enemy tracks the player above 20, lunges 5.5*0.01 per frame
			// between 30 and 20, and rendObj5 itself is the hitbox from 28 to 18.
			if (attackPhase == 2) {
				moveDir.x = 0;
				if (attackTimer>20&&attackTimer<30) {
				moveDir.z = 5.5f;
				} else {
					moveDir.z = 0;
				}
				
				moveSpeed = 0.01f;
				
				if (attackTimer>20) {
					targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime*3);
					targetPos.y = transform.position.y;
					transform.LookAt(targetPos);
				}
				
				
				if(charController.isGrounded == false) {
					moveDir.y -= 0.05f; 
				} else {
					moveDir.y = 0; 
				}
				
				charController.Move(transform.TransformDirection(moveDir) * moveSpeed*Time.deltaTime*30); 
				
				attackTimer -= 0.99f*Time.deltaTime*30;
				if (attackTimer<28) {
					rendObj5.tag = "weapon";
				}
				if (attackTimer<18) {
					rendObj5.tag = "Untagged";
				}
				if (!(attackTimer>=38)&&!(attackTimer<=36)) {
					attackTimer = 36;
					
					effectAudio.volume = 0.2f;
					effectAudio.pitch = 0.6f;
					effectAudio.clip = sfx_swish2;
					effectAudio.Play();
				}
				
				if (attackTimer<10) {
					attackTimer = 10;
					attackPhase = 0;
					AIPhase = 2;
					targetPos = transform.position+transform.rotation*new Vector3(0,0,0.1f);
				}
			}
			// The enemy approaches until it is within 1.2, then returns to attackPhase 0 with a
			// 30-frame wait.
			if (attackPhase == 3) {
				moveDir.x = 0;
				moveDir.z = 1;
				moveSpeed = 0.015f;
				
				targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime*3);
				targetPos.y = transform.position.y;
				transform.LookAt(targetPos);
				
				
				if(charController.isGrounded == false) {
					moveDir.y -= 0.05f; 
				} else {
					moveDir.y = 0; 
				}
				
				charController.Move(transform.TransformDirection(moveDir) * moveSpeed*Time.deltaTime*30); 
				
				if (Vector3.Distance(transform.position, playerPos)<1.2f) {
					AIPhase = 2;
					attackPhase = 0;
					attackTimer = 30;
				} else {
					attackTimer -= 1*Time.deltaTime*30;
				}
			}
		}
	}
	
	/// <summary>
	/// Forces the AIPhase 0 backdash, and a call during a running backdash is ignored. Facing the
	/// player first makes AIRoutine's backward move carry the enemy straight away from them.
	/// Clearing both hand tags cancels any swing in progress.
	/// </summary>
	public virtual void Backdash() {
		if (AIPhase == 0) {
		if (attackPhase == 2) {
			return;
		}}
		AIPhase = 0;
		attackPhase = 2;
		attackTimer = 18;
		
		effectAudio.clip = sfx_swish2;
		effectAudio.pitch = 0.8f;
		effectAudio.volume = 0.1f;
		effectAudio.Play();
		
		transform.LookAt(playerPos);
		
		animation.Rewind("Backdash");
		
		
		hand1.tag = "Untagged";
		hand2.tag = "Untagged";
		
	}
	
	/// <summary>
	/// Plays a step with a random pitch of 0.4 to 0.6, but only in AIPhase 0, so calls during
	/// attacks, the rendObj5 variant or death are silent.
	/// </summary>
	public virtual void PlayStepSound (){
		if (AIPhase == 0) {
			stepAudio.pitch = Random.Range(0.4f, 0.6f);
			stepAudio.volume = 1f;
			stepAudio.Play();
		}
	}
	
	/// <summary>
	/// Cross-fades to the clip for the state AIRoutine left this frame. The Inf clips are used when
	/// scared is -1, and the Paint clips in AIPhase 2.
	/// </summary>
	public virtual void Animate () {
		if (AIPhase == -1 && attackPhase == -1) {
			if (scared != -1) {
				animation.CrossFade("Die", 0.3f);
			} else {
				animation.CrossFade("DieInf", 0.3f);
			}
		}
		if (AIPhase == 0) {
			
			if (attackPhase == -3) {
				animation.CrossFade("IdleCower");
			}
			if (attackPhase == -2) {
				animation.CrossFade("Idle");
			}
			if (attackPhase == -1) {
				animation.CrossFade("Idle");
			}
			if (attackPhase == 0) {
				if (scared == -1) {
					animation.CrossFade("IdleInf");
				}
				if (scared == 0) {
					animation.CrossFade("Idle");
				}
				if (scared>0) {
					animation.CrossFade("IdleCower");
				}
			}
			if (attackPhase == 1) {
				if (scared == -1) {
					animation.CrossFade("WalkInf");
				}
				if (scared == 0) {
					animation.CrossFade("Run");
				}
				if (scared>0) {
					animation.CrossFade("WalkCower");
				}
			}
			if (attackPhase == 2) {
				if (scared == -1) {
					animation.CrossFade("BackdashInf");
				} else {
					animation.CrossFade("Backdash");
				}
			}
			
		}
		
		if (AIPhase == 1) {
			
			if (attackPhase == 0) {
			if (scared == -1) {
				animation.CrossFade("AttackInf1L");
			} else {
				animation.CrossFade("Attack1L");
			}}
			if (attackPhase == 1) {
			if (scared == -1) {
				animation.CrossFade("AttackInf1R");
			} else {
				animation.CrossFade("Attack1R");
			}}
			if (attackPhase == 2) {
				// Attack2 starts at 52 and falls 0.85 per frame, so for about its first 8 frames
				// (timer above 45) IdleCower shows as a wind-up.
				if (attackTimer>45) {
					animation.CrossFade("IdleCower");
				} else {
					animation.CrossFade("Attack2");
				}
			}
			
		}
		
		if (AIPhase == 2) {
			if (attackPhase == -1) {
				animation.CrossFade("IdlePaint");
			}
			if (attackPhase == 0) {
				animation.CrossFade("IdlePaint");
			}
			if (attackPhase == 1) {
				animation.CrossFade("WalkPaint");
				// WalkPaint serves both retreat and approach by flipping the sign of its speed.
				animation["WalkPaint"].speed = -0.7f;
			}
			if (attackPhase == 2) {
				animation.CrossFade("AttackPaint");
			}
			if (attackPhase == 3) {
				animation.CrossFade("WalkPaint");
				animation["WalkPaint"].speed = 0.7f;
			}
		}
	}
	
	/// <summary>
	/// Handles two kinds of hit: an object named aHalberd1 tagged weapon, and anything tagged
	/// attackTorch. Either counts only while hurtTimer is 0 and the enemy is not dying. Hits that
	/// land set hurtTimer, which stops overlapping triggers from counting twice.
	/// </summary>
	public virtual void OnTriggerEnter(Collider other) {
		GameObject VisualFX1;
		
		if ((other.tag == "weapon" && other.gameObject.name == "aHalberd1" && hurtTimer == 0) && AIPhase != -1) {
			// While rendObj5 is held in AIPhase 2, halberd hits only raise a dust effect and deal
			// no damage.
			if (AIPhase == 2 && rendObj5) {
				hurtTimer = 10;
				VisualFX1 = (GameObject)Instantiate(dustStrike3Prefab, other.transform.position, other.transform.rotation);
				VisualFX1.transform.parent = other.transform;
				VisualFX1.transform.localPosition = new Vector3(0, 0.1f, 0);
			} else {
				// powMod defaults to 0, so damage is 0 when neither player component is found.
				// When both exist, scrCrusaderAlt's value wins.
				float powMod = 0;
				if (playerChar.GetComponent(typeof(scrCrusader))) {
					powMod = ((scrCrusader)playerChar.GetComponent(typeof(scrCrusader))).powMod;
				}
				if (playerChar.GetComponent(typeof(scrCrusaderAlt))) {
					powMod = ((scrCrusaderAlt)playerChar.GetComponent(typeof(scrCrusaderAlt))).powMod;
				}
				
				if (AIPhase == 0) {
					if (attackPhase==0 || attackPhase==1) {
					// Idle or walking enemies dodge about 1 hit in 6, since the integer Range(0,6)
					// gives 0 to 5. They do not dodge when slowMod is 0.8 or a collider lies
					// within 1 unit behind them.
					if (Mathf.Floor(Random.Range(0, 6))==0 && slowMod!=0.8f && !Physics.Linecast(transform.position, (transform.position+transform.rotation*new Vector3(0,0,-1)))) {
						Backdash();
						hurtTimer = 15;
						return;
					}}
				}
				
				if (playerChar.GetComponent(typeof(scrCrusader))) {
					
					// While rendObj4 exists and scared is 0 or 1, weaponEquip 2 and 2.3 damage
					// chainHP instead of hitPoints; with powMod 1.5, for example, 120 comes off
					// chainHP. Other weapons always hit hitPoints: 40 for 2.2 and 2.4 and 60 for
					// 2.5, times powMod.
					if (rendObj4 && (scared==1||scared==0)) {
						if (((scrCrusader)playerChar.GetComponent(typeof(scrCrusader))).weaponEquip == 2) {
							chainHP -= 80*powMod;
						}
					} else {
						if (((scrCrusader)playerChar.GetComponent(typeof(scrCrusader))).weaponEquip == 2) {
							hitPoints -= 80*powMod;
						}
					}
					
					if (rendObj4 && (scared==1||scared==0)) {
						if (((scrCrusader)playerChar.GetComponent(typeof(scrCrusader))).weaponEquip == 2.3f) {
							chainHP -= 80*powMod;
						}
					} else {
						if (((scrCrusader)playerChar.GetComponent(typeof(scrCrusader))).weaponEquip == 2.3f) {
							hitPoints -= 80*powMod;
						}
					}
					if (((scrCrusader)playerChar.GetComponent(typeof(scrCrusader))).weaponEquip == 2.2f) {
						hitPoints -= 40*powMod;
					}
					if (((scrCrusader)playerChar.GetComponent(typeof(scrCrusader))).weaponEquip == 2.4f) {
						hitPoints -= 40*powMod;
					}
					if (((scrCrusader)playerChar.GetComponent(typeof(scrCrusader))).weaponEquip == 2.5f) {
						hitPoints -= 60*powMod;
					}
					
					hurtTimer = 10;
					// Hits absorbed by rendObj4 show blockStrike1Prefab at rendObj4, parented to
					// rendObj3, so rendObj3 must exist in that case. All other hits show
					// enemyHit1Prefab on the weapon.
					if ((scared==1||scared==0) && rendObj4&&((scrCrusader)playerChar.GetComponent(typeof(scrCrusader))).weaponEquip == 2) {
						VisualFX1 = (GameObject)Instantiate(blockStrike1Prefab, rendObj4.transform.position, rendObj4.transform.rotation);
						VisualFX1.transform.parent = rendObj3.transform;
					} else 
					if ((scared==1||scared==0) && rendObj4&&((scrCrusader)playerChar.GetComponent(typeof(scrCrusader))).weaponEquip == 2.3f) {
						VisualFX1 = (GameObject)Instantiate(blockStrike1Prefab, rendObj4.transform.position, rendObj4.transform.rotation);
						VisualFX1.transform.parent = rendObj3.transform;
					} else {
						VisualFX1 = (GameObject)Instantiate(enemyHit1Prefab, other.transform.position, other.transform.rotation);
						VisualFX1.transform.parent = other.transform;
						VisualFX1.transform.localPosition = new Vector3(0, 0.1f, 0);
					}
				}
				// Same damage and effect rules for a player carrying scrCrusaderAlt.
				if (playerChar.GetComponent(typeof(scrCrusaderAlt))) {
					
					if (rendObj4 && (scared==1||scared==0)) {
						if (((scrCrusaderAlt)playerChar.GetComponent(typeof(scrCrusaderAlt))).weaponEquip == 2) {
							chainHP -= 80*powMod;
						}
					} else {
						if (((scrCrusaderAlt)playerChar.GetComponent(typeof(scrCrusaderAlt))).weaponEquip == 2) {
							hitPoints -= 80*powMod;
						}
					}
					
					if (rendObj4 && (scared==1||scared==0)) {
						if (((scrCrusaderAlt)playerChar.GetComponent(typeof(scrCrusaderAlt))).weaponEquip == 2.3f) {
							chainHP -= 80*powMod;
						}
					} else {
						if (((scrCrusaderAlt)playerChar.GetComponent(typeof(scrCrusaderAlt))).weaponEquip == 2.3f) {
							hitPoints -= 80*powMod;
						}
					}
					if (((scrCrusaderAlt)playerChar.GetComponent(typeof(scrCrusaderAlt))).weaponEquip == 2.2f) {
						hitPoints -= 40*powMod;
					}
					if (((scrCrusaderAlt)playerChar.GetComponent(typeof(scrCrusaderAlt))).weaponEquip == 2.4f) {
						hitPoints -= 40*powMod;
					}
					if (((scrCrusaderAlt)playerChar.GetComponent(typeof(scrCrusaderAlt))).weaponEquip == 2.5f) {
						hitPoints -= 60*powMod;
					}
					
					hurtTimer = 10;
					if ((scared==1||scared==0) && rendObj4&&((scrCrusaderAlt)playerChar.GetComponent(typeof(scrCrusaderAlt))).weaponEquip == 2) {
						VisualFX1 = (GameObject)Instantiate(blockStrike1Prefab, rendObj4.transform.position, rendObj4.transform.rotation);
						VisualFX1.transform.parent = rendObj3.transform;
					} else 
					if ((scared==1||scared==0) && rendObj4&&((scrCrusaderAlt)playerChar.GetComponent(typeof(scrCrusaderAlt))).weaponEquip == 2.3f) {
						VisualFX1 = (GameObject)Instantiate(blockStrike1Prefab, rendObj4.transform.position, rendObj4.transform.rotation);
						VisualFX1.transform.parent = rendObj3.transform;
					} else {
						VisualFX1 = (GameObject)Instantiate(enemyHit1Prefab, other.transform.position, other.transform.rotation);
						VisualFX1.transform.parent = other.transform;
						VisualFX1.transform.localPosition = new Vector3(0, 0.1f, 0);
					}
				}
				
				// A horned enemy at scared -1 survives its first lethal hit with 5 hit points,
				// switches to scared 2 and backdashes.
				if (scared == -1) {
				if (horns) {
				if (hitPoints <= 0) {
					hitPoints = 5;
					scared = 2;
					Backdash();
					return;
				}}}
				
				// At scared 2, a horned enemy dies only to weaponEquip 2 or 2.3. Any other weapon
				// restores it to 5 hit points.
				if (scared == 2) {
				if (horns) {
				if (playerChar.GetComponent(typeof(scrCrusader))) {
				if (((scrCrusader)playerChar.GetComponent(typeof(scrCrusader))).weaponEquip != 2 && ((scrCrusader)playerChar.GetComponent(typeof(scrCrusader))).weaponEquip != 2.3f) {
					hitPoints = 5;
					return;
				}}
				if (playerChar.GetComponent(typeof(scrCrusaderAlt)))
				if (((scrCrusaderAlt)playerChar.GetComponent(typeof(scrCrusaderAlt))).weaponEquip != 2 && ((scrCrusaderAlt)playerChar.GetComponent(typeof(scrCrusaderAlt))).weaponEquip != 2.3f) {
					hitPoints = 5;
					return;
				}}}
				
				// When chainHP reaches 0 or below, rendObj4 is destroyed, scared becomes -1, 50
				// hit points are added and the enemy restarts idle with a 30-frame wait. For
				// example, chainHP 160 with powMod 1 takes two 80-point hits.
				if (chainHP<=0 && scared!=-1 && rendObj4) {
					Destroy(rendObj4);
					scared = -1;
					hitPoints += 50;
					AIPhase = 0;
					attackPhase = 0;
					attackTimer = 30;
					hand1.tag = "Untagged";
					hand2.tag = "Untagged";
				}
			}
		}
		// In AIPhase 2 with rendObj5, a torch hit lights FireParticle, which starts the fade in
		// AIRoutine. Otherwise the torch forces a backdash and takes 10 hit points unless horns
		// exists.
		if ((other.tag == "attackTorch" && hurtTimer == 0) && AIPhase != -1) {
			if (AIPhase == 2 && rendObj5) {
				rendObj5.transform.Find("FireParticle").active = true;
				
				hurtTimer = 10;
				VisualFX1 = (GameObject)Instantiate(enemyHitFire1Prefab, other.transform.position, other.transform.rotation);
				VisualFX1.transform.parent = other.transform;
				VisualFX1.transform.localPosition = new Vector3(0, 0.1f, 0);
			} else {
				Backdash();
				if (!horns) {
					hitPoints -= 10;
				}
				hurtTimer = 10;
				VisualFX1 = (GameObject)Instantiate(enemyHitFire1Prefab, other.transform.position, other.transform.rotation);
				VisualFX1.transform.parent = other.transform;
				VisualFX1.transform.localPosition = new Vector3(0, 0.1f, 0);
			}
		}
	}
}
