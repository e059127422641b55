/*
 * Runs a boss enemy in Unity that stays dormant until WakeUp is called and then follows the
 * player, choosing among melee, tail, bash, slam, charge and fire-breath moves. Each frame Update
 * refreshes the player position and calls AIRoutine, which moves the character and changes state,
 * then Animate, which picks the clip and step-sound level from that same state. The state lives in
 * AIPhase (-1 dying, 0 idle or walking, 1 attacking) and attackPhase (the move, with a tenth
 * choosing the side), and attackTimer counts down to time hit windows, sounds and effects. Hits
 * work through tags: the boss tags its hands, tail or body as weapons during strike windows, and
 * OnTriggerEnter takes damage from the player's halberd or torch.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Boo.Lang;
using UnityEngine;

[System.Serializable]
public class scrWyvernKing : MonoBehaviour
{
 
	public GameObject playerChar;
	public Vector3 playerPos;
	/// <summary>
	/// -1 is dying, 0 is idle (attackPhase 0), walking (attackPhase 1) or dormant (attackPhase -1),
	/// and 1 is running the move chosen by attackPhase.
	/// </summary>
	public int AIPhase;
	/// <summary>
	/// Move selector. Animate compares it by exact equality, so attack states must hold exactly 0,
	/// 0.1, 1, 1.1, 2, 3, 4 or 5. AIRoutine groups the tenths with Mathf.Floor.
	/// </summary>
	public float attackPhase;
	/// <summary>
	/// Counts down in units of one 30 fps frame (Time.deltaTime*30). Example: at 60 fps the step is
	/// 0.5, so a rate of 1.2 removes 0.6 per frame.
	/// </summary>
	public float attackTimer;
	/// <summary>
	/// 0 lets a claw attack chain once into the other hand. The chain sets it to 1, which stops a
	/// further chain.
	/// </summary>
	public int attackType;
	
	public CharacterController charController;
	public Vector3 moveDir;
	public float moveSpeed;
	public float hitPoints;
	/// <summary>
	/// Invulnerability window. OnTriggerEnter only applies damage while it is exactly 0, which
	/// Update restores once the countdown passes zero.
	/// </summary>
	public float hurtTimer;
	
	/// <summary>
	/// Point the boss turns toward. Lerping it toward the player each frame makes the turn gradual
	/// rather than instant.
	/// </summary>
	public Vector3 targetPos;
	public Vector3 createPos;
	
	public GameObject hand1;
	public GameObject hand2;
	public GameObject tail1;
	public GameObject tail2;
	public GameObject body;
	public GameObject bigStrike2;
	public GameObject fireBreath2;
	public GameObject dustStrike1;
	public GameObject enemyHit2Prefab;
	public AudioClip sfx_swish2;
	public AudioClip sfx_boom1;
	public AudioClip sfx_monster2;
	public AudioSource effectAudio;
	
	
	public AudioSource stepAudio;
	public GameObject eyes;
	public GameObject glowEyeSparkle1;
	
	public virtual void  Start (){
		// Starts the aim point one unit straight ahead, so the first lerp turn begins from the
		// current facing.
		targetPos = (transform.position + (transform.rotation * new Vector3(0, 0, 1)));
		float a = 0;
		// Material 1 starts fully transparent and only becomes visible when WakeUp sets its alpha
		// back to 1.
		Color theColor = transform.Find("theWyvern1").renderer.materials[1].color;
		theColor.a = a;
		transform.Find("theWyvern1").renderer.materials[1].color = theColor ;
		eyes.active = false;
		SetAnimation();
	}
	
	public virtual void  SetAnimation (){
		// Movement and idle clips loop, while attack and death clips use ClampForever and hold
		// their last frame until another CrossFade replaces them.
		animation["Blank"].wrapMode = WrapMode.Loop;
		animation["Idle"].wrapMode = WrapMode.Loop;
		animation["Idle2"].wrapMode = WrapMode.Loop;
		animation["Walk"].wrapMode = WrapMode.Loop;
		animation["Run"].wrapMode = WrapMode.Loop;
		animation["AttackL1"].wrapMode = WrapMode.ClampForever;
		animation["AttackR1"].wrapMode = WrapMode.ClampForever;
		animation["Attack2L"].wrapMode = WrapMode.ClampForever;
		animation["Attack2R"].wrapMode = WrapMode.ClampForever;
		animation["Bash"].wrapMode = WrapMode.ClampForever;
		animation["Slam"].wrapMode = WrapMode.ClampForever;
		animation["Spit"].wrapMode = WrapMode.ClampForever;
		animation["Die2"].wrapMode = WrapMode.ClampForever;
		
		animation["Walk"].speed = 0.9f;
		animation["AttackL1"].speed = 0.7f;
		animation["AttackR1"].speed = 0.7f;
		animation["Attack2L"].speed = 0.56f;
		animation["Attack2R"].speed = 0.56f;
		animation["Slam"].speed = 0.4f;
		animation["Bash"].speed = 0.5f;
		animation["Spit"].speed = 0.5f;
		animation["Run"].speed = 1.2f;
		animation["Die2"].speed = 0.3f;
		
		animation.Stop();
		animation.Play("Idle2");
	}
	
	public virtual void  Update (){
		if (playerChar == null){
			playerChar = GameObject.FindWithTag("Player");
		}
		// Flattening the player position to the boss's height keeps LookAt level and makes the
		// distance checks horizontal.
		playerPos = playerChar.transform.position;
		playerPos.y = transform.position.y;
		
		AIRoutine();
		Animate();
		
		// Decays 1.2 per frame unit, so a 10-unit hurt window lasts about 9 frames at 30 fps.
		// While dying, AIRoutine pins it at -1, which keeps it from returning to 0.
		if (hurtTimer > 0){
			hurtTimer -= (1.2f * Time .deltaTime*30);
		}else if (AIPhase != -1) {
			hurtTimer = 0;
		}
		
		// Death runs once: AIPhase is set to -1 here, so this block will not repeat on later
		// frames. Every child is untagged so no part still counts as "enemy" or "weapon" during
		// the fade.
		if (hitPoints <= 0 && AIPhase != -1){
			AIPhase = -1;
			attackPhase = -1;
			int i = 0;
			Component[] childTransforms = gameObject.GetComponentsInChildren(typeof(Transform));
			for (; i < childTransforms.Length; i++){
				(childTransforms[i] as Transform).gameObject.tag = "Untagged";
			}
			effectAudio.volume = 0.15f;
			effectAudio.pitch = 1;
			effectAudio.clip = sfx_monster2;
			effectAudio.Play();
		}
	}
	
	/// <summary>
	/// Coroutine that wakes the boss from dormancy. Activating the eyes first means any repeat call
	/// during the optional 4 second wait fails the guard and does nothing.
	/// </summary>
	public virtual IEnumerator WakeUp (bool doWait){
		if (AIPhase == 0 && attackPhase == -1 && eyes.active == false){
			eyes.active = true;
			// Sparkle runs after the eyes are activated, because GetComponentsInChildren skips
			// inactive objects.
			Sparkle();
			float a = 1;
			Color theColor = transform.Find("theWyvern1").renderer.materials[1].color;
			theColor.a = a;
			transform.Find("theWyvern1").renderer.materials[1].color = theColor ;
			transform.Find("Armature/Master/Spine1").tag = "enemy";
			tag = "enemy";
			effectAudio.volume = 0.6f;
			effectAudio.pitch = 1.3f;
			effectAudio.clip = sfx_monster2;
			effectAudio.Play();
			if (doWait){
				yield return new WaitForSeconds(4);
			}
			Instantiate (dustStrike1, transform.position , transform.rotation);
			AIPhase = 0;
			attackPhase = 0;
			attackTimer = 10;
			// Restores the Slam speed that Animate sets to 0 while the boss is dormant.
			animation["Slam"].speed = 0.35f;
		}
	}
	
	/// <summary>
	/// Runs the state machine for one frame. Each state sets moveDir and moveSpeed, applies
	/// gravity, moves through the CharacterController and advances attackTimer. A state change that
	/// starts an attack returns at once, so the new move begins next frame.
	/// </summary>
	public virtual void  AIRoutine (){
		// Dying state entered from Update. Each frame it drops both material alphas by 0.01 per
		// frame unit, so a fully opaque body takes about 100 frames at 30 fps to fade.
		if (AIPhase == -1 && attackPhase == -1){
			hurtTimer = -1;
			Destroy(charController);
			hand1.tag = "Untagged";
			hand2.tag = "Untagged";
			body.tag = "Untagged";
			gameObject.tag = "Untagged";
			if (eyes){
				Destroy(eyes);
			}
			if (transform.Find("theWyvern1").renderer.materials[0].color.a > 0){
				float newAlpha = transform.Find("theWyvern1").renderer.materials[0].color.a - (0.01f * Time .deltaTime*30);
				Color wyvColor = transform.Find("theWyvern1").renderer.materials[0].color;
				wyvColor.a = newAlpha;
				transform.Find("theWyvern1").renderer.materials[0].color = wyvColor ;
				float newAlpha2 = transform.Find("theWyvern1").renderer.materials[1].color.a - (0.01f * Time .deltaTime*30);
				Color wyvColor2 = transform.Find("theWyvern1").renderer.materials[1].color;
				wyvColor2.a = newAlpha2;
				transform.Find("theWyvern1").renderer.materials[1].color = wyvColor2 ;
			}else{
				Destroy(gameObject);
				// Destroy takes effect at the end of the frame, so the player's torchHealth still
				// gains 0.35 on this same frame.
				playerChar.GetComponent<scrCrusader>().torchHealth = playerChar.GetComponent<scrCrusader>().torchHealth+0.35f;
			}
		
		}
		
		
		if (AIPhase == 0){
			if (attackPhase == 0){
				targetPos = Vector3 .Lerp(targetPos , playerPos, Time .deltaTime*2);
				targetPos.y = transform.position.y;
				transform.LookAt(targetPos);
				
				moveDir.x = 0;
				moveDir.z = 0;
				moveSpeed = 0.01f;
				// Gravity builds by 0.05 per frame while airborne and resets once the controller
				// is grounded.
				if (!charController.isGrounded){
					moveDir.y -= 0.05f;
				}else{
					moveDir.y = 0;
				}
				
				charController.Move(transform.TransformDirection(moveDir)*moveSpeed*Time .deltaTime*30);
				
				attackTimer -= (0.7f * Time .deltaTime*30);
				if (Vector3 .Distance (transform.position, playerPos) < 1.5f && attackTimer < 0){
					// Random.Range with floats includes its upper bound. A roll of 0 or 1 starts a
					// claw attack, 2 a tail swipe and 3 a bash, each needing the player within 1.5
					// once the timer has run out.
					float rnd = Mathf.Floor(UnityEngine.Random.Range(0, 4));
					if (rnd <= 1){
						AIPhase = 1;
						// Adds 0 or 0.1, choosing the left-hand (0) or right-hand (0.1) claw.
						attackPhase = 0 + Mathf.Floor(UnityEngine.Random.Range(0, 2))/10;
						attackType = 0;
						attackTimer = 50;
						animation.Rewind("AttackL1");
						animation.Rewind("AttackR1");
						return;
					}else if (rnd == 2){
						AIPhase = 1;
						attackPhase = 1 + Mathf.Floor(UnityEngine.Random.Range(0, 2))/10;
						attackType = 0;
						attackTimer = 50;
						animation.Rewind("Attack2L");
						animation.Rewind("Attack2R");
						return;
					}else if (rnd == 3){
						AIPhase = 1;
						attackPhase = 2;
						attackTimer = 70;
						Sparkle();
						return;
					}
				}
				// The walk block below is not an else branch, so walking starts on this same
				// frame.
				if (Vector3 .Distance (transform.position, playerPos) > 1.5f){
					attackPhase = 1;
					attackTimer = 20;
				}
			}
			
			if (attackPhase == 1){
				targetPos = Vector3 .Lerp(targetPos , playerPos, Time .deltaTime*2);
				targetPos.y = transform.position.y;
				transform.LookAt(targetPos);
				
				moveDir.x = 0;
				moveDir.z = 1;
				moveSpeed = 0.04f;
				if (!charController.isGrounded){
					moveDir.y -= 0.05f;
				}else{
					moveDir.y = 0;
				}
				
				charController.Move(transform.TransformDirection(moveDir)*moveSpeed*Time .deltaTime*30);
				
				attackTimer -= (1 * Time .deltaTime*30);
				
				// Away from the player, each expiry of the 20-unit timer gives a one-in-four roll
				// for fire breath. Otherwise the timer restarts.
				if (Vector3 .Distance (transform.position, playerPos) > 1.6f && attackTimer < 0){
					float rnd2 = Mathf.Floor(UnityEngine.Random.Range(0, 4));
					if (rnd2 == 0){
						AIPhase = 1;
						attackPhase = 5;
						attackTimer = 70;
						Sparkle();
						return;
					}else{
						attackTimer = 20;
					}
				}
				
				// Walking stops below 1.3, but idle only starts walking above 1.5. Between the two
				// the boss keeps its current state, so it does not flicker between them.
				if (Vector3 .Distance (transform.position, playerPos) < 1.3f){
					AIPhase = 0;
					attackPhase = 0;
					attackTimer = 5;
				}
			}
		}
			
		
		
		
		if (AIPhase == 1){
		
			// Claw attack, starting from timer 50 at rate 1.2: it tracks the player above 25,
			// lunges forward between 35 and 20, and the active hand counts as a weapon from 33 to
			// 20.
			if (Mathf.Floor(attackPhase) == 0){
				moveDir.x = 0;
				moveDir.z = 0;
				if (attackTimer < 35){
					moveDir.z = 1.5f;
				}
				if (attackTimer < 20){
					moveDir.z = 0;
				}
				moveSpeed = 0.01f;
				if (attackTimer > 25){
					targetPos = Vector3 .Lerp(targetPos , playerPos, Time .deltaTime*3);
					targetPos.y = transform.position.y;
					transform.LookAt(targetPos);
				}
				if (!charController.isGrounded){
					moveDir.y -= 0.05f;
				}else{
					moveDir.y = 0;
				}
				charController.Move(transform.TransformDirection(moveDir)*moveSpeed*Time .deltaTime*30);
				
				attackTimer -= (1.2f * Time .deltaTime*30);
				if (attackPhase == 0){
					if (attackTimer < 33){
						hand1.tag = "weapon";
					}
					if (attackTimer < 20){
						hand1.tag = "Untagged";
					}
				}else{
					if (attackTimer < 33){
						hand2.tag = "weapon";
					}
					if (attackTimer < 20){
						hand2.tag = "Untagged";
					}
				}
				
				// Snapping the timer to 40 moves it out of the 40–42 window, so the swish plays
				// once per swing.
				if (attackTimer < 42 && attackTimer > 40){
					attackTimer = 40;
					effectAudio.volume = 0.5f;
					effectAudio.pitch = 1;
					effectAudio.clip = sfx_swish2;
					effectAudio.Play();
				}
				
				// Between 15 and 18, with the player within 1.8, a first claw may chain into the
				// other hand (0 becomes 0.1, 0.1 becomes 0) with a fresh 50-unit timer.
				if (attackTimer < 18 && attackTimer > 15 && Vector3 .Distance (transform.position, playerPos) < 1.8f && attackType == 0 && Mathf.Floor(UnityEngine.Random.Range(0, 3.5f)) == 0){
					attackTimer = 50;
					attackType = 1;
					if (attackPhase == 0){
						attackPhase = 0.1f;
					}else{
						attackPhase = 0;
					}
					return;
				}
				// The same window can also switch into a tail swipe, with about a one-in-seven
				// roll.
				if (attackTimer < 18 && attackTimer > 15 && Vector3 .Distance (transform.position, playerPos) < 1.8f && Mathf.Floor(UnityEngine.Random.Range(0, 7)) == 0){
					attackPhase = 1 + Mathf.Floor(UnityEngine.Random.Range(0, 2))/10;
					attackType = 0;
					attackTimer = 50;
					return;
				}
				
				if (attackTimer < 9){
					attackTimer = 15;
					attackPhase = 0;
					AIPhase = 0;
					// Resetting the aim point 0.1 ahead keeps the next idle turn starting from the
					// current facing.
					targetPos = (transform.position + (transform.rotation * new Vector3(0, 0, 0.1f)));
				}
			}
			
			
			
			
			if (Mathf.Floor(attackPhase) == 1){
				
				// The timer is exactly 50 only on the first frame, before any decrement. There the
				// side is chosen from the player's local x, replacing the random tenth: right
				// gives 1 (Attack2R), left gives 1.1 (Attack2L).
				if (attackTimer == 50){
					if (transform.InverseTransformPoint(playerPos).x > 0){
						attackPhase = 1;
					}else{
						attackPhase = 1.1f;
					}
				}
				
				moveDir.x = 0;
				moveDir.z = 0;
				moveSpeed = 0.01f;
				if (attackTimer > 30){
					targetPos = Vector3 .Lerp(targetPos , playerPos, Time .deltaTime*3);
					targetPos.y = transform.position.y;
					transform.LookAt(targetPos);
				}
				if (!charController.isGrounded){
					moveDir.y -= 0.05f;
				}else{
					moveDir.y = 0;
				}
				charController.Move(transform.TransformDirection(moveDir)*moveSpeed*Time .deltaTime*30);
				
				attackTimer -= (0.96f * Time .deltaTime*30);
				
				// Both tail parts count as weapons while the timer is between 30 and 20.
				if (attackTimer < 30){
					tail1.tag = "weapon";
					tail2.tag = "weapon";
				}
				if (attackTimer < 20){
					tail1.tag = "Untagged";
					tail2.tag = "Untagged";
				}
				
				if (attackTimer < 42 && attackTimer > 40){
					attackTimer = 40;
					effectAudio.volume = 0.5f;
					effectAudio.pitch = 1;
					effectAudio.clip = sfx_swish2;
					effectAudio.Play();
				}
				
				if (attackTimer < 8){
					attackTimer = 15;
					attackPhase = 0;
					AIPhase = 0;
					targetPos = (transform.position + (transform.rotation * new Vector3(0, 0, 0.1f)));
				}
				
			}
			
			
			
			// Bash: the boss stands still, spawns bigStrike2 near 64, roars near 54 and returns to
			// idle below 7, aiming one unit ahead.
			if (attackPhase == 2){
			
				
				moveDir.x = 0;
				moveDir.z = 0;
				moveSpeed = 0.01f;
				
				if (!charController.isGrounded){
					moveDir.y -= 0.05f;
				}else{
					moveDir.y = 0;
				}
				charController.Move(transform.TransformDirection(moveDir)*moveSpeed*Time .deltaTime*30);
				
				attackTimer -= (1.2f * Time .deltaTime*30);
				
				if (attackTimer < 65 && attackTimer > 63){
					Instantiate (bigStrike2, transform.position - new Vector3(0, 0, 0) , transform.rotation);
					attackTimer = 63;
				}
				
				if (attackTimer < 55 && attackTimer > 53){
					attackTimer = 53;
					effectAudio.volume = 0.2f;
					effectAudio.pitch = 1.3f;
					effectAudio.clip = sfx_monster2;
					effectAudio.Play();
				}
				
				if (attackTimer < 7){
					AIPhase = 0;
					attackPhase = 0;
					attackTimer = 15;
					targetPos = (transform.position + (transform.rotation * new Vector3(0, 0, 1)));
						
				}
			}
				
				
				
			// Slam: the body is a weapon from 35 to 25, and three dust strikes in a forward spread
			// plus a boom mark the impact near 33.
			if (attackPhase == 3){
				
				
				moveDir.x = 0;
				moveDir.z = 0;
				moveSpeed = 0.01f;
				
				if (!charController.isGrounded){
					moveDir.y -= 0.05f;
				}else{
					moveDir.y = 0;
				}
				charController.Move(transform.TransformDirection(moveDir)*moveSpeed*Time .deltaTime*30);
				
				attackTimer -= (1.1f * Time .deltaTime*30);
				
				if (attackTimer < 35){
					body.tag = "weapon";
				}
				if (attackTimer < 25){
					body.tag = "Untagged";
				}
				
				if (attackTimer < 34 && attackTimer > 32){
					attackTimer = 32;
					Instantiate (dustStrike1, transform.position + (transform.rotation * new Vector3(0.2f, 0.15f, 0.3f)) , transform.rotation);
					Instantiate (dustStrike1, transform.position + (transform.rotation * new Vector3(0.0f, 0.15f, 0.5f)) , transform.rotation);
					Instantiate (dustStrike1, transform.position + (transform.rotation * new Vector3(-0.2f, 0.15f, 0.3f)) , transform.rotation);
					effectAudio.volume = 1;
					effectAudio.pitch = 1;
					effectAudio.clip = sfx_boom1;
					effectAudio.Play();
				}
				
				// The slam repeats from 70 until the player is within 0.9, and only then does the
				// boss return to idle.
				if (attackTimer < 0){
					if (Vector3 .Distance (transform.position, playerPos) < 0.9f){
						AIPhase = 0;
						attackPhase = 0;
						attackTimer = 20;
					}else{
						attackPhase = 3;
						attackTimer = 70;
						targetPos = (transform.position + (transform.rotation * new Vector3(0, 0, 0.1f)));
					}
				}
			}
			
			
			
			// Charge: the boss turns only above 70, then eases forward speed toward 1 and brakes
			// below 10.
			if (attackPhase == 4){
				if (attackTimer > 70){
					targetPos = Vector3 .Lerp(targetPos , playerPos, Time .deltaTime*2);
					targetPos.y = transform.position.y;
					transform.LookAt(targetPos);
				}
				moveDir.x = 0;
				if (attackTimer < 70){
					moveDir.z = Mathf.Lerp(moveDir.z, 1, Time .deltaTime*3);
				}else{
					moveDir.z = Mathf.Lerp(moveDir.z, 0, Time .deltaTime*5);
				}
				if (attackTimer < 10){
					moveDir.z = Mathf.Lerp(moveDir.z, 0, Time .deltaTime*6);
				}
				moveSpeed = 0.07f;
				if (attackTimer < 70){
					body.tag = "weapon2";
				}
				// The body deals "weapon2" hits only while the charge is moving at a forward
				// factor of 0.3 or more.
				if (attackTimer < 10 || moveDir.z < 0.3f){
					body.tag = "Untagged";
				}
				if (!charController.isGrounded){
					moveDir.y -= 0.05f;
				}else{
					moveDir.y = 0;
				}
				charController.Move(transform.TransformDirection(moveDir)*moveSpeed*Time .deltaTime*30);
				
				attackTimer -= (1 * Time .deltaTime*30);
				
				
				if (attackTimer < 0){
					AIPhase = 0;
					attackPhase = 0;
					attackTimer = 20;
				}
			}
			
			// Fire breath: the boss turns faster (rate 4.5) above 30, roars near 54 and spawns
			// fireBreath2 near 33, 0.7 up and 0.75 ahead of its position.
			if (attackPhase == 5){
				if (attackTimer > 30){
					targetPos = Vector3 .Lerp(targetPos , playerPos, Time .deltaTime*4.5f);
					targetPos.y = transform.position.y;
					transform.LookAt(targetPos);
				}
				
				if (attackTimer < 55 && attackTimer > 53){
					attackTimer = 53;
					effectAudio.volume = 0.25f;
					effectAudio.pitch = 1.4f;
					effectAudio.clip = sfx_monster2;
					effectAudio.Play();
				}
				
				if (attackTimer < 34 && attackTimer > 32){
					attackTimer = 32;
					createPos = transform.position + (transform.rotation * new Vector3(0, 0.7f, 0.75f));
					// The breath is pitched 10 degrees about X and takes the boss's local yaw.
					Instantiate (fireBreath2, createPos , Quaternion.Euler(10, transform.localEulerAngles.y, 0));
				}
				
				moveDir.x = 0;
				moveDir.z = 0;
				moveSpeed = 0.02f;
				if (!charController.isGrounded){
					moveDir.y -= 0.05f;
				}else{
					moveDir.y = 0;
				}
				charController.Move(transform.TransformDirection(moveDir)*moveSpeed*Time .deltaTime*30);
				
				attackTimer -= (1 * Time .deltaTime*30);
				if (attackTimer < 10){
					AIPhase = 0;
					attackPhase = 0;
					attackTimer = 15;
					targetPos = (transform.position + (transform.rotation * new Vector3(0, 0, 0.1f)));
				}
			}
			
		}
	}
	
	public virtual void  PlayStepSound (){
		// Spawns a dust effect 0.4 ahead of the boss. Despite the method name, no sound is played
		// here.
		Instantiate (dustStrike1, transform.position + (transform.rotation * new Vector3(0, 0, 0.4f)) , transform.rotation);
	}
	
	/// <summary>
	/// Attaches a glowEyeSparkle1 clone to every active object under the eyes (the eyes object
	/// included) that has a ParticleSystem.
	/// </summary>
	public virtual void  Sparkle (){
		int i = 0;
		Component[] childTransforms = eyes.GetComponentsInChildren(typeof(Transform));
		for (; i < childTransforms.Length; i++){
			if ((childTransforms[i] as Transform).GetComponent<ParticleSystem>() != null){
				GameObject clonedSpark = (GameObject)Instantiate(glowEyeSparkle1, (childTransforms[i] as Transform).position, (childTransforms[i] as Transform).rotation);
				clonedSpark.transform.parent = (childTransforms[i] as Transform);
			}
		}
	}
	
	/// <summary>
	/// Reads the state AIRoutine just set. Step audio gets a random volume and pitch each frame
	/// while walking or charging, and fades toward silence in every other state.
	/// </summary>
	public virtual void  Animate (){
		if (AIPhase == 0 && attackPhase == 1){
			stepAudio.volume = UnityEngine.Random.Range(0.5f, 0.7f);
			stepAudio.pitch = UnityEngine.Random.Range(0.5f, 0.6f);
		}else if (AIPhase == 1 && attackPhase == 4){
			stepAudio.volume = UnityEngine.Random.Range(0.5f, 0.7f);
			stepAudio.pitch = UnityEngine.Random.Range(0.7f, 0.8f);
		}else{
			stepAudio.volume = Mathf.Lerp(stepAudio.volume, 0, Time .deltaTime*6);
		}
		if (AIPhase == -1 && attackPhase == -1){
			animation.CrossFade("Die2");
		}
		
		if (AIPhase == 0){
			if (attackPhase == -1){
			// While dormant, Slam plays at speed 0, holding a single frozen pose.
			animation.Play("Slam");
				animation["Slam"].speed = 0;
			}
			
			if (attackPhase == 0){
				animation.CrossFade("Idle2", 0.6f);
			}
			if (attackPhase == 1){
				animation.CrossFade("Walk");
			}
		}
		
		if (AIPhase == 1){
			if (attackPhase == 0){
				animation.CrossFade("AttackL1");
			}
			if (attackPhase == 0.1f){
				animation.CrossFade("AttackR1");
			}
			if (attackPhase == 1){
				animation.CrossFade("Attack2R");
			}
			if (attackPhase == 1.1f){
				animation.CrossFade("Attack2L");
			}
			if (attackPhase == 2){
				animation.CrossFade("Bash");
			}
			if (attackPhase == 3){
				animation.CrossFade("Slam");
				animation["Slam"].speed = 0.35f;
			}
			if (attackPhase == 4){
				animation.CrossFade("Run");
			}
			if (attackPhase == 5){
				animation.CrossFade("Spit");
			}
		}
	}
	
	/// <summary>
	/// Damage applies only when hurtTimer is 0 and the boss is alive. Each accepted hit sets a
	/// 10-unit invulnerability window and attaches a hit effect to the striking object.
	/// </summary>
	public virtual void  OnTriggerEnter ( Collider other ){
		if (other.tag == "weapon" && (other.gameObject).name == "aHalberd1" && hurtTimer == 0 && AIPhase != -1){
			float powMod = playerChar.GetComponent<scrCrusader>().powMod;
			// Halberd damage depends on the player's weaponEquip: 2, 2.3 and 2.5 deal 30 times
			// powMod, while 2.2 and 2.4 deal 20. Example: weaponEquip 2 with powMod 1.5 removes
			// 45. Any other value deals nothing but still starts the hurt window.
			if (playerChar.GetComponent<scrCrusader>().weaponEquip == 2){
				hitPoints -= 30*powMod;
			}
			if (playerChar.GetComponent<scrCrusader>().weaponEquip == 2.2f){
				hitPoints -= 20*powMod;
			}
			if (playerChar.GetComponent<scrCrusader>().weaponEquip == 2.3f){
				hitPoints -= 30*powMod;
			}
			if (playerChar.GetComponent<scrCrusader>().weaponEquip == 2.4f){
				hitPoints -= 20*powMod;
			}
			if (playerChar.GetComponent<scrCrusader>().weaponEquip == 2.5f){
				hitPoints -= 30*powMod;
			}
			hurtTimer = 10;
			GameObject clonedHurt2 = (GameObject)Instantiate(enemyHit2Prefab, other.transform.position, other.transform.rotation);
			clonedHurt2.transform.parent = other.transform;
			clonedHurt2.transform.localPosition = new Vector3(0, 0.05f, 0);
		}
		// A torch hit always removes 5, regardless of powMod.
		if (other.tag == "attackTorch" && hurtTimer == 0 && AIPhase != -1){
			hitPoints-=5;
			hurtTimer = 10;
			GameObject clonedHurt = (GameObject)Instantiate(enemyHit2Prefab, other.transform.position, other.transform.rotation);
			clonedHurt.transform.parent = other.transform;
			clonedHurt.transform.localPosition = new Vector3(0, 0.1f, 0);
		}
	}
}
