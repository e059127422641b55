/*
 * Runs a mounted enemy from one script used in three roles. The instance with riderUnit 0 runs the
 * AI and movement. The two instances reached through riderUnit1 and riderUnit2 (riderUnit 1 and 2)
 * only play animations. Each frame the root reads the player position and steps AIRoutine, a state
 * machine keyed by AIPhase and attackPhase. It then calls Animate, which copies that state onto
 * both child instances so they cross-fade matching clips. Attacks tag renderObj6 and horseDash as
 * weapons for a window of attackTimer, and OnTriggerEnter takes damage from the player's halberd
 * and torch. At zero hit points the materials fade, then the object is destroyed and the player's
 * torchHealth rises.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]

public class scrRiderCaptain : MonoBehaviour {

	
	/// <summary>
	/// Role selector: 0 runs AI, movement and damage; 1 and 2 only configure and play their own
	/// clip sets (the names ending in R for 1, plain names for 2).
	/// </summary>
	public int riderUnit;
	/// <summary>
	/// Both child models must carry a scrRiderCaptain, because Animate and the death code call
	/// GetComponent and animation on them without null checks.
	/// </summary>
	public GameObject riderUnit1;
	public GameObject riderUnit2;

	public float moveSpeed;
	/// <summary>
	/// Local-space movement vector: z is forward speed (negative backs away), y builds up downward
	/// while airborne. It is also copied to riderUnit2 to set the direction of its walk clip.
	/// </summary>
	public Vector3 moveDir;
	public CharacterController charController;
	
	/// <summary>
	/// Top-level state: -1 dying, 0 approaching or positioning, 1 attacking, 5 circling startPos.
	/// The meaning of attackPhase depends on this value.
	/// </summary>
	public int AIPhase;
	public float attackPhase;
	/// <summary>
	/// Counts in frames at 30 fps, because every change to it is multiplied by Time.deltaTime*30.
	/// Attack states start it at 50 and trigger effects as it falls.
	/// </summary>
	public float attackTimer;
	public float runTimer;
	
	public float hitPoints;
	/// <summary>
	/// Invulnerability window after a hit. Hits only register while it is exactly 0, which Update
	/// restores once it has counted down.
	/// </summary>
	public float hurtTimer;
	
	private int tempRand;
	
	public GameObject playerChar;
	
	/// <summary>
	/// Player position flattened to this object's height, so every Vector3.Distance against it is a
	/// horizontal distance.
	/// </summary>
	public Vector3 playerPos;
	/// <summary>
	/// Centre of the circle of waypoints built in AIPhase 5.
	/// </summary>
	public Vector3 startPos;
	/// <summary>
	/// Holds Vector3 values and is read with casts, so ClosestPos and the circling code assume it
	/// holds at least eight entries.
	/// </summary>
	public Array posList = new Array();
	/// <summary>
	/// Point the rider eases its facing toward. Resetting it just in front of the rider makes the
	/// next approach start from the current heading.
	/// </summary>
	public Vector3 targetPos;
	/// <summary>
	/// 1-based waypoint index whose sign sets the direction of travel around the circle: positive
	/// counts up, negative counts down.
	/// </summary>
	public int runDir;
	public float posRadius;
	

	//particles
	public GameObject enemyHit1Prefab;
	public GameObject enemyHitFire1Prefab;
	/// <summary>
	/// Spawned once near the end of the stagger-strike attack (attackPhase 3).
	/// </summary>
	public GameObject bigStrike2;

	//sfx

	public AudioSource horseAudio;
	public AudioSource effectAudio;
	public AudioClip sfx_horse1;
	public AudioClip sfx_horse2;
	public AudioClip sfx_horse3;
	public AudioClip sfx_swish2;
	public AudioClip sfx_eligor1;
	
	public GameObject effectAudioObj;
	private GameObject tempAudio;


	//effects
	public GameObject renderObj1;
	public GameObject renderObj2;
	public GameObject renderObj3;
	public GameObject renderObj4;
	public GameObject renderObj5;
	public GameObject renderObj6;
	public GameObject renderObj7;
	public GameObject renderObj8;
	public GameObject renderObj9;
	public GameObject renderObj10;

	/// <summary>
	/// Tagged "weapon2" only during the hit window of the dash attack.
	/// </summary>
	public GameObject horseDash;

	/// <summary>
	/// Sparkle decorates every ParticleSystem under eyes and eyes2. All three eye objects are
	/// destroyed when the death fade begins.
	/// </summary>
	public GameObject eyes;
	public GameObject eyes2;
	public GameObject eyes3;
	public GameObject glowEyeSparkle1;
	


	/// <summary>
	/// Runs on every instance. SetAnimation ignores riderUnit 0, so only the child models configure
	/// clips here.
	/// </summary>
	public void Start () {
		
		moveSpeed = 0.01f;
		
		SetAnimation();
		
		
		// Recorded once, so the circling path stays centred where the rider spawned even after it
		// moves.
		startPos = transform.position;

		
		// Seeds the eased target 0.1 units ahead, so the first LookAt keeps the spawn facing
		// instead of snapping toward the world origin.
		targetPos = transform.position + transform.rotation * new Vector3 (0,0,0.1f);
	
	}
	
	/// <summary>
	/// Sets the playback mode and speed of each clip for this instance's clip set, then starts the
	/// idle clip.
	/// </summary>
	public void SetAnimation(){
		
		if(riderUnit == 1){
		
		animation["BlankR"].wrapMode = WrapMode.Once;
		animation["IdleR"].wrapMode = WrapMode.Once;
		animation["WalkR"].wrapMode = WrapMode.Once;
		animation["GallopR"].wrapMode = WrapMode.Once;
		// Attack, dash and stagger clips use ClampForever and hold their last frame. AIRoutine
		// calls Rewind on them when an attack starts, so each attack plays from its first frame.
		animation["DashR"].wrapMode = WrapMode.ClampForever;
		animation["AttackR1"].wrapMode = WrapMode.ClampForever;
		animation["AttackR2"].wrapMode = WrapMode.ClampForever;
		animation["StaggerR"].wrapMode = WrapMode.ClampForever;
		
		animation.Stop();
		animation.Play("IdleR");
		animation["AttackR1"].speed = 0.6f;
		animation["AttackR2"].speed = 0.6f;
		animation["DashR"].speed = 0.6f;
		animation["StaggerR"].speed = 0.5f;
		
		animation["IdleR"].speed = 0.4f;
		
	
		animation["WalkR"].speed = 0.5f;
		
		
		}
		
		
		if(riderUnit == 2){
		
		animation["Blank"].wrapMode = WrapMode.Once;
		animation["Idle"].wrapMode = WrapMode.Once;
		animation["Walk"].wrapMode = WrapMode.Once;
		animation["Gallop"].wrapMode = WrapMode.Once;
		animation["Attack1"].wrapMode = WrapMode.ClampForever;
		animation["Attack2"].wrapMode = WrapMode.ClampForever;
		animation["Stagger"].wrapMode = WrapMode.ClampForever;
		animation["Dash"].wrapMode = WrapMode.ClampForever;
		
		animation.Stop();
		animation.Play("Idle");
		animation["Attack1"].speed = 0.6f;
		animation["Attack2"].speed = 0.6f;
		animation["Stagger"].speed = 0.5f;
		animation["Dash"].speed = 0.4f;
		
		animation["Idle"].speed = 0.2f;
		
	
		animation["Walk"].speed = 0.5f;
		
		
		}
	}
	
/// <summary>
/// Only the riderUnit 0 instance does anything here apart from finding the player. Its order is AI,
/// then Animate, then the hurt countdown, then the death check, so the children animate this
/// frame's state.
/// </summary>
public void Update () {

	// Searches by the Player tag until found. The riderUnit 0 branch assumes the search succeeded.
	if (playerChar == null) {
		playerChar = GameObject.FindWithTag ("Player");	
	}



	if(riderUnit == 0){

		playerPos = playerChar.transform.position;
	
		playerPos.y = transform.position.y;
		
		AIRoutine();
		
		
		Animate();
		
		
		// Counts hurtTimer down by 1.2 per 30 fps frame. On the frame after it reaches 0 or below,
		// the else snaps it to exactly 0, which re-enables hits. Example: from 10 it takes 9
		// frames to reach -0.8, then it becomes 0. While dying it is never snapped, so no hit can
		// register.
		if(hurtTimer > 0) hurtTimer -= 1.2f*Time.deltaTime*30;else
		if(AIPhase != -1)hurtTimer = 0;
		
		
		
		// The attackPhase check makes this run only once. Setting both phases to -1 sends
		// AIRoutine into its fade-out branch on the next frame.
		if(hitPoints <= 0 && attackPhase != -1){
			
			AIPhase = -1;
			attackPhase = -1;
			
			riderUnit1.animation.Rewind("StaggerR");
			riderUnit2.animation.Rewind("Stagger");
		
	
			
			// GetComponentsInChildren includes this object itself, so the whole hierarchy stops
			// carrying any tag, including weapon tags set by an attack.
			foreach (Transform child in gameObject.GetComponentsInChildren<Transform>()) child.gameObject.tag = "Untagged";
			
			effectAudio.volume = Random.Range(0.1f,0.2f);
			effectAudio.pitch = Random.Range(0.5f,0.6f);
			effectAudio.clip = sfx_eligor1;
			effectAudio.Play();
			
		}
	} 
	
}
	
	/// <summary>
	/// Scans the first eight entries of posList for the one nearest the rider within 10 units and
	/// stores its 1-based index in runDir. It returns the negated index. If no waypoint is within
	/// 10 units, runDir keeps its old value and its negation is returned.
	/// </summary>
	public int ClosestPos(){
		
		float temp;
		temp = 10;
		
		for(int i=0; i<8; i++){
			
			if(Vector3.Distance(transform.position, (Vector3)posList[i]) < temp){
				runDir = i+1;
				temp = Vector3.Distance(transform.position, (Vector3)posList[i]);
			}
		}
		
		return -runDir;
	} 
	
	/// <summary>
	/// Each block below is a separate if, not else-if. A state change that does not return falls
	/// into a later matching block in the same frame, for example approach switching to walk or to
	/// gallop.
	/// </summary>
	public void AIRoutine () {
	
	
	// Death fade. Every listed material loses 0.01 alpha per 30 fps frame, about 100 frames from
	// full opacity. Only the first material of renderObj1 decides when the fade ends.
	if(AIPhase == -1 && attackPhase == -1){
			
			renderObj6.tag = "Untagged";
			if(eyes) Destroy(eyes);
			if(eyes2) Destroy(eyes2);
			if(eyes3) Destroy(eyes3);
			
			Color fadeColor;
				
			if(renderObj1.renderer.materials[0].color.a > 0){
			fadeColor = renderObj1.renderer.materials[0].color; fadeColor.a -= 0.01f*Time.deltaTime*30; renderObj1.renderer.materials[0].color = fadeColor;
			fadeColor = renderObj1.renderer.materials[1].color; fadeColor.a -= 0.01f*Time.deltaTime*30; renderObj1.renderer.materials[1].color = fadeColor;
			fadeColor = renderObj1.renderer.materials[2].color; fadeColor.a -= 0.01f*Time.deltaTime*30; renderObj1.renderer.materials[2].color = fadeColor;
			fadeColor = renderObj1.renderer.materials[3].color; fadeColor.a -= 0.01f*Time.deltaTime*30; renderObj1.renderer.materials[3].color = fadeColor;
			fadeColor = renderObj1.renderer.materials[4].color; fadeColor.a -= 0.01f*Time.deltaTime*30; renderObj1.renderer.materials[4].color = fadeColor;
			fadeColor = renderObj1.renderer.materials[5].color; fadeColor.a -= 0.01f*Time.deltaTime*30; renderObj1.renderer.materials[5].color = fadeColor;
			
			fadeColor = renderObj2.renderer.materials[0].color; fadeColor.a -= 0.01f*Time.deltaTime*30; renderObj2.renderer.materials[0].color = fadeColor;
			fadeColor = renderObj2.renderer.materials[1].color; fadeColor.a -= 0.01f*Time.deltaTime*30; renderObj2.renderer.materials[1].color = fadeColor;
			fadeColor = renderObj2.renderer.materials[2].color; fadeColor.a -= 0.01f*Time.deltaTime*30; renderObj2.renderer.materials[2].color = fadeColor;
			fadeColor = renderObj2.renderer.materials[3].color; fadeColor.a -= 0.01f*Time.deltaTime*30; renderObj2.renderer.materials[3].color = fadeColor;
			fadeColor = renderObj2.renderer.materials[4].color; fadeColor.a -= 0.01f*Time.deltaTime*30; renderObj2.renderer.materials[4].color = fadeColor;
			fadeColor = renderObj2.renderer.materials[5].color; fadeColor.a -= 0.01f*Time.deltaTime*30; renderObj2.renderer.materials[5].color = fadeColor;
			
			fadeColor = renderObj3.renderer.materials[0].color; fadeColor.a -= 0.01f*Time.deltaTime*30; renderObj3.renderer.materials[0].color = fadeColor;
			fadeColor = renderObj3.renderer.materials[1].color; fadeColor.a -= 0.01f*Time.deltaTime*30; renderObj3.renderer.materials[1].color = fadeColor;
			
			fadeColor = renderObj4.renderer.materials[0].color; fadeColor.a -= 0.01f*Time.deltaTime*30; renderObj4.renderer.materials[0].color = fadeColor;
			fadeColor = renderObj4.renderer.materials[1].color; fadeColor.a -= 0.01f*Time.deltaTime*30; renderObj4.renderer.materials[1].color = fadeColor;
			fadeColor = renderObj4.renderer.materials[2].color; fadeColor.a -= 0.01f*Time.deltaTime*30; renderObj4.renderer.materials[2].color = fadeColor;
			
			fadeColor = renderObj5.renderer.materials[0].color; fadeColor.a -= 0.01f*Time.deltaTime*30; renderObj5.renderer.materials[0].color = fadeColor;
			fadeColor = renderObj5.renderer.materials[1].color; fadeColor.a -= 0.01f*Time.deltaTime*30; renderObj5.renderer.materials[1].color = fadeColor;
			fadeColor = renderObj5.renderer.materials[2].color; fadeColor.a -= 0.01f*Time.deltaTime*30; renderObj5.renderer.materials[2].color = fadeColor;
			
			fadeColor = renderObj6.renderer.materials[0].color; fadeColor.a -= 0.01f*Time.deltaTime*30; renderObj6.renderer.materials[0].color = fadeColor;
			fadeColor = renderObj6.renderer.materials[1].color; fadeColor.a -= 0.01f*Time.deltaTime*30; renderObj6.renderer.materials[1].color = fadeColor;
			fadeColor = renderObj6.renderer.materials[2].color; fadeColor.a -= 0.01f*Time.deltaTime*30; renderObj6.renderer.materials[2].color = fadeColor;
			fadeColor = renderObj6.renderer.materials[3].color; fadeColor.a -= 0.01f*Time.deltaTime*30; renderObj6.renderer.materials[3].color = fadeColor;
			
			fadeColor = renderObj7.renderer.materials[0].color; fadeColor.a -= 0.01f*Time.deltaTime*30; renderObj7.renderer.materials[0].color = fadeColor;
			fadeColor = renderObj8.renderer.materials[0].color; fadeColor.a -= 0.01f*Time.deltaTime*30; renderObj8.renderer.materials[0].color = fadeColor;
			
			fadeColor = renderObj9.renderer.materials[0].color; fadeColor.a -= 0.01f*Time.deltaTime*30; renderObj9.renderer.materials[0].color = fadeColor;
			fadeColor = renderObj9.renderer.materials[1].color; fadeColor.a -= 0.01f*Time.deltaTime*30; renderObj9.renderer.materials[1].color = fadeColor;
			fadeColor = renderObj9.renderer.materials[2].color; fadeColor.a -= 0.01f*Time.deltaTime*30; renderObj9.renderer.materials[2].color = fadeColor;
			fadeColor = renderObj9.renderer.materials[3].color; fadeColor.a -= 0.01f*Time.deltaTime*30; renderObj9.renderer.materials[3].color = fadeColor;
			
			fadeColor = renderObj10.renderer.materials[0].color; fadeColor.a -= 0.01f*Time.deltaTime*30; renderObj10.renderer.materials[0].color = fadeColor;
			fadeColor = renderObj10.renderer.materials[1].color; fadeColor.a -= 0.01f*Time.deltaTime*30; renderObj10.renderer.materials[1].color = fadeColor;
			fadeColor = renderObj10.renderer.materials[2].color; fadeColor.a -= 0.01f*Time.deltaTime*30; renderObj10.renderer.materials[2].color = fadeColor;
			} else
			{
			// Destroy takes effect after this frame's update, so the next line still runs and the
			// player's torchHealth rises as a reward for the kill.
			Destroy(gameObject);
			playerChar.GetComponent<scrCrusader>().torchHealth += 0.3f;
			}
			
			
			
	
	}
	
	// AIPhase 0, positioning. attackPhase 0 stands and turns toward the player, 1 walks in or
	// backs off, 2 gallops to close distance.
	if(AIPhase == 0){
	
		if(attackPhase == 0){
		
		// Lerp with t = Time.deltaTime moves the target a small share of the way each frame, about
		// 3% at 30 fps. This makes turning toward the player gradual.
		targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime);
		targetPos.y = transform.position.y;
		
		transform.LookAt(targetPos);
		
			moveDir.x = 0;
			moveDir.z = 0;
			
			moveSpeed = 0.01f;
			
			
			// Airborne frames add 0.05 of downward speed each frame, and contact with the ground
			// clears it.
			if( !charController.isGrounded ) moveDir.y -= 0.05f; else moveDir.y = 0;
			
			// The move is scaled by moveSpeed and by Time.deltaTime*30. At 30 fps, moveDir.z of 1
			// with moveSpeed 0.01 moves 0.01 units forward per frame.
			charController.Move( transform.TransformDirection(moveDir)*moveSpeed*Time.deltaTime*30 ); 
			
		
		attackTimer -= 0.7f*Time.deltaTime*30;
		
		// An attack is chosen only within 1.6 units and after attackTimer has run out, at 0.7 per
		// frame. Example: from 20 that takes 29 frames.
		if(Vector3.Distance(transform.position, playerPos) < 1.6f)
		if(attackTimer < 0){
		
		
		
		// Integer Random.Range excludes its maximum, so this picks 0 to 3: first swing, second
		// swing, dash, or stagger strike. The stagger strike also needs the player within 1.4.
		// Otherwise attackTimer becomes 5 and a new roll comes about 8 frames later.
		tempRand = (int)Mathf.Floor(Random.Range(0,4));
		
		if(tempRand == 0){
		
		AIPhase = 1;
		attackPhase = 0;
		attackTimer = 50;
		
		riderUnit1.animation.Rewind("AttackR1");
		riderUnit2.animation.Rewind("Attack1");
		return;
		} else
		if(tempRand == 1){
		
		AIPhase = 1;
		attackPhase = 1;
		attackTimer = 50;
		
		riderUnit1.animation.Rewind("AttackR2");
		riderUnit2.animation.Rewind("Attack2");
		return;
		} else
		if(tempRand == 2){
		
		AIPhase = 1;
		attackPhase = 2;
		attackTimer = 50;
		
		riderUnit1.animation.Rewind("DashR");
		riderUnit2.animation.Rewind("Dash");
		
		Sparkle();
		return;
		} else
		if(tempRand == 3)
		if(Vector3.Distance(transform.position, playerPos) < 1.4f)
		{
		AIPhase = 1;
		attackPhase = 3;
		attackTimer = 50;
		
		riderUnit1.animation.Rewind("StaggerR");
		riderUnit2.animation.Rewind("Stagger");
		
		Sparkle();
		return;
		} else attackTimer = 5;
		
		
		}
		
		// When no attack starts, distance picks the next movement. Under 1 or over 1.6 it walks.
		// Over 1.8 the later check overrides that with a gallop. Between 1 and 1.6 it keeps
		// standing.
		if(Vector3.Distance(transform.position, playerPos) < 1){
		
		attackPhase = 1;
		attackTimer = 10;
		
		} 
		
		if(Vector3.Distance(transform.position, playerPos) > 1.6f){
		
		attackPhase = 1;
		attackTimer = 10;
		
		} 
		
		if(Vector3.Distance(transform.position, playerPos) > 1.8f){
		
		attackPhase = 2;
		attackTimer = 10;
		
		} 
		
		}
		
		// Walk state. It advances at 0.02 and reverses at 1.2 times that speed when closer than
		// 1.2, so it holds the player near 1.2 to 1.4 units away.
		if(attackPhase == 1){
		
		targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime);
		targetPos.y = transform.position.y;		
		
		transform.LookAt(targetPos);
		
			moveDir.x = 0;
			moveDir.z = 1;
			if(Vector3.Distance(transform.position, playerPos) <= 1.2f) moveDir.z = -1.2f;
			
			moveSpeed = 0.02f;
			
			if( !charController.isGrounded ) moveDir.y -= 0.05f; else moveDir.y = 0;
			
			charController.Move( transform.TransformDirection(moveDir)*moveSpeed*Time.deltaTime*30 ); 
			
		
		// In the 1.2 to 1.4 band it drops back to standing with attackTimer 0, so the standing
		// state rolls an attack on the next frame.
		if(Vector3.Distance(transform.position, playerPos) < 1.4f)
		if(Vector3.Distance(transform.position, playerPos) > 1.2f)
		{
		
		attackPhase = 0;
		attackTimer = 0;
		return;
		
		}
		
		// Past 1.8 it switches to a gallop. Otherwise attackTimer counts down at 0.5 per frame
		// toward a walking attack.
		if(Vector3.Distance(transform.position, playerPos) > 1.8f){
		
		attackPhase = 2;
		attackTimer = 0;
		return;
		
		} else
		{
		attackTimer -= 0.5f*Time.deltaTime*30;
		
		if(Vector3.Distance(transform.position, playerPos) < 1.6f)
		if(attackTimer < 0){
		
		// Picks 0 to 2 from walking: first swing, second swing or stagger strike. The dash cannot
		// be chosen from here.
		tempRand = (int)Mathf.Floor(Random.Range(0,3));
		
		if(tempRand == 0){
		
		AIPhase = 1;
		attackPhase = 0;
		attackTimer = 50;
		
		riderUnit1.animation.Rewind("AttackR1");
		riderUnit2.animation.Rewind("Attack1");
		return;
		} else
		if(tempRand == 1){
		
		AIPhase = 1;
		attackPhase = 1;
		attackTimer = 50;
		
		riderUnit1.animation.Rewind("AttackR2");
		riderUnit2.animation.Rewind("Attack2");
		return;
		} else
		if(tempRand == 2){
		
		AIPhase = 1;
		attackPhase = 3;
		attackTimer = 50;
		
		riderUnit1.animation.Rewind("StaggerR");
		riderUnit2.animation.Rewind("Stagger");
		
		
		Sparkle();
		return;
		}
		}
		}
		}
		
		// Gallop state. It runs at 0.045, more than twice the walk speed, until within 1.4 units,
		// then hands back to walking. It does not return, but no later block matches this state.
		if(attackPhase == 2){
		
		targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime);
		targetPos.y = transform.position.y;		
		
		transform.LookAt(targetPos);
		
			moveDir.x = 0;
			moveDir.z = 1;
			
			
			moveSpeed = 0.045f;
			
			if( !charController.isGrounded ) moveDir.y -= 0.05f; else moveDir.y = 0;
			
			charController.Move( transform.TransformDirection(moveDir)*moveSpeed*Time.deltaTime*30 ); 
			

		if(Vector3.Distance(transform.position, playerPos) < 1.4f){
		
		attackPhase = 1;
		attackTimer = 0;
		
		} 
		
		}
	
	}
	
		// AIPhase 1, attacks. Each starts with attackTimer at 50 and returns to AIPhase 0 when the
		// timer runs out.
		if(AIPhase == 1){
		
		
	// First swing. attackTimer falls by 1.2 per frame, so from 50 it reaches the 30 to 15 band
	// after about 17 frames. During that band the rider lunges at 0.05 per frame and renderObj6
	// carries the weapon tag.
	if(attackPhase == 0){
		
			
			moveDir.x = 0;
			
			if(attackTimer < 30 && attackTimer > 15) moveDir.z = 5; else moveDir.z = 0;
			
			moveSpeed = 0.01f;
			
			// Aiming stops below 25, so the lunge keeps the heading locked just before it.
			if(attackTimer > 25){
			targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime*2);
			targetPos.y = transform.position.y;		
			
			transform.LookAt(targetPos);
			}
			
			if( !charController.isGrounded ) moveDir.y -= 0.05f; else moveDir.y = 0;
			
			charController.Move( transform.TransformDirection(moveDir)*moveSpeed*Time.deltaTime*30 ); 
			
		
		attackTimer -= 1.2f*Time.deltaTime*30;
		
		// Once the timer enters 24 to 26 it is clamped to 24, which leaves the window. The swish
		// plays once per swing.
		if(attackTimer < 26)
		if(attackTimer > 24){
		attackTimer = 24;
		
		effectAudio.volume = Random.Range(0.6f,0.7f);
		effectAudio.pitch = Random.Range(0.8f,0.9f);
		effectAudio.clip = sfx_swish2;
		effectAudio.Play();
				
		}
		
		if(attackTimer < 30)	renderObj6.tag = "weapon";
		if(attackTimer < 15)	renderObj6.tag = "Untagged";
		
		// For each frame the timer spends between 5 and 8 there is a one-in-three roll. Success
		// chains into the second swing with a fresh timer.
		if(attackTimer < 8 && attackTimer > 5 && Mathf.Floor(Random.Range(0,3)) == 0) {
		targetPos = transform.position + transform.rotation * new Vector3 (0,0,0.3f);
		attackTimer = 50;
		attackPhase = 1;
		return;
		}
		// Back to standing with attackTimer 20. At 0.7 per frame that gives about 29 frames before
		// the next attack roll.
		if(attackTimer < 3) {
		
		attackTimer = 20;
		attackPhase = 0;
		AIPhase = 0;
		
		targetPos = transform.position + transform.rotation * new Vector3 (0,0,0.3f);
		return;
		}
		
		}
		
		// Second swing, timed like the first. Its chance to chain falls in the 4 to 6 window and
		// leads into the dash instead.
		if(attackPhase == 1){
		
			
			moveDir.x = 0;
			
			if(attackTimer < 30 && attackTimer > 15) moveDir.z = 5; else moveDir.z = 0;
			
			
			moveSpeed = 0.01f;
			
			if(attackTimer > 25){
			targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime*2);
			targetPos.y = transform.position.y;		
			
			transform.LookAt(targetPos);
			}
			
			if( !charController.isGrounded ) moveDir.y -= 0.05f; else moveDir.y = 0;
			
			charController.Move( transform.TransformDirection(moveDir)*moveSpeed*Time.deltaTime*30 ); 
			
		
		attackTimer -= 1.2f*Time.deltaTime*30;
		
		if(attackTimer < 26)
		if(attackTimer > 24){
		attackTimer = 24;
		
		effectAudio.volume = Random.Range(0.6f,0.7f);
		effectAudio.pitch = Random.Range(0.8f,0.9f);
		effectAudio.clip = sfx_swish2;
		effectAudio.Play();
				
		}
		
		if(attackTimer < 30)	renderObj6.tag = "weapon";
		if(attackTimer < 15)	renderObj6.tag = "Untagged";
		
		if(attackTimer < 6 && attackTimer > 4 && Mathf.Floor(Random.Range(0,3)) == 0) {
		targetPos = transform.position + transform.rotation * new Vector3 (0,0,0.3f);
		attackTimer = 50;
		attackPhase = 2;
		
		 Sparkle();
		 return;
		}
		if(attackTimer < 3) {
		
		attackTimer = 20;
		attackPhase = 0;
		AIPhase = 0;
		
		targetPos = transform.position + transform.rotation * new Vector3 (0,0,0.3f);
		return;
		}
		
		}
		
		// Dash. attackTimer falls by 1 per frame from 50 down to -20, 70 frames in all.
		if(attackPhase == 2){
		
			// The timer equals exactly 50 only on the first frame, before the decrement below, so
			// the cry plays once when the dash starts.
			if(attackTimer == 50){
			effectAudio.volume = Random.Range(0.15f,0.2f);
			effectAudio.pitch = Random.Range(0.7f,0.8f);
			effectAudio.clip = sfx_eligor1;
			effectAudio.Play();
			}
			
			moveDir.x = 0;
			
			// Between 30 and 0 it charges at 0.07 per frame. Outside that range moveDir.z eases
			// toward 3, a slower run before and after the charge.
			if(attackTimer < 30 && attackTimer > 0) moveDir.z = 7; else moveDir.z = Mathf.Lerp(moveDir.z,3,Time.deltaTime);
			
			
			moveSpeed = 0.01f;
			
			// Aiming stops below 30, so the charge runs in a straight line.
			if(attackTimer > 30){
			targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime*2.5f);
			targetPos.y = transform.position.y;		
			
			transform.LookAt(targetPos);
			}
			
			if( !charController.isGrounded ) moveDir.y -= 0.05f; else moveDir.y = 0;
			
			charController.Move( transform.TransformDirection(moveDir)*moveSpeed*Time.deltaTime*30 ); 
			
		
		attackTimer -= 1*Time.deltaTime*30;
		
		
		
		// The rider's weapon and the horse body are both hurtful only while the timer is between
		// 15 and 30.
		if(attackTimer < 30){
		renderObj6.tag = "weapon";
		horseDash.tag = "weapon2";
		}
		if(attackTimer < 15){
		renderObj6.tag = "Untagged";
		horseDash.tag = "Untagged";
		}
		
		// The 20 frames below 0 are a slow-down, which Animate shows as a gallop instead of the
		// dash clip.
		if(attackTimer < -20) {
		
		attackTimer = 20;
		attackPhase = 0;
		AIPhase = 0;
		
		targetPos = transform.position + transform.rotation * new Vector3 (0,0,0.3f);
		return;
		
		}
		
		}
		
		// Stagger strike. The rider stands still, aims while the timer is above 25, and ends after
		// about 42 frames.
		if(attackPhase == 3){
		
			
			if(attackTimer == 50){
			effectAudio.volume = Random.Range(0.15f,0.2f);
			effectAudio.pitch = Random.Range(0.7f,0.8f);
			effectAudio.clip = sfx_eligor1;
			effectAudio.Play();
			}
			
			moveDir.x = 0;
			moveDir.z = 0;
			
			
			moveSpeed = 0.01f;
			
			if(attackTimer > 25){
			targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime*2);
			targetPos.y = transform.position.y;		
			
			transform.LookAt(targetPos);
			}
			
			if( !charController.isGrounded ) moveDir.y -= 0.05f; else moveDir.y = 0;
			
			charController.Move( transform.TransformDirection(moveDir)*moveSpeed*Time.deltaTime*30 ); 
			
		
		attackTimer -= 1.2f*Time.deltaTime*30;
		
		
		// Clamping to 34 after the first frame in 34 to 36 makes the strike spawn only once.
		if(attackTimer < 36)
		if(attackTimer > 34){
		attackTimer = 34;
		
		// Spawns 0.3 units ahead of the rider and 0.3 below its origin, turned to match the
		// rider's facing.
		Instantiate(bigStrike2, transform.position + transform.rotation * new Vector3 (0,-0.3f,0.3f), transform.rotation);
				
		}
		
		if(attackTimer < 0) {
		
		attackTimer = 10;
		attackPhase = 0;
		AIPhase = 0;
		
		targetPos = transform.position + transform.rotation * new Vector3 (0,0,0.3f);
		return;
		
		}
		
		}
		
		}
		
		
		// Circling state. The waypoints are rebuilt every frame as eight points, 2 units from
		// startPos at 45 degree steps. 0.017453292 converts degrees to radians.
		if(AIPhase == 5){
		
		if(attackPhase == 5){
		
		posList.Clear();
		
			
			for(int i=0; i < 8; i++){
					
					posList.Push(startPos + 2*new Vector3(Mathf.Cos(0.017453292f*i*45), 0, Mathf.Sin(0.017453292f*i*45)));
					
				}
			
			
			
			// Only an exact zero target starts the circuit. It aims at waypoint 0 with runDir -1,
			// so travel runs through descending indices.
			if(targetPos == Vector3.zero){
				targetPos = (Vector3)posList[0];
				runDir = -1;
				}
			
			
			// Within 0.5 units of a waypoint, runDir moves on and resets the turn timer. Example:
			// runDir -1 becomes 0, which wraps to -8 and targets index 7, then -7 targets index 6.
			// A positive runDir climbs from 1 to 8 and wraps back to 1.
			if(Vector3.Distance(transform.position, targetPos) < 0.5f){
				runDir+=1;
				if(runDir > 8) runDir = 1;
				if(runDir == 0) runDir = -8;
				
				targetPos = (Vector3)posList[Mathf.Abs(runDir)-1];
				attackTimer = 0;
				
			}
			
			
		
			moveDir.x = 0;
			moveDir.z = 1;
			
			
			moveSpeed = 0.045f;
			
			if( !charController.isGrounded ) moveDir.y -= 0.05f; else moveDir.y = 0;
			
			charController.Move( transform.TransformDirection(moveDir)*moveSpeed*Time.deltaTime*30 ); 
			
		
		// Here attackTimer counts up from the last waypoint, so the rider turns toward the new
		// target more sharply the longer it travels.
		attackTimer += 1*Time.deltaTime*30;
		
			// The rider looks at a point 0.1 ahead, pulled toward targetPos by
			// attackTimer/100*Time.deltaTime. Example: at 30 fps with the timer at 30 that is 0.01
			// of the way.
			transform.LookAt(Vector3.Lerp(transform.position + transform.rotation * new Vector3 (0,0,0.1f), targetPos, attackTimer/100*Time.deltaTime));
			
		}
		
		
		}
		
	} 
	
	public void PlayStepSound(){
		
	}
	
	/// <summary>
	/// Attaches a glowEyeSparkle1 to every Transform with a ParticleSystem under eyes and eyes2,
	/// the roots included, to flag the dash and stagger strike. eyes3 is left out.
	/// </summary>
	public void Sparkle(){
	
		foreach (Transform child in eyes.GetComponentsInChildren<Transform>())
			if(child.GetComponent<ParticleSystem>())
			{
			GameObject temp2 = (GameObject)Instantiate(glowEyeSparkle1, child.position, child.rotation);
			temp2.transform.parent = child;
			}
			
			foreach (Transform child in eyes2.GetComponentsInChildren<Transform>())
			if(child.GetComponent<ParticleSystem>())
			{
			GameObject temp = (GameObject)Instantiate(glowEyeSparkle1, child.position, child.rotation);
			temp.transform.parent = child;
			}
	
	}
	
	
	/// <summary>
	/// On the root it pushes state to both children and runs their Animate. On a child it
	/// cross-fades the clip that matches the copied AIPhase and attackPhase.
	/// </summary>
	public void Animate(){
		
		// runDir goes only to riderUnit1 and moveDir only to riderUnit2, since riderUnit2 uses
		// moveDir to pick its walk direction.
		if(riderUnit == 0){
		riderUnit1.GetComponent<scrRiderCaptain>().AIPhase = AIPhase;
		riderUnit1.GetComponent<scrRiderCaptain>().attackPhase = attackPhase;
		riderUnit1.GetComponent<scrRiderCaptain>().attackTimer = attackTimer;
		riderUnit1.GetComponent<scrRiderCaptain>().runDir = runDir;
		riderUnit1.GetComponent<scrRiderCaptain>().Animate();
		
		
		riderUnit2.GetComponent<scrRiderCaptain>().AIPhase = AIPhase;
		riderUnit2.GetComponent<scrRiderCaptain>().attackPhase = attackPhase;
		riderUnit2.GetComponent<scrRiderCaptain>().attackTimer = attackTimer;
		riderUnit2.GetComponent<scrRiderCaptain>().moveDir = moveDir;
		riderUnit2.GetComponent<scrRiderCaptain>().Animate();
		
		// The hoof volume fades by 0.02 per frame and is held at 0.2 only while galloping in
		// positioning, so it dies away soon after the gallop ends.
		horseAudio.volume -= 0.02f*Time.deltaTime*30;
		
		if(AIPhase == 0)
		if(attackPhase == 2)horseAudio.volume = 0.2f;
		}
		
		
		if(riderUnit == 1){
			// The death clip fades in over 0.8 seconds and plays at 0.1 speed, slowing the
			// collapse to match the material fade.
			if(AIPhase == -1 && attackPhase == -1){
			animation.CrossFade("StaggerR", 0.8f);
			animation["StaggerR"].speed = 0.1f;
			
			}
		
			if(AIPhase == 0){
		
			if(attackPhase == 0) animation.CrossFade("IdleR");
		
			if(attackPhase == 1) animation.CrossFade("WalkR");
		
			if(attackPhase == 2) animation.CrossFade("GallopR");
			if(attackPhase == 3) animation.CrossFade("GallopR");

			}
		
			if(AIPhase == 1){
		
			if(attackPhase == 0) animation.CrossFade("AttackR1");
			if(attackPhase == 1) animation.CrossFade("AttackR2");
			// In a dash the dash clip plays only while the timer is above 0, and the gallop covers
			// the slow-down.
			if(attackPhase == 2) if(attackTimer > 0) animation.CrossFade("DashR"); else animation.CrossFade("GallopR");
			if(attackPhase == 3) animation.CrossFade("StaggerR");


			}
			
			
			if(AIPhase == 5)
			if(attackPhase == 5) animation.CrossFade("GallopR");
			
			
		}
		
		if(riderUnit == 2){
		
			if(AIPhase == -1 && attackPhase == -1){
			animation.CrossFade("Stagger", 0.8f);
			animation["Stagger"].speed = 0.1f;
			
			}
			
			if(AIPhase == 0){
		
			if(attackPhase == 0) animation.CrossFade("Idle");
		
			// Speed takes the sign of moveDir.z, so the walk clip runs backward at half speed
			// while the rider backs away.
			if(attackPhase == 1) {animation["Walk"].speed = Mathf.Sign(moveDir.z)*0.5f; animation.CrossFade("Walk");}
		
			if(attackPhase == 2) animation.CrossFade("Gallop");
			if(attackPhase == 3) animation.CrossFade("Gallop");

			}
		
			if(AIPhase == 1){
		
			if(attackPhase == 0) animation.CrossFade("Attack1");
			if(attackPhase == 1) animation.CrossFade("Attack2");
			if(attackPhase == 2) if(attackTimer > 0) animation.CrossFade("Dash"); else animation.CrossFade("Gallop");
			if(attackPhase == 3) animation.CrossFade("Stagger");

			}
			
			
			if(AIPhase == 5)
			if(attackPhase == 5) animation.CrossFade("Gallop");
			
			
		}
	
	}
	
	
	
	
	
	
	/// <summary>
	/// Damage comes only from trigger contact while the rider is alive and hurtTimer is exactly 0.
	/// Each hit sets hurtTimer to 10, which ignores repeat contacts for about 9 frames.
	/// </summary>
	public void OnTriggerEnter(Collider other){
	
	// Halberd damage applies only on the riderUnit 0 instance and only to an object named
	// aHalberd1 with the weapon tag.
	if(other.tag == "weapon")
	if(riderUnit == 0)
	if(other.gameObject.name == "aHalberd1"){
		if(hurtTimer == 0)
		if(AIPhase != -1){
		float temp1 = playerChar.GetComponent<scrCrusader>().powMod;
		// Damage depends on the player's weaponEquip value and is scaled by powMod. Example:
		// weaponEquip 2.2 with powMod 1.5 removes 90 hit points. A value matching none of these
		// still starts hurtTimer and spawns the hit effect.
		if( playerChar.GetComponent<scrCrusader>().weaponEquip == 2 ) hitPoints -= 110*temp1;
		if( playerChar.GetComponent<scrCrusader>().weaponEquip == 2.2f ) hitPoints -= 60*temp1;
		if( playerChar.GetComponent<scrCrusader>().weaponEquip == 2.3f ) hitPoints -= 110*temp1;
		if( playerChar.GetComponent<scrCrusader>().weaponEquip == 2.4f ) hitPoints -= 60*temp1;
		if( playerChar.GetComponent<scrCrusader>().weaponEquip == 2.5f ) hitPoints -= 90*temp1;
		hurtTimer = 10;
		// The hit effect is parented to the weapon at a small local offset, so it moves with the
		// weapon instead of staying on the rider.
		GameObject temp2 = (GameObject)Instantiate(enemyHit1Prefab, other.transform.position, other.transform.rotation);	
		temp2.transform.parent = other.transform;
		temp2.transform.localPosition = new Vector3(0,0.05f,0);
		}
		}
		
		
	// Torch hits cost a flat 10 and check neither riderUnit nor the collider's name.
	if(other.tag == "attackTorch")
		if(hurtTimer == 0)
		if(AIPhase != -1){
		hitPoints -= 10;
		hurtTimer = 10;
		GameObject temp3 = (GameObject)Instantiate(enemyHitFire1Prefab, other.transform.position, other.transform.rotation);	
		temp3.transform.parent = other.transform;
		temp3.transform.localPosition = new Vector3(0,0.1f,0);
		
		}
	
	}
}
