/*
 * Drives a melee enemy as a two-level state machine. AIPhase picks the mode: -1 is dying or
 * passive, 0 is tracking and moving, and 1 is attacking. attackPhase picks the sub-state within
 * that mode, and attackTimer counts down in frame units (30 per second) to time each step. Each
 * Update flattens the player's position to this object's height, runs AIRoutine to move, tag the
 * sword or grab hand as a hit source and change state, and then runs Animate to cross-fade to the
 * clip for the current pair. OnTriggerEnter and GotPlayer change the same state from collisions,
 * and hit points at zero start a fade that ends by destroying this object and its parent.
 */
using UnityEngine;

[System.Serializable]
public class scrKing : MonoBehaviour {

	/// <summary>
	/// Mode selector: -1 dying or passive, 0 idle, walk or run toward the player, 1 performing an
	/// attack, backdash or grab.
	/// </summary>
	public int AIPhase;
	/// <summary>
	/// Sub-state within AIPhase, compared with ==. The value 0.1 is also used and selects the
	/// mirrored "Slash1L" clip, while -1 marks the death sequence.
	/// </summary>
	public float attackPhase;
	/// <summary>
	/// Countdown for the current sub-state, reduced by rate * deltaTime * 30, so a rate of 1.3
	/// removes 39 units per second. Event windows such as "between 19 and 21" are keyed to it.
	/// </summary>
	public float attackTimer;
	/// <summary>
	/// Combo flag for the first slash: 0 allows one mirrored follow-up slash, and 1 blocks a second
	/// chain.
	/// </summary>
	public int attackType;
	public float hitPoints;
	/// <summary>
	/// Invulnerability countdown. Hits register only while it is exactly 0, which Update restores
	/// after it runs out.
	/// </summary>
	public float hurtTimer;
	public GameObject enemyHit2Prefab;
	public GameObject enemyHitFire1Prefab;
	public GameObject dustStrike1;
	public GameObject dustStrike2;
	public GameObject sparkStrike1;
	public GameObject bigStrike2;
	
	public GameObject playerChar;
	public Vector3 playerPos;
	public Vector3 targetPos;
	/// <summary>
	/// Its tag is switched to "weapon" only during each slash's hit window and to "Untagged"
	/// otherwise.
	/// </summary>
	public GameObject kingSword;
	/// <summary>
	/// Tagged "weapon2" only during the grab lunge. GotPlayer also uses it as the parent that holds
	/// the player.
	/// </summary>
	public GameObject kingGrab;
	
	public CharacterController charController;
	/// <summary>
	/// Local-space move vector: z is forward speed, and y builds up -0.05 per frame while airborne
	/// as gravity, then resets to 0 on the ground.
	/// </summary>
	public Vector3 moveDir;
	public float moveSpeed;
	
	public AudioSource effectAudio;
	public AudioSource stepAudio;
	
	public AudioClip sfx_step1;
	public AudioClip sfx_swish2;
	public AudioClip sfx_boom1;
	public AudioClip sfx_dullahan1;

	public GameObject eyes;
	public GameObject eyes2;
	public GameObject glowEyeSparkle1;
	
	/// <summary>
	/// Seeds targetPos one unit ahead, so the first Lerp toward the player starts from the current
	/// facing.
	/// </summary>
	public virtual void Start (){
		targetPos = transform.position + transform.rotation * new Vector3 (0, 0, 1);		
		SetAnimation ();
	}
	
	/// <summary>
	/// Looping clips serve movement states. ClampForever attack clips hold their last frame, so
	/// AIRoutine rewinds them before each new attack.
	/// </summary>
	public virtual void SetAnimation (){
		animation ["Blank"].wrapMode = WrapMode.Loop;
		animation ["Idle"].wrapMode = WrapMode.Loop;
		animation ["Idle2"].wrapMode = WrapMode.Loop;
		animation ["Pose"].wrapMode = WrapMode.Loop;
		animation ["Walk"].wrapMode = WrapMode.Loop;
		animation ["Run"].wrapMode = WrapMode.Loop;
		animation ["Drunk"].wrapMode = WrapMode.Loop;
		
		animation ["Slash1L"].wrapMode = WrapMode.ClampForever;
		animation ["Slash1R"].wrapMode = WrapMode.ClampForever;
		animation ["Slash2"].wrapMode = WrapMode.ClampForever;
		animation ["Slash3"].wrapMode = WrapMode.ClampForever;
		animation ["Hop"].wrapMode = WrapMode.ClampForever;
		animation ["Die"].wrapMode = WrapMode.ClampForever;
		animation ["Charge"].wrapMode = WrapMode.ClampForever;
		animation ["Grab1"].wrapMode = WrapMode.ClampForever;
		animation ["Grab2"].wrapMode = WrapMode.ClampForever;
        
        animation ["Idle"].speed = 0.7f;
        animation ["Walk"].speed = 0.6f;
		animation ["Run"].speed = 0.8f;
		animation ["Drunk"].speed = 0.6f;
		animation ["Idle2"].speed = 0.6f;
		
		animation ["Slash1L"].speed = 0.39f;
        animation ["Slash1R"].speed = 0.39f;
        animation ["Slash2"].speed = 0.48f;
        animation ["Slash3"].speed = 0.30f;
        animation ["Hop"].speed = 0.55f;
        animation ["Charge"].speed = 0.36f;
		animation ["Grab1"].speed = 0.6f;
        animation ["Grab2"].speed = 0.4f;
		
		// Stops any clip already playing before starting the idle loop.
		animation.Stop ();
		animation.Play ("Idle");
    }
	
	public virtual void Update (){
		// Finds the player by tag only once and then caches it.
		if (playerChar == null) playerChar = GameObject.FindWithTag ("Player");
		playerPos = playerChar.transform.position;
		// Flattening the height makes every distance test and LookAt below work in the horizontal
		// plane only.
		playerPos.y = transform.position.y;
		
		AIRoutine ();
		Animate ();
		
		// Counts down at 36 per second, so a value of 10 lasts about 0.28 s. Once it reaches or
		// passes zero it is snapped back to exactly 0, which the == 0 test in OnTriggerEnter
		// needs. While dying it is left as is.
		if (hurtTimer > 0) hurtTimer -= 1.2f * Time.deltaTime * 30;
		else if (AIPhase != -1) hurtTimer = 0;
		
		// Runs once, because attackPhase becomes -1 here. AIPhase -1 with attackPhase -1 then
		// selects the fade-out branch in AIRoutine and the "Die" clip in Animate.
		if (hitPoints <= 0 && attackPhase != -1) {
			AIPhase = -1;
			attackPhase = -1;
			
			int ay = 0;
			// Untags this object and every child transform, so no part of it keeps a gameplay tag
			// after death.
			Component[] iList = gameObject.GetComponentsInChildren (typeof(Transform));
			
			for (;ay < iList.Length;ay ++) (iList[ay] as Transform).gameObject.tag = "Untagged";
			
			// Randomised volume and pitch make the death sound vary from one kill to the next.
			effectAudio.volume = Random.Range (0.1f, 0.2f);
			effectAudio.pitch = Random.Range (0.5f, 0.6f);
			effectAudio.clip = sfx_dullahan1;
			effectAudio.Play ();
		}
	}
	
	/// <summary>
	/// Runs one frame of the state machine. Each branch moves through charController.Move with
	/// moveSpeed 0.01 and a local-space moveDir, so z = 1.2 gives 1.2 * 0.01 * 30 = 0.36 units per
	/// second. Some transitions do not return, so a later block can run in the same frame with the
	/// new sub-state.
	/// </summary>
	public virtual void AIRoutine (){
		// Passive or dying mode. The death path fades the materials, and the -5 path only drifts
		// its target and applies gravity without turning.
		if (AIPhase == -1) {
			if (attackPhase == -1) {
				// Removes both eye objects, charController and the sword's tag. These steps repeat
				// each frame until the fade finishes.
				if (eyes) Destroy(eyes);
				if (eyes2) Destroy(eyes2);
				
				kingSword.tag = "Untagged";
				Destroy (charController);
				
				// Material 0's alpha gates the fade. Each frame it stays above zero, KillBoss is
				// called on the parent's scrBossSpawn, and alpha drops by 0.3 per second, so a
				// fade from 1 takes about 3.3 s.
				if (transform.Find ("theKing1").renderer.materials[0].color.a > 0){
					((scrBossSpawn)transform.parent.gameObject.GetComponent(typeof(scrBossSpawn))).KillBoss ();
					
					// Fades the first five materials of the "theKing1" child and the first four of
					// the sword in step, so both disappear together.
					for (int m = 0; m < 5; m++){
						Color kingColor = transform.Find ("theKing1").renderer.materials[m].color;
						kingColor.a -= 0.010f * Time.deltaTime * 30;
						transform.Find ("theKing1").renderer.materials[m].color = kingColor;
					}
					
					for (int m = 0; m < 4; m++){
						Color swordColor = kingSword.renderer.materials[m].color;
						swordColor.a -= 0.010f * Time.deltaTime * 30;
						kingSword.renderer.materials[m].color = swordColor;
					}
				}
				else {
					// After the fade, removes this object, sets the player's torchHealth to 1 and
					// destroys the parent spawner object.
					Destroy (gameObject);
					((scrCrusader)playerChar.GetComponent(typeof(scrCrusader))).torchHealth = 1; 
					Destroy (transform.parent.gameObject);
				}
			}
				
			// Keeps targetPos following the player but never calls LookAt, so the body does not
			// turn in this sub-state.
			if (attackPhase == -5) {
                targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime * 1.50f);
                targetPos.y = transform.position.y;
				
				moveDir.x = 0;
				moveDir.z = 0;
				
				moveSpeed = 0.01f;
				
				// Gravity accumulates only while airborne and resets on landing, so the downward
				// speed keeps growing during a fall.
				if (!charController.isGrounded) moveDir.y -= 0.05f;
				else moveDir.y = 0;
                    
			    charController.Move(transform.TransformDirection(moveDir) * moveSpeed * Time.deltaTime * 30);
			}
		}
			
		// Movement mode: 0 stands and turns, 1 walks and 2 runs. Distance to the flattened
		// playerPos decides which one applies and when an attack begins.
		if (AIPhase == 0) {
			if (attackPhase == 0) {
				// Lerping targetPos instead of looking straight at the player spreads each turn
				// over several frames.
				targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime * 1.50f);
                targetPos.y = transform.position.y;
				transform.LookAt (targetPos);
				
				moveDir.x = 0;
				moveDir.z = 0;
				
				moveSpeed = 0.01f;
				
				if (!charController.isGrounded) moveDir.y -= 0.05f;
				else moveDir.y = 0;
                    
			    charController.Move(transform.TransformDirection(moveDir) * moveSpeed * Time.deltaTime * 30);
				
				attackTimer -= 1.1f * Time.deltaTime * 30;
				// An attack is chosen only within 1.4 units and after the timer runs out.
				if (Vector3.Distance (transform.position, playerPos) < 1.40f && attackTimer < 0){
					// The float Random.Range gives a value in [0, 4.7), so after Floor the values
					// 0 to 3 each have a 1/4.7 chance and 4 has 0.7/4.7.
					float rand = Mathf.Floor (Random.Range (0, 4.70f));
					
					if (rand == 0){
						AIPhase = 1;
						// The int Random.Range gives 0 or 1, so attackPhase is 0 or 0.1. Both run
						// the same slash logic, but Animate plays "Slash1R" or "Slash1L".
						attackPhase = 0 + Mathf.Floor (Random.Range (0, 2)) / 10;
						attackTimer = 70;
						attackType = 0;
						animation.Rewind ("Slash1R");
						animation.Rewind ("Slash1L");
						return;
					}
					
					if (rand == 1){
						AIPhase = 1;
						attackPhase = 1;
						attackTimer = 70;
						animation.Rewind ("Slash2");
						return;
					}
					
					if (rand == 2){
						AIPhase = 1;
						attackPhase = 2;
						attackTimer = 80;
						animation.Rewind ("Slash3");
						return;
					}
					
					// A backdash needs a 0.6 sphere 1.3 units behind to be clear of colliders and
					// the player to be within 1.2.
					if (rand == 3 && !Physics.CheckSphere (transform.position + transform.rotation * new Vector3 (0, 0, -1.30f), 0.60f) && Vector3.Distance (transform.position, playerPos) < 1.20f){
						Backdash ();
						return;
					}
					
					// The charge needs the player within 1.3 units. It also spawns the eye sparkle
					// as a tell.
					if (rand == 4 && Vector3.Distance (transform.position, playerPos) < 1.30f){
						AIPhase = 1;
						attackPhase = 4;
						attackTimer = 50;
						animation.Rewind ("Charge");
						
						Sparkle ();
						return;
					}
					
					// A roll of 3 or 4 whose extra condition fails leaves no attack, so the choice
					// is retried after 10 units (about a third of a second).
					attackTimer = 10;
				}
                // Without a return, setting attackPhase to 1 here lets the walk block below run in
                // this same frame.
                if (Vector3.Distance(transform.position, playerPos) > 1.40f){
					attackPhase = 1;
					attackTimer = 0;
				}
			}
				
			// Walk: moves forward at 1.2 and goes back to idle, switches to running, or gives up
			// on a timeout, depending on distance.
			if (attackPhase == 1) {
				targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime * 2);
                targetPos.y = transform.position.y;
				transform.LookAt (targetPos);
				
				moveDir.x = 0;
				moveDir.z = 1.20f;
				
				moveSpeed = 0.01f;
				
				if (!charController.isGrounded) moveDir.y -= 0.05f;
				else moveDir.y = 0;
                    
			    charController.Move(transform.TransformDirection(moveDir) * moveSpeed * Time.deltaTime * 30);
				
            	attackTimer -= 1 * Time.deltaTime * 30;
				
				// Close enough to attack again, with a short 3-unit delay before the next roll.
				if (Vector3.Distance (transform.position, playerPos) < 1.20f){
					AIPhase = 0;
					attackPhase = 0;
					attackTimer = 3;
				}
				
				// Farther than 1.8 switches to running. The run block below also runs this frame.
				if (Vector3.Distance (transform.position, playerPos) > 1.80f){
					AIPhase = 0;
					attackPhase = 2;
					attackTimer = 5;
				}
				
				// After walking about 75 units (2.5 s) without closing in, it returns to idle if
				// within 1.5.
				if (attackTimer < -75 && Vector3.Distance (transform.position, playerPos) < 1.50f){
					AIPhase = 0;
					attackPhase = 0;
					attackTimer = 3;
					return;
				}
			}
				
			// Run: moves forward at 3.5 (1.05 units per second) and turns faster, with a Lerp
			// factor of 3.
			if (attackPhase == 2) {
				targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime * 3);
                targetPos.y = transform.position.y;
				transform.LookAt (targetPos);
				
				moveDir.x = 0;
				moveDir.z = 3.50f;
				
				moveSpeed = 0.01f;
				
				if (!charController.isGrounded) moveDir.y -= 0.05f;
				else moveDir.y = 0;
                    
			    charController.Move(transform.TransformDirection(moveDir) * moveSpeed * Time.deltaTime * 30);
				
            	attackTimer -= 1 * Time.deltaTime * 30;
				
				// Within one unit, the first int roll gives a grab with a 1/3 chance. If that
				// fails, an independent second roll starts Slash2 with a 1/3 chance.
				if (Vector3.Distance (transform.position, playerPos) < 1 && Mathf.Floor (Random.Range (0, 3)) == 0){
					AIPhase = 1;
					attackPhase = 5;
					attackTimer = 50;
					
					Sparkle ();
					return;
				}
				
				if (Vector3.Distance (transform.position, playerPos) < 1 && Mathf.Floor (Random.Range (0, 3)) == 0){
					AIPhase = 1;
					attackPhase = 1;
					attackTimer = 70;
					return;
				}
				
				// Puts the timer at the -75 threshold used by the exit check below. -75 itself
				// fails the strict < test, so that exit can come no earlier than a later frame.
				if (Vector3.Distance (transform.position, playerPos) < 0.90f) attackTimer = -75;
				
				if (attackTimer < -75 && Vector3.Distance (transform.position, playerPos) < 1.50f){
					AIPhase = 0;
					attackPhase = 0;
					attackTimer = 3;
					return;
				}
			}
		}
			
		// Attack mode. Each attack clamps attackTimer to the lower edge of each event window, so
		// that sound or effect plays once and the next frame's decrement moves the timer out of
		// the window.
		if (AIPhase == 1) {
			// Floor groups 0 and 0.1, so both slash directions share this code.
			if (Mathf.Floor (attackPhase) == 0){
				if (attackTimer > 30){
					// Aims 0.2 units to the side of the player while winding up, and stops turning
					// once the timer falls below 30.
					targetPos = Vector3.Lerp(targetPos, playerPos + transform.rotation * new Vector3 (0.20f, 0, 0), Time.deltaTime * 2.50f);
                    targetPos.y = transform.position.y;
					transform.LookAt (targetPos);
				}
				
				// Clamping to 19 fires the dust effects once, because the next decrement moves the
				// timer below 19.
				if (attackTimer < 21 && attackTimer > 19){
					attackTimer = 19;
					Instantiate (dustStrike1, transform.position + transform.rotation * new Vector3 (0, -0.90f, 0.50f), transform.rotation);
					Instantiate (dustStrike2, kingSword.transform.TransformPoint (0, -0.90f, 0), kingSword.transform.rotation);
				}
				
				if (attackTimer < 24 && attackTimer > 22){
					attackTimer = 22;
					effectAudio.volume = 0.50f;
              		effectAudio.pitch = 0.60f;
                	effectAudio.clip = sfx_swish2;
                	effectAudio.Play();
				}
				
				moveDir.x = 0;
				// Forward motion is zeroed only before the hit window. Inside the window, the
				// lunge value set below is kept.
				if (attackTimer >= 30) moveDir.z = 0;
				
				moveSpeed = 0.01f;
					
				if (!charController.isGrounded) moveDir.y -= 0.05f;
				else moveDir.y = 0;
	                    
				charController.Move(transform.TransformDirection(moveDir) * moveSpeed * Time.deltaTime * 30);
				
				attackTimer -= 1.3f * Time.deltaTime * 30;
				
				// From 30 down to 20 the slash lunges forward at 3 and tags the sword as a weapon.
				// At 39 units per second from a start of 70, this window lasts about a quarter
				// second, starting just over 1 s in.
				if (attackTimer < 30){
					moveDir.z = 3;
					kingSword.tag = "weapon";
				}
				
				if (attackTimer < 20){
					moveDir.z = 0;
					kingSword.tag = "Untagged";
				}
				
				// Between 8 and 10 on the timer, with the player within 2 and no earlier chain,
				// there is a 1/3 chance to restart the slash from the other side. attackType 1
				// blocks a further chain.
				if (attackTimer < 10 && attackTimer > 8 && Vector3.Distance (transform.position, playerPos) < 2 && attackType == 0 && Mathf.Floor (Random.Range (0, 3)) == 0){
					attackTimer = 70;
					attackType = 1;
					// Flips between 0 and 0.1, so Animate cross-fades to the mirrored clip.
					if (attackPhase == 0) attackPhase = 0.10f;
					else attackPhase = 0;
					return;
				}
				
				// This 1/5 chance to chain into Slash3 (attackPhase 2) is rolled only if the
				// mirrored follow-up above did not happen.
				if (attackTimer < 10 && attackTimer > 8 && Vector3.Distance (transform.position, playerPos) < 2.50f && Mathf.Floor (Random.Range (0, 5)) == 0){
					AIPhase = 1;
					attackPhase = 2;
					attackTimer = 80;
					return;
				}
				
				// The slash is finished, so it returns to idle with a 10-unit pause before the
				// next roll.
				if (attackTimer < 0){
					AIPhase = 0;
					attackPhase = 0;
					attackTimer = 10;
					return;
				}
			}
			
			// Slash2: turns while above 30, plays the swing sound at 40 and dust at 20, and has a
			// hit window from 30 to 20. At 48 units per second, the whole attack from 70 lasts
			// about 1.5 s.
			if (attackPhase == 1){
				if (attackTimer > 30){
					targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime * 3);
                    targetPos.y = transform.position.y;
					transform.LookAt (targetPos);
				}
				
				// Clamping to 39 plays the swish once, just before the hit window.
				if (attackTimer < 41 && attackTimer > 39){
					attackTimer = 39;
					effectAudio.volume = 0.50f;
              		effectAudio.pitch = 0.40f;
                	effectAudio.clip = sfx_swish2;
                	effectAudio.Play();
				}
				
				if (attackTimer < 21 && attackTimer > 19){
					attackTimer = 19;
					Instantiate (dustStrike1, transform.position + transform.rotation * new Vector3 (0, -0.90f, 0.50f), transform.rotation);
					Instantiate (dustStrike2, kingSword.transform.TransformPoint (0, -0.90f, 0), kingSword.transform.rotation);
				}
				
				moveDir.x = 0;
				moveDir.z = 0;
				
				moveSpeed = 0.01f;
					
				if (!charController.isGrounded) moveDir.y -= 0.05f;
				else moveDir.y = 0;
	                    
				charController.Move(transform.TransformDirection(moveDir) * moveSpeed * Time.deltaTime * 30);
				
				// Slash2 runs faster (1.6) than the other slashes, but its clip speed in
				// SetAnimation is also set independently.
				attackTimer -= 1.6f * Time.deltaTime * 30;
				
				// The later untag overrides the earlier one, so the sword counts as a weapon only
				// while the timer is between 20 and 30.
				if (attackTimer < 30) kingSword.tag = "weapon";
				if (attackTimer < 20) kingSword.tag = "Untagged";
				
                if (attackTimer < 0){
					AIPhase = 0;
					attackPhase = 0;
					attackTimer = 15;
					return;
				}
			}
			
			// Slash3: turns while above 25, drops three dust effects in an arc at 29 and one more
			// at 19, and has a hit window from 30 to 20.
			if (attackPhase == 2){
				if (attackTimer > 25){
					targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime * 3.50f);
                    targetPos.y = transform.position.y;
					transform.LookAt (targetPos);
				}
				
				if (attackTimer < 41 && attackTimer > 39){
					attackTimer = 39;
					effectAudio.volume = 0.50f;
              		effectAudio.pitch = 0.40f;
                	effectAudio.clip = sfx_swish2;
                	effectAudio.Play();
				}
				
				// Spawns three dust effects at left, centre and right offsets in front, using the
				// body's rotation.
				if (attackTimer < 30 && attackTimer > 28){
					attackTimer = 28;
					Instantiate (dustStrike1, transform.position + transform.rotation * new Vector3 (0.50f, -1, 0.80f), transform.rotation);
					Instantiate (dustStrike1, transform.position + transform.rotation * new Vector3 (0, -1.10f, 1), transform.rotation);
					Instantiate (dustStrike1, transform.position + transform.rotation * new Vector3 (-0.50f, -1, 0.80f), transform.rotation);
				}
				
				if (attackTimer < 20 && attackTimer > 18){
					attackTimer = 18;
					Instantiate (dustStrike1, transform.position + transform.rotation * new Vector3 (-0.20f, -1.10f, 0.50f), transform.rotation);
				}
				
				moveDir.x = 0;
				moveDir.z = 0;
				
				moveSpeed = 0.01f;
					
				if (!charController.isGrounded) moveDir.y -= 0.05f;
				else moveDir.y = 0;
	                    
				charController.Move(transform.TransformDirection(moveDir) * moveSpeed * Time.deltaTime * 30);
				
				attackTimer -= 1.32f * Time.deltaTime * 30;
				
				if (attackTimer < 30) kingSword.tag = "weapon";
				if (attackTimer < 20) kingSword.tag = "Untagged";
				
                if (attackTimer < 10){
					// Between 7 and 10 there is a 1/3 chance to chain into Slash2. The clip is
					// rewound because it may still sit on its clamped last frame.
					if (attackTimer > 7 && Mathf.Floor (Random.Range (0, 3)) == 0){
						AIPhase = 1;
						attackPhase = 1;
						attackTimer = 70;
						
						animation.Rewind ("Slash2");
						return;
					}
				}
				
				if (attackTimer < 0){
					AIPhase = 0;
					attackPhase = 0;
					attackTimer = 15;
					return;
				}
			}
			
			// Backdash: it faces the player above 45, moves backward at z = -4 (1.2 units per
			// second) from 45 to 10, then stops.
			if (attackPhase == 3){
				// Unlike the other attacks, the timer is reduced before the windows are checked.
				attackTimer -= 1.1f * Time.deltaTime * 30;
				
				if (attackTimer > 45){
					targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime * 3);
                    targetPos.y = transform.position.y;
					transform.LookAt (targetPos);
					
					moveDir.x = 0;
					moveDir.z = 0;
				}
				
				// Starting at 55 with 33 units per second, this stretch lasts about 1.06 s and
				// covers about 1.3 units.
				if (attackTimer < 45 && attackTimer > 10){
					moveDir.x = 0;
					moveDir.z = -4;
				}
				
				if (attackTimer < 10){
					moveDir.x = 0;
					moveDir.z = 0;
				}
				
				moveSpeed = 0.01f;
					
				if (!charController.isGrounded) moveDir.y -= 0.05f;
				else moveDir.y = 0;
	                    
				charController.Move(transform.TransformDirection(moveDir) * moveSpeed * Time.deltaTime * 30);
				
				// Leaves effectAudio.volume at whatever the previous sound set.
				if (attackTimer < 40 && attackTimer > 38){
					attackTimer = 38;
              		effectAudio.pitch = 0.60f;
                	effectAudio.clip = sfx_swish2;
                	effectAudio.Play();
				}
				
				// Kicks up dust at take-off (44) and at landing (14). The landing also plays the
				// boom at normal pitch.
				if (attackTimer < 45 && attackTimer > 43){
					attackTimer = 43;
					Instantiate (dustStrike1, transform.position + transform.rotation * new Vector3 (0, -1, 0.30f), transform.rotation);
				}
				
				if (attackTimer < 15 && attackTimer > 13){
					attackTimer = 13;
					Instantiate (dustStrike1, transform.position + transform.rotation * new Vector3 (0, -1, 0.30f), transform.rotation);
					effectAudio.pitch = 1;
                	effectAudio.clip = sfx_boom1;
                	effectAudio.Play();
				}
				
				if (attackTimer <= 0){
					// The float roll gives 0 with a 1/2.5 = 40% chance, which follows straight
					// into Slash2. Otherwise it goes back to idle.
					if (Mathf.Floor (Random.Range (0, 2.50f)) == 0){
						AIPhase = 1;
						attackPhase = 1;
						attackTimer = 70;
						return;
					}
					else {
						AIPhase = 0;
						attackPhase = 0;
						attackTimer = 10;
						return;
					}
				}
			}
			
			// Charge: stands still, roars once, spawns bigStrike2 under the body at 44 and returns
			// to idle below 5.
			if (attackPhase == 4){
				// True only on the first frame after the timer is set to 50, before the decrement
				// below changes it.
				if (attackTimer == 50){
					effectAudio.volume = Random.Range (0.15f, 0.25f);
              		effectAudio.pitch = Random.Range (0.6f, 0.70f);
                	effectAudio.clip = sfx_dullahan1;
                	effectAudio.Play();
				}
				
				moveDir.x = 0;
				moveDir.z = 0;
				
				moveSpeed = 0.01f;
					
				if (!charController.isGrounded) moveDir.y -= 0.05f;
				else moveDir.y = 0;
	                    
				charController.Move(transform.TransformDirection(moveDir) * moveSpeed * Time.deltaTime * 30);
				
				// At 21.6 units per second, the charge takes about 2.1 s to fall from 50 to 5.
				attackTimer -= 0.72f * Time.deltaTime * 30;
				
				if (attackTimer < 45 && attackTimer > 43){
					Instantiate (bigStrike2, transform.position + new Vector3 (0, -0.60f, 0), transform.rotation);
					attackTimer = 43;
				}
				
				if (attackTimer < 5){
					AIPhase = 0;
					attackPhase = 0;
					attackTimer = 15;
					
					// Resets targetPos to just ahead of the current facing, so idle's Lerp turns
					// from here rather than from a stale target.
					targetPos = transform.position + transform.rotation * new Vector3 (0, 0, 0.1f);
				}
			}
			
			// Grab: it aims while above 27, swishes at 27, and lunges with the grab hand tagged
			// "weapon2" between 30 and 20. GotPlayer moves it on to attackPhase 6 if the grab
			// connects.
			if (attackPhase == 5){
				if (attackTimer > 27){
					targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime * 2.50f);
                    targetPos.y = transform.position.y;
					transform.LookAt (targetPos);
				}
				
				if (attackTimer < 28 && attackTimer > 26){
					attackTimer = 26;
					effectAudio.volume = 0.50f;
              		effectAudio.pitch = 0.60f;
                	effectAudio.clip = sfx_swish2;
                	effectAudio.Play();
				}
				moveDir.x = 0;
				moveDir.z = 0;
				
				// The later check overrides this one, so the lunge and tag last only while the
				// timer is between 20 and 30.
				if (attackTimer < 30){
					moveDir.z = 3;
					kingGrab.tag = "weapon2";
				}
				
				if (attackTimer < 20){
					moveDir.z = 0;
					kingGrab.tag = "Untagged";
				}
				
				moveSpeed = 0.01f;
					
				if (!charController.isGrounded) moveDir.y -= 0.05f;
				else moveDir.y = 0;
	                    
				charController.Move(transform.TransformDirection(moveDir) * moveSpeed * Time.deltaTime * 30);
				
				attackTimer -= 1.2f * Time.deltaTime * 30;
				
                if (attackTimer < 0){
					AIPhase = 0;
					attackPhase = 0;
					attackTimer = 10;
					targetPos = transform.position + transform.rotation * new Vector3 (0, 0, 0.1f);
					return;
				}
			}
			
			// Holding the grabbed player: this block calls no Move, so the body stays still. At 24
			// units per second, the release comes about 1 s after the timer is set to 50.
			if (attackPhase == 6){
				moveDir.x = 0;
				moveDir.z = 0;
				
				moveSpeed = 0.01f;
				
				// The previous value makes the release fire once, as the timer first drops below
				// 27, even if a single frame steps past the window.
				float prevTimer = attackTimer;
				attackTimer -= 0.8f * Time.deltaTime * 30;
				
				// After the clamp to 25, prevTimer is not above 25 on later frames, so the damage
				// and release cannot repeat.
				if (attackTimer < 27 && prevTimer > 25){
					attackTimer = 25;
					
					// Spawns the hit effect on the player and parents it there, so it follows the
					// player.
					GameObject a = (GameObject)Instantiate (enemyHit2Prefab, playerChar.transform.position, kingGrab.transform.rotation);
					a.transform.parent = playerChar.transform;
					((scrCrusader)playerChar.GetComponent(typeof(scrCrusader))).GetHurt (0.31f, transform, 2, false);
					
					// Detaches the player from the grab hand, copies this object's rotation and
					// turns the player 180 degrees about y to face back toward it.
					playerChar.transform.parent = null;
					playerChar.transform.rotation = transform.rotation;
					Vector3 playerAngles = playerChar.transform.localEulerAngles;
					playerAngles.y += 180;
					playerChar.transform.localEulerAngles = playerAngles;
				}
				
				if (attackTimer < 0){
					AIPhase = 0;
					attackPhase = 0;
					attackTimer = 10;
					targetPos = transform.position + transform.rotation * new Vector3 (0, 0, 0.1f);
				}
			}
		}
	}
	
	/// <summary>
	/// Turns a connecting grab into a hold, but only during the grab lunge (AIPhase 1, attackPhase
	/// 5). Untagging the hand stops a second trigger, and parenting puts the player in a fixed
	/// local pose on kingGrab until attackPhase 6 releases them.
	/// </summary>
	public virtual void GotPlayer () {
		if (AIPhase == 1 && attackPhase == 5){
			AIPhase = 1;
			attackPhase = 6;
			attackTimer = 50;
		
			kingGrab.tag = "Untagged";
			playerChar.transform.parent = kingGrab.transform;
			playerChar.transform.localEulerAngles = new Vector3 (0, 140, -10);
			playerChar.transform.localPosition = new Vector3 (-0.20f, 0, -0.30f);
		}			
	}
	
	/// <summary>
	/// Attaches a glowEyeSparkle1 instance to each transform under eyes2 that has a ParticleSystem,
	/// parented so it follows that point. Transforms without one are skipped.
	/// </summary>
	public virtual void Sparkle () {
		int a = 0;
		Component[] iList = eyes2.GetComponentsInChildren (typeof(Transform));
		
		for (;a < iList.Length;a ++){
			if (iList[a].GetComponent (typeof (ParticleSystem))){
				GameObject sparkAttack = (GameObject)Instantiate (glowEyeSparkle1, (iList[a] as Transform).position, (iList[a] as Transform).rotation);
			
				sparkAttack.transform.parent = iList[a] as Transform;
			}
		}
	}
	
	/// <summary>
	/// Starts the hop-back attackPhase 3 with timer 55. It rewinds "Hop" and untags the sword,
	/// which cancels any slash hit window in progress.
	/// </summary>
	public virtual void Backdash () {
		// Returns early if already backdashing, so a repeated trigger cannot restart the hop.
		if (AIPhase == 1 && attackPhase == 3) return;
		
		AIPhase = 1;
		attackPhase = 3;
		attackTimer = 55;
		
		animation.Rewind ("Hop");
		kingSword.tag = "Untagged";
	}
	
	/// <summary>
	/// Plays the step sound only for attackPhase 1 (walk pitch, volume 0.8) or 2 (run pitch, full
	/// volume). AIPhase is not checked.
	/// </summary>
	public virtual void PlayStepSound () {
		if (attackPhase == 1){
			stepAudio.pitch = Random.Range (0.4f, 0.6f);
			stepAudio.volume = 0.80f;
			
			stepAudio.Play ();
		}
		
		if (attackPhase == 2){
			stepAudio.pitch = Random.Range (0.5f, 0.7f);
			stepAudio.volume = 1;
			
			stepAudio.Play ();
		}
	}
	
	/// <summary>
	/// Called every frame after AIRoutine. It cross-fades to the clip matching the current AIPhase
	/// and attackPhase pair, and a pair with no entry keeps the current clip.
	/// </summary>
	public virtual void Animate () {
		if (AIPhase == -1){
			// Dying uses a 0.4 s fade. The other passive values -5, -6 and -7 select idle-style
			// clips.
			if (attackPhase == -1) animation.CrossFade ("Die",0.4f);
			if (attackPhase == -5) animation.CrossFade ("Idle");
			if (attackPhase == -6) animation.CrossFade ("Drunk");
			if (attackPhase == -7) animation.CrossFade ("Idle2");
		}
		
		if (AIPhase == 0){
			if (attackPhase == 0) animation.CrossFade ("Idle");
			if (attackPhase == 1) animation.CrossFade ("Walk");
			if (attackPhase == 2) animation.CrossFade ("Run");
		}
		
		if (AIPhase == 1){
			if (attackPhase == 0) animation.CrossFade ("Slash1R");
			// Matches the 0.1 value stored by the slash selection and the combo flip exactly,
			// because both derive it from the same float arithmetic.
			if (attackPhase == 0.1f) animation.CrossFade ("Slash1L");
			if (attackPhase == 1) animation.CrossFade ("Slash2");
			if (attackPhase == 2) animation.CrossFade ("Slash3");
			if (attackPhase == 3) animation.CrossFade ("Hop");
			if (attackPhase == 4) animation.CrossFade ("Charge");
			if (attackPhase == 5) animation.CrossFade ("Grab1");
			if (attackPhase == 6) animation.CrossFade ("Grab2");
		}
	}
	
	/// <summary>
	/// Handles two kinds of hit, the halberd and the torch. Both require hurtTimer to be exactly 0
	/// and the mode not to be -1, and both may dodge with a backdash instead of, or as well as,
	/// taking damage.
	/// </summary>
	public virtual void OnTriggerEnter (Collider other) {
		// Only a collider tagged "weapon" and named "aHalberd1" counts as a melee hit.
		if (other.tag == "weapon" && other.gameObject.name == "aHalberd1" && hurtTimer == 0 && AIPhase != -1){
			// While idle or walking, there is a 1/7 chance to dodge if a line back and slightly
			// down one unit hits nothing. A dodge sets 15 units of invulnerability and takes no
			// damage.
			if (AIPhase == 0)
				if (attackPhase == 0 || attackPhase == 1)
					if (Mathf.Floor (Random.Range (0, 7)) == 0 && !Physics.Linecast (transform.position, transform.position + transform.rotation * new Vector3 (0, -0.3f, -1))){
						Backdash ();
						hurtTimer = 15;
						return;
					}
					
			// For weaponEquip 2 or 2.3 there is an extra roll with a 40% chance to dodge under the
			// same conditions.
			if (((scrCrusader)playerChar.GetComponent(typeof(scrCrusader))).weaponEquip == 2 || ((scrCrusader)playerChar.GetComponent(typeof(scrCrusader))).weaponEquip == 2.3f)
				if (AIPhase == 0)
					if (attackPhase == 0 || attackPhase == 1)
						if (Mathf.Floor (Random.Range (0, 2.50f)) == 0 && !Physics.Linecast (transform.position, transform.position + transform.rotation * new Vector3 (0, -0.3f, -1))){
							Backdash ();
							hurtTimer = 15;
							return;
						}
			
			// Damage is a base value per weaponEquip scaled by the player's powMod: for example,
			// 2.5 with powMod 1.5 removes 75 * 1.5 = 112.5. Any weaponEquip not listed removes
			// nothing but still sets hurtTimer and spawns the effect.
			float powMod = ((scrCrusader)playerChar.GetComponent(typeof(scrCrusader))).powMod;
			
			if (((scrCrusader)playerChar.GetComponent(typeof(scrCrusader))).weaponEquip == 2) hitPoints -= 90 * powMod;
			if (((scrCrusader)playerChar.GetComponent(typeof(scrCrusader))).weaponEquip == 2.2f) hitPoints -= 50 * powMod;
			
			if (((scrCrusader)playerChar.GetComponent(typeof(scrCrusader))).weaponEquip == 2.3f) hitPoints -= 90 * powMod;
			if (((scrCrusader)playerChar.GetComponent(typeof(scrCrusader))).weaponEquip == 2.4f) hitPoints -= 50 * powMod;
			if (((scrCrusader)playerChar.GetComponent(typeof(scrCrusader))).weaponEquip == 2.5f) hitPoints -= 75 * powMod;
			
			// 10 units of invulnerability, which Update reduces at 36 per second (about 0.28 s).
			hurtTimer = 10;
			GameObject effectHit = (GameObject)Instantiate (enemyHit2Prefab, other.transform.position, other.transform.rotation);
			
			// Parents the hit effect to the weapon and offsets it 0.05 up along the weapon's local
			// axis.
			effectHit.transform.parent = other.transform;
			effectHit.transform.localPosition = new Vector3 (0, 0.05f, 0);
		}
		
		// A torch hit always removes a flat 10 hit points, with no powMod or weapon check.
		if (other.tag == "attackTorch" && hurtTimer == 0 && AIPhase != -1){
			// A hop already in progress ignores torch hits entirely, with no damage and no
			// invulnerability.
			if (AIPhase == 1 && attackPhase == 3) return;
			
			// Hops back only if a one-unit line straight behind hits nothing. The damage below is
			// applied either way.
			if (!Physics.Linecast (transform.position, transform.position + transform.rotation * new Vector3 (0, 0, -1))) 
				Backdash();
			
			hitPoints -= 10;
			hurtTimer = 10;
			
			GameObject fireEffect = (GameObject)Instantiate (enemyHitFire1Prefab, other.transform.position, other.transform.rotation);
			fireEffect.transform.parent = other.transform;
			fireEffect.transform.localPosition = new Vector3 (0, 0.1f, 0);
		}
	}
}
