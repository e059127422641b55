/*
 * Drives a burning enemy that spawns with an explosion, loses hit points every frame, and walks
 * toward the player to lunge and swing at it. Update flattens the player position to this object's
 * height, then runs Burn, AIRoutine and Animate in that order. AIRoutine moves the
 * CharacterController and changes the AIPhase/attackPhase pair, and Animate picks a crossfade from
 * that pair. During a swing the two arm renderers carry the weapon2 tag only for a short window.
 * When hit points run out, or are 75 or below at the end of a swing, the state becomes -1/-1: the
 * materials fade out, the object is destroyed, and the player's torchHealth is set to 1.
 */
using UnityEngine;

[System.Serializable]
public class scrHunterInf : MonoBehaviour {
	public CharacterController charController;
	/// <summary>
	/// Local-space step direction. x and z are set by each state; y drops by 0.05 on each airborne
	/// frame as gravity and resets to 0 on the ground.
	/// </summary>
	public Vector3 moveDir;
	public float moveSpeed;
	/// <summary>
	/// With AIPhase this selects the branch in AIRoutine and Animate: -1/-1 is the dying fade, 0/0
	/// idle, 0/1 walking and 1/3 the lunge attack.
	/// </summary>
	public int attackPhase;
	public int AIPhase;
	/// <summary>
	/// Counts down by 30 per second (deltaTime*30), so a value of 50 lasts about 1.67 seconds.
	/// </summary>
	public float attackTimer;
	public GameObject playerChar;
	/// <summary>
	/// Player position with y replaced by this object's height, so distances and LookAt stay
	/// horizontal.
	/// </summary>
	public Vector3 playerPos;
	/// <summary>
	/// Point the body faces. It is eased toward playerPos each frame instead of snapped, which
	/// makes turning gradual.
	/// </summary>
	public Vector3 targetPos;
	
	/// <summary>
	/// Set to 300 in Start and reduced by 36 per second in Burn, so with no other change it reaches
	/// zero after about 8.3 seconds.
	/// </summary>
	public float hitPoints;
	/// <summary>
	/// Hit cooldown. Triggers count only when it is exactly 0; it decays by 36 per second, and
	/// Update sets it back to 0 once it reaches zero or below.
	/// </summary>
	public float hurtTimer;
	
	public GameObject enemyHitFire1Prefab;
	public GameObject enemyHit2Prefab;
	
	public GameObject sparkStrike1;
	public GameObject infExplosion;
	public GameObject infStep;
	
	public AudioClip sfx_balore1;
	
	public AudioSource stepAudio;
	public AudioSource effectAudio;
	
	/// <summary>
	/// Death fades six materials of renderObj1 and three each of renderObj2 and renderObj3; the
	/// latter two also get the weapon2 tag during the swing.
	/// </summary>
	public GameObject renderObj1;
	public GameObject renderObj2;
	public GameObject renderObj3;
	
	public GameObject eyes;
	public GameObject glowEyeSparkle2;
	
	
	
	public virtual void  Start (){
		// Aims one unit straight ahead so the first LookAt keeps the spawn facing.
		targetPos = transform.position + transform.rotation * new Vector3(0,0,1);
		SetAnimation();
		Object.Instantiate(infExplosion, transform.position + new Vector3(0,-0.5F,0), transform.rotation);
		hitPoints = 300;
	}
	
	public virtual void  SetAnimation (){
		animation["Blank"].wrapMode = WrapMode.Loop;
		animation["Idle"].wrapMode = WrapMode.Loop;
		animation["Idle2"].wrapMode = WrapMode.Once;
		animation["Idle3"].wrapMode = WrapMode.Loop;
		animation["Idle4"].wrapMode = WrapMode.Loop;
		animation["Walk"].wrapMode = WrapMode.Loop;
		animation["Hurt2"].wrapMode = WrapMode.Once;
		
		animation["AttackL1"].wrapMode = WrapMode.Once;
		animation["AttackL2"].wrapMode = WrapMode.Once;
		animation["AttackR1"].wrapMode = WrapMode.Once;
		animation["AttackR2"].wrapMode = WrapMode.Once;
		animation["AttackRL1"].wrapMode = WrapMode.Once;
		animation["DashB"].wrapMode = WrapMode.Once;
		animation["Attack2"].wrapMode = WrapMode.Once;
		
		animation["Idle"].speed = 0.6F;
		animation["Idle2"].speed = 0.3F;
		animation["Idle3"].speed = 0.5F;
		animation["Idle4"].speed = 0.5F;
		animation["Hurt2"].speed = 0.5F;
		animation["Walk"].speed = 0.7F;
		animation["DashB"].speed = 2;
		
		animation["AttackL1"].speed = 0.6F;
		animation["AttackR1"].speed = 0.6F;
		animation["AttackL2"].speed = 0.6F;
		animation["AttackR2"].speed = 0.6F;
		animation["AttackRL1"].speed = 0.6F;
		
		animation["Attack2"].speed = 0.5F;
		
		
		// Parks Hurt2 on its last frame, so the reverse playback (speed -0.5) that Animate uses
		// for state 0/-1 runs from the end toward the start.
		animation["Hurt2"].time = animation["Hurt2"].length;
		animation.Stop();
		animation.Play("Hurt2");
	}
	
	
	public virtual void  Update (){
		
		if (!playerChar    )
			playerChar = GameObject.FindWithTag("Player");
		
		playerPos = playerChar.transform.position;
		playerPos.y = transform.position.y;
		// Order matters: Burn may change state before AIRoutine acts on it, and the hit-point
		// check below runs last, so it overrides any phases set earlier in the frame.
		Burn();
		AIRoutine();
		Animate();
		
		// With the 1.2 factor, the cooldown of 10 set by a hit lasts about 0.28 seconds.
		if (hurtTimer > 0)	hurtTimer -= 1.2F * Time.deltaTime *30;
		else	hurtTimer = 0;
		
		// Clearing every child tag, weapon2 included, stops the body dealing hits, and unlooping
		// the particles lets running effects die out instead of cutting them off.
		if (hitPoints <= 0){
			AIPhase = - 1;attackPhase = - 1;
			
			foreach(Transform child in gameObject.GetComponentsInChildren(typeof(Transform))){
				child.gameObject.tag = "Untagged";
			}
			foreach(ParticleSystem child in gameObject.GetComponentsInChildren(typeof(ParticleSystem))){
				child.loop = false;
			}
		}
		
	}
	
	public virtual void  Burn (){
		hitPoints -= 1.2F * Time.deltaTime *30;
		
		// Fires only on the frame hit points first reach zero in AIPhase 0. Update replaces the
		// 1/2 phases with -1/-1 later that frame, so the lasting effect is the Sparkle call.
		if (hitPoints <= 0 && AIPhase == 0){
			AIPhase = 1;
			attackPhase = 2;attackTimer = 52;
			
			Sparkle();
		}
		
	}
	
	public virtual void  AIRoutine (){
		
		
		if (AIPhase == -1){
			// Fade-out runs every frame until material 0 of renderObj1 reaches zero alpha. At 0.3
			// alpha per second, a fully opaque material takes about 3.3 seconds.
			if (attackPhase == -1){
				hurtTimer = -1;
				Destroy(charController);
				gameObject.tag = "Untagged";
				
				if (eyes)
					Destroy(eyes);
				
				renderObj2.tag = "Untagged";
				renderObj3.tag = "Untagged";
				
				// Material 1 takes material 4's shader before fading.
				renderObj1.renderer.materials[1].shader = renderObj1.renderer.materials[4].shader;
				renderObj1.renderer.castShadows = false;
				
				// Only this alpha is tested; the other eleven materials get the same decrement on
				// the same frames.
				if (renderObj1.renderer.materials[0].color.a > 0){
					float nAlpha;
					Color newColor;
					
					nAlpha = renderObj1.renderer.materials[0].color.a - 0.01F * Time.deltaTime*30;
					newColor = renderObj1.renderer.materials[0].color;
					newColor.a = nAlpha;
					renderObj1.renderer.materials[0].color = newColor;
					
					nAlpha = renderObj1.renderer.materials[1].color.a - 0.01F * Time.deltaTime*30;
					newColor = renderObj1.renderer.materials[1].color;
					newColor.a = nAlpha;
					renderObj1.renderer.materials[1].color = newColor;
					
					nAlpha = renderObj1.renderer.materials[2].color.a - 0.01F * Time.deltaTime*30;
					newColor = renderObj1.renderer.materials[2].color;
					newColor.a = nAlpha;
					renderObj1.renderer.materials[2].color = newColor;
					
					nAlpha = renderObj1.renderer.materials[3].color.a - 0.01F * Time.deltaTime*30;
					newColor = renderObj1.renderer.materials[3].color;
					newColor.a = nAlpha;
					renderObj1.renderer.materials[3].color = newColor;
					
					nAlpha = renderObj1.renderer.materials[4].color.a - 0.01F * Time.deltaTime*30;
					newColor = renderObj1.renderer.materials[4].color;
					newColor.a = nAlpha;
					renderObj1.renderer.materials[4].color = newColor;
					
					nAlpha = renderObj1.renderer.materials[5].color.a - 0.01F * Time.deltaTime*30;
					newColor = renderObj1.renderer.materials[5].color;
					newColor.a = nAlpha;
					renderObj1.renderer.materials[5].color = newColor;
					
					nAlpha = renderObj2.renderer.materials[0].color.a - 0.01F * Time.deltaTime*30;
					newColor = renderObj2.renderer.materials[0].color;
					newColor.a = nAlpha;
					renderObj2.renderer.materials[0].color = newColor;
					
					nAlpha = renderObj2.renderer.materials[1].color.a - 0.01F * Time.deltaTime*30;
					newColor = renderObj2.renderer.materials[1].color;
					newColor.a = nAlpha;
					renderObj2.renderer.materials[1].color = newColor;
					
					nAlpha = renderObj2.renderer.materials[2].color.a - 0.01F * Time.deltaTime*30;
					newColor = renderObj2.renderer.materials[2].color;
					newColor.a = nAlpha;
					renderObj2.renderer.materials[2].color = newColor;
					
					nAlpha = renderObj3.renderer.materials[0].color.a - 0.01F * Time.deltaTime*30;
					newColor = renderObj3.renderer.materials[0].color;
					newColor.a = nAlpha;
					renderObj3.renderer.materials[0].color = newColor;
					
					nAlpha = renderObj3.renderer.materials[1].color.a - 0.01F * Time.deltaTime*30;
					newColor = renderObj3.renderer.materials[1].color;
					newColor.a = nAlpha;
					renderObj3.renderer.materials[1].color = newColor;
					
					nAlpha = renderObj3.renderer.materials[2].color.a - 0.01F * Time.deltaTime*30;
					newColor = renderObj3.renderer.materials[2].color;
					newColor.a = nAlpha;
					renderObj3.renderer.materials[2].color = newColor;
				}else{
					// Removes this object and its parent, then sets torchHealth on the player's
					// scrCrusader component to 1.
					Destroy(gameObject);
					
					if (transform.parent)
						Destroy(transform.parent.gameObject);
					
					
					((scrCrusader)playerChar.GetComponent(typeof(scrCrusader))).torchHealth = 1;
				}
				
			}
			
			// Stands still under gravity until attackTimer runs out, then returns to idle with a
			// timer of 15 and stops the animation.
			if (attackPhase == -5){
				
				
				
				moveDir.x = 0;
				moveDir.z = 0;
				moveSpeed = 0.01F;
				
				if (!charController.isGrounded)
					moveDir.y = moveDir.y - 0.05F;
				else
					moveDir.y = 0;
				
				// The step is moveDir in local space times moveSpeed, scaled so one frame at 30
				// fps moves moveDir*moveSpeed. For example, z=1 at 0.015 gives 0.45 units per
				// second.
				charController.Move(transform.TransformDirection(moveDir) * moveSpeed*Time.deltaTime*30);
				attackTimer -= 1 * Time.deltaTime *30;
				if (attackTimer < 0){
					AIPhase = 0;attackPhase = 0;attackTimer = 15;
					animation.Stop();
				}
				
			}
		}
		
		
		if (AIPhase == 0){
			
			// Standing recovery, paired with Hurt2 played backwards in Animate. The return keeps
			// the idle branch below from running in the same frame.
			if (attackPhase == -1){
				moveDir.x = 0;
				moveDir.z = 0;
				moveSpeed = 0.01F;
				
				if (!charController.isGrounded)
					moveDir.y = moveDir.y - 0.05F;
				else
					moveDir.y = 0;
				
				charController.Move(transform.TransformDirection(moveDir) * moveSpeed*Time.deltaTime*30);
				
				attackTimer -= 1 * Time.deltaTime *30;
				if (attackTimer < 0){
					AIPhase = 0;attackPhase = 0;attackTimer = 10;
					return;
				}
			}
			
			if (attackPhase == 0){
				moveDir.x = 0;
				moveDir.z = 0;
				moveSpeed = 0.01F;
				
				// Idle stands in place and slowly turns toward the player.
				targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime*1.5F);
				targetPos.y = transform.position.y;
				transform.LookAt(targetPos);
				
				if (!charController.isGrounded)
					moveDir.y = moveDir.y - 0.05F;
				else
					moveDir.y = 0;
				
				charController.Move(transform.TransformDirection(moveDir) * moveSpeed*Time.deltaTime*30);
				attackTimer -= 1 * Time.deltaTime *30;
				// Attacks only after the timer has run out and with the player within 1.6 units.
				if (attackTimer < 0 && Vector3.Distance(transform.position, playerPos) < 1.6F){
					AIPhase = 1;attackPhase = 3;attackTimer = 50;
					animation.Rewind("Attack2");
					
					Sparkle();
					return;
				}
				
				// Beyond 0.9 units it starts walking. These ifs are not exclusive, so the walk
				// branch below also runs this same frame.
				if (Vector3.Distance(transform.position, playerPos) > 0.9F){
					AIPhase = 0;attackPhase = 1;attackTimer = 10;
				}
			}
			
			if (attackPhase == 1){
				moveDir.x = 0;
				moveDir.z = 1;
				moveSpeed = 0.015F;
				
				// Turns faster than when idle (factor 2 against 1.5).
				targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime*2);
				targetPos.y = transform.position.y;
				transform.LookAt(targetPos);
				
				if (!charController.isGrounded)
					moveDir.y = moveDir.y - 0.05F;
				else
					moveDir.y = 0;
				
				charController.Move(transform.TransformDirection(moveDir) * moveSpeed*Time.deltaTime*30);
				attackTimer -= 1 * Time.deltaTime *30;
				if (attackTimer < 0 && Vector3.Distance(transform.position, playerPos) < 1.6F){
					AIPhase = 1;attackPhase = 3;attackTimer = 50;
					animation.Rewind("Attack2");
					
					Sparkle();
					return;
				}
				
				// Stopping at 0.7 but starting at 0.9 leaves a gap, so it does not flip between
				// walk and idle every frame.
				if (Vector3.Distance(transform.position, playerPos) < 0.7F){
					AIPhase = 0;attackPhase = 0;attackTimer = 10;
				}
			}
		}
		
		
		
		
		if (AIPhase == 1){
			if (attackPhase == 0){
				
			}
			
			if (attackPhase == 1){
				
			}
			
			if (attackPhase == 2){
				
			}
			
			if (attackPhase == 3){
				
				// The exact match holds only on the first frame of the attack: entry sets
				// attackTimer to exactly 50, and it is decreased after this check.
				if (attackTimer == 50){
					effectAudio.volume = Random.Range(0.1F, 0.2F);
					effectAudio.pitch = Random.Range(0.75F, 0.85F);
					effectAudio.clip = sfx_balore1;
					effectAudio.Play();
				}
				
				// Keeps turning toward the player for the first 18 timer units (about 0.6 s), then
				// holds its heading.
				if (attackTimer > 32){
					targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime*2);
					targetPos.y = transform.position.y;
					transform.LookAt(targetPos);
				}
				
				
				moveDir.x = 0;
				moveDir.z = 0;
				moveSpeed = 0.01F;
				
				// Lunge profile: no forward motion until 49, 0.45 units/s until 38, 1.5 units/s
				// until 24, then a stop. Later ifs override earlier ones.
				if (attackTimer < 49)	moveDir.z = 1.5F;
				if (attackTimer <38)	moveDir.z = 5;
				if (attackTimer <24)	moveDir.z = 0;
				if (!charController.isGrounded)
					moveDir.y = moveDir.y - 0.05F;
				else
					moveDir.y = 0;
				
				charController.Move(transform.TransformDirection(moveDir) * moveSpeed*Time.deltaTime*30);
				attackTimer -= 1 * Time.deltaTime *30;
				
				// Hit window: the arm renderers carry weapon2 while the timer is below 30 and not
				// yet below 20, about a third of a second.
				if (attackTimer < 30){
					renderObj2.tag = "weapon2";
					renderObj3.tag = "weapon2";
				}
				if (attackTimer < 20){
					renderObj2.tag = "Untagged";
					renderObj3.tag = "Untagged";
				}
				// Snapping to 20 makes this fire only once, spawning a spark just ahead of each
				// arm. The next frame drops the timer below 20 and clears the tags.
				if (attackTimer < 22 && attackTimer > 20){
					attackTimer = 20;
					Object.Instantiate(sparkStrike1, renderObj2.transform.TransformPoint(new Vector3(0,0.05F,0.07F)), transform.rotation);
					Object.Instantiate(sparkStrike1, renderObj3.transform.TransformPoint(new Vector3(0,0.05F,0.07F)), transform.rotation);
				}
				
				// After the swing, above 75 hit points it returns to idle, with targetPos just
				// ahead so turning restarts from its current facing. At 75 or below it enters the
				// dying fade instead.
				if (attackTimer <= 0 && hitPoints > 75){
					attackTimer = 10;attackPhase = 0;AIPhase = 0;
					targetPos = transform.position + transform.rotation * new Vector3(0,0,0.1F);
				}else if (attackTimer <= 0 && hitPoints <= 75){
					attackTimer = 10;
					
					
					attackPhase = - 1;AIPhase = - 1;
					targetPos = transform.position + transform.rotation * new Vector3(0,0,0.1F);
					
					foreach(Transform child in gameObject.GetComponentsInChildren(typeof(Transform))){
						child.gameObject.tag = "Untagged";
					}
					foreach(ParticleSystem child in gameObject.GetComponentsInChildren(typeof(ParticleSystem))){
						child.loop = false;
					}
				}
			}
		}
	}
	
	public virtual void  Sparkle (){
		// Spawns glowEyeSparkle2 on each transform under eyes that has a ParticleSystem, eyes
		// itself included, and parents it so the sparkle follows that transform.
		foreach(Transform child in eyes.GetComponentsInChildren(typeof(Transform))){
			if (child.GetComponent(typeof(ParticleSystem))){
				GameObject orb =(GameObject) Object.Instantiate(glowEyeSparkle2, child.position, child.rotation);
				
				orb.transform.parent = child;
			}
		}
	}
	
	public virtual void  Animate (){
		
		// Dying plays Hurt2 forward at 0.5; the standing recovery below plays it backwards at
		// -0.5.
		if (AIPhase == -1 && attackPhase == - 1){
			animation.CrossFade("Hurt2");
			animation["Hurt2"].speed = 0.5F;
		}
		
		if (AIPhase == 0){
			if (attackPhase == - 1){
				animation.CrossFade("Hurt2");
				animation["Hurt2"].speed = -0.5F;
			}
			
			if (attackPhase == 0)	animation.CrossFade("Idle");
			if (attackPhase == 1)	animation.CrossFade("Walk");
		}
		
		if (AIPhase == 1){
			if (attackPhase == 0){
				
			}
			
			if (attackPhase == 1){
				
			}
			
			if (attackPhase == 2){
				
			}
			
			if (attackPhase == 3){
				
				animation.CrossFade("Attack2");
			}
		}
	}
	
	public virtual void  Backdash (){
		// Sets the state to 1/1 with timer 15 and rewinds DashB. AIRoutine and Animate have no
		// actions for 1/1. The weapon2 tags set during a swing are cleared, so the arms stop
		// dealing hits.
		AIPhase = 1;
		attackPhase = 1;attackTimer = 15;
		
		animation.Rewind("DashB");
		
		renderObj2.tag = "Untagged";
		renderObj3.tag = "Untagged";
	}
	
	
	public virtual void  PlayStepSound (){
		// Plays a step sound at random pitch and spawns infStep 0.8 units below the pivot.
		stepAudio.pitch = Random.Range(0.6F,0.8F);
		stepAudio.volume = 0.3F;
		stepAudio.Play();
		
		Object.Instantiate(infStep, transform.position + new Vector3(0,-0.8F,0), transform.rotation);
	}
	
	public virtual void  OnTriggerEnter ( Collider other  ){
		
		GameObject hurtParticle;
		
		
		// Among weapon-tagged colliders, only the one named aHalberd1 counts. A hit needs the
		// cooldown at 0 and any state other than dying. It only spawns an effect attached to the
		// weapon and leaves hitPoints unchanged.
		if (other.tag == "weapon" && other.gameObject.name == "aHalberd1"&&hurtTimer == 0){
			if (AIPhase != - 1){
				hurtTimer = 10;
				
				hurtParticle =(GameObject) Object.Instantiate(enemyHit2Prefab, other.transform.position, other.transform.rotation);
				
				hurtParticle.transform.parent = other.transform;
				hurtParticle.transform.localPosition = new Vector3(0,0.05F,0);
			}
		}
		
		// Torch hits follow the same rule, with the fire effect placed a little higher on the
		// torch.
		if (other.tag == "attackTorch" && hurtTimer == 0){
			if (AIPhase != - 1){
				hurtTimer = 10;
				
				hurtParticle =(GameObject) Object.Instantiate(enemyHitFire1Prefab, other.transform.position, other.transform.rotation);
				
				hurtParticle.transform.parent = other.transform;
				hurtParticle.transform.localPosition = new Vector3(0,0.1F,0);
			}
		}
	}
	
	public virtual void  Main (){}
}
