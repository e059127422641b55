/*
 * Runs a melee enemy as a two-level state machine driven from Update. AIPhase picks the mode (-1
 * dying, 0 moving or idle, 1 attacking) and attackPhase picks the sub-state inside it; attackTimer
 * counts each sub-state down in steps of Time.deltaTime*30, so one unit is one frame at 30 fps.
 * Each frame Update refreshes the player position, AIRoutine moves the character and changes
 * state, and Animate cross-fades to the clip for the resulting pair. OnTriggerEnter turns player
 * hits into damage, dodges or waking from the sleeping pair (0, -1) that Start sets up. Hit
 * windows work by setting the "weapon" or "weapon2" tag on the hand, body or grab objects.
 */
using UnityEngine;

[System.Serializable]
public class scrOgre : MonoBehaviour {
	
	//Player info
	public GameObject playerChar;
	/// <summary>
	/// Set to the player's position with y replaced by this object's height, so distance checks and
	/// LookAt calls ignore height differences.
	/// </summary>
	public Vector3 playerPos;
	
	//Attek state
	public int AIPhase;
	/// <summary>
	/// Float sub-state. The fractional value 0.1 marks the right-hand flurry, and Mathf.Floor lets
	/// the flurry code treat 0 and 0.1 as one state.
	/// </summary>
	public float attackPhase;
	/// <summary>
	/// Countdown for the current sub-state. Every timing window below compares against it.
	/// </summary>
	public float attackTimer;

	//Movement
	public CharacterController charController;
	/// <summary>
	/// Local-space direction that TransformDirection turns into world space. Its y builds up
	/// gravity at -0.05 per call while the controller is airborne.
	/// </summary>
	public Vector3 moveDir;
	public float moveSpeed;

	//Stats
	public float hitPoints;
	/// <summary>
	/// Hits count only while this is exactly 0. Update snaps it back to 0 once it runs out, except
	/// while dying, when it is held at -1.
	/// </summary>
	public float hurtTimer;

	//AI
	public Vector3 targetPos;

	//Object references
	public GameObject hand1;
	public GameObject hand2;
	public GameObject body;
	public GameObject grab;

	public GameObject dustStrike1;
	public GameObject enemyHit2Prefab;
	public GameObject enemyHitFire1Prefab;
	public GameObject glowEyeSparkle1;

	//Audio
	public AudioClip sfx_swish2;
	public AudioClip sfx_boom1;
	public AudioClip sfx_snore1;
	public AudioClip sfx_ogre1;

	public AudioSource effectAudio;
	public AudioSource stepAudio;

	/// <summary>
	/// Hidden while asleep and destroyed on death; Sparkle iterates its children.
	/// </summary>
	public GameObject eyes;
	public GameObject horns;

	public virtual void  Start (){
		SetAnimation();
		// Starts the look target one unit ahead, so the first lerp toward the player turns from
		// the current facing instead of snapping.
		targetPos = transform.position + transform.rotation * new Vector3(0,0,1);

		// The sleeping setup runs only when the object starts in the pair AIPhase 0, attackPhase
		// -1.
		if (AIPhase==0 && attackPhase == -1){
			effectAudio.pitch = Random.Range(0.6f,0.8f);
			effectAudio.volume = Random.Range(0.4f,0.5f);
			effectAudio.loop = true;
			effectAudio.clip = sfx_snore1;
			effectAudio.Play();
			if (eyes) eyes.active = false;

			// Sets material slot 5 to zero alpha while asleep. WakeUp and both wake-on-hit paths
			// set it back to 1.
			Color adjustColor = transform.Find("theOgre1").renderer.materials[5].color;
			adjustColor.a = 0;
			transform.Find("theOgre1").renderer.materials[5].color = adjustColor;	
			
			// Removes the "enemy" tag from the root and the spine while asleep. WakeUp restores
			// both.
			gameObject.tag = "Untagged";
			transform.Find("Armature/Master/Spine1").tag = "Untagged";
		}
	}

	/// <summary>
	/// Looping clips are for continuous states. ClampForever clips hold their last frame until
	/// Animate cross-fades away, which is why the attack starts call Rewind before reusing them.
	/// </summary>
	public virtual void  SetAnimation (){
		animation["Blank"].wrapMode = WrapMode.Loop;
		animation["Idle"].wrapMode = WrapMode.Loop;
		animation["Idle2"].wrapMode = WrapMode.Loop;
		animation["Dizzy"].wrapMode = WrapMode.Loop;
		animation["Walk"].wrapMode = WrapMode.Loop;
		animation["Dash"].wrapMode = WrapMode.Loop;

		animation["Attack1R"].wrapMode = WrapMode.ClampForever;
		animation["Attack1L"].wrapMode = WrapMode.ClampForever;
		animation["Attack2"].wrapMode = WrapMode.ClampForever;
		animation["Grab1"].wrapMode = WrapMode.ClampForever;
		animation["Grab2"].wrapMode = WrapMode.ClampForever;
		animation["Die"].wrapMode = WrapMode.ClampForever;
		animation["GetUp"].wrapMode = WrapMode.ClampForever;
		animation["Backdash"].wrapMode = WrapMode.ClampForever;

		animation["Idle"].speed = 0.5f;
		animation["Idle2"].speed = 0.3f;
		animation["Dizzy"].speed = 0.3f;
		animation["Walk"].speed = 0.6f;
		
		animation["Attack1L"].speed = 0.5f;
		animation["Attack1R"].speed = 0.5f;
		animation["Attack2"].speed = 0.35f;
		animation["Grab1"].speed = 0.5f;
		animation["Grab2"].speed = 0.3f;
		animation["Dash"].speed = 1.2f;
		animation["Die"].speed = 0.4f;
		animation["GetUp"].speed = 0.48f;
		animation["Backdash"].speed = 0.5f;

		// Stops whatever is playing and starts from Idle, so the settings above apply from a clean
		// start.
		animation.Stop();
		animation.Play("Idle");
	}

	public virtual void  Update (){
		if(playerChar == null){
			playerChar = GameObject.FindWithTag("Player");
			GameObject tst = GameObject.Find("aTorch1");
		}
		playerPos = playerChar.transform.position;
		playerPos.y = transform.position.y;

		// AIRoutine runs before Animate, so the clip chosen this frame matches any state change
		// made this frame.
		AIRoutine();
		Animate();

		// Decays by 1.2 per 30 fps frame, so a value of 10 lasts about 8 frames. The else branch
		// forces an exact 0 so the equality checks in OnTriggerEnter can pass again.
		if (hurtTimer>0){hurtTimer -= 1.2f * Time.deltaTime*30;}
		else{if(AIPhase!=-1){hurtTimer=0;}}
		
		// The attackPhase guard makes this run once. A sleeping ogre also has attackPhase -1, so
		// its death waits until a hit moves it into GetUp, which both hit branches do in the same
		// call.
		if(hitPoints<=0 && attackPhase!=-1){ 
			hitPoints=0;
			AIPhase=-1;
			attackPhase=-1;
			
			// GetComponentsInChildren includes the root itself, so every object in the hierarchy
			// loses its tag.
			foreach (Transform trans in gameObject.GetComponentsInChildren(typeof(Transform))){
				trans.gameObject.tag = "Untagged";
			}
			
			effectAudio.volume = 1;
			effectAudio.pitch = 0.6f;
			effectAudio.clip = sfx_ogre1;
			effectAudio.Play();
		}
	}
	
	/// <summary>
	/// The blocks below are separate ifs, not else-ifs. A state set by one block runs the next
	/// matching block in the same frame unless a return follows. For example, HOVER switching to
	/// attackPhase 1 is followed at once by a STRIDE step.
	/// </summary>
	public virtual void  AIRoutine (){
		//DEATH
		if(AIPhase==-1){
			
			//BODY FADE OUT	
			if(attackPhase==-1){
				// Dying fade. The -1 keeps hits out and stops Update from resetting hurtTimer, and
				// the controller is removed because the body no longer moves.
				hurtTimer = -1;
				Destroy(charController);
					
				body.tag = "Untagged";
				hand1.tag = "Untagged";
				hand2.tag = "Untagged";
				grab.tag = "Untagged";
					
				gameObject.tag = "Untagged";

				if (eyes) Destroy(eyes);

				// Only material 0 decides when the fade ends. Each frame subtracts 0.01*dt*30 from
				// six slots and the horn materials, so from alpha 1 the fade takes about 100
				// frames, roughly 3.3 s at 30 fps.
				if (transform.Find("theOgre1").renderer.materials[0].color.a>0){

					float a0 = transform.Find("theOgre1").renderer.materials[0].color.a - 0.01f*Time.deltaTime*30;
					Color colorAdjustment0 = transform.Find("theOgre1").renderer.materials[0].color;
					colorAdjustment0.a = a0;
					transform.Find("theOgre1").renderer.materials[0].color = colorAdjustment0;
					
					float a1 = transform.Find("theOgre1").renderer.materials[1].color.a - 0.01f*Time.deltaTime*30;
					Color colorAdjustment1 = transform.Find("theOgre1").renderer.materials[1].color;
					colorAdjustment1.a = a1;
					transform.Find("theOgre1").renderer.materials[1].color = colorAdjustment1;

					float a2 = transform.Find("theOgre1").renderer.materials[2].color.a - 0.01f*Time.deltaTime*30;
					Color colorAdjustment2 = transform.Find("theOgre1").renderer.materials[2].color;
					colorAdjustment2.a = a2;
					transform.Find("theOgre1").renderer.materials[2].color = colorAdjustment2;

					float a3 = transform.Find("theOgre1").renderer.materials[3].color.a - 0.01f*Time.deltaTime*30;
					Color colorAdjustment3 = transform.Find("theOgre1").renderer.materials[3].color;
					colorAdjustment3.a = a3;
					transform.Find("theOgre1").renderer.materials[3].color = colorAdjustment3;

					float a4 = transform.Find("theOgre1").renderer.materials[4].color.a - 0.01f*Time.deltaTime*30;
					Color colorAdjustment4 = transform.Find("theOgre1").renderer.materials[4].color;
					colorAdjustment4.a = a4;
					transform.Find("theOgre1").renderer.materials[4].color = colorAdjustment4;

					float a5 = transform.Find("theOgre1").renderer.materials[5].color.a - 0.01f*Time.deltaTime*30;
					Color colorAdjustment5 = transform.Find("theOgre1").renderer.materials[5].color;
					colorAdjustment5.a = a5;
					transform.Find("theOgre1").renderer.materials[5].color = colorAdjustment5;

					if (horns){
						foreach (Transform trans in horns.GetComponentsInChildren(typeof(Transform))){
							if (trans.renderer){
								float h0 = trans.renderer.materials[0].color.a - 0.01f*Time.deltaTime*30;
								Color hcolorAdjustment0 = trans.renderer.materials[0].color;
								hcolorAdjustment0.a = h0;
								trans.renderer.materials[0].color = hcolorAdjustment0;
							}
						}
					}

				}else{
					// Destroy takes effect at the end of the frame, so this branch runs once and
					// gives the player 0.3 torchHealth per ogre.
					Destroy(gameObject);
					
					playerChar.GetComponent<scrCrusader>().torchHealth += 0.3f;
				}
			}
			
			//HURT1 ATTACK STATE IS 10
			if(attackPhase==10){
				// Hurt recovery: sideways motion stops and forward slide eases toward 0 until the
				// timer runs out, then the ogre returns to hovering.
				moveDir.x = 0;
				moveDir.z = Mathf.Lerp(moveDir.z,0,Time.deltaTime/2);
				
				moveSpeed = 0.01f;
				
				if(!charController.isGrounded){moveDir.y-=0.05f;}
				else{moveDir.y=0;}
				
				// At 30 fps, dt*30 is 1, so moveDir.z 1 with moveSpeed 0.01 moves 0.01 units per
				// frame along the facing.
				charController.Move(transform.TransformDirection(moveDir)*moveSpeed * Time.deltaTime*30);
				
				attackTimer -= 1*Time.deltaTime*30;
				if(attackTimer<0){
					attackTimer=0;
					attackPhase=0;
					AIPhase=0;
					
					// Puts the look target just ahead, so the next turning lerp starts from the
					// current facing.
					targetPos = transform.position + transform.rotation * new Vector3(0,0,0.1f);
					return;
				}
			
			}
		}
		
		//NORMAL MOVE STATE
		if (AIPhase==0){
			//IDLE
			if(attackPhase==-3){		
				// Standing idle: no turning, only gravity.
				moveDir.x=0;
				moveDir.z=0;
				
				moveSpeed=0.01f;
				
				if(!charController.isGrounded){moveDir.y-=0.05f;}
				else{moveDir.y=0;}
				
				charController.Move(transform.TransformDirection(moveDir)*moveSpeed*Time.deltaTime*30);
			}
			
			//IDLE2
			if(attackPhase==-2){
				
				// Turns toward the player at a lerp rate of 1 per second without moving.
				targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime * 1);
				targetPos.y = transform.position.y;
				transform.LookAt(targetPos);
				
				
				moveDir.x=0;
				moveDir.z=0;
				
				moveSpeed=0.01f;
				
				if(!charController.isGrounded){moveDir.y-=0.05f;}
				else{moveDir.y=0;}
				
				charController.Move(transform.TransformDirection(moveDir)*moveSpeed*Time.deltaTime*30);
			}
			
			//IDLE3
			if(attackPhase==-1){
				// Sleeping: stands still, with no turning and no exits here. It is left through
				// WakeUp or a hit.
				moveDir.x=0;
				moveDir.z=0;
				
				moveSpeed=0.01f;
				
				if(!charController.isGrounded){moveDir.y-=0.05f;}
				else{moveDir.y=0;}
				
				charController.Move(transform.TransformDirection(moveDir)*moveSpeed*Time.deltaTime*30);
			}
			
			//HOVER
			if(attackPhase==0){	
				// HOVER: faces the player and stands, waiting for the attack timer.
				targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime * 1);
				targetPos.y = transform.position.y;
				transform.LookAt(targetPos);
	
				moveDir.x=0;
				moveDir.z=0;
				
				moveSpeed=0.01f;
				
				if(!charController.isGrounded){moveDir.y-=0.05f;}
				else{moveDir.y=0;}
				
				charController.Move(transform.TransformDirection(moveDir)*moveSpeed*Time.deltaTime*30);
				
				attackTimer -= 1*Time.deltaTime*30;
				if(Vector3.Distance(transform.position,playerPos)<1.2f && attackTimer<0){
					// Floor of Random.Range(0, 4.3) gives 0 to 4. Values 0 and 1 (about 46%)
					// flurry, 2 and 3 (about 23% each) rush or grab, and 4 (range 4.0 to 4.3,
					// about 7%) backdashes.
					float atkT1 = Mathf.Floor(Random.Range(0f,4.3f));

					if (atkT1<=1){
						AIPhase=1;
						// The int overload of Random.Range(0,2) returns 0 or 1, so this gives 0
						// (left hand, hand1) or 0.1 (right hand, hand2).
						attackPhase=0+Mathf.Floor(Random.Range(0,2))/10;
						attackTimer = 50;
						animation.Rewind("Attack1L");
						animation.Rewind("Attack1R");
						return;
					} else if (atkT1==2 && Vector3.Distance(transform.position,playerPos)<1.1f){
						AIPhase=1;
						attackPhase=1;
						attackTimer=50;
						animation.Rewind("Attack2");
						return;
					} else if (atkT1==3){
						AIPhase=1;
						attackPhase=2;
						attackTimer=50;
						Sparkle();
						return;
					} else if (atkT1==4){
						Backdash();
						return;
					} else {
						attackTimer = 5;
					}
				}

				// The ogre stays hovering between 1 and 1.2, since STRIDE returns here only below
				// 1; this gap prevents flip-flopping at the boundary.
				if(Vector3.Distance(transform.position,playerPos)>1.2f){
					attackPhase = 1;
					attackTimer = 10;
				}
			}
			
			//STRIDE
			if(attackPhase==1){	
				// STRIDE walks forward at 0.01 units per frame while turning toward the player.
				targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime * 1);
				targetPos.y = transform.position.y;
				transform.LookAt(targetPos);
	
				moveDir.x=0;
				moveDir.z=1;
				
				moveSpeed=0.01f;
				
				if(!charController.isGrounded){moveDir.y-=0.05f;}
				else{moveDir.y=0;}
				
				charController.Move(transform.TransformDirection(moveDir)*moveSpeed*Time.deltaTime*30);
				
				attackTimer -= 1*Time.deltaTime*30;
				// Between 1.6 and 2.6 with the timer expired, a 1-in-4 roll (int range 0..3)
				// starts the dashing punch; otherwise it waits 30 frames.
				if(Vector3.Distance(transform.position,playerPos)>1.6f && attackTimer<0 && Vector3.Distance(transform.position,playerPos)<2.6f){
					if(Mathf.Floor(Random.Range(0,4))==0){
					AIPhase=1;
					attackPhase=4;
					attackTimer=50;
					return;
					} else {
						attackTimer = 30;
					}
				}

				if(Vector3.Distance(transform.position,playerPos)<1){
					AIPhase = 0;
					attackPhase = 0;
					attackTimer = 10;
				}
			}

			//BACK
			if(attackPhase==2){
				// BACK is entered only through Backdash with a timer of 15. The ogre moves
				// backward at 0.03 once the timer drops under 12.
				moveDir.x=0;
				moveDir.z=0;

				if(attackTimer<12) moveDir.z=-1;

				moveSpeed=0.03f;
				
				if(!charController.isGrounded){moveDir.y-=0.05f;}
				else{moveDir.y=0;}
				
				charController.Move(transform.TransformDirection(moveDir)*moveSpeed*Time.deltaTime*30);
				
				attackTimer -= 1*Time.deltaTime*30;

				// Each window here is 2 units wide. Clamping the timer to the window's lower edge
				// moves it out of the window, so the sound plays once provided a single step is
				// under 2.
				if(attackTimer<15 && attackTimer>13){
					attackTimer = 13;
					
					effectAudio.volume = 0.2f;
					effectAudio.pitch = 0.8f;
					effectAudio.clip = sfx_swish2;
					effectAudio.Play();
				}

				// Landing: a boom plus a dust burst at the feet, then the ogre returns to HOVER
				// below -5.
				if(attackTimer<-2 && attackTimer>-4){
					attackTimer = -4;
					
					effectAudio.volume = 0.2f;
					effectAudio.pitch = 0.5f;
					effectAudio.clip = sfx_boom1;
					effectAudio.Play();	
					
					Instantiate(dustStrike1,transform.position + transform.rotation * new Vector3(0,-1,0.2f),transform.rotation);	
				}

				if(attackTimer<-5){
					
					AIPhase=0;
					attackPhase=0;
					attackTimer=10;
					targetPos = transform.position + transform.rotation * new Vector3(0,0,0.1f);
					return;
				}
			}
			
		}
		
		//BE ATTACKING
		if(AIPhase==1){	
			
			//FLURRY
			if(Mathf.Floor(attackPhase)==0){	
				// FLURRY: the timer starts at 50 and falls 1.2 per frame. The ogre turns fast
				// while above 25, lunges at z 3 (0.03 per frame) from 28 down to 18, and its hand
				// is armed from 22 down to 12.
				moveDir.x=0;
				if(attackTimer<28)moveDir.z=3;
				if(attackTimer<18)moveDir.z=0;
				
				moveSpeed=0.01f;
				
				if(attackTimer>25) {
					targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime * 3.5f);
					targetPos.y = transform.position.y;
					transform.LookAt(targetPos);
				}

				if(!charController.isGrounded){moveDir.y-=0.05f;}
				else{moveDir.y=0;}
				charController.Move(transform.TransformDirection(moveDir)*moveSpeed*Time.deltaTime*30);
				
				attackTimer -= 1.2f*Time.deltaTime*30;

		
				// An exact 0 selects hand1; the 0.1 variant uses hand2.
				if(attackPhase==0){
					if(attackTimer<22) hand1.tag = "weapon"; 
					if(attackTimer<12) hand1.tag = "Untagged";
				} else {
					if(attackTimer<22)hand2.tag = "weapon"; 
					if(attackTimer<12)hand2.tag = "Untagged";
				}

				if(attackTimer<26 && attackTimer>24){
					attackTimer = 24;
					
					effectAudio.volume = 0.5f;
					effectAudio.pitch = 0.6f;
					effectAudio.clip = sfx_swish2;
					effectAudio.Play();
				}
				
				// Near the end and within 1.3, a 1-in-10 roll chains into RUSH. Otherwise a 1-in-5
				// roll (about 18% overall) restarts the flurry with the other hand.
				if(attackTimer<10 && attackTimer>8 && Vector3.Distance(transform.position,playerPos)<1.3f){
					if(Mathf.Floor(Random.Range(0,10))==0){
						attackPhase=1;
						attackTimer=50;						
						return;
					} else if(Mathf.Floor(Random.Range(0,5))==0){
						attackTimer=50;						
						if(attackPhase==0){attackPhase=0.1f;}else{attackPhase=0;}
						return;
					}
				}

				// Returns to HOVER with only 8 frames before the next attack roll.
				if(attackTimer<4){
					attackTimer=8;
					attackPhase=0;
					AIPhase=0;
					targetPos = transform.position + transform.rotation * new Vector3(0,0,0.1f);
				}
			}
			
			//RUSH
			if(attackPhase==1){	
				// RUSH: the timer falls 0.7 per frame. The ogre charges at z 6 from 36 down to 25,
				// aims only above 30, and its body is armed from 30 down to 20.
				moveDir.x=0;
				if(attackTimer<36 && attackTimer>25){moveDir.z=6;}
				else {moveDir.z=0;}
				
				moveSpeed=0.01f;
				
				if(attackTimer>30) {
					targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime * 3.5f);
					targetPos.y = transform.position.y;
					transform.LookAt(targetPos);
				}

				if(!charController.isGrounded){moveDir.y-=0.05f;}
				else{moveDir.y=0;}
				charController.Move(transform.TransformDirection(moveDir)*moveSpeed*Time.deltaTime*30);
				
				attackTimer -= 0.7f*Time.deltaTime*30;
				
				
				if(attackTimer<30){
					body.active = true;
					body.tag = "weapon";
				} 
				// Both checks run below 20, so the body ends untagged and inactive.
				if(attackTimer<20){
					body.tag = "Untagged";
					body.active = false;
				}
				
				if(attackTimer<32 && attackTimer>30){
					attackTimer = 30;
					
					effectAudio.volume = 0.5f;
					effectAudio.pitch = 0.4f;
					effectAudio.clip = sfx_swish2;
					effectAudio.Play();
				}
				
				// Impact: the boom and three dust bursts are placed around the body, offset by the
				// ogre's rotation.
				if(attackTimer<27 && attackTimer>25){
					attackTimer = 25;
					
					effectAudio.volume = 0.6f;
					effectAudio.pitch = 0.8f;
					effectAudio.clip = sfx_boom1;
					effectAudio.Play();	
					
					Instantiate(dustStrike1,body.transform.position + transform.rotation * new Vector3(0,-0.2f,0.25f),transform.rotation);	
					Instantiate(dustStrike1,body.transform.position + transform.rotation * new Vector3(0.2f,-0.2f,-0.05f),transform.rotation);	
					Instantiate(dustStrike1,body.transform.position + transform.rotation * new Vector3(-0.2f,-0.2f,-0.05f),transform.rotation);	
				
				}
				
				// After a rush the ogre always goes through GETUP, which the GETUP block below
				// starts running in the same frame.
				if(attackTimer<5){
					attackTimer = 50;
					attackPhase = 6;
					AIPhase=1;
					
					targetPos = transform.position + transform.rotation * new Vector3(0,0,0.1f);
				}
			}
			
			//GRAB
			if(attackPhase==2){	
				// The timer is exactly 50 only on the first frame, since HOVER sets it and the
				// decrement comes later in this block, so the roar plays once.
				if(attackTimer==50){
					effectAudio.volume = 1;
					effectAudio.pitch = 1;
					effectAudio.clip = sfx_ogre1;
					effectAudio.Play();
				}

				moveDir.x=0;

				// Lunges at z 4 from 24 down to 14. Turning stops at 20, and the grab object
				// carries "weapon2" from 20 down to 10.
				if(attackTimer<24 && attackTimer>14){moveDir.z=4;}
				else {moveDir.z=0;}

				moveSpeed=0.01f;
				
				if(!charController.isGrounded){moveDir.y-=0.05f;}
				else{moveDir.y=0;}
				charController.Move(transform.TransformDirection(moveDir)*moveSpeed*Time.deltaTime*30);
				
				if(attackTimer>20){
					targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime * 2.5f);
					targetPos.y = transform.position.y;
					transform.LookAt(targetPos);
				}

				if(attackTimer<28 && attackTimer>26){
					attackTimer = 26;
					
					effectAudio.volume = 0.4f;
					effectAudio.pitch = 0.5f;
					effectAudio.clip = sfx_swish2;
					effectAudio.Play();
				}
				
				if(attackTimer<20) grab.tag = "weapon2"; 
				if(attackTimer<10) grab.tag = "Untagged";
			
				// Running out without a catch returns to HOVER. A catch leaves this state through
				// GotPlayer.
				attackTimer -= 1.2f*Time.deltaTime*30;
				if(attackTimer<0){
					AIPhase=0;
					attackPhase=0;
					attackTimer=20;
					targetPos = transform.position + transform.rotation * new Vector3(0,0,0.1f);
				}
			}
			
			//GRABBED
			if(attackPhase==3){
				// GRABBED: the player hangs from grab, placed there by GotPlayer, until the
				// release moment.
				moveDir.x=0;
				moveDir.z=0;
				
				moveSpeed=0.02f;
				float prevTimer = attackTimer;
				attackTimer -= 1 * Time.deltaTime*30;

				// The prevTimer guard plus the clamp to 10 make the release run once: the player
				// is unparented, turned to face the ogre (its rotation plus 180 degrees on y) and
				// hurt.
				if(attackTimer<12 && prevTimer>10){
					attackTimer = 10;
					
					playerChar.transform.parent = null;
					playerChar.transform.rotation = transform.rotation;
					Vector3 playerAngles = playerChar.transform.localEulerAngles;
					playerAngles.y += 180;
					playerChar.transform.localEulerAngles = playerAngles;


					playerChar.GetComponent<scrCrusader>().GetHurt(0.36f,transform,2,false);
				}

				if(attackTimer<0){
					AIPhase = 0;
					attackPhase = 0;
					attackTimer = 20;
					targetPos = transform.position + transform.rotation * new Vector3(0,0,0.1f);
				}

				if(!charController.isGrounded){moveDir.y-=0.05f;}
				else{moveDir.y=0;}
				charController.Move(transform.TransformDirection(moveDir)*moveSpeed*Time.deltaTime*30);
				
			}
			
			//PUNCH
			if(attackPhase==4){
				// PUNCH: forward speed eases toward 2.6 between 40 and 15 and back toward 0
				// otherwise, and moveSpeed 0.04 makes this the fastest move.
				moveDir.x=0;
				
				if(attackTimer<40 && attackTimer>15){moveDir.z = Mathf.Lerp(moveDir.z,2.6f,Time.deltaTime);}
				else {moveDir.z = Mathf.Lerp(moveDir.z,0,Time.deltaTime*0.5f);}
				
				moveSpeed=0.04f;
				
				attackTimer -= 0.8f*Time.deltaTime*30;


				if(attackTimer<40){
					body.active = true;
					body.tag = "weapon";
				} 
				if(attackTimer<15) body.tag = "Untagged";
				if(attackTimer<5)  body.active = false;

				// The line runs from the ogre's origin to 0.6 ahead and 0.5 down. If anything lies
				// on it, the ogre bumps, goes DIZZY for 35 frames, and skips this frame's Move.
				if(Physics.Linecast(transform.position,transform.position + transform.rotation * new Vector3(0,-0.5f,0.6f))){
					AIPhase = 1;
					attackPhase = 5;
					attackTimer = 35;
					targetPos = transform.position + transform.rotation * new Vector3(0,0,0.1f);
					
					effectAudio.volume = 0.6f;
					effectAudio.pitch = 0.8f;
					effectAudio.clip = sfx_boom1;
					effectAudio.Play();
					
					Instantiate(dustStrike1,body.transform.position + transform.rotation * new Vector3(0,0.1f,0.25f),transform.rotation);	
					Instantiate(dustStrike1,body.transform.position + transform.rotation * new Vector3(0.2f,-0.05f,0.15f),transform.rotation);	
					Instantiate(dustStrike1,body.transform.position + transform.rotation * new Vector3(-0.2f,-0.05f,0.15f),transform.rotation);	
					return;
				} 
				if(attackTimer<0){
					AIPhase = 0;
					attackPhase = 0;
					attackTimer = 20;
					targetPos = transform.position + transform.rotation * new Vector3(0,0,0.1f);
				}


				if(!charController.isGrounded){moveDir.y-=0.05f;}
				else{moveDir.y=0;}
				charController.Move(transform.TransformDirection(moveDir)*moveSpeed*Time.deltaTime*30);
			}
			
			//DIZZY
			if(attackPhase==5){
				// DIZZY: stands still until the timer runs out. The look target is also offset
				// sideways.
				moveDir.x=0;
				moveDir.z=0;
					
				moveSpeed=0.02f;
				attackTimer -= 1*Time.deltaTime*30;
				if(attackTimer<0){
					AIPhase = 0;
					attackPhase = 0;
					attackTimer = 20;
					targetPos = transform.position + transform.rotation * new Vector3(0.1f,0,0.1f);
				}

				if(!charController.isGrounded){moveDir.y-=0.05f;}
				else{moveDir.y=0;}
				charController.Move(transform.TransformDirection(moveDir)*moveSpeed*Time.deltaTime*30);
			}
			
			//GETUP
			if(attackPhase==6){
				// GETUP: 50 units at 1.2 per frame, about 42 frames, before returning to HOVER.
				moveDir.x=0;
				moveDir.z=0;
					
				moveSpeed=0.02f;
				attackTimer -= 1.2f*Time.deltaTime*30;
				if(attackTimer<0){
					AIPhase = 0;
					attackPhase = 0;
					attackTimer = 20;
					targetPos = transform.position + transform.rotation * new Vector3(0,0,0.1f);
				}

				if(!charController.isGrounded){moveDir.y-=0.05f;}
				else{moveDir.y=0;}
				charController.Move(transform.TransformDirection(moveDir)*moveSpeed*Time.deltaTime*30);
			}
		}
	}
	
	/// <summary>
	/// LookAt uses the flattened player position, so BACK's negative z moves straight away from the
	/// player. Untagging every hit object ends any attack window in progress.
	/// </summary>
	public virtual void  Backdash (){
		AIPhase = 0;
		attackPhase=2;
		attackTimer=15;
		transform.LookAt(playerPos);
		body.tag = "Untagged";
		hand1.tag = "Untagged";
		hand2.tag = "Untagged";
		grab.tag = "Untagged";
	}
	
	/// <summary>
	/// Not called within this class. It acts only in the sleeping pair, restores the enemy tags,
	/// and enters GETUP with a roar.
	/// </summary>
	public virtual void  WakeUp (){
		if(AIPhase==0 && attackPhase==-1){
	
			effectAudio.Stop();
			effectAudio.loop = false;

			if (eyes) eyes.active = true;

			float ra = 1;
			Color adjustColor = transform.Find("theOgre1").renderer.materials[5].color;
			adjustColor.a = ra;
			transform.Find("theOgre1").renderer.materials[5].color = adjustColor;

			gameObject.tag = "enemy";
			transform.Find("Armature/Master/Spine1").tag = "enemy";

			attackTimer = 50;
			attackPhase = 6;
			AIPhase=1;
			targetPos = transform.position + transform.rotation * new Vector3(0,0,0.1f);

			effectAudio.volume = 1;
			effectAudio.pitch = 0.8f;
			effectAudio.clip = sfx_ogre1;
			effectAudio.Play();
		}	
	}
	
	/// <summary>
	/// Not called within this class. The dust checks look only at attackPhase, so a RUSH (AIPhase
	/// 1, attackPhase 1) also gets stride dust.
	/// </summary>
	public virtual void  PlayStepSound (){
		stepAudio.pitch = Random.Range(0.3f,0.5f);
		stepAudio.volume = 1;
		stepAudio.Play();	
		
		if(attackPhase==1){
			Instantiate(dustStrike1,transform.position + transform.rotation * new Vector3(0,-1,0.4f),transform.rotation);	
		}
		if(attackPhase==4){
			Instantiate(dustStrike1,transform.position + transform.rotation * new Vector3(0,-0.8f,0.5f),transform.rotation);	
		}
	}

	public virtual void  Sparkle (){
		// Looks for every object under eyes, eyes included, that has a ParticleSystem, and
		// attaches a sparkle to each. Eyes must be assigned here, unlike the guarded uses
		// elsewhere.
		foreach (Transform trans in eyes.GetComponentsInChildren(typeof(Transform))){
			if (trans.GetComponent(typeof(ParticleSystem))){
				(Instantiate (glowEyeSparkle1, trans.position, trans.rotation) as GameObject).transform.parent = trans;	
			}
		}
	}
			
	public virtual void  GotPlayer (){
		// Not called within this class. It acts only during GRAB. Untagging grab stops a second
		// catch, and the fixed local pose seats the player in the grab object.
		if(AIPhase==1 && attackPhase==2){
			AIPhase = 1;
			attackPhase = 3;
			attackTimer = 50;
			grab.tag = "Untagged";
			playerChar.transform.parent = grab.transform;
			playerChar.transform.localEulerAngles = new Vector3(20,135,10);
			playerChar.transform.localPosition = new Vector3(-0.05f,0.04f,-0.04f);
		}
	}

	public virtual void  Animate (){
		// The cross-fades are requested every frame. Repeating the request for the same clip keeps
		// it playing rather than restarting it.
		if(AIPhase==-1){
			if(attackPhase==-1) animation.CrossFade("Die");
				
			if(attackPhase==10) animation.Play("Hurt");
		}
		
		if(AIPhase==0){
			if(attackPhase==-3) animation.CrossFade("Idle2");
			if(attackPhase==-2) animation.CrossFade("Idle");	
			if(attackPhase==-1) animation.CrossFade("Idle2");
			if(attackPhase==0) animation.CrossFade("Idle");	
			if(attackPhase==1) animation.CrossFade("Walk");
			if(attackPhase==2) animation.CrossFade("Backdash");
		}
		
		if(AIPhase==1){
			if(attackPhase==0) animation.CrossFade("Attack1L");
			// Matches the 0.1f stored by the flurry code, because 1f/10 and the literal 0.1f are
			// the same float.
			if(attackPhase==0.1f) animation.CrossFade("Attack1R");
			if(attackPhase==1) animation.CrossFade("Attack2");
			if(attackPhase==2) animation.CrossFade("Grab1");
			if(attackPhase==3) animation.CrossFade("Grab2");
			if(attackPhase==4) animation.CrossFade("Dash");
			if(attackPhase==5) animation.CrossFade("Dizzy");
			if(attackPhase==6) animation.CrossFade("GetUp",0.5f);
		}
	}
	
	public virtual void  OnTriggerEnter (Collider other){
		
		// Melee hits count only from an object named "aHalberd1" tagged "weapon", while hurtTimer
		// is 0 and the ogre is not dying.
		if(other.tag=="weapon" && other.gameObject.name=="aHalberd1" && hurtTimer==0 && AIPhase!=-1){
			//REACT TO MELEE ATTACK
			if(AIPhase==0) if(attackPhase==0 || attackPhase==1)if(Mathf.Floor(Random.Range(0,5))==0 && !Physics.Linecast(transform.position,transform.position + transform.rotation * new Vector3(0,0,-0.5f))){
				// While hovering or striding with nothing 0.5 behind, 1 in 5 hits are dodged with
				// no damage and 15 frames of immunity.
				Backdash();
				hurtTimer = 15;
				return;
			}
			// With weaponEquip 2, Random.Range(0,1.5) floors to 0 two-thirds of the time. Together
			// with the check above, about 73% of such hits are dodged.
			if(playerChar.GetComponent<scrCrusader>().weaponEquip==2)if(AIPhase==0)if(attackPhase==0 || attackPhase==1)if(Mathf.Floor(Random.Range(0f,1.5f))==0 && !Physics.Linecast(transform.position,transform.position + transform.rotation * new Vector3(0,0,-0.5f))){
				Backdash();
				hurtTimer = 15;
				return;
			}
			
			float powTMP = playerChar.GetComponent<scrCrusader>().powMod;
			// During RUSH or GETUP damage is quartered. For example, powMod 1 with weaponEquip 2.2
			// during GETUP does 30*0.25 = 7.5.
			if(AIPhase==1) if(attackPhase==1 || attackPhase==6) powTMP /= 4;
			// A weaponEquip value outside these five does no damage but still sets the immunity
			// below and spawns the hit effect.
			if(playerChar.GetComponent<scrCrusader>().weaponEquip==2)hitPoints-=50*powTMP;
			if(playerChar.GetComponent<scrCrusader>().weaponEquip==2.2f)hitPoints-=30*powTMP;
			if(playerChar.GetComponent<scrCrusader>().weaponEquip==2.3f)hitPoints-=50*powTMP;
			if(playerChar.GetComponent<scrCrusader>().weaponEquip==2.4f)hitPoints-=30*powTMP;
			if(playerChar.GetComponent<scrCrusader>().weaponEquip==2.5f)hitPoints-=40*powTMP;
			
			hurtTimer = 10;
			
			GameObject clone;						
			// The hit effect is parented to the weapon, so it follows the weapon's movement.
			clone = (GameObject)Instantiate(enemyHit2Prefab, other.transform.position, other.transform.rotation);		
			clone.transform.parent = other.transform;		
			clone.transform.localPosition = new Vector3(0,0.05f,0);
			
			//WAKEUP IF HIT WHILE SLEEPING
			if(attackPhase==-1 && AIPhase==0){
				effectAudio.Stop();
				effectAudio.loop = false;

				if (eyes) eyes.active = true;

				float ro = 1;
				Color adjustColor = transform.Find("theOgre1").renderer.materials[5].color;
				adjustColor.a = ro;
				transform.Find("theOgre1").renderer.materials[5].color = adjustColor;

				attackTimer = 50;
				attackPhase = 6;
				AIPhase=1;
				targetPos = transform.position + transform.rotation * new Vector3(0,0,0.1f);
			}
		}
		
		
		if(other.tag=="attackTorch" && hurtTimer==0 && AIPhase!=-1){
			
			// Torch hits are ignored outright during RUSH, DIZZY and GETUP.
			if(AIPhase==1) if(attackPhase==1 || attackPhase==5 || attackPhase==6) return;
					
			
			//WAKEUP IF HIT WHILE SLEEPING
			if(attackPhase==-1 && AIPhase==0){
				effectAudio.Stop();
				effectAudio.loop = false;

				if (eyes) eyes.active = true;

				float ro = 1;
				Color adjustColor = transform.Find("theOgre1").renderer.materials[5].color;
				adjustColor.a = ro;
				transform.Find("theOgre1").renderer.materials[5].color = adjustColor;

				attackTimer = 50;
				attackPhase = 6;
				AIPhase=1;
				targetPos = transform.position + transform.rotation * new Vector3(0,0,0.1f);	
			} else if(!Physics.Linecast(transform.position,transform.position + transform.rotation * new Vector3(0,0,-1)) ){//REACT TO MELEE ATTACK
				// Any other live state, attack states included, backdashes whenever nothing lies
				// within 1 behind. There is no random roll, and the 10 damage below applies either
				// way.
				Backdash();
			}

			hitPoints-=10;
			hurtTimer = 10;
			GameObject clone;						
			clone = (GameObject)Instantiate(enemyHitFire1Prefab, other.transform.position, other.transform.rotation);		
			clone.transform.parent = other.transform;		
			clone.transform.localPosition = new Vector3(0,0.1f,0);
		}
	}
}
