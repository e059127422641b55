/*
 * Drives a spawned enemy that rises out of an explosion, closes on the player, makes one spear
 * lunge and then fades away. Update finds the player, runs the hurt cooldown, then calls Burn,
 * AIRoutine and Animate in that order. AIRoutine and Animate both read the shared AIPhase and
 * attackPhase pair: AIPhase 0 is approach (wait -1, idle 0, walk 1, backdash 2), 1 is the lunge
 * (attackPhase 3) and -1 is dying. Hit points only drain over time and force the lunge at zero.
 * Trigger hits start a cooldown and spawn effects but leave hit points untouched.
 */
using UnityEngine;

public class scrGargoyleInf : MonoBehaviour {

	//unity objects
	public CharacterController charController;
	/// <summary>
	/// Local-space direction fed to CharacterController.Move; z is forward or back, and y builds up
	/// gravity while airborne.
	/// </summary>
	public Vector3 moveDir;
	public float moveSpeed;
	
	
	//DES vars
	public int AIPhase;
	public float attackPhase;
	/// <summary>
	/// Counted in frames at 30 fps, since every decrement is scaled by Time.deltaTime*30; 40 is
	/// about 1.33 seconds.
	/// </summary>
	public float attackTimer;
	public int attackType;
	public float hitPoints;
	/// <summary>
	/// Set to 10 by a hit and counted down by 36 per second, so hits are ignored for about 0.28 s;
	/// the exact-zero test in OnTriggerEnter relies on Update clamping it back to 0.
	/// </summary>
	public float hurtTimer;
	
	public Vector3 targetPos;
	public GameObject playerChar;
	/// <summary>
	/// Flattened to this object's height, so distances and LookAt ignore vertical offset.
	/// </summary>
	public Vector3 playerPos;
	
	public int garType;
	
	
	
	//new - effects
	public GameObject enemyHit1Prefab;
	public GameObject enemyHitFire1Prefab;
	public GameObject infStep;
	public GameObject infExplosion;
	
	//new - weapon
	public GameObject spearWeapon;
	
	//new - shield
	public GameObject rendObj1;
	public GameObject rendObj2;
	
	//new - horn
	public GameObject rendObj3;
	
	
	//new -p audio
	public AudioClip sfx_swish2;
	public AudioClip sfx_step1;
	public AudioClip sfx_gargoyle1;
	
	public AudioSource stepAudio;
	public AudioSource effectAudio;
	
	//new - fade
	public GameObject eyes;
	public GameObject glowEyeSparkle2;
	
	
	/// <summary>
	/// The target starts one unit straight ahead, so the first Lerp turns smoothly from the current
	/// facing.
	/// </summary>
	void Start () {
		
		//initial target straight ahead
		targetPos = transform.position + transform.rotation * new Vector3(0, 0, 1);
		
		
		//start phase
		SetAnimation();
		
		//spawn in body
		Instantiate(infExplosion,transform.position + new Vector3(0,-0.5f,0),transform.rotation);
		
		//hp
		hitPoints = 100;
		
		
		
		// Only the listed values pick a horn child; 9 or any other value leaves rendObj3 as
		// assigned in the inspector, possibly null.
		if (garType == 1)
			rendObj3 = transform.Find("Armature/Master/Spine1/Neck/Head/Horns1").gameObject;
		
		
		if (garType == 2)
			rendObj3 = transform.Find("Armature/Master/Spine1/Neck/Head/Horns2").gameObject;
		
		
		if (garType == 3)
			rendObj3 = transform.Find("Armature/Master/Spine1/Neck/Head/Horns3").gameObject;
		
		if (garType == 4)
			rendObj3 = transform.Find("Armature/Master/Spine1/Neck/Head/Horns4").gameObject;
		
		if (garType == 5)
			rendObj3 = transform.Find("Armature/Master/Spine1/Neck/Head/Horns5").gameObject;
		
		if (garType == 6)
			rendObj3 = transform.Find("Armature/Master/Spine1/Neck/Head/Horns6").gameObject;
		
		if (garType == 7)
			rendObj3 = transform.Find("Armature/Master/Spine1/Neck/Head/Horns7").gameObject;
		
		if (garType == 8)
			rendObj3 = transform.Find("Armature/Master/Spine1/Neck/Head/Horns8").gameObject;
		
		if (garType == 10)
			rendObj3 = transform.Find("Armature/Master/Spine1/Neck/Head/Horns10").gameObject;
		
		if (garType == 11)
			rendObj3 = transform.Find("Armature/Master/Spine1/Neck/Head/Horns11").gameObject;
		
		if (garType == 12)
			rendObj3 = transform.Find("Armature/Master/Spine1/Neck/Head/Horns12").gameObject;
		
		
		
		// The chosen horns are shown at 0.7 scale and later faded with the body.
		if (rendObj3) {
			rendObj3.active = true;
			rendObj3.transform.localScale = new Vector3(0.7f,0.7f,0.7f);
		}
		
	}
	
	
	/// <summary>
	/// Sets loop or once modes and speeds for every clip, then plays Die as the spawn animation.
	/// </summary>
	void SetAnimation() {
		
		animation["Blank"].wrapMode = WrapMode.Loop;
		animation["Idle"].wrapMode = WrapMode.Loop;
		animation["Idle2"].wrapMode = WrapMode.Loop;
		animation["Walk"].wrapMode = WrapMode.Loop;
		
		animation["Attack1"].wrapMode = WrapMode.Once;
		animation["Attack2"].wrapMode = WrapMode.Once;
		animation["Attack3"].wrapMode = WrapMode.Once;
		animation["Attack4"].wrapMode = WrapMode.Once;
		animation["Backdash"].wrapMode = WrapMode.Once;
		animation["Die"].wrapMode = WrapMode.Once;
		
		
		animation["Idle"].speed = 1.2f;
		animation["Idle2"].speed = 0.6f;
		animation["Walk"].speed = 0.96f;
		
		animation["Attack1"].speed = 0.5f;
		animation["Attack2"].speed = 0.35f;
		animation["Attack3"].speed = 0.375f;
		animation["Attack4"].speed = 0.5f;
		animation["Backdash"].speed = 0.7f;
		// Negative speed starting from the clip's end plays the death pose backwards, so the body
		// appears to rise; Animate later plays Die forward at 0.35.
		animation["Die"].speed = -1.0f;
		animation["Die"].time = animation["Die"].length;
		
		animation.Stop();
		animation.Play("Die");
		
	}
	
	
	
	void Update () {
		
		//target player
		if (!playerChar)
			playerChar = GameObject.FindWithTag("Player");
		
		playerPos = playerChar.transform.position;
		playerPos.y = transform.position.y;
		
		//timer
		if (hurtTimer > 0)
			hurtTimer -= 1.2f * Time.deltaTime*30;
		else if (AIPhase != -1) //not dying
			hurtTimer = 0;
		
		// Burn runs first, so when hit points run out, AIRoutine already sees the forced lunge on
		// the same frame.
		Burn();
		AIRoutine();
		Animate();
		
	}
		
	
	void Burn () {
		// Drains 15 points per second, so 100 points last about 6.7 seconds.
		hitPoints -= 0.5f * Time.deltaTime*30;
		
		// Only fires from AIPhase 0, so an enemy that is already lunging or dying is not
		// restarted; the lunge begins at 52 instead of 40, adding a short extra wind-up.
		if (hitPoints <= 0)
		if (AIPhase == 0) {
			AIPhase = 1;
			attackPhase = 3;
			attackTimer = 52;
			Sparkle();
		}
	}
	
		
	/// <summary>
	/// Each branch sets moveDir and moveSpeed, applies gravity, moves and counts attackTimer down,
	/// then switches state and returns before another branch can run on the same frame.
	/// </summary>
	void AIRoutine () {
		
		//dying
		if (AIPhase == -1)
		if (attackPhase == -1) {
			
			// Staying at -1 blocks both the clamp in Update and the zero test in OnTriggerEnter,
			// so a dying enemy takes no hits.
			hurtTimer = -1;
			
			//disable controller
			Destroy(charController);
			
			// The eyes are destroyed on the first dying frame, so this check lets the final cry
			// play only once.
			if (eyes) {
				Destroy(eyes);
				
				effectAudio.volume = 0.4f;
				effectAudio.pitch = 0.8f;
				effectAudio.clip = sfx_gargoyle1;
				effectAudio.Play();
			}
			
			spearWeapon.tag = "Untagged";
			
			//change material
			rendObj1.renderer.materials[1].shader = rendObj1.renderer.materials[2].shader;
			
			
			rendObj1.renderer.castShadows = false;
			
			
			//fade out
			if (transform.Find("theGargoyle1").renderer.materials[0].color.a > 0) {
				// Alpha drops by 0.3 per second, so a fully opaque body fades out in about 3.3
				// seconds; the object is destroyed once the child's first material reaches zero.
				Color fadeColor;
				
				fadeColor = rendObj1.renderer.materials[0].color;
				fadeColor.a -= 0.01f * Time.deltaTime*30;
				rendObj1.renderer.materials[0].color = fadeColor;
				
				fadeColor = rendObj1.renderer.materials[1].color;
				fadeColor.a -= 0.01f * Time.deltaTime*30;
				rendObj1.renderer.materials[1].color = fadeColor;
				
				fadeColor = rendObj1.renderer.materials[2].color;
				fadeColor.a -= 0.01f * Time.deltaTime*30;
				rendObj1.renderer.materials[2].color = fadeColor;
				
				fadeColor = rendObj1.renderer.materials[3].color;
				fadeColor.a -= 0.01f * Time.deltaTime*30;
				rendObj1.renderer.materials[3].color = fadeColor;
				
				fadeColor = rendObj2.renderer.materials[0].color;
				fadeColor.a -= 0.01f * Time.deltaTime*30;
				rendObj2.renderer.materials[0].color = fadeColor;
				
				fadeColor = rendObj2.renderer.materials[1].color;
				fadeColor.a -= 0.01f * Time.deltaTime*30;
				rendObj2.renderer.materials[1].color = fadeColor;
				
				fadeColor = rendObj2.renderer.materials[2].color;
				fadeColor.a -= 0.01f * Time.deltaTime*30;
				rendObj2.renderer.materials[2].color = fadeColor;
				
				
				if (rendObj3) {
					fadeColor = rendObj3.renderer.materials[0].color;
					fadeColor.a -= 0.01f * Time.deltaTime*30;
					rendObj3.renderer.materials[0].color = fadeColor;
				}
				
			}
			else
				Destroy(gameObject);
				
			
		}
		
		
		
		
		//phase 1
		if (AIPhase == 0) {
			
			// Waits in place facing the player, with a slow Lerp turn, until attackTimer runs out,
			// then goes to idle with a 5-frame timer.
			if (attackPhase == -1) {
				
				//reset
				moveDir.x = 0;
				moveDir.z =0;
				
				// With x and z at zero, this speed only scales the gravity term.
				moveSpeed = 0.01f;
				
				
				//target player
				targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime);
				targetPos.y = transform.position.y;
				transform.LookAt(targetPos);
				
				
				
				//cant move vertically
				if (!charController.isGrounded)
					moveDir.y -= 0.05f;
				else
					moveDir.y = 0;
				
				
				
				//move
				charController.Move(transform.TransformDirection(moveDir)*moveSpeed*Time.deltaTime*30);
				
				
				//wait
				attackTimer -= 1 * Time.deltaTime*30;
				
				if (attackTimer < 0) {
					attackPhase = 0;
					attackTimer = 5;
					return;
				}
				
			}
			
			
			// Keeps turning toward the player; walking starts as soon as the distance exceeds 1.5.
			if (attackPhase == 0) {
				
				//target player
				targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime*2);
				targetPos.y = transform.position.y;
				transform.LookAt(targetPos);
				
				
				//reset
				moveDir.x = 0;
				moveDir.z = 0;
				
				moveSpeed = 0.01f;
				
				
				//cant move vertically
				if (!charController.isGrounded)
					moveDir.y -= 0.05f;
				else
					moveDir.y = 0;
				
				
				//move
				charController.Move(transform.TransformDirection(moveDir)*moveSpeed*Time.deltaTime*30);
				
				
				
				//if player too far
				if (Vector3.Distance(transform.position, playerPos) > 1.5f) {
				
					AIPhase = 0;
					attackPhase = 1;
					attackTimer = 10;
					
					return;

					
				}
				
				//wait
				attackTimer -= 1 * Time.deltaTime*30;
				
				// The walk check above returns first, so from idle a lunge needs a distance of 1.5
				// or less and an expired timer.
				if (Vector3.Distance(transform.position, playerPos) < 2) 
				if (attackTimer < 0) {
					
					AIPhase = 1;
					attackPhase = 3;
					attackTimer = 40;
					animation.Rewind("Attack4");
					Sparkle();
					
					return;

				}
				
				
				
			}
			
			
			if (attackPhase == 1) {
				
				//target player
				targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime*2);
				targetPos.y = transform.position.y;
				transform.LookAt(targetPos);
				
				
				//reset
				moveDir.x = 0;
				moveDir.z = 1;
				
				// Moves forward at 0.03 × 30 = 0.9 units per second while turning toward the
				// player.
				moveSpeed = 0.03f;
				
				
				//cant move vertically
				if (!charController.isGrounded)
					moveDir.y -= 0.05f;
				else
					moveDir.y = 0;
				
				
				//move
				charController.Move(transform.TransformDirection(moveDir)*moveSpeed*Time.deltaTime*30);
				
				
				
				//wait
				attackTimer -= 1 * Time.deltaTime*30;
				
				
				//if close
				if (Vector3.Distance(transform.position, playerPos) < 2) 
				if (attackTimer < 0) {
					
					AIPhase = 1;
					attackPhase = 3;
					attackTimer = 40;
					animation.Rewind("Attack4");
					Sparkle();
					
					return;
					
				}
				
			}
			
			
			// Stands still for the first frames, then slides backward once the timer drops below
			// 12.
			if (attackPhase == 2) {
				
				//reset
				moveDir.x = 0;
				moveDir.z = 0;
				
				// -1.5 × 0.03 × 30 gives a backward speed of 1.35 units per second.
				if (attackTimer < 12)
					moveDir.z = -0.4f * 3.75f;
				
				moveSpeed = 0.03f;
				
				
				//cant move vertically
				if (!charController.isGrounded)
					moveDir.y -= 0.05f;
				else
					moveDir.y = 0;
				
				
				//move
				charController.Move(transform.TransformDirection(moveDir)*moveSpeed*Time.deltaTime*30);
				
				
				//wait
				attackTimer -= 1 * Time.deltaTime*30;
				
				//go back to normal phase, and adjust target
				if (attackTimer < -5) {
					
					AIPhase = 0;
					attackPhase = 0;
					attackTimer = 10;
					
					// The target is reset just ahead of the current facing, so turning resumes
					// from where the backdash left it.
					targetPos = transform.position + transform.rotation * new Vector3(0, 0, 0.1f);

					
					return;
				}
				
				
			}
			
			
		}
		
		
		
		
		
		//phase 2
		if (AIPhase == 1) {
			
			// Lunge timeline on a 40-frame timer: aim and hold until 22, dash between 22 and 20,
			// stop below 16, and stop early when within 1 unit of the player.
			if (attackPhase == 3) {
				
				// The cry plays only on a frame where the timer is exactly 40, which is the first
				// frame of a lunge started from the approach states.
				if (attackTimer == 40) {
					effectAudio.volume = 0.6f;
					effectAudio.pitch = 1.2f;
					effectAudio.clip = sfx_gargoyle1;
					effectAudio.Play();
				}
				
				moveDir.x = 0;
				
				if (attackTimer > 22)
					moveDir.z = 0;
				
				// A z of 6 gives 6 × 0.03 × 30 = 5.4 units per second for about two frames.
				if (attackTimer < 22 && attackTimer > 20)
					moveDir.z = 6;
				
				if (attackTimer < 16)
					moveDir.z = 0;
				
				if (attackTimer < 20 && Vector3.Distance(transform.position, playerPos) < 1)
					moveDir.z = 0;
				
				
				moveSpeed = 0.03f;
				
				//target player
				if (attackTimer > 16) {
				targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime*5);
				targetPos.y = transform.position.y;
				transform.LookAt(targetPos);
				}
				
				//cant move vertically
				if (!charController.isGrounded)
					moveDir.y -= 0.05f;
				else
					moveDir.y = 0;
				
				//move
				charController.Move(transform.TransformDirection(moveDir)*moveSpeed*Time.deltaTime*30);
				
				
				//wait
				attackTimer -= 1 * Time.deltaTime*30;

				
				
				//arm spear, then disarm
				if (attackTimer < 22)
					rendObj2.tag = "weapon2";
				
				
				// rendObj2 carries the weapon2 tag only while the timer is between 22 and 12,
				// which limits when it can hit.
				if (attackTimer < 12)
					rendObj2.tag = "Untagged";
				
				
				// Forcing the timer to 18 makes the next test fail, so the swish plays once per
				// lunge.
				if (attackTimer < 20 && attackTimer > 18) {
					effectAudio.volume = 0.6f;
					effectAudio.pitch = 0.6f;
					effectAudio.clip = sfx_swish2;
					effectAudio.Play();
					attackTimer = 18;
				}
				
				//go to dying phase, and adjust target
				if (attackTimer < 0) {
					
					// After a single lunge the enemy goes straight to dying; untagging every child
					// and stopping looping particles removes any remaining hit tags.
					attackTimer = 10;
					attackPhase = -1;
					AIPhase = -1;
					
					targetPos = transform.position + transform.rotation * new Vector3(0, 0, 0.1f);
					
					//untag all children
					foreach (Transform trans in gameObject.GetComponentsInChildren<Transform>())
						trans.gameObject.tag = "Untagged";

					
					//stop particles
					foreach (ParticleSystem pSys in gameObject.GetComponentsInChildren<ParticleSystem>())
						pSys.loop = false;

					
					
				}
				
			}
			
		}
		
	}
	
	
	
	
	/// <summary>
	/// Every transform under eyes that has a ParticleSystem, including eyes itself, gets a glow
	/// instance parented to it, so the glow follows the eyes.
	/// </summary>
	void Sparkle () {
		
				foreach (Transform theChild in eyes.GetComponentsInChildren<Transform>()) {
					//if sparkle
					if (theChild.GetComponent<ParticleSystem>()) {
						GameObject glow = (GameObject)Instantiate(glowEyeSparkle2, theChild.position, theChild.rotation);
						glow.transform.parent = theChild;
					}
				}
				
				
				
	}
	
	
	
	/// <summary>
	/// Pitch is randomized between 0.4 and 0.6 so repeated steps vary; the dust spawns one unit
	/// below the pivot.
	/// </summary>
	void PlayStepSound () {
			//audio
			stepAudio.clip = sfx_step1;
			stepAudio.pitch = Random.Range(0.4f,0.6f);
			stepAudio.volume = 1;
			stepAudio.Play();
			
			//attackDust
			Instantiate(infStep,transform.position + new Vector3(0,-1,0),transform.rotation);
	
	}
	
	
	
	
	
	/// <summary>
	/// Maps the state pair to clips; the dying cross-fade reverses the spawn direction by giving
	/// Die a positive speed of 0.35.
	/// </summary>
	void Animate () {
	
		//dying
		if (AIPhase == -1)
		if (attackPhase == -1) {
			animation.CrossFade("Die", 1);
			animation["Die"].speed = 0.35f;
		}
		
		
		
		//phase 1
		if (AIPhase == 0) {
		
			//wait
			if (attackPhase == -1)
				animation.CrossFade("Idle2", 1);
			
			if (attackPhase == 0)
				animation.CrossFade("Idle2");
			
			//walk
			if (attackPhase == 1)
				animation.CrossFade("Walk");
			
			//back dash
			if (attackPhase == 2)
				animation.CrossFade("Backdash");
		
		}
		
		
		
		//phase 2
		if (AIPhase == 1) {
		
			// Phase 1 only reaches attackPhase 3 from the AI, so Attack1 to Attack3 play
			// only if other code sets those states.
			if (attackPhase == 0)
				animation.CrossFade("Attack1");
			
			if (attackPhase == 1)
				animation.CrossFade("Attack2");
			
			if (attackPhase == 2)
				animation.CrossFade("Attack3");
			
			//spear lunge
			if (attackPhase == 3)
				animation.CrossFade("Attack4");
	
		}
	}
	
	
	
	/// <summary>
	/// Reacts to the named halberd and to torch attacks, and only outside the cooldown and before
	/// dying.
	/// </summary>
	void OnTriggerEnter (Collider other) {
		
		GameObject enemyHit1Bit;
		
		//player weapon
		if (other.tag == "weapon")
		if (other.gameObject.name == "aHalberd1") 
			if (hurtTimer == 0)
			if (AIPhase != -1) {
			
				hurtTimer = 10;
				
			
				enemyHit1Bit = (GameObject)Instantiate(enemyHit1Prefab,other.transform.position,other.transform.rotation);

				// Parenting the effect to the weapon makes it move with the weapon from a small
				// local offset.
				enemyHit1Bit.transform.parent = other.transform;
				enemyHit1Bit.transform.localPosition = new Vector3(0,0.05f,0);
			
			
			}
		
		//torch attack
		if (other.tag == "attackTorch")
			if (hurtTimer == 0)
			if (AIPhase != -1) {
				
				hurtTimer = 10;
				
				
				// Torch hits use the fire effect at a slightly higher offset.
				enemyHit1Bit = (GameObject)Instantiate(enemyHitFire1Prefab,other.transform.position,other.transform.rotation);
				
				enemyHit1Bit.transform.parent = other.transform;
				enemyHit1Bit.transform.localPosition = new Vector3(0,0.1f,0);

			
			}

		
	}
	
	
}
