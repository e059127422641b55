/*
 * Drives a melee enemy that hunts the player, attacks with its two hands, dodges and dies. It does
 * this through a two-level state machine: AIPhase picks the group (-1 scripted idle or death, 0
 * idle or walk, 1 attack or dash) and attackPhase picks the state within it. Every frame Update
 * runs AIRoutine, which moves the enemy and changes state, and then Animate, which cross-fades to
 * the clip for that state. Most timing uses attackTimer, which counts down in frame units
 * (Time.deltaTime*30, about 30 per second at rate 1), with thresholds that switch movement, hit
 * tags, sounds and spawned effects. Hits arrive through OnTriggerEnter, which lowers hitPoints;
 * Update then starts the death fade and may spawn a replacement through the parent's scrBossSpawn.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class scrHunter : MonoBehaviour {
	
	/// <summary>
	/// Moved every frame by AIRoutine and destroyed when the enemy dies, so no state other than
	/// death may touch it afterwards.
	/// </summary>
	public CharacterController charController;
	/// <summary>
	/// Local-space movement: z is forward or back, and y builds up gravity at 0.05 per frame while
	/// the enemy is airborne.
	/// </summary>
	public Vector3 moveDir;
	public float moveSpeed;
	
	/// <summary>
	/// Sub-state inside AIPhase. Negative values belong to AIPhase -1, and -1 in both fields means
	/// dying.
	/// </summary>
	public int attackPhase;
	public int AIPhase;
	/// <summary>
	/// Counts down at 30 units per second times a per-state rate (0.5 to 1.2). For example, in the
	/// swipe state 50 units lasts about 50/36 ≈ 1.4 s.
	/// </summary>
	public float attackTimer;
	/// <summary>
	/// Chooses the hand: floor 0 is left (renderObj3), floor 1 is right (renderObj2), and floor 2
	/// is both. The fractional values 0.1, 1.1 and 2.1 mark a chained combo swing.
	/// </summary>
	public float attackType;
	
	public int tempRand;
	
	public GameObject playerChar;
	public Vector3 playerPos;
	public Vector3 targetPos;
	
	/// <summary>
	/// Checked in Update; once it reaches zero or below, the death sequence starts on the next
	/// Update.
	/// </summary>
	public float hitPoints;
	/// <summary>
	/// Invulnerability window. OnTriggerEnter only accepts a hit while it is exactly 0, which
	/// Update restores once it runs out.
	/// </summary>
	public float hurtTimer;
	
	public GameObject enemyHitFire1Prefab;
	public GameObject enemyHit2Prefab;
	
	public GameObject fireBreath3;
	public GameObject sparkStrike1;
	
	public GameObject hunterInf;
	/// <summary>
	/// Compared against an integer from 0 to 9, so each unit adds a 10% chance. For example, 3
	/// gives a 30% chance of spawning hunterInf on death.
	/// </summary>
	public int hunterInfChance;
	
	public AudioClip sfx_swish2;
	public AudioClip sfx_balore1;
	
	public AudioSource stepAudio;
	public AudioSource effectAudio;
	public GameObject effectAudioObj;
	private GameObject tempAudio;
	
	/// <summary>
	/// renderObj2 and renderObj3 act as the right and left hand hit volumes, and their tag switches
	/// between "weapon" and "Untagged". All three are faded on death, and renderObj1 must have at
	/// least six materials and the others at least three.
	/// </summary>
	public GameObject renderObj1;
	public GameObject renderObj2;
	public GameObject renderObj3;
	
	public GameObject eyes;
	public GameObject glowEyeSparkle1;
	
	// Use this for initialization
	public virtual void Start () {
		
		// Seeds the smoothed look target one unit straight ahead, so the first LookAt calls don't
		// snap the enemy around.
		targetPos = transform.position + transform.rotation * new Vector3(0, 0, 1);
		
		SetAnimation();
	}
	
	/// <summary>
	/// Sets the loop mode and playback speed for every clip Animate uses and starts on Idle.
	/// ClampForever holds the last pose of each one-shot attack until Animate cross-fades away.
	/// </summary>
	public virtual void SetAnimation () {
		
		animation["Blank"].wrapMode = WrapMode.Loop;
		animation["Idle"].wrapMode = WrapMode.Loop;
		animation["Idle2"].wrapMode = WrapMode.ClampForever;
		animation["Idle3"].wrapMode = WrapMode.Loop;
		animation["Idle4"].wrapMode = WrapMode.Loop;
		animation["Walk"].wrapMode = WrapMode.Loop;
		animation["Hurt2"].wrapMode = WrapMode.ClampForever;
		animation["AttackL1"].wrapMode = WrapMode.ClampForever;
		animation["AttackL2"].wrapMode = WrapMode.ClampForever;
		animation["AttackR1"].wrapMode = WrapMode.ClampForever;
		animation["AttackR2"].wrapMode = WrapMode.ClampForever;
		animation["AttackRL1"].wrapMode = WrapMode.ClampForever;
		animation["DashB"].wrapMode = WrapMode.ClampForever;
		animation["Attack2"].wrapMode = WrapMode.ClampForever;
		
		animation["Idle"].speed = 0.6f;
		animation["Idle2"].speed = 0.3f;
		animation["Idle3"].speed = 0.5f;
		animation["Idle4"].speed = 0.5f;
		animation["Hurt2"].speed = 0.5f;
		animation["Walk"].speed = 0.7f * 1f;
		animation["DashB"].speed = 2f;
		animation["AttackL1"].speed = 0.6f;
		animation["AttackR1"].speed = 0.6f;
		animation["AttackL2"].speed = 0.6f;
		animation["AttackR2"].speed = 0.6f;
		animation["AttackRL1"].speed = 0.6f;
		animation["Attack2"].speed = 0.5f;
		animation.Stop();
		animation.Play("Idle");
	}
	
	// Update is called once per frame
	public virtual void Update () {
		
		
		// Looks the player up lazily by tag, so the enemy can exist before the player spawns.
		if (playerChar == null) playerChar = GameObject.FindWithTag("Player");
		// Flattens the player position to the enemy's height, so LookAt and the distance checks
		// stay horizontal.
		playerPos = playerChar.transform.position; playerPos.y = transform.position.y;
		
		AIRoutine();
		Animate();
		// Drains 36 units per second. Once it reaches zero or below it snaps to exactly 0, which
		// the equality test in OnTriggerEnter depends on.
		if (hurtTimer > 0) hurtTimer -= 1.2f * Time.deltaTime * 30; else hurtTimer = 0;
		
		// Setting attackPhase to -1 inside the block makes the death setup run only once.
		if (hitPoints <= 0 && attackPhase != -1) {
			AIPhase = -1;
			attackPhase = -1;
			
			// Clears tags on the whole hierarchy, so no child keeps acting as a weapon or a tagged
			// target after death.
			foreach (Transform child in this.gameObject.GetComponentsInChildren(typeof(Transform))){
				child.gameObject.tag = "Untagged";
			}
			
			effectAudio.volume = Random.Range(0.1f,0.2f);
			effectAudio.pitch = Random.Range(0.5f,0.6f);
			effectAudio.clip = sfx_balore1;
			effectAudio.Play();
			StartCoroutine(CreateInferno());
		}
	}
	
	/// <summary>
	/// Waits 0.7 s after death, then may spawn hunterInf just above this position. It swaps the
	/// parent scrBossSpawn's bossObj for bossObj2 and parents the new object beside this one. It
	/// assumes the parent has a scrBossSpawn.
	/// </summary>
	public virtual IEnumerator CreateInferno () {
		yield return new WaitForSeconds(0.7f);
		
		if (Random.Range(0,10) < hunterInfChance) {
			((scrBossSpawn)transform.parent.GetComponent(typeof(scrBossSpawn))).bossObj = null;
			var infHunter = (GameObject) Instantiate(hunterInf, transform.position + new Vector3(0, 0.05f, 0), transform.rotation);
			((scrBossSpawn)transform.parent.GetComponent(typeof(scrBossSpawn))).bossObj2 = infHunter;
			infHunter.transform.parent = transform.parent;
		}
	}
	
	/// <summary>
	/// Runs the current state's movement and changes state. Each branch that changes state returns
	/// at once, so no other branch acts on half-updated fields in that frame.
	/// </summary>
	public virtual void AIRoutine () {
		if (AIPhase == -1) {
			if (attackPhase == -1) { //die
				hurtTimer = -1;
				Destroy(charController);
				gameObject.tag = "Untagged";
				if (eyes) Destroy(eyes);
				renderObj2.tag = "Untagged";
				renderObj3.tag = "Untagged";
				
				// Only the alpha of renderObj1's first material decides when the fade ends.
				// KillBoss is called on every frame of the fade, and the object is destroyed once
				// that alpha reaches zero or below.
				if (renderObj1.renderer.materials[0].color.a > 0) {
					((scrBossSpawn)transform.parent.gameObject.GetComponent(typeof(scrBossSpawn))).KillBoss();
					// Each material loses 0.3 alpha per second, so a fully opaque one is gone
					// after about 3.3 s.
					var tempAlpha = renderObj1.renderer.materials[0].color.a - 0.01f * Time.deltaTime*30;
					var tempColor = renderObj1.renderer.materials[0].color;
					tempColor.a = tempAlpha;
					renderObj1.renderer.materials[0].color = tempColor;
					
					tempAlpha = renderObj1.renderer.materials[1].color.a - 0.01f * Time.deltaTime*30;
					tempColor = renderObj1.renderer.materials[1].color;
					tempColor.a = tempAlpha;
					renderObj1.renderer.materials[1].color = tempColor;
					
					tempAlpha = renderObj1.renderer.materials[2].color.a - 0.01f * Time.deltaTime*30;
					tempColor = renderObj1.renderer.materials[2].color;
					tempColor.a = tempAlpha;
					renderObj1.renderer.materials[2].color = tempColor;
					
					tempAlpha = renderObj1.renderer.materials[3].color.a - 0.01f * Time.deltaTime*30;
					tempColor = renderObj1.renderer.materials[3].color;
					tempColor.a = tempAlpha;
					renderObj1.renderer.materials[3].color = tempColor;
					
					tempAlpha = renderObj1.renderer.materials[4].color.a - 0.01f * Time.deltaTime*30;
					tempColor = renderObj1.renderer.materials[4].color;
					tempColor.a = tempAlpha;
					renderObj1.renderer.materials[4].color = tempColor;
					
					tempAlpha = renderObj1.renderer.materials[5].color.a - 0.01f * Time.deltaTime*30;
					tempColor = renderObj1.renderer.materials[5].color;
					tempColor.a = tempAlpha;
					renderObj1.renderer.materials[5].color = tempColor;
					
					tempAlpha = renderObj2.renderer.materials[0].color.a - 0.01f * Time.deltaTime*30;
					tempColor = renderObj2.renderer.materials[0].color;
					tempColor.a = tempAlpha;
					renderObj2.renderer.materials[0].color = tempColor;
					
					tempAlpha = renderObj2.renderer.materials[1].color.a - 0.01f * Time.deltaTime*30;
					tempColor = renderObj2.renderer.materials[1].color;
					tempColor.a = tempAlpha;
					renderObj2.renderer.materials[1].color = tempColor;
					
					tempAlpha = renderObj2.renderer.materials[2].color.a - 0.01f * Time.deltaTime*30;
					tempColor = renderObj2.renderer.materials[2].color;
					tempColor.a = tempAlpha;
					renderObj2.renderer.materials[2].color = tempColor;
					
					tempAlpha = renderObj3.renderer.materials[0].color.a - 0.01f * Time.deltaTime*30;
					tempColor = renderObj3.renderer.materials[0].color;
					tempColor.a = tempAlpha;
					renderObj3.renderer.materials[0].color = tempColor;
					
					tempAlpha = renderObj3.renderer.materials[1].color.a - 0.01f * Time.deltaTime*30;
					tempColor = renderObj3.renderer.materials[1].color;
					tempColor.a = tempAlpha;
					renderObj3.renderer.materials[1].color = tempColor;
					
					tempAlpha = renderObj3.renderer.materials[2].color.a - 0.01f * Time.deltaTime*30;
					tempColor = renderObj3.renderer.materials[2].color;
					tempColor.a = tempAlpha;
					renderObj3.renderer.materials[2].color = tempColor;
				} else Destroy(gameObject);
			}
			
			// Holds still with gravity until the timer runs out at 21 per second, then hands over
			// to the normal idle with a 15-unit delay.
			if (attackPhase == -5) { //idle1
				moveDir.x = 0; moveDir.z = 0;
				moveSpeed = 0.01f;
				if (charController.isGrounded == false) moveDir.y = moveDir.y - 0.05f; else moveDir.y = 0; 
				charController.Move(transform.TransformDirection(moveDir)*moveSpeed*Time.deltaTime*30);
				attackTimer -= (0.7f)*Time.deltaTime*30;
				if (attackTimer < 0) {
					AIPhase = 0;
					attackPhase = 0;
					attackTimer = 15;
					animation.Stop();
				}
			}
			
			// This state and the next two only hold the enemy in place under gravity; AIRoutine
			// has no timer or exit for them.
			if (attackPhase == -6) { //idle2
				moveDir.x = 0; moveDir.z = 0;
				moveSpeed = 0.01f;
				if (charController.isGrounded == false) moveDir.y = moveDir.y - 0.05f; else moveDir.y = 0; 
				charController.Move(transform.TransformDirection(moveDir)*moveSpeed*Time.deltaTime*30);
			}
			
			if (attackPhase == -7) { //idle3
				moveDir.x = 0; moveDir.z = 0;
				moveSpeed = 0.01f;
				if (charController.isGrounded == false) moveDir.y = moveDir.y - 0.05f; else moveDir.y = 0; 
				charController.Move(transform.TransformDirection(moveDir)*moveSpeed*Time.deltaTime*30);
			}
			
			if (attackPhase == -8) { //idle4
				moveDir.x = 0; moveDir.z = 0;
				moveSpeed = 0.01f;
				if (charController.isGrounded == false) moveDir.y = moveDir.y - 0.05f; else moveDir.y = 0; 
				charController.Move(transform.TransformDirection(moveDir)*moveSpeed*Time.deltaTime*30);
			}
		}
		
		if (AIPhase == 0) {
			if (attackPhase == 0) { //idle
				moveDir.x = 0; moveDir.z = 0;
				moveSpeed = 0.01f;
				
				
				// Lerping the look target, rather than looking straight at the player, makes the
				// turn smooth; a higher rate turns faster.
				targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime * 1.5f);
				targetPos.y = transform.position.y;
				
				transform.LookAt(targetPos);
				
				if (charController.isGrounded == false) moveDir.y = moveDir.y - 0.05f; else moveDir.y = 0; 
				charController.Move(transform.TransformDirection(moveDir)*moveSpeed*Time.deltaTime*30);
				
				attackTimer -= 1.2f * Time.deltaTime * 30;
				
				// Picks an integer from 0 to 2 (the int overload of Random.Range), then starts a
				// left swipe, a right swipe or a backdash. Each swipe untags the other hand first,
				// so only the chosen hand can hit.
				if (attackTimer < 0) { //dash
					attackType = Mathf.Floor(Random.Range(0, 3));
					
					if (attackType == 0) {
						attackTimer = 50;
						AIPhase = 1;
						attackPhase = 0;
						renderObj3.tag = "Untagged";
						animation.Rewind("AttackL1");
						return;
					}
					if (attackType == 1) {
						attackTimer = 50;
						AIPhase = 1;
						attackPhase = 0;
						renderObj2.tag = "Untagged";
						animation.Rewind("AttackR1");
						return;
					}
					if (attackType == 2) {
						Backdash();
						return;
					}
					attackTimer = 10;
				}
				
				// Walking starts above 0.9 units and idling resumes below 0.7 units. The gap keeps
				// the state from flickering at a single boundary.
				if (Vector3.Distance(transform.position, playerPos) > 0.9f) {
					AIPhase = 0;
					attackPhase = 1;
					attackTimer = 10;
				}
			}
			
			if (attackPhase == 1) { //walk
				moveDir.x = 0; moveDir.z = 1;
				// Forward speed is 0.015 × 30 ≈ 0.45 units per second.
				moveSpeed = (0.015f);
				
				targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime * 2);
				targetPos.y = transform.position.y;
				
				transform.LookAt(targetPos);
				
				if (charController.isGrounded == false) moveDir.y = moveDir.y - 0.05f; else moveDir.y = 0;
				charController.Move(transform.TransformDirection(moveDir)*moveSpeed*Time.deltaTime*30);
				
				attackTimer -= 1 * Time.deltaTime * 30;
				
				// Every 20 units (about 0.67 s) of walking there is a one-in-three chance of
				// switching to the lunging double strike.
				if (attackTimer < 0) { //Attack2
					if (Mathf.Floor(Random.Range(0,3)) == 0) {
						AIPhase = 1;
						attackPhase = 3;
						attackTimer = 50;
						animation.Rewind("Attack2");
						return;
					} else {
						attackTimer = 20;
					}
				}
				
				if (Vector3.Distance(transform.position, playerPos) < 0.7f) {
					AIPhase = 0;
					attackPhase = 0;
					attackTimer = 5;
				}
			}
		}
		
		if (AIPhase == 1) {
			if (attackPhase == 0) { //AttackL1
				// Exact equality holds only on the first frame after the timer is set to 50,
				// because the decrement comes later, so the roar for a two-handed swing plays
				// once.
				if (attackTimer == 50)
				if (Mathf.Floor(attackType) == 2) {
					effectAudio.volume = Random.Range(0.1f,0.2f);
					effectAudio.pitch = Random.Range(0.75f,0.85f);
					effectAudio.clip = sfx_balore1;
					effectAudio.Play();
				}
				
				moveDir.x = 0; moveDir.z = 0;
				moveSpeed = (0.01f);
				// Lunges forward at 4 × 0.01 × 30 = 1.2 units per second while the timer is
				// between 26 and 18.
				if (attackTimer < 30-(2*2)) moveDir.z = 4;
				if (attackTimer < 30-(2*6)) moveDir.z = 0;
				
				if (charController.isGrounded == false) moveDir.y = moveDir.y - 0.05f; else moveDir.y = 0; 
				charController.Move(transform.TransformDirection(moveDir)*moveSpeed*Time.deltaTime*30);
				
				attackTimer -= 1.2f * Time.deltaTime * 30;
				
				// Keeps turning toward the player only during the wind-up above 30, so the swing's
				// direction is fixed once it starts.
				if (attackTimer > 30) {
					targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime * 2.5f);
					targetPos.y = transform.position.y;
					
					transform.LookAt(targetPos);
				}
				
				// The hit window for the chosen hand or hands runs from timer 26 down to 16.
				if (attackTimer < 30-(2*2)) {
					if (Mathf.Floor(attackType) == 1) renderObj2.tag = "weapon";
					if (Mathf.Floor(attackType) == 0) renderObj3.tag = "weapon";
					if (Mathf.Floor(attackType) == 2) {
						renderObj2.tag = "weapon";
						renderObj3.tag = "weapon";
					}
				}
				
				if (attackTimer < 30-(2*7)) {
					if (Mathf.Floor(attackType) == 1) renderObj2.tag = "Untagged";
					if (Mathf.Floor(attackType) == 0) renderObj3.tag = "Untagged";
					if (Mathf.Floor(attackType) == 2) {
						renderObj2.tag = "Untagged";
						renderObj3.tag = "Untagged";
					}
				}
				
				// Late in a one-hand swing (timer 8 to 5) with the player within 1 unit, a combo
				// always follows. Two in three chain the other hand (0 becomes 1.1, 1 becomes
				// 0.1), and 0.1 or 1.1 becomes 2.1, a two-hand swing, after which floor 2 stops
				// further chaining. One in three backdashes instead.
				if (attackTimer < 30-(2*11) && attackTimer > 5 && Mathf.Floor(attackType) != 2 && Vector3.Distance(transform.position, playerPos) < 1) {
					tempRand = (int)Mathf.Floor(Random.Range(0,3));
					if (tempRand<2) { //attacks
						if (attackType == 0) attackType = 1.1f;
						else if (attackType == 1) attackType = 0.1f;
						else if (Mathf.Approximately(attackType, 0.1f) || Mathf.Approximately(attackType, 1.1f)) attackType = 2.1f;
						AIPhase = 1;
						attackPhase = 0;
						attackTimer = 50;
						renderObj2.tag = "Untagged";
						renderObj3.tag = "Untagged";
						return;
					}
					if (tempRand == 2) { //dash
						Backdash();
						return;
					}
				}
				
				if (attackTimer < 0) {
					AIPhase = 0;
					attackPhase = 0;
					attackTimer = 10;
					// A look target only 0.1 units ahead makes the next idle turn start from the
					// current facing.
					targetPos = transform.position + transform.rotation * new Vector3(0, 0, 0.1f);
					return;
				}
				
				// Snapping the timer to 28 makes the swish sound fire only once; the next
				// decrement leaves the 28 to 30 window.
				if (attackTimer < 30 && attackTimer > 30-2) {
					attackTimer = 30-2;
					tempAudio = (GameObject) Instantiate(effectAudioObj, transform.position, transform.rotation);
					((scrEffectAudio)tempAudio.GetComponent(typeof(scrEffectAudio))).audioClip = sfx_swish2;
					((scrEffectAudio)tempAudio.GetComponent(typeof(scrEffectAudio))).audioParam = new Vector3(0.5f, 0.9f, 0);
				}
			}
			
			
			// Timer starts at 15 and falls by 15 per second. The enemy first turns to face the
			// player (above 13), then slides back at 1.5 units per second between 12 and 2.
			if (attackPhase == 1) { //DashB
				moveDir.x = 0; moveDir.z = 0;
				moveSpeed = (0.01f);
				if (attackTimer > 2) moveDir.z = -5;
				if (attackTimer > 15-3) moveDir.z = 0;
				if (attackTimer > 15-2) {
					targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime * 2);
					targetPos.y = transform.position.y;
					
					transform.LookAt(targetPos);
				}
				
				if (charController.isGrounded == false) moveDir.y = moveDir.y - 0.05f; else moveDir.y = 0; 
				charController.Move(transform.TransformDirection(moveDir)*moveSpeed*Time.deltaTime*30);
				attackTimer -= 0.5f * Time.deltaTime * 30;
				
				if (attackTimer < 0) { //attacks
					// Farther than 1.2 units from the player, the dash ends in one of three
					// follow-ups: a lunging double strike, a ranged fire blast with eye sparkles,
					// or idle. Closer than that, it always returns to idle.
					if (Vector3.Distance(transform.position, playerPos) > 1.2f) {
						tempRand = (int)Mathf.Floor(Random.Range(0,3));
						if (tempRand == 0) { //Attack2
							AIPhase = 1;
							attackPhase = 3;
							attackTimer = 50;
							return;
						}
						
						if (tempRand == 1) { //SparkleR2
							AIPhase = 1;
							attackPhase = 2;
							attackTimer = 50;
							// Only 0 or 1 here, because Blast and the phase-2 animations handle
							// just one hand.
							attackType = Mathf.Floor(Random.Range(0,2));
							Sparkle();
							return;
						}
						
						if (tempRand == 2) { //walk
							AIPhase = 0;
							attackPhase = 0;
							
							attackTimer = 10;
							targetPos = transform.position + transform.rotation * new Vector3(0, 0, 0.1f);
							return;
						}
					} else {
						AIPhase = 0;
						attackPhase = 0;
						
						attackTimer = 10;
						targetPos = transform.position + transform.rotation * new Vector3(0, 0, 0.1f);
						return;
					}
				}
				
				// Snapping to 6 makes the dash swish play only once.
				if (attackTimer < 8 && attackTimer > 6) {
					attackTimer = 6;
					tempAudio = (GameObject) Instantiate(effectAudioObj, transform.position, transform.rotation);
					((scrEffectAudio)tempAudio.GetComponent(typeof(scrEffectAudio))).audioClip = sfx_swish2;
					((scrEffectAudio)tempAudio.GetComponent(typeof(scrEffectAudio))).audioParam = new Vector3(0.2f, 0.6f, 0);
				}
			}
			
			if (attackPhase == 2) { //AttackR2
				moveDir.x = 0; moveDir.z = 0;
				moveSpeed = (0.01f);
				
				if (charController.isGrounded == false) moveDir.y = moveDir.y - 0.05f; else moveDir.y = 0; 
				charController.Move(transform.TransformDirection(moveDir)*moveSpeed*Time.deltaTime*30);
				attackTimer -= 1 * Time.deltaTime * 30;
				
				if (attackTimer > 29) {
					targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime * 2);
					targetPos.y = transform.position.y;
					
					transform.LookAt(targetPos);
				}
				
				// The hand's hit tag stays on from timer 30 to 20.
				if (attackTimer < 30) {
					if (Mathf.Floor(attackType) == 1) renderObj2.tag = "weapon";
					if (Mathf.Floor(attackType) == 0) renderObj3.tag = "weapon";
				}
				
				if (attackTimer < 20) {
					if (Mathf.Floor(attackType) == 1) renderObj2.tag = "Untagged";
					if (Mathf.Floor(attackType) == 0) renderObj3.tag = "Untagged";
				}
				
				// Four one-shot windows at about 34, 31, 28 and 25 each fire one blast, offset
				// 10°, 20°, 30° and 40°, forming a widening fan. Snapping to the low edge of each
				// window keeps a window from firing twice.
				if (attackTimer < 35 && attackTimer > 33) { attackTimer = 33; Blast(10); }
				if (attackTimer < 32 && attackTimer > 30) { attackTimer = 30; Blast(20); }
				if (attackTimer < 29 && attackTimer > 27) { attackTimer = 27; Blast(30); }
				if (attackTimer < 26 && attackTimer > 24) { attackTimer = 24; Blast(40); }
				
				if (attackTimer <= 0) {
					AIPhase = 0;
					attackPhase = 0;
					
					attackTimer = 10;
					targetPos = transform.position + transform.rotation * new Vector3(0, 0, 1);
					return;
				}
			}
			
			// The double strike creeps forward at 0.45 units per second from timer 49, lunges at
			// 1.8 units per second from 38 to 24, and has both hands live from 30 to 20.
			if (attackPhase == 3) { //Attack2
				if (attackTimer == 50) {
					effectAudio.volume = Random.Range(0.1f,0.2f);
					effectAudio.pitch = Random.Range(0.75f,0.85f);
					effectAudio.clip = sfx_balore1;
					effectAudio.Play();
				}
				
				if (attackTimer > 30) {
					targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime * 2.5f);
					targetPos.y = transform.position.y;
					
					transform.LookAt(targetPos);
				}
				
				moveDir.x = 0; moveDir.z = 0;
				moveSpeed = (0.01f);
				if (attackTimer < 49) moveDir.z = 1.5f;
				if (attackTimer < 35+3) moveDir.z = 0+6;
				if (attackTimer < 24-0) moveDir.z = 0;
				
				if (charController.isGrounded == false) moveDir.y = moveDir.y - 0.05f; else moveDir.y = 0; 
				charController.Move(transform.TransformDirection(moveDir)*moveSpeed*Time.deltaTime*30);
				attackTimer -= 1 * Time.deltaTime * 30;
				
				if (attackTimer < 30) {
					renderObj2.tag = "weapon";
					renderObj3.tag = "weapon";
				}
				if (attackTimer < 20) {
					renderObj2.tag = "Untagged";
					renderObj3.tag = "Untagged";
				}
				
				// Spawns one spark strike just ahead of each hand once, as the hit window closes.
				if (attackTimer < 22 && attackTimer > 20) {
					attackTimer = 20;
					Instantiate(sparkStrike1, renderObj2.transform.TransformPoint(new Vector3(0, 0.05f, 0.07f)), transform.rotation);
					Instantiate(sparkStrike1, renderObj3.transform.TransformPoint(new Vector3(0, 0.05f, 0.07f)), transform.rotation);
				}
				
				if (attackTimer <= 0) {
					AIPhase = 0;
					attackPhase = 0;
					
					attackTimer = 5;
					targetPos = transform.position + transform.rotation * new Vector3(0, 0, 0.5f);
				}
			}
		}
	}
	
	/// <summary>
	/// Spawns one fire breath at the active hand, at floor height 0.63 below the body. Its yaw is
	/// turned away from the body's facing by rotOffset degrees: minus for the left hand (floor 0),
	/// plus for the right (floor 1).
	/// </summary>
	public virtual void Blast (int rotOffset) {
		var blastPos = new Vector3();
		var blastRot = new Quaternion();
		
		if (Mathf.Floor(attackType) == 0) {
			blastPos = renderObj3.transform.position;
			blastRot = Quaternion.Euler(0,transform.localEulerAngles.y - rotOffset,0);
		}
		
		if (Mathf.Floor(attackType) == 1) {
			blastPos = renderObj2.transform.position;
			blastRot = Quaternion.Euler(0,transform.localEulerAngles.y + rotOffset,0);
		}
		blastPos.y = transform.position.y - 0.63f;
		
		Instantiate(fireBreath3, blastPos, blastRot);
	}
	
	/// <summary>
	/// Attaches a sparkle effect to each transform under eyes, eyes included, that has a
	/// ParticleSystem, so the effect follows that emitter.
	/// </summary>
	public virtual void Sparkle () {
		foreach (Transform child in eyes.GetComponentsInChildren(typeof(Transform))){
			if (child.GetComponent(typeof(ParticleSystem))) 
			((GameObject) Instantiate(glowEyeSparkle1, child.position, child.rotation)).transform.parent = child;
		}
	}
	
	/// <summary>
	/// Maps each state to its clip. Calling CrossFade every frame on the clip that is already
	/// playing keeps it playing, so only a state change starts a new blend.
	/// </summary>
	public virtual void Animate () {
		
		if (AIPhase == -1) {
			if (attackPhase == -1) { //die
				animation.CrossFade("Hurt2");
			}
			
			if (attackPhase == -5) { //idle1
				animation.CrossFade("Idle2");
				// Idle2 plays slowly in this state. State -8 reuses Idle2 at speed 0 to hold a
				// frozen pose.
				animation["Idle2"].speed = 0.2f;
			}
			
			if (attackPhase == -6) { //idle2
				animation.CrossFade("Idle3");
			}
			
			if (attackPhase == -7) { //idle3
				animation.CrossFade("Idle4");
			}
			
			if (attackPhase == -8) { //idle4
				animation.CrossFade("Idle2");
				animation["Idle2"].speed = 0;
			}
		}
		
		if (AIPhase == 0) {
			if (attackPhase == 0) { //idle
				animation.CrossFade("Idle");
			}
			
			if (attackPhase == 1) { //walk
				animation.CrossFade("Walk");
			}
		}
		
		if (AIPhase == 1) {
			if (attackPhase == 0) { //AttackL1
				if (Mathf.Floor(attackType) == 0) animation.CrossFade("AttackL1");
				if (Mathf.Floor(attackType) == 1) animation.CrossFade("AttackR1");
				if (Mathf.Floor(attackType) == 2) animation.CrossFade("AttackRL1");
			}
			
			if (attackPhase == 1) { //DashB
				// Near the end of the dash the clip blends back to Idle before the state itself
				// changes.
				if (attackTimer > 3) animation.CrossFade("DashB", 0.2f); else animation.CrossFade("Idle");
			}
			
			if (attackPhase == 2) { //AttackR2
				if (attackType == 0) animation.CrossFade("AttackL2");
				if (attackType == 1) animation.CrossFade("AttackR2");
			}
			
			if (attackPhase == 3) {
				animation.CrossFade("Attack2");
			}
		}
	}
	
	/// <summary>
	/// Entering the dash untags both hands, so any swing it interrupts stops dealing damage at
	/// once.
	/// </summary>
	public virtual void Backdash () {
		AIPhase = 1;
		attackPhase = 1;
		attackTimer = 15;
		animation.Rewind("DashB");
		renderObj2.tag = "Untagged";
		renderObj3.tag = "Untagged";
	}
	
	/// <summary>
	/// Plays the footstep source at a random pitch between 0.6 and 0.8, so repeated steps sound
	/// different.
	/// </summary>
	public virtual void PlayStepSound () {
		stepAudio.pitch = Random.Range(0.6f,0.8f);
		stepAudio.volume = 0.3f;
		stepAudio.Play();
	}
	
	public virtual void OnTriggerEnter (Collider other) {
		// Only the collider named aHalberd1 with the weapon tag counts, and only while the enemy
		// is neither invulnerable nor dying.
		if (other.tag == "weapon" && other.gameObject.name == "aHalberd1" && hurtTimer == 0 && AIPhase != -1) {
			
			// While idle or walking, there is a one-in-five chance to dodge, but only if a 1-unit
			// linecast behind the enemy hits nothing. A dodge sets 15 units (about 0.4 s) of
			// invulnerability instead of taking damage.
			if (AIPhase == 0 && Mathf.Floor(Random.Range(0, 5)) == 0 && !Physics.Linecast(transform.position, transform.position + transform.rotation * new Vector3(0, 0, -1))) {
				Backdash();
				hurtTimer = 15;
				return;
			}
			
			// With weaponEquip 2 or 2.3 there is a second dodge roll. Random.Range(0, 2.5f) is the
			// float overload, so its floor is 0 with probability 1/2.5, a 40% chance.
			if (((scrCrusader)playerChar.GetComponent(typeof(scrCrusader))).weaponEquip == 2 || ((scrCrusader)playerChar.GetComponent(typeof(scrCrusader))).weaponEquip == 2.3f)
			if (AIPhase == 0 && Mathf.Floor(Random.Range(0, 2.5f)) == 0 && !Physics.Linecast(transform.position, transform.position + transform.rotation * new Vector3(0, 0, -1))) {
				Backdash();
				hurtTimer = 15;
				return;
			}
			
			var powMod = ((scrCrusader)playerChar.GetComponent(typeof(scrCrusader))).powMod;
			
			// Damage depends on the player's weapon and is scaled by powMod. For example,
			// weaponEquip 2 with powMod 1.5 removes 45 points, and any weaponEquip not listed
			// deals nothing but still triggers the hit effect.
			if (((scrCrusader)playerChar.GetComponent(typeof(scrCrusader))).weaponEquip == 2) hitPoints -= 30 * powMod;
			if (((scrCrusader)playerChar.GetComponent(typeof(scrCrusader))).weaponEquip == 2.2f) hitPoints -= 15 * powMod;
			if (((scrCrusader)playerChar.GetComponent(typeof(scrCrusader))).weaponEquip == 2.3f) hitPoints -= 30 * powMod;
			if (((scrCrusader)playerChar.GetComponent(typeof(scrCrusader))).weaponEquip == 2.4f) hitPoints -= 15 * powMod;
			if (((scrCrusader)playerChar.GetComponent(typeof(scrCrusader))).weaponEquip == 2.5f) hitPoints -= 25 * powMod;
			// Ten units give about 0.28 s of invulnerability at 36 per second.
			hurtTimer = 10;
			var particles = (GameObject) Instantiate(enemyHit2Prefab, other.transform.position, other.transform.rotation);
			// Parents the hit effect to the weapon, so it moves with the blade.
			particles.transform.parent = other.transform;
			particles.transform.localPosition = new Vector3(0, 0.05f, 0);
		}
		
		if (other.tag == "attackTorch" && hurtTimer == 0 && AIPhase != -1) {
			
			if (AIPhase == 1 && attackPhase == 4) return;
			
			// A torch hit always does 10 damage, and it backdashes the enemy whenever the space
			// behind is clear, even mid-attack.
			if (!Physics.Linecast(transform.position, transform.position + transform.rotation * new Vector3(0, 0, -1))) Backdash();
			hitPoints -= 10;
			hurtTimer = 10;
			var particles = (GameObject) Instantiate(enemyHitFire1Prefab, other.transform.position, other.transform.rotation);
			particles.transform.parent = other.transform;
			particles.transform.localPosition = new Vector3(0, 0.1f, 0);
		}
	}
}
