/*
 * Drives a boss enemy that stalks the player and picks among slam, fireball, sweep and grab
 * attacks, plus a separate mode where it fades in as a statue, grabs once and fades out. Every
 * frame Update refreshes the player position, runs AIRoutine to advance a state machine held in
 * AIPhase, attackPhase and attackTimer, and then calls Animate to cross-fade the clip for that
 * state. Timers and movement are scaled by Time.deltaTime*30, so one timer unit is one frame at 30
 * fps whatever the real frame rate. Hits arrive through OnTriggerEnter, and a grab only moves on
 * to its hold phase when GotPlayer is called. When hit points reach zero the body fades out and
 * the object is destroyed.
 */
using UnityEngine;

[System.Serializable]
public class scrGuardian : MonoBehaviour {

	/// <summary>
	/// Looked up by the "Player" tag in Update if unset, and used as the target for movement,
	/// distances, damage and grabs.
	/// </summary>
	public GameObject playerChar;
	/// <summary>
	/// Player position flattened to this object's height, so LookAt stays level and distances that
	/// use it are horizontal.
	/// </summary>
	public Vector3 playerPos;
	/// <summary>
	/// Smoothed aim point that eases toward playerPos; the body turns to face it, not the player
	/// directly.
	/// </summary>
	public Vector3 targetPos;
	
	public GameObject hand;
	public GameObject hand2;
	public GameObject hand3;	
	
	/// <summary>
	/// Top-level state: -1 dying, 0 idling and moving, 1 melee and grab attacks, 2 the statue
	/// sequence set up in Start.
	/// </summary>
	public int AIPhase;
	/// <summary>
	/// Sub-state within AIPhase. It is a float because the attack1 combo steps it by 0.1 (0, 0.1,
	/// 0.2).
	/// </summary>
	public float attackPhase;
	/// <summary>
	/// Countdown in 30 fps frame units. Most attacks fire their one-off events when it passes
	/// through a narrow window, then end below zero.
	/// </summary>
	public float attackTimer;
	
	public CharacterController charController;
	
	//move
	public Vector3 moveDir;
	public float moveSpeed;
	
	/// <summary>
	/// Reduced by OnTriggerEnter; Update starts the death sequence once it reaches zero or less.
	/// </summary>
	public float hitPoints;
	/// <summary>
	/// Invulnerability countdown. A hit only lands when it is exactly 0, which is why Update snaps
	/// it back to 0 once it runs out.
	/// </summary>
	public float hurtTimer;
	
	//effects
	public GameObject enemyHit2Prefab;
	public GameObject enemyHitFire1Prefab;
	public GameObject fireShot1;
	public GameObject dustStrike1;
	
	//sfx
	public AudioClip sfx_growl4;
	public AudioClip sfx_swish2;
	public AudioClip sfx_thud2;
	
	public AudioSource stepAudio;
	public AudioSource effectAudio;
	
	public GameObject skullObj1;
	public GameObject skullObj2;
	public GameObject skullObj3;
	public GameObject rendObj1;
	public GameObject eyes;
	
	//vfx
	public GameObject glowEyeSparkle1;
	
	/// <summary>
	/// Writes an absolute alpha into one material slot by copying the color, changing a, and
	/// assigning it back; the slot index must exist on the renderer.
	/// </summary>
	void SetAlpha(Renderer rend, int index, float alpha) {
		Color col = rend.materials[index].color;
		col.a = alpha;
		rend.materials[index].color = col;
	}
	
	/// <summary>
	/// Adds to the alpha of one material slot without clamping, so repeated negative steps can take
	/// it below zero; the fade checks compare against 0 for that reason.
	/// </summary>
	void AddAlpha(Renderer rend, int index, float amount) {
		Color col = rend.materials[index].color;
		col.a = col.a + amount;
		rend.materials[index].color = col;
	}
	
	/// <summary>
	/// Sets up the clips first, then seeds targetPos. In statue mode the body starts fully
	/// transparent with its eyes off, ready for the fade-in.
	/// </summary>
	public void Start() {
		SetAnimation();
		// Puts the aim point 0.1 units in front, so the first LookAt faces a point ahead instead
		// of the object's own position.
		targetPos = transform.position + transform.rotation*new Vector3(0,0,0.1f);
		
		if (AIPhase == 2) {
			transform.Find("aStatue1_001").renderer.castShadows = false;
			eyes.active = false;
			
			// Four material slots on the statue mesh are hidden here and faded the same way
			// everywhere else.
			SetAlpha(transform.Find("aStatue1_001").renderer, 0, 0);
			SetAlpha(transform.Find("aStatue1_001").renderer, 1, 0);
			SetAlpha(transform.Find("aStatue1_001").renderer, 2, 0);
			SetAlpha(transform.Find("aStatue1_001").renderer, 3, 0);
		}
	}
	
	/// <summary>
	/// Looping modes suit the idle, walk and held-grab clips; ClampForever holds the last frame of
	/// one-shot attacks until the state machine moves on.
	/// </summary>
	public void SetAnimation(){
		animation["Blank"].wrapMode = WrapMode.Loop;
		animation["Walk"].wrapMode = WrapMode.Loop;
		animation["Idle"].wrapMode = WrapMode.Loop;
		animation["Idle2"].wrapMode = WrapMode.Loop;
		animation["Attack1"].wrapMode = WrapMode.ClampForever;
		animation["Attack1b"].wrapMode = WrapMode.ClampForever;
		animation["Attack2"].wrapMode = WrapMode.ClampForever;	
		animation["Grab1"].wrapMode = WrapMode.ClampForever;
		animation["Grab2"].wrapMode = WrapMode.Loop;	
		animation["Grab3"].wrapMode = WrapMode.ClampForever;
		animation["Sweep"].wrapMode = WrapMode.ClampForever;	
		animation["Backdash"].wrapMode = WrapMode.ClampForever;
		animation["Die"].wrapMode = WrapMode.ClampForever;
		animation["Pose1"].wrapMode = WrapMode.ClampForever;
		
		// The speeds set how long each clip takes, and they roughly match the attackTimer windows
		// that time hits and sounds.
		animation["Attack1"].speed = 0.55f;
		animation["Attack1b"].speed = 0.55f;
		animation["Attack2"].speed = 0.45f;
		animation["Grab1"].speed = 0.48f;
		animation["Grab2"].speed = 0.3f;
		animation["Grab3"].speed = 0.4f;
		animation["Sweep"].speed = 0.5f;
		animation["Idle"].speed = 0.3f;
		animation["Idle2"].speed = 0.1f;
		animation["Walk"].speed = 0.30f;
		animation["Backdash"].speed = 0.9f;
		animation["Die"].speed = 0.30f;
		
		// Statue mode starts in its pose clip with a low-pitched growl; every other mode starts
		// idle.
		animation.Stop();
		animation.Play("Idle");
		if (AIPhase != 2)
			animation.Play("Idle");
		else {
			animation.Play("Pose1");
			effectAudio.pitch = 0.6f;
			effectAudio.PlayOneShot(sfx_growl4,0.8f);
		}
	}

	/// <summary>
	/// Runs once per frame. playerChar has to resolve to a tagged object, because its transform is
	/// read with no further check.
	/// </summary>
	public void Update () {
		if (playerChar == null)
			playerChar = GameObject.FindWithTag("Player");
		playerPos = playerChar.transform.position;
		// Keeping the player at this object's height means LookAt never tilts the body up or down.
		playerPos.y = transform.position.y;
		
		// AIRoutine changes state first, and Animate then picks the clip for the state just
		// chosen.
		AIRoutine();
		// After animating, the hurt countdown drops by 1.2 per 30 fps frame. From 10 it passes
		// zero after about 9 frames, and on the next frame it is snapped to exactly 0, so the
		// window lasts about a third of a second. While dying the snap is skipped, so the -1 set
		// in AIRoutine stays.
		Animate();
		
		//hurt
		if (hurtTimer > 0)
			hurtTimer -= 1.2f*Time.deltaTime*30;
		else if (AIPhase != -1)
			hurtTimer = 0;
			
		// Runs once: AIPhase becomes -1 here, which fails the guard on later frames. Untagging
		// every child stops hands and body from still counting as hazards or targets.
		if(hitPoints <= 0 && AIPhase != -1) {
			AIPhase = -1;
			attackPhase = -1;
			
			foreach (Transform ua in gameObject.GetComponentsInChildren(typeof(Transform)))
					ua.gameObject.tag = "Untagged";
			
			effectAudio.pitch = 0.55f;
			effectAudio.volume = 0.15f;
			effectAudio.clip = sfx_growl4;
			effectAudio.Play();
		}
	}
	
	/// <summary>
	/// One state machine step. Each branch checks AIPhase and attackPhase, does its movement or
	/// effects, counts attackTimer down and writes the next state. Some transitions return at once,
	/// so the new state's branch does not also run in the same frame.
	/// </summary>
	public void AIRoutine () {
	
		//die
		if (AIPhase == -1 && attackPhase == -1) {
			// Setting hurtTimer to -1 keeps it non-zero, so OnTriggerEnter's hurtTimer == 0 test
			// fails and no further hits register.
			hurtTimer = -1;
			Destroy(charController);
			gameObject.tag = "Untagged";
			if (eyes) Destroy(eyes);

			hand.tag = "Untagged";
			hand2.tag = "Untagged";
			hand3.tag = "Untagged";
			
			// Fades body, skulls and the other renderer by 0.01 per 30 fps frame, which is 0.3
			// alpha per second; from 1 that takes about 3.3 s. Only material 0 of the body decides
			// when the object is destroyed.
			if (transform.Find("aStatue1_001").renderer.materials[0].color.a > 0) {//body
				AddAlpha(transform.Find("aStatue1_001").renderer, 0, -0.01f*Time.deltaTime*30);
				AddAlpha(transform.Find("aStatue1_001").renderer, 1, -0.01f*Time.deltaTime*30);
				AddAlpha(transform.Find("aStatue1_001").renderer, 2, -0.01f*Time.deltaTime*30);
				AddAlpha(transform.Find("aStatue1_001").renderer, 3, -0.01f*Time.deltaTime*30);
				
				//skulls
				AddAlpha(skullObj1.renderer, 0, -0.01f*Time.deltaTime*30);
				AddAlpha(skullObj1.renderer, 1, -0.01f*Time.deltaTime*30);
				AddAlpha(skullObj1.renderer, 2, -0.01f*Time.deltaTime*30);
				AddAlpha(skullObj2.renderer, 0, -0.01f*Time.deltaTime*30);
				AddAlpha(skullObj2.renderer, 1, -0.01f*Time.deltaTime*30);
				AddAlpha(skullObj2.renderer, 2, -0.01f*Time.deltaTime*30);
				AddAlpha(skullObj3.renderer, 0, -0.01f*Time.deltaTime*30);
				AddAlpha(skullObj3.renderer, 1, -0.01f*Time.deltaTime*30);
				AddAlpha(skullObj3.renderer, 2, -0.01f*Time.deltaTime*30);
				AddAlpha(rendObj1.renderer, 0, -0.01f*Time.deltaTime*30);
				AddAlpha(rendObj1.renderer, 1, -0.01f*Time.deltaTime*30);
				AddAlpha(rendObj1.renderer, 2, -0.01f*Time.deltaTime*30);
			}
			else
				Destroy(gameObject);
		}
		
		// Non-attacking states. Each one zeroes horizontal movement unless it walks, and applies
		// its own gravity.
		if (AIPhase == 0) {
		
			//blank
			if (attackPhase == -3) {
				// States -3 and -2 only drift the aim point and apply gravity, without turning; no
				// branch here moves out of them.
				targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime*2);
				targetPos.y = transform.position.y;
				
				moveDir.x = 0;
				moveDir.z = 0;
				
				moveSpeed = 0.01f;
				
				// Gravity builds up by 0.05 per frame while airborne and resets on the ground.
				// Because moveDir is later multiplied by moveSpeed, the fall rate also depends on
				// the state's speed.
				if (charController.isGrounded == false)
					moveDir.y -= 0.05f;
				else
					moveDir.y = 0;
				
				// moveDir is local, so TransformDirection turns z into this object's forward
				// before the controller moves it.
				charController.Move(transform.TransformDirection(moveDir)*moveSpeed*Time.deltaTime*30);
			}
			
			//walk around
			if (attackPhase == -2) {
				targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime*2);
				targetPos.y = transform.position.y;
				
				moveDir.x = 0;
				moveDir.z = 0;
				
				moveSpeed = 0.01f;
				
				if (charController.isGrounded == false)
					moveDir.y -= 0.05f;
				else
					moveDir.y = 0;
				
				charController.Move(transform.TransformDirection(moveDir)*moveSpeed*Time.deltaTime*30);
			}
			
			//blank
			if (attackPhase == -1) {
				targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime*2);
				targetPos.y = transform.position.y;
				
				transform.LookAt(targetPos);
			
				moveDir.x = 0;
				moveDir.z = 0;
				
				moveSpeed = 0.01f;
				
				if (charController.isGrounded == false)
					moveDir.y -= 0.05f;
				else
					moveDir.y = 0;
				
				charController.Move(transform.TransformDirection(moveDir)*moveSpeed*Time.deltaTime*30);
				
				// Measured from a point 1 unit in front of the body, so the wait ends once the
				// player is within 1.5 of that point, and the idle state then takes over.
				if (Vector3.Distance(transform.position+transform.rotation*new Vector3(0,0,1),playerChar.transform.position) < 1.5f) {
					attackPhase = 0;
					attackTimer = 5;
				}
			}
			
			//idle
			if (attackPhase == 0) {
				// Idle turns a little faster (rate 3) than the other states. The attack countdown
				// below runs at 0.6 per frame, so a timer of 5 gives about 8 frames before an
				// attack can start.
				targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime*3);
				targetPos.y = transform.position.y;
				
				transform.LookAt(targetPos);
				
				moveDir.x = 0;
				moveDir.z = 0;
				
				moveSpeed = 0.01f;
				
				if (charController.isGrounded == false)
					moveDir.y -= 0.05f;
				else
					moveDir.y = 0;
				
				charController.Move(transform.TransformDirection(moveDir)*moveSpeed*Time.deltaTime*30);
				
				//attack
				attackTimer -= 0.6f*Time.deltaTime*30;
				// An attack needs the player within 1.5 and the cooldown spent; this distance uses
				// the player's true position, not the flattened one.
				if (Vector3.Distance(transform.position,playerChar.transform.position) < 1.5f
					&& attackTimer < 0 ) {//attack
					// Flooring a value in [0, 2.5] gives 0 or 1 with 40% each and 2 with 20%. So
					// rd 0 starts attack1 (attackPhase 0), rd 1 the sweep (attackPhase 2) and rd 2
					// the grab (attackPhase 3).
					float rd = Mathf.Floor(Random.Range(0, 2.5f)+0);
					if (rd == 0) {//attack1
						AIPhase = 1;
						attackPhase = 0;
						attackTimer = 50;
						return;
					}
					if (rd == 1) {//attack2
						AIPhase = 1;
						attackPhase = 2;
						attackTimer = 45;
						return;
					}
					if (rd == 2) {//grab
						AIPhase = 1;
						attackPhase = 3;
						attackTimer = 50;
						Sparkle();
						return;
					}
				}

				//move closer
				if (Vector3.Distance(transform.position,playerChar.transform.position) > 1.5f) {
					// Beyond 1.5 the boss walks in. The timer of 15 delays any ranged attempt by
					// half a second at 30 fps.
					attackPhase = 1;
					attackTimer = 15;
				}
				
			}
			
			//move closer
			if (attackPhase == 1) {
				// Walking forward at 0.012 per 30 fps frame moves about 0.36 units per second.
				targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime*2.5f);
				targetPos.y = transform.position.y;
				
				transform.LookAt(targetPos);
			
				moveDir.x = 0;
				moveDir.z = 1;
				
				moveSpeed = 0.012f;
				
				if (charController.isGrounded == false)
					moveDir.y -= 0.05f;
				else
					moveDir.y = 0;
				
				charController.Move(transform.TransformDirection(moveDir)*moveSpeed*Time.deltaTime*30);
				
				//attack
				attackTimer -= 1*Time.deltaTime*30;
				// The fireball attack can only start in a ring between 1.6 and 2.8 units from the
				// player, after the walk timer runs out.
				if (Vector3.Distance(transform.position,playerChar.transform.position) > 1.6f
					&& Vector3.Distance(transform.position,playerPos) < 2.8f
					&& attackTimer < 0 ) {
					// The integer Random.Range(0, 4) returns 0 to 3, so each try has a 1 in 4
					// chance. A miss resets the timer to 10 and tries again a third of a second
					// later.
					if (Mathf.Floor(Random.Range(0, 4)+0) == 0) {//attack1
						AIPhase = 1;
						attackPhase = 1;
						attackTimer = 50;
						animation.Rewind("Attack2");
						Sparkle();
						return;
					}
					else
						attackTimer = 10;
				}
					
				//back away
				else if (Vector3.Distance(transform.position,playerChar.transform.position) < 1.2f) {
					// The back-away test only runs when the ring test above fails. Inside 1.2
					// units the boss returns to idle with a short cooldown.
					AIPhase = 0;
					attackPhase = 0;
					attackTimer = 5;
				}
			}
			
			//backdash
			if (attackPhase == 2) {
				// Backdash moves backwards at 0.03 per frame, about 0.9 units per second, for the
				// 25 units set by Backdash.
				moveDir.x = 0;
				moveDir.z = -1;
				
				moveSpeed = 0.03f;
				
				if (charController.isGrounded == false)
					moveDir.y -= 0.05f;
				else
					moveDir.y = 0;
				
				charController.Move(transform.TransformDirection(moveDir)*moveSpeed*Time.deltaTime*30);
				
				//thud
				attackTimer -= 1*Time.deltaTime*30;
				// Window pattern used throughout: the event fires while the timer is in a 2-unit
				// band and the timer is then pinned to the band's lower edge, so the test fails on
				// later frames. This assumes each frame lowers the timer by less than 2, which
				// holds above about 15 fps at rate 1.
				if (attackTimer < 2 && attackTimer > 0) {
					attackTimer = 0;
					
					effectAudio.pitch = 1;
					effectAudio.PlayOneShot(sfx_thud2,1);
					Instantiate(dustStrike1, transform.position+new Vector3(0,-1.2f,0), transform.rotation);
				}

				
				//end backdash
				if (attackTimer < 0) {
					// Resets the aim point just ahead of the body, so the next idle does not snap
					// back toward where the player was before the dash.
					AIPhase = 0;
					attackPhase = 0;
					attackTimer = 10;
					targetPos = transform.position + transform.rotation*new Vector3(0,0,0.1f);
				}
			}
			
		}
		// Attack states. Each one plays its clip through Animate, gates hit tags and effects on
		// attackTimer, and returns to AIPhase 0 when done.
		if (AIPhase == 1) {
			
			//attack1
			if (Mathf.Floor(attackPhase) == 0) {
			
				// The boss keeps tracking the player only during wind-up (timer above 33), so once
				// the strike starts it commits to its facing.
				if (attackTimer > 33) {
					targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime*3);
					targetPos.y = transform.position.y;
					
					transform.LookAt(targetPos);
				}
			
				// From 31 down to 13 (at 1.2 per frame, about 15 frames) both hands carry the
				// "weapon" tag; at 13 the tags are cleared and the slam makes a thud and dust.
				if (attackTimer < 33 && attackTimer > 31) {
					attackTimer = 31;
					hand.tag = "weapon";
					hand2.tag = "weapon";
					effectAudio.PlayOneShot(sfx_swish2,0.5f);
				}
				if (attackTimer < 15 && attackTimer > 13) {
					attackTimer = 13;
					hand.tag = "Untagged";
					hand2.tag = "Untagged";
					
					effectAudio.PlayOneShot(sfx_thud2,1);
					Instantiate(dustStrike1, hand.transform.position, transform.rotation);
				}
				
				moveDir.x = 0;
				moveDir.z = 0;
				
				moveSpeed = 0.01f;
				
				if (charController.isGrounded == false)
					moveDir.y -= 0.05f;
				else
					moveDir.y = 0;
				
				charController.Move(transform.TransformDirection(moveDir)*moveSpeed*Time.deltaTime*30);
				
				//combo
				attackTimer -= 1.2f*Time.deltaTime*30;
				// Combo: near the end, with the player within 1.6, a 2-in-3 chance each frame adds
				// 0.1 to attackPhase and restarts the timer, up to 0.2. So a full chain plays
				// Attack1, Attack1b, Attack1, and Mathf.Floor keeps all three in this branch.
				if (attackTimer < 5 && Mathf.Floor(Random.Range(0, 1.5f)) == 0 && attackPhase < 0.2f 
					&& Vector3.Distance(transform.position,playerPos) < 1.6f) {
					attackPhase += 0.1f;
					attackTimer = 50;
					// The exact float comparisons pick which clip to restart; Animate uses the
					// same values to cross-fade.
					if (attackPhase == 0.1f)
						animation.Rewind("Attack1b");
					if (attackPhase == 0.2f)
						animation.Rewind("Attack1");
					return;
				}
				
				//end attack
				else if (attackTimer < 0) {
					// Ending resets attackPhase to 0 under AIPhase 0, which is the idle state,
					// with a 10-unit cooldown.
					AIPhase = 0;
					attackPhase = 0;
					attackTimer = 10;
					targetPos = transform.position + transform.rotation*new Vector3(0,0,0.1f);
				}
			}
			
			//attack2
			if (attackPhase == 1) {
			
				if (attackTimer > 25) {
					targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime*2);
					targetPos.y = transform.position.y;
					
					transform.LookAt(targetPos);
				}
			
				// Fires one projectile from each skull. The first uses the body's rotation, the
				// other two their own skull's, so the shots spread.
				if (attackTimer < 22 && attackTimer > 20) {
					attackTimer = 20;
					
					//fire
					Instantiate(fireShot1, skullObj1.transform.position+transform.rotation*new Vector3(0,-0.25f,0.1f), transform.rotation);
					Instantiate(fireShot1, skullObj2.transform.position+skullObj2.transform.rotation*new Vector3(0,-0.25f,0.1f), skullObj2.transform.rotation);
					Instantiate(fireShot1, skullObj3.transform.position+skullObj3.transform.rotation*new Vector3(0,-0.25f,0.1f), skullObj3.transform.rotation);
				}
				moveDir.x = 0;
				moveDir.z = 0;
				
				moveSpeed = 0.01f;
				
				if (charController.isGrounded == false)
					moveDir.y -= 0.05f;
				else
					moveDir.y = 0;
				
				charController.Move(transform.TransformDirection(moveDir)*moveSpeed*Time.deltaTime*30);
				
				//end attack
				attackTimer -= 0.9f*Time.deltaTime*30;
				if (attackTimer < 0) {
					AIPhase = 0;
					// After the fireballs the boss goes back to walking in (attackPhase 1) instead
					// of idle.
					attackPhase = 1;
					attackTimer = 15;
					targetPos = transform.position + transform.rotation*new Vector3(0,0,0.1f);
				}
			}
			//attack3
			if (attackPhase == 2) {
			
				if (attackTimer > 25) {
					targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime*2);
					targetPos.y = transform.position.y;
					
					transform.LookAt(targetPos);
				}
			
				// This branch plays its swish through the component's own audio source, not
				// effectAudio.
				if (attackTimer < 35 && attackTimer > 33)  {
					audio.PlayOneShot(sfx_swish2,1);
					attackTimer = 33;
				}
				// The hand counts as a weapon while the timer is between 25 and 5; the ground hits
				// spawn three dust bursts at 12.
				if (attackTimer < 25) hand2.tag = "weapon";
				if (attackTimer < 5) hand2.tag = "Untagged";
				if (attackTimer < 14 && attackTimer > 12) {
					attackTimer = 12;
					Instantiate(dustStrike1, transform.position+transform.rotation*new Vector3(0.4f,-1.4f,0.5f), transform.rotation);
					Instantiate(dustStrike1, transform.position+transform.rotation*new Vector3(0,-1.2f,0.7f), transform.rotation);
					Instantiate(dustStrike1, transform.position+transform.rotation*new Vector3(-0.4f,-1.4f,0.5f), transform.rotation);
				}
				moveDir.x = 0;
				moveDir.z = 0;
				
				moveSpeed = 0.01f;
				
				if (charController.isGrounded == false)
					moveDir.y -= 0.05f;
				else
					moveDir.y = 0;
				
				charController.Move(transform.TransformDirection(moveDir)*moveSpeed*Time.deltaTime*30);
				
				//end attack
				attackTimer -= 1*Time.deltaTime*30;
				// This attack runs until the timer passes -7, giving the sweep a longer recovery
				// than the others.
				if (attackTimer < -7) {
					AIPhase = 0;
					attackPhase = 0;
					attackTimer = 10;
					targetPos = transform.position + transform.rotation*new Vector3(0,0,0.1f);
				}
			}
			//attack4 - grab
			if (attackPhase == 3) {
			
				// Exact equality works here because the idle branch sets 50 and returns before any
				// decrement, so the roar plays on the first grab frame only.
				if (attackTimer == 50) {
					//roar
					effectAudio.pitch = 0.6f;
					effectAudio.volume = 0.3f;
					effectAudio.clip = sfx_growl4;
					effectAudio.Play();
				}
				
				if (attackTimer > 16) {
					targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime*4);
					targetPos.y = transform.position.y;
					
					transform.LookAt(targetPos);
				}
			
				moveDir.x = 0;
				moveDir.z = 0;
				
				moveSpeed = 0.01f;
				
				if (charController.isGrounded == false)
					moveDir.y -= 0.05f;
				else
					moveDir.y = 0;
				
				charController.Move(transform.TransformDirection(moveDir)*moveSpeed*Time.deltaTime*30);
				
				//weapon
				if (attackTimer < 35 && attackTimer > 33) {
					attackTimer = 33;
					effectAudio.PlayOneShot(sfx_swish2,1);
				}
				// hand3 is tagged "weapon2" between 25 and 15. If GotPlayer is not called in that
				// time, the grab fails and ends at 6.
				if (attackTimer < 25) hand3.tag = "weapon2";
				if (attackTimer < 15) hand3.tag = "Untagged";
				
				//end attack
				attackTimer -= 0.96f*Time.deltaTime*30;
				if (attackTimer < 6) {
					AIPhase = 0;
					attackPhase = 0;
					attackTimer = 10;
					// A miss places the aim point 0.3 ahead, a little further than after the other
					// attacks.
					targetPos = transform.position + transform.rotation*new Vector3(0,0,0.3f);
				}
			}
			//grab step1
			if (attackPhase == 4) {
				// Hold phase entered from GotPlayer; the player stays parented to hand3 for 50
				// units.
				moveDir.x = 0;
				moveDir.z = 0;
				
				moveSpeed = 0.02f;
				
				if (charController.isGrounded == false)
					moveDir.y -= 0.05f;
				else
					moveDir.y = 0;
				
				charController.Move(transform.TransformDirection(moveDir)*moveSpeed*Time.deltaTime*30);
				
				//end attack
				attackTimer -= 1*Time.deltaTime*30;
				if (attackTimer < 0) {
					attackPhase = 5;
					attackTimer = 50;
				}
			}
			//grab step2
			if (attackPhase == 5) {
				moveDir.x = 0;
				moveDir.z = 0;
				
				moveSpeed = 0.02f;
				
				//end attack
				float prevTimer = attackTimer;
				// prevTimer holds the value from before this frame's decrement; it is compared
				// below.
				attackTimer -= 1*Time.deltaTime*30;
				// Requiring the previous value to be above 22 makes this fire once: after it pins
				// the timer to 22, the next frame's prevTimer is 22 and the test fails.
				if (attackTimer < 24 && prevTimer > 22) {
					attackTimer = 22;
					//gore hits
					GameObject goreHitPlayer;
					// Three gore effects are parented to the player so they follow it after
					// release.
					goreHitPlayer = (GameObject)Instantiate(enemyHit2Prefab, playerChar.transform.position+new Vector3(0,-0.1f,0), transform.rotation);
					goreHitPlayer.transform.parent = playerChar.transform;
					goreHitPlayer = (GameObject)Instantiate(enemyHit2Prefab, playerChar.transform.position+new Vector3(0,-0.2f,0), hand.transform.rotation);
					goreHitPlayer.transform.parent = playerChar.transform;
					goreHitPlayer = (GameObject)Instantiate(enemyHit2Prefab, playerChar.transform.position, hand2.transform.rotation);
					goreHitPlayer.transform.parent = playerChar.transform;
					
					playerChar.GetComponent<scrCrusader>().GetHurt(0.51f,transform,2,false);
					
					// Releases the player from hand3, then turns it to match the boss and adds 180
					// degrees of yaw, so the player ends up facing the boss.
					playerChar.transform.parent = null;
					playerChar.transform.rotation = transform.rotation;
					
					Vector3 playerAngles = playerChar.transform.localEulerAngles;
					playerAngles.y = playerChar.transform.localEulerAngles.y+180;
					playerChar.transform.localEulerAngles = playerAngles;
				}
				if (attackTimer < 0) {
					AIPhase = 0;
					attackPhase = 0;
					attackTimer = 20;
					targetPos = transform.position + transform.rotation*new Vector3(0,0,0.1f);
				}
			}
		}
		
		// Statue sequence. It fades in, tries one grab, and on a catch holds and damages the
		// player. Either way it then fades out and destroys itself, with no return to the other
		// phases.
		if (AIPhase == 2) {
			//attack1
			if (attackPhase == 0) {
			
				// Fades the four body materials in by 0.02 per 30 fps frame up to at least 0.5
				// alpha, about 0.8 s from zero, and turns the eyes back on.
				if (transform.Find("aStatue1_001").renderer.materials[0].color.a < 0.5f) {
					eyes.active = true;
					AddAlpha(transform.Find("aStatue1_001").renderer, 0, 0.02f*Time.deltaTime*30);
					AddAlpha(transform.Find("aStatue1_001").renderer, 1, 0.02f*Time.deltaTime*30);
					AddAlpha(transform.Find("aStatue1_001").renderer, 2, 0.02f*Time.deltaTime*30);
					AddAlpha(transform.Find("aStatue1_001").renderer, 3, 0.02f*Time.deltaTime*30);
				}
			
				//end attack
				attackTimer -= 1*Time.deltaTime*30;
				// Moving to the grab shows the eye sparkle as a tell. The return skips the rest of
				// this frame's branches.
				if (attackTimer < 0) {
					AIPhase = 2;
					attackPhase = 1;
					attackTimer = 50;
					Sparkle();
					return;
				}
			}
			//attack2
			if (attackPhase == 1) {
			
				if (transform.Find("aStatue1_001").renderer.materials[0].color.a < 0.5f) {
					eyes.active = true;
					AddAlpha(transform.Find("aStatue1_001").renderer, 0, 0.02f*Time.deltaTime*30);
					AddAlpha(transform.Find("aStatue1_001").renderer, 1, 0.02f*Time.deltaTime*30);
					AddAlpha(transform.Find("aStatue1_001").renderer, 2, 0.02f*Time.deltaTime*30);
					AddAlpha(transform.Find("aStatue1_001").renderer, 3, 0.02f*Time.deltaTime*30);
				}
			
			
				// Same window as the main grab: hand3 is dangerous from 25 to 15. A catch moves to
				// attackPhase 2 through GotPlayer; a miss falls through to the fade-out.
				if (attackTimer < 35 && attackTimer > 33)  {
					attackTimer = 33;
					effectAudio.PlayOneShot(sfx_swish2,1);
				}
				if (attackTimer < 25) hand3.tag = "weapon2";
				if (attackTimer < 15) hand3.tag = "Untagged";
				
				//end attack
				attackTimer -= 0.96f*Time.deltaTime*30;
				if (attackTimer < 0) {
					AIPhase = 2;
					attackPhase = 4;
					attackTimer = 50;
					targetPos = transform.position + transform.rotation*new Vector3(0,0,0.1f);
				}
			}
			//attack3
			if (attackPhase == 2) {
			
				if (transform.Find("aStatue1_001").renderer.materials[0].color.a < 0.5f) {
					eyes.active = true;
					AddAlpha(transform.Find("aStatue1_001").renderer, 0, 0.02f*Time.deltaTime*30);
					AddAlpha(transform.Find("aStatue1_001").renderer, 1, 0.02f*Time.deltaTime*30);
					AddAlpha(transform.Find("aStatue1_001").renderer, 2, 0.02f*Time.deltaTime*30);
					AddAlpha(transform.Find("aStatue1_001").renderer, 3, 0.02f*Time.deltaTime*30);
				}
			
			
				//end attack
				attackTimer -= 1*Time.deltaTime*30;
				// Hold for 50 units, then move to the roar-and-release step.
				if (attackTimer < 0) {
					attackPhase = 3;
					attackTimer = 50;
				}
			}
			//attack4
			if (attackPhase == 3) {
				//roar
				float prevTimer = attackTimer;
				attackTimer -= 1*Time.deltaTime*30;
				// On the first frame after the timer is set to 50 it reads about 49, which is
				// inside the 50 to 48 band, so the growl plays once before the timer is pinned to
				// 48.
				if (attackTimer < 50 && attackTimer > 48) {
					attackTimer = 48;
					effectAudio.pitch = 0.6f;
					effectAudio.volume = 0.8f;
					effectAudio.clip = sfx_growl4;
					effectAudio.Play();
				}
				
				//grab
				if (attackTimer < 24 && prevTimer > 22) {
					// Same one-shot release as the main grab's step 2: gore, GetHurt, unparent,
					// and turn the player to face the boss.
					attackTimer = 22;
					
					//gore hits
					GameObject goreHitPlayer;
					goreHitPlayer = (GameObject)Instantiate(enemyHit2Prefab, playerChar.transform.position+new Vector3(0,-0.1f,0), transform.rotation);
					goreHitPlayer.transform.parent = playerChar.transform;
					goreHitPlayer = (GameObject)Instantiate(enemyHit2Prefab, playerChar.transform.position+new Vector3(0,-0.2f,0), hand.transform.rotation);
					goreHitPlayer.transform.parent = playerChar.transform;
					goreHitPlayer = (GameObject)Instantiate(enemyHit2Prefab, playerChar.transform.position, hand2.transform.rotation);
					goreHitPlayer.transform.parent = playerChar.transform;
					
					playerChar.GetComponent<scrCrusader>().GetHurt(0.51f,transform,2,false);
					
					playerChar.transform.parent = null;
					playerChar.transform.rotation = transform.rotation;
					
					Vector3 playerAngles = playerChar.transform.localEulerAngles;
					playerAngles.y = playerChar.transform.localEulerAngles.y+180;
					playerChar.transform.localEulerAngles = playerAngles;
				}
				if (attackTimer < 0) {
					AIPhase = 2;
					attackPhase = 4;
					attackTimer = 50;
					targetPos = transform.position + transform.rotation*new Vector3(0,0,0.1f);
				}
			}
			//end
			if (attackPhase == 4) {
				// Fade-out at 0.3 alpha per second on the body only; the object is destroyed once
				// material 0 has no alpha left.
				if (eyes) Destroy(eyes);
				if (transform.Find("aStatue1_001").renderer.materials[0].color.a > 0) {
					AddAlpha(transform.Find("aStatue1_001").renderer, 0, -0.01f*Time.deltaTime*30);
					AddAlpha(transform.Find("aStatue1_001").renderer, 1, -0.01f*Time.deltaTime*30);
					AddAlpha(transform.Find("aStatue1_001").renderer, 2, -0.01f*Time.deltaTime*30);
					AddAlpha(transform.Find("aStatue1_001").renderer, 3, -0.01f*Time.deltaTime*30);
				}
				else
					Destroy(gameObject);
			}
		}
		
	}
	
	/// <summary>
	/// Interrupts any state. The boss faces the player, retreats for 25 units, and all hand tags
	/// are cleared so an interrupted attack cannot keep hitting.
	/// </summary>
	public void Backdash() {
		AIPhase = 0;
		attackPhase = 2;
		attackTimer = 25;
		transform.LookAt(playerPos);
		
		hand.tag = "Untagged";
		hand2.tag = "Untagged";
		hand3.tag = "Untagged";
		
	}
	
	/// <summary>
	/// Spawns a sparkle under every eye child that has a ParticleSystem, as a tell before the
	/// fireball and grab attacks; eyes has to exist when it is called.
	/// </summary>
	public void Sparkle() {
		foreach (Transform ua in eyes.GetComponentsInChildren(typeof(Transform))) {
			if (ua.GetComponent<ParticleSystem>()) {
				GameObject glowEyeSparkle1Obj;
				glowEyeSparkle1Obj = (GameObject)Instantiate(glowEyeSparkle1,ua.position,ua.rotation);
				glowEyeSparkle1Obj.transform.parent = ua;
			}
		}
	}
	
	/// <summary>
	/// Only takes effect during an active grab window (AIPhase 1 attackPhase 3, or AIPhase 2
	/// attackPhase 1). It clears hand3's tag so the catch cannot happen twice, and parents the
	/// player to the hand at a fixed pose.
	/// </summary>
	public void GotPlayer() {
		//starspawn
		if (AIPhase == 1 && attackPhase == 3) {
			AIPhase = 1;
			attackPhase = 4;
			attackTimer = 50;
			hand3.tag = "Untagged";
			
			playerChar.transform.parent = hand3.transform;
			playerChar.transform.localEulerAngles = new Vector3(0,240,185);
			playerChar.transform.localPosition = new Vector3(-0.2f,-0.2f,-0.3f);
		}
		//guardian2
		else if (AIPhase == 2 && attackPhase == 1) {
			AIPhase = 2;
			attackPhase = 2;
			attackTimer = 50;
			hand3.tag = "Untagged";
			
			playerChar.transform.parent = hand3.transform;
			playerChar.transform.localEulerAngles = new Vector3(0,240,185);
			playerChar.transform.localPosition = new Vector3(-0.2f,-0.2f,-0.3f);
		}
	}
	
	/// <summary>
	/// Plays a pitch-varied thud and puts dust at whichever heel is lower. If both heels are at the
	/// same height, neither gets dust.
	/// </summary>
	public void PlayStepSound() {
		stepAudio.clip = sfx_thud2;
		stepAudio.pitch = Random.Range(0.6f,0.8f);
		stepAudio.volume = 0.4f;
		stepAudio.Play();
		
		Transform Heel_l;
		Transform Heel_r;
		
		Heel_l = transform.Find("Armature/Master/Heel_l");
		Heel_r = transform.Find("Armature/Master/Heel_r");
		
		// Offset turned with the body, so the dust sits slightly up and forward of the heel.
		Vector3 zoff = transform.rotation*new Vector3(0,0.1f,0.1f);
		
		if (Heel_l.transform.position.y < Heel_r.transform.position.y)
			Instantiate(dustStrike1, Heel_l.transform.position+zoff, transform.rotation);
		if (Heel_l.transform.position.y > Heel_r.transform.position.y)
			Instantiate(dustStrike1, Heel_r.transform.position+zoff, transform.rotation);
	}

	/// <summary>
	/// Maps each state pair to a clip. CrossFade is called every frame, and Unity keeps blending
	/// toward the same target, so repeating it does not restart the clip.
	/// </summary>
	public void Animate() {
	
		//die
		if (AIPhase == -1 && attackPhase == -1) animation.CrossFade("Die");
	
		if (AIPhase == 0) {
			
			//blank
			if (attackPhase == -3) animation.CrossFade("Idle2");
			//walk around
			if (attackPhase == -2) animation.CrossFade("Idle");
			//blank
			if (attackPhase == -1) animation.CrossFade("Idle");
			//idle
			if (attackPhase == 0) animation.CrossFade("Idle");
			//move
			if (attackPhase == 1) animation.CrossFade("Walk");
			//backdash
			if (attackPhase == 2) animation.CrossFade("Backdash");
		}
		if (AIPhase == 1) {
			//attack1
			if (Mathf.Floor(attackPhase) == 0) {
				// These exact float tests must match the values AIRoutine writes in the combo
				// step.
				if (attackPhase == 0) animation.CrossFade("Attack1");
				if (attackPhase == 0.1f) animation.CrossFade("Attack1b");
				if (attackPhase == 0.2f) animation.CrossFade("Attack1");
			}
			//attack2
			if (attackPhase == 1) animation.CrossFade("Attack2");
			
			//attack3
			if (attackPhase == 2) animation.CrossFade("Sweep");
			
			//attack4 - grab
			if (attackPhase == 3) animation.CrossFade("Grab1");
			if (attackPhase == 4) animation.CrossFade("Grab2");
			if (attackPhase == 5) animation.CrossFade("Grab3");
		}
		if (AIPhase == 2) {
			//attack1
			if (attackPhase == 0) animation.CrossFade("Pose1");
			
			//attack2
			if (attackPhase == 1) animation.CrossFade("Grab1",0.6f);
			
			//attack3
			if (attackPhase == 2) animation.CrossFade("Grab2");
			
			//attack4
			if (attackPhase == 3) animation.CrossFade("Grab3");
			
			//end
			if (attackPhase == 4) animation.CrossFade("Pose1",0.8f);
		}
	} 
	
	/// <summary>
	/// Both hit paths need hurtTimer at exactly 0 and the boss not dying. Each path sets hurtTimer
	/// to 10 and attaches a hit effect to the weapon.
	/// </summary>
	public void OnTriggerEnter(Collider other) {
		if (other.tag == "weapon" 
			&& other.gameObject.name == "aHalberd1"
			&& hurtTimer == 0
			&& AIPhase != -1) {
			
			// Damage depends on the player's equipped weapon value times powMod; 2.0 and 2.3 deal
			// 55, 2.2 and 2.4 deal 25, 2.5 deals 40. For example, 2.0 with powMod 1.5 removes
			// 82.5. Other values deal nothing but still start hurtTimer.
			float powMod = playerChar.GetComponent<scrCrusader>().powMod;
			
			if (playerChar.GetComponent<scrCrusader>().weaponEquip == 2.0f)			hitPoints -= 55 * powMod;
			if (playerChar.GetComponent<scrCrusader>().weaponEquip == 2.2f)			hitPoints -= 25 * powMod;
			if (playerChar.GetComponent<scrCrusader>().weaponEquip == 2.3f)			hitPoints -= 55 * powMod;
			if (playerChar.GetComponent<scrCrusader>().weaponEquip == 2.4f)			hitPoints -= 25 * powMod;
			if (playerChar.GetComponent<scrCrusader>().weaponEquip == 2.5f)			hitPoints -= 40 * powMod;

			hurtTimer = 10;
			
			GameObject enemyHit2Obj;
			enemyHit2Obj = (GameObject)Instantiate(enemyHit2Prefab, other.transform.position, other.transform.rotation);
			enemyHit2Obj.transform.parent = other.transform;
			enemyHit2Obj.transform.localPosition = new Vector3(0, 0.05f, 0);
		}
		if (other.tag == "attackTorch"
			&& hurtTimer == 0
			&& AIPhase != -1) {
			// A torch hit always interrupts with a backdash and costs a flat 10 hit points,
			// whatever the weapon.
			Backdash();
			hitPoints -= 10;
			hurtTimer = 10;
			
			GameObject enemyHitFire1Obj;
			enemyHitFire1Obj = (GameObject)Instantiate(enemyHitFire1Prefab, other.transform.position, other.transform.rotation);
			enemyHitFire1Obj.transform.parent = other.transform;
			enemyHitFire1Obj.transform.localPosition = new Vector3(0, 0.1f, 0);
		}
	}
}
