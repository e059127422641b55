/*
 * Drives an enemy priest as a two-level state machine: Update finds the player, counts down the
 * hurt timer, handles death once, then calls AIRoutine to move and pick actions and Animate to
 * cross-fade the clip that matches the state. AIPhase 0 covers dormant, approach, retreat and
 * backdash movement, AIPhase 1 covers three staff attacks and a heal channel, and AIPhase -1 with
 * attackPhase -1 is the dead, fading state. Active states run on attackTimer, whose thresholds
 * start sounds, lunges, the staff's hit window and exits. OnTriggerEnter applies player hits,
 * which can start Backdash, wake a dormant priest or end a heal, and FindHealTargets lets one
 * priest heal a wounded sibling priest.
 */
using UnityEngine;

[System.Serializable]
public class scrPriest : MonoBehaviour
{	
	/// <summary>
	/// Moved every frame through Move, so gravity and collisions come from this controller; it is
	/// destroyed on death.
	/// </summary>
	public CharacterController charController;
	/// <summary>
	/// Local-space movement: z is forward or backward intent and y collects gravity, and
	/// TransformDirection turns it into world space before each Move.
	/// </summary>
	public Vector3 moveDir;
	public float moveSpeed;
	/// <summary>
	/// Outer state paired with attackPhase; code reads the two together, so the same attackPhase
	/// value means different things under AIPhase 0 and 1.
	/// </summary>
	public int AIPhase;
	public int attackPhase;
	/// <summary>
	/// Counts down in frame units (for example 1.2 * deltaTime * 30 is 1.2 per frame at 30 fps),
	/// and the attack states compare it against fixed thresholds.
	/// </summary>
	public float attackTimer;
	public int attackType;
	/// <summary>
	/// A point eased toward the player each frame and used with LookAt, so turning is smoothed
	/// instead of snapping to the player.
	/// </summary>
	public Vector3 targetPos;

	public GameObject playerChar;
	public Vector3 playerPos;
	/// <summary>
	/// Reach used only by the dormant attackPhase -1 state to decide when the player is close
	/// enough to wake the priest.
	/// </summary>
	public float checkDist;
	public float hitPoints;
	public float hitPointsMax;
	/// <summary>
	/// Hits only count while this is exactly 0, which Update enforces by clamping it to 0 once it
	/// runs out; death sets it to -1 so no later hit passes.
	/// </summary>
	public float hurtTimer;
	public GameObject enemyHit1Prefab;
	public GameObject enemyHitFire1Prefab;

	public GameObject newParticle;
	public GameObject staffObj;
	public GameObject thunderShot1;
	public GameObject shotParticle;
	public GameObject healParticle;
	public GameObject healTarget;
	/// <summary>
	/// Heal beam particles, one at this priest and one at the heal target; they exist only during
	/// the heal channel.
	/// </summary>
	public GameObject tempHealObj1;
	public GameObject tempHealObj2;

	public AudioClip sfx_priest1;
	public AudioClip sfx_swish2;
	public AudioSource effectAudio;
	public AudioSource chantAudio;

	public GameObject rendObj;
	public GameObject rendObj2;
	public GameObject rendObj3;
	public GameObject eyes;
	public GameObject glowEyeSparkle1;
	
	public virtual void Start()
	{
		// The inspector hitPoints value becomes the maximum, which the heal rules compare against.
		hitPointsMax = hitPoints;
		moveSpeed = 0.01f;
		
		// A point 0.1 ahead keeps the first LookAt on the current facing, so the priest does not
		// turn on its first frame.
		targetPos = transform.position + (transform.rotation * new Vector3(0,0,0.1f));
		
		SetAnimation();
	}

	public virtual void SetAnimation()
	{
		// ClampForever holds the last frame of Die and the staff attacks, which is why each attack
		// calls Rewind before it starts.
		animation["Blank"].wrapMode = WrapMode.Loop;
		animation["Idle"].wrapMode = WrapMode.Loop;
		animation["Die"].wrapMode = WrapMode.ClampForever;
		animation["Corpse"].wrapMode = WrapMode.Loop;
		
		animation["AttackStaff1"].wrapMode = WrapMode.ClampForever;
		animation["AttackStaff2"].wrapMode = WrapMode.ClampForever;
		animation["AttackStaff3"].wrapMode = WrapMode.ClampForever;
		animation["Summon"].wrapMode = WrapMode.Loop;
		
		animation["Idle"].speed = 0.5f;
		animation["Die"].speed = 0.5f;
		animation["AttackStaff1"].speed = 0.5f;
		animation["AttackStaff2"].speed = 0.5f;
		animation["AttackStaff3"].speed = 0.6f;
		animation["Summon"].speed = 0.8f;
		
		// Stopping first clears any default clip so Idle is the only one playing at spawn.
		animation.Stop();
		animation.Play("Idle");
	}

	public virtual void Update()
	{
		if(playerChar == null)
		{
			playerChar = GameObject.FindWithTag("Player");
		}
		playerPos = playerChar.transform.position;
		// Flattening the player position to this priest's height keeps every LookAt and distance
		// check horizontal.
		playerPos.y = transform.position.y;
		
		if(hurtTimer > 0)
		{
			// At 30 fps this removes 36 per second, so a hurtTimer of 10 gives about 0.28 seconds
			// before the next hit can count.
			hurtTimer -= 1.2f * Time.deltaTime * 30;
		}
		else if(AIPhase != -1)
		{hurtTimer = 0;}
		
		// Attack state -1 is set right here, so this death setup runs only on the first frame
		// hitPoints reach zero or less.
		if(hitPoints <= 0 && attackPhase != -1 && attackPhase != 4)
		{
			AIPhase = -1;
			attackPhase = -1;
			int i = 0;
			// Untagging every child stops the body and staff from counting as "enemy" or "weapon"
			// after death, so FindHealTargets and weapon checks no longer see them.
			Component[] childTransform = gameObject.GetComponentsInChildren(typeof(Transform));
			while(i < childTransform.Length)
			{
				((Transform)childTransform[i]).gameObject.tag = "Untagged";
				if(((Transform)childTransform[i]).name == "thunderShot1")
				{Destroy(((Transform)childTransform[i]).gameObject);}
				
				i++;
			}
			
			effectAudio.volume = 0.5f;
			effectAudio.pitch = 0.8f;
			effectAudio.clip = sfx_priest1;
			effectAudio.Play();
		}
		
		// AIRoutine must run before Animate so the clip matches the state chosen this frame.
		AIRoutine();
		Animate();
	}

	public virtual void WakeUp()
	{
		if(AIPhase == 0 && attackPhase < 0)
		{
			AIPhase = 0;
			attackPhase = 0;
			attackTimer = 5;
			targetPos = transform.position + (transform.rotation * new Vector3(0,0,0.1f));
		}
	}

	/// <summary>
	/// Adds a glow sparkle to each eye child that carries a ParticleSystem, parented so it follows
	/// the head; it is used as the tell for the thunder attack.
	/// </summary>
	public virtual void Sparkle()
	{
		int i = 0;
		Component[] childTransform = eyes.GetComponentsInChildren(typeof(Transform));
		while(i < childTransform.Length)
		{
			if(((Transform)childTransform[i]).GetComponent(typeof(ParticleSystem)))
			{
				((GameObject)Instantiate(glowEyeSparkle1, ((Transform)childTransform[i]).position, ((Transform)childTransform[i]).rotation)).transform.parent = ((Transform)childTransform[i]);
			}
			
			i++;
		}
	}

	public virtual void AIRoutine()
	{
		// Runs every frame while dead: the Destroy calls repeat, but the guards on each reference
		// skip objects already gone.
		if(AIPhase == -1 && attackPhase == -1)
		{
			hurtTimer = -1;
			
			Destroy(charController);
			staffObj.tag = "Untagged";
			
			if(eyes){Destroy(eyes);}
			if(shotParticle){Destroy(shotParticle.gameObject);}
			if(tempHealObj1){Destroy(tempHealObj1);}
			if(tempHealObj2){Destroy(tempHealObj2);}
			
			// Only the alpha of rendObj's first material decides when fading ends; each material
			// loses 0.01 per frame at 30 fps, so an alpha of 1 reaches 0 after about 3.3 seconds
			// and then the whole object is destroyed.
			if(rendObj.renderer.materials[0].color.a > 0)
			{
				float tempFloat = rendObj.renderer.materials[0].color.a - 0.01f * Time.deltaTime * 30;
				Color tempColor = rendObj.renderer.materials[0].color;
				tempColor.a = tempFloat;
				rendObj.renderer.materials[0].color = tempColor;
				
				tempFloat = rendObj.renderer.materials[1].color.a - 0.01f * Time.deltaTime * 30;
				tempColor = rendObj.renderer.materials[1].color;
				tempColor.a = tempFloat;
				rendObj.renderer.materials[1].color = tempColor;
				
				tempFloat = rendObj.renderer.materials[2].color.a - 0.01f * Time.deltaTime * 30;
				tempColor = rendObj.renderer.materials[2].color;
				tempColor.a = tempFloat;
				rendObj.renderer.materials[2].color = tempColor;
				
				tempFloat = rendObj.renderer.materials[3].color.a - 0.01f * Time.deltaTime * 30;
				tempColor = rendObj.renderer.materials[3].color;
				tempColor.a = tempFloat;
				rendObj.renderer.materials[3].color = tempColor;
				
				tempFloat = rendObj.renderer.materials[4].color.a - 0.01f * Time.deltaTime * 30;
				tempColor = rendObj.renderer.materials[4].color;
				tempColor.a = tempFloat;
				rendObj.renderer.materials[4].color = tempColor;
				
				// rendObj2 is optional, unlike rendObj, rendObj3 and staffObj, which are used
				// without a check.
				if(rendObj2)
				{
					tempFloat = rendObj2.renderer.materials[0].color.a - 0.01f * Time.deltaTime * 30;
					tempColor = rendObj2.renderer.materials[0].color;
					tempColor.a = tempFloat;
					rendObj2.renderer.materials[0].color = tempColor;
					
					tempFloat = rendObj2.renderer.materials[1].color.a - 0.01f * Time.deltaTime * 30;
					tempColor = rendObj2.renderer.materials[1].color;
					tempColor.a = tempFloat;
					rendObj2.renderer.materials[1].color = tempColor;
					
					tempFloat = rendObj2.renderer.materials[2].color.a - 0.01f * Time.deltaTime * 30;
					tempColor = rendObj2.renderer.materials[2].color;
					tempColor.a = tempFloat;
					rendObj2.renderer.materials[2].color = tempColor;
				}
				
				tempFloat = rendObj3.renderer.materials[0].color.a - 0.01f * Time.deltaTime * 30;
				tempColor = rendObj3.renderer.materials[0].color;
				tempColor.a = tempFloat;
				rendObj3.renderer.materials[0].color = tempColor;
				
				tempFloat = rendObj3.renderer.materials[1].color.a - 0.01f * Time.deltaTime * 30;
				tempColor = rendObj3.renderer.materials[1].color;
				tempColor.a = tempFloat;
				rendObj3.renderer.materials[1].color = tempColor;
				
				tempFloat = rendObj3.renderer.materials[2].color.a - 0.01f * Time.deltaTime * 30;
				tempColor = rendObj3.renderer.materials[2].color;
				tempColor.a = tempFloat;
				rendObj3.renderer.materials[2].color = tempColor;
				
				tempFloat = staffObj.renderer.materials[0].color.a - 0.01f * Time.deltaTime * 30;
				tempColor = staffObj.renderer.materials[0].color;
				tempColor.a = tempFloat;
				staffObj.renderer.materials[0].color = tempColor;
				
				tempFloat = staffObj.renderer.materials[1].color.a - 0.01f * Time.deltaTime * 30;
				tempColor = staffObj.renderer.materials[1].color;
				tempColor.a = tempFloat;
				staffObj.renderer.materials[1].color = tempColor;
				
				tempFloat = staffObj.renderer.materials[2].color.a - 0.01f * Time.deltaTime * 30;
				tempColor = staffObj.renderer.materials[2].color;
				tempColor.a = tempFloat;
				staffObj.renderer.materials[2].color = tempColor;
				
				tempFloat = staffObj.renderer.materials[3].color.a - 0.01f * Time.deltaTime * 30;
				tempColor = staffObj.renderer.materials[3].color;
				tempColor.a = tempFloat;
				staffObj.renderer.materials[3].color = tempColor;
				
				chantAudio.volume -= 0.02f * Time.deltaTime * 30;
			}
			else
			{Destroy(gameObject);}
		}

		if(AIPhase == 0)
		{
			// Dormant states -3, -2 and -1 keep the priest in place with only gravity; -3 still
			// turns to face the player.
			if(attackPhase == -3)
			{
				targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime * 2);
				targetPos.y = transform.position.y;
				transform.LookAt(targetPos);
				
				moveDir.x = 0;
				moveDir.z = 0;

				if(!charController.isGrounded){moveDir.y -= 0.05f;}
				else{moveDir.y = 0;}
				
				charController.Move(transform.TransformDirection(moveDir) * moveSpeed * Time.deltaTime * 30);
			}
			
			if(attackPhase == -2)
			{
				moveDir.x = 0;
				moveDir.z = 0;

				if(!charController.isGrounded){moveDir.y -= 0.05f;}
				else{moveDir.y = 0;}
				
				charController.Move(transform.TransformDirection(moveDir) * moveSpeed * Time.deltaTime * 30);
			}
			
			if(attackPhase == -1)
			{
				moveDir.x = 0;
				moveDir.z = 0;
				
				if(!charController.isGrounded){moveDir.y -= 0.05f;}
				else{moveDir.y = 0;}
				
				charController.Move(transform.TransformDirection(moveDir) * moveSpeed * Time.deltaTime * 30);
				
				// A faster player gets a longer reach: with checkDist 2.2 the probe point sits
				// 0.88 ahead and the player must be within 2.2 of it, against 0.56 and 1.4 for a
				// slow player.
				if(((scrCrusader)playerChar.GetComponent(typeof(scrCrusader))).moveSpeed > 0.025f)
				{checkDist = 2.2f;}
				else
				{checkDist = 1.4f;}

				if(Vector3.Distance((transform.position + (transform.rotation * new Vector3(0,0,checkDist / 2.5f))), playerChar.transform.position) < checkDist)
				{
					AIPhase = 0;
					attackPhase = 0;
					attackTimer = 5;
					targetPos = transform.position + (transform.rotation * new Vector3(0,0,0.1f));
				}
			}

			// The attackPhase blocks are separate ifs, so a state changed in one block can run the
			// next block in the same frame; the early returns prevent this when an attack starts.
			if(attackPhase == 0)
			{
				targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime * 2);
				targetPos.y = transform.position.y;
				transform.LookAt(targetPos);
				
				moveDir.x = 0;
				moveDir.z = Mathf.Lerp(moveDir.z, 0, Time.deltaTime);
				moveSpeed = 0.01f;
				
				if(!charController.isGrounded){moveDir.y -= 0.05f;}
				else{moveDir.y = 0;}
				
				charController.Move(transform.TransformDirection(moveDir) * moveSpeed * Time.deltaTime * 30);
				
				attackTimer -= 1.2f * Time.deltaTime * 30;
				
				if(Vector3.Distance(transform.position, playerChar.transform.position) < 1.3f && attackTimer < 0)
				{
					// Flooring a roll in 0 to 3.5 gives 0, 1 and 2 each with a 2-in-7 chance and 3
					// with a 1-in-7 chance, since only 3.0 to 3.5 maps to 3.
					float tempInt = Mathf.Floor(Random.Range(0f,3.5f));
					if(tempInt == 0)
					{
						AIPhase = 1;
						attackPhase = 0;
						attackTimer = 40;
						animation.Rewind("AttackStaff1");
						return;
					}
					else if(tempInt == 1)
					{
						AIPhase = 1;
						attackPhase = 1;
						attackTimer = 40;
						animation.Rewind("AttackStaff2");
						return;
					}
					else if(tempInt == 2)
					{
						AIPhase = 1;
						attackPhase = 2;
						attackTimer = 60;
						animation.Rewind("AttackStaff3");
						Sparkle();
						return;
					}
					else if(tempInt == 3)
					{
						// AIPhase stays 0 here, so this roll backs away using the retreat movement
						// and starts no attack.
						attackPhase = 2;
						attackTimer = 50;
						return;
					}
				}
				
				// These range checks still run after a roll that did not start an attack: past 1.2
				// the priest closes in, and under 0.8 it backs off.
				if(Vector3.Distance(transform.position, playerChar.transform.position) > 1.2f)
				{
					attackPhase = 1;
					attackTimer = 20;
				}
				
				if(Vector3.Distance(transform.position, playerChar.transform.position) < 0.8f)
				{
					attackPhase = 2;
					attackTimer = 20;
				}
			}

			if(attackPhase == 1)
			{
				targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime * 2);
				targetPos.y = transform.position.y;
				transform.LookAt(targetPos);
				
				moveDir.x = 0;
				// Easing z toward 1 makes the approach speed up gradually instead of jumping to
				// full speed.
				moveDir.z = Mathf.Lerp(moveDir.z, 1, Time.deltaTime);
				moveSpeed = 0.02f;
				
				if(!charController.isGrounded){moveDir.y -= 0.05f;}
				else{moveDir.y = 0;}

				charController.Move(transform.TransformDirection(moveDir) * moveSpeed * Time.deltaTime * 30);
				
				attackTimer -= 1.2f * Time.deltaTime * 30;

				// Far from the player with the timer run out, the priest searches for a wounded
				// ally, then resets the timer to 15 so searches repeat at intervals; the timer it
				// resets is the same one FindHealTargets sets to 30, so a heal started here begins
				// at 15.
				if(Vector3.Distance(transform.position, playerPos) > 1.7f && attackTimer < 0)
				{
					float tempInt = Mathf.Floor(Random.Range(0f,3.5f));
					tempInt = 1;
					if(tempInt == 0)
					{
						AIPhase = 1;
						attackPhase = 2;
						attackTimer = 60;
						Sparkle();
						return;
					}
					else if(tempInt == 1)
					{
						FindHealTargets();
					}
					
					attackTimer = 15;
				}
				
				// Close enough again, so control returns to the melee range state.
				if(Vector3.Distance(transform.position, playerPos) < 0.9f)
				{
					AIPhase = 0;
					attackPhase = 0;
					attackTimer = 10;
				}
			}

			if(attackPhase == 2)
			{
				targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime * 2);
				targetPos.y = transform.position.y;
				transform.LookAt(targetPos);
				
				moveDir.x = 0;
				moveDir.z = Mathf.Lerp(moveDir.z, -1, Time.deltaTime);
				moveSpeed = 0.015f;
				
				if(!charController.isGrounded){moveDir.y -= 0.05f;}
				else{moveDir.y = 0;}
				
				charController.Move(transform.TransformDirection(moveDir) * moveSpeed * Time.deltaTime * 30);
				
				// Retreat drains the timer at 60 per second, and once it runs out there is a
				// 1-in-3 chance to return to attackPhase 0, otherwise the retreat continues for
				// another 15.
				attackTimer -= 2 * Time.deltaTime * 30;

				if(attackTimer < 0)
				{
					if(Mathf.Floor(Random.Range(0,3)) == 0)
					{attackPhase = 0;}
					else
					{attackTimer = 15;}
				
					float tempInt = Mathf.Floor(Random.Range(0,3));
				}
				
				// A player more than 2 away stops the retreat and sends the priest back to the
				// approach logic.
				if(Vector3.Distance(transform.position, playerPos) > 2)
				{
					AIPhase = 0;
					attackPhase = 0;
					attackTimer = 10;
				}
			}
			
			// Backdash state: z eases from -2 toward -4 for a fast backward hop, and the timer
			// drains at 45 per second, so a timer of 10 lasts about 0.22 seconds.
			if(attackPhase == 3)
			{
				moveDir.x = 0;
				moveDir.z = Mathf.Lerp(moveDir.z, -4, Time.deltaTime * 3);
				moveSpeed = 0.02f;
				
				if(!charController.isGrounded){moveDir.y -= 0.05f;}
				else{moveDir.y = 0;}
				
				charController.Move(transform.TransformDirection(moveDir) * moveSpeed * Time.deltaTime * 30);
				
				attackTimer -= 1.5f * Time.deltaTime * 30;
				
				if(attackTimer < 0)
				{
					AIPhase = 0;
					attackPhase = 0;
					attackTimer = 10;
					
					targetPos = transform.position + (transform.rotation * new Vector3(0,0,0.1f));
				}
			}
		}

		if(AIPhase == 1)
		{
			if(attackPhase == 0)
			{
				// First staff swing: the timer starts at 40 and drains at 25.5 per second at 30
				// fps; the priest tracks the player above 20, lunges forward between 22 and 12,
				// and the staff deals damage between 20 and 10.
				moveDir.x = 0;
				moveDir.z = 0;
				if(attackTimer < 22 && attackTimer > 12)
				{moveDir.z = 2;}
				moveSpeed = 0.01f;
				
				if(attackTimer > 20)
				{
					targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime * 3);
					targetPos.y = transform.position.y;
					transform.LookAt(targetPos);
				}

				if(!charController.isGrounded){moveDir.y -= 0.05f;}
				else{moveDir.y = 0;}
				
				charController.Move(transform.TransformDirection(moveDir) * moveSpeed * Time.deltaTime * 30);
				
				attackTimer -= 0.85f * Time.deltaTime * 30;
				
				// Both tag checks run every frame, so under 10 the later assignment wins and the
				// staff stops counting as a weapon.
				if(attackTimer < 20)
				{staffObj.tag = "weapon";}
				if(attackTimer < 10)
				{staffObj.tag = "Untagged";}
				
				if(attackTimer < 26 && attackTimer > 24)
				{
					effectAudio.volume = 0.4f;
					effectAudio.pitch = 0.7f;
					effectAudio.clip = sfx_swish2;
					effectAudio.Play();
					
					// Snapping to 24 leaves the 24 to 26 window at once, so the swing sound plays
					// only once.
					attackTimer = 24;
				}
				
				// When the swing is nearly over there is a 1-in-5 chance each frame in this window
				// to chain into the second staff attack.
				if(attackTimer < 6 && attackTimer > 4 && Mathf.Floor(Random.Range(0,5)) == 0)
				{
					AIPhase = 1;
					attackPhase = 1;
					attackTimer = 40;
					return;
				}
				
				if(attackTimer < 0)
				{
					// A short timer of 6 means the priest can attack again about a fifth of a
					// second after going back to melee range.
					attackTimer = 6;
					attackPhase = 0;
					AIPhase = 0;
					
					targetPos = transform.position + (transform.rotation * new Vector3(0,0,0.1f));
					return;
				}
			}

			if(attackPhase == 1)
			{
				// Second staff attack: it steps back above 25, rushes forward between 25 and 15
				// only while the player is more than 0.8 away, then stops.
				moveDir.x = 0;
				if(attackTimer > 25)
				{moveDir.z = -2;}
				if(attackTimer < 25 && attackTimer > 15 && Vector3.Distance(transform.position, playerPos) > 0.8f)
				{moveDir.z = 4;}
				if(attackTimer < 15)
				{moveDir.z = 0;}
				moveSpeed = 0.01f;
				
				if(attackTimer > 20)
				{
					targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime * 3);
					targetPos.y = transform.position.y;
					transform.LookAt(targetPos);
				}

				if(!charController.isGrounded){moveDir.y -= 0.05f;}
				else{moveDir.y = 0;}
				
				charController.Move(transform.TransformDirection(moveDir) * moveSpeed * Time.deltaTime * 30);
				
				attackTimer -= 0.85f * Time.deltaTime * 30;
				
				if(attackTimer < 20)
				{staffObj.tag = "weapon";}
				if(attackTimer < 10)
				{staffObj.tag = "Untagged";}

				if(attackTimer < 26 && attackTimer > 24)
				{
					effectAudio.volume = 0.4f;
					effectAudio.pitch = 0.7f;
					effectAudio.clip = sfx_swish2;
					effectAudio.Play();
					
					attackTimer = 24;
				}
				
				if(attackTimer < 0)
				{
					attackTimer = 6;
					attackPhase = 0;
					AIPhase = 0;
					
					targetPos = transform.position + (transform.rotation * new Vector3(0,0,0.1f));
					return;
				}
			}

			if(attackPhase == 2)
			{
				// Thunder attack: the timer starts at 60 and drains at 33 per second; the priest
				// backs off early if the player is within 1, and the staff can hit between 38 and
				// 25.
				moveDir.x = 0;
				moveDir.z = 0;
				if(attackTimer > 38 && Vector3.Distance(transform.position, playerPos) < 1)
				{moveDir.z = -2;}
				moveSpeed = 0.01f;
				
				if(attackTimer > 36)
				{
					targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime * 3);
					targetPos.y = transform.position.y;
					transform.LookAt(targetPos);
				}

				if(!charController.isGrounded){moveDir.y -= 0.05f;}
				else{moveDir.y = 0;}
				
				charController.Move(transform.TransformDirection(moveDir) * moveSpeed * Time.deltaTime * 30);
				
				attackTimer -= 1.1f * Time.deltaTime * 30;
				
				if(attackTimer < 38)
				{staffObj.tag = "weapon";}
				if(attackTimer < 25)
				{staffObj.tag = "Untagged";}

				if(attackTimer < 46 && attackTimer > 44)
				{
					effectAudio.volume = 0.3f;
					effectAudio.pitch = 0.6f;
					effectAudio.clip = sfx_swish2;
					effectAudio.Play();
					
					attackTimer = 44;
				}
				
				// The shot is made once, while 48 to 52, and its scrMisc stays disabled so it
				// stays held at the staff tip instead of running its own behaviour.
				if(!shotParticle && attackTimer > 48 && attackTimer < 52)
				{
					shotParticle = (GameObject)Instantiate(thunderShot1, staffObj.transform.position, transform.rotation);
					shotParticle.transform.position = staffObj.transform.position + (staffObj.transform.rotation * new Vector3(0,0.2f,0));
					((scrMisc)shotParticle.GetComponent(typeof(scrMisc))).enabled = false;
				}
				
				// Below 30 the shot is released in the priest's facing with scrMisc enabled, and
				// the reference is cleared so later Destroy calls on shotParticle no longer reach
				// it.
				if(shotParticle)
				{
					if(attackTimer > 30)
					{shotParticle.transform.position = staffObj.transform.position + (staffObj.transform.rotation * new Vector3(0,0.2f,0));}
					else
					{
						shotParticle.transform.rotation = transform.rotation;
						((scrMisc)shotParticle.GetComponent(typeof(scrMisc))).enabled = true;
						shotParticle = null;
					}
				}
				
				if(attackTimer < 15)
				{
					attackTimer = 10;
					attackPhase = 0;
					AIPhase = 0;
				
					targetPos = transform.position + (transform.rotation * new Vector3(0,0,0.1f));
					return;
				}
			}

			if(attackPhase == 3)
			{
				// Heal channel: the priest stands still while the timer counts down at 30 per
				// second.
				moveDir.x = 0;
				moveDir.z = 0;
				moveSpeed = 0.01f;
				
				if(!charController.isGrounded){moveDir.y -= 0.05f;}
				else{moveDir.y = 0;}
				
				charController.Move(transform.TransformDirection(moveDir) * moveSpeed * Time.deltaTime * 30);
				
				attackTimer -= 1 * Time.deltaTime * 30;
				
				// While the target stays wounded by more than 10 and is alive, it gains 4.5 hit
				// points per second at 30 fps and the timer is held at 12, so the channel lasts
				// until the target is healed or dies.
				if(healTarget && attackTimer > 10 && ((scrPriest)healTarget.GetComponent(typeof(scrPriest))).hitPoints < (((scrPriest)healTarget.GetComponent(typeof(scrPriest))).hitPointsMax - 10) && ((scrPriest)healTarget.GetComponent(typeof(scrPriest))).hitPoints > 0)
				{
					((scrPriest)healTarget.GetComponent(typeof(scrPriest))).hitPoints += 0.15f * Time.deltaTime * 30;
					attackTimer = 12;
					
					// The two particle objects face each other, one at this priest and one at the
					// target, and are moved each frame so the beam follows both.
					tempHealObj1.transform.LookAt(healTarget.transform);
					tempHealObj2.transform.LookAt(transform);
					
					tempHealObj1.transform.position = transform.position;
					tempHealObj2.transform.position = healTarget.transform.position;						
				}
				// Turning off looping lets the particles finish naturally. The volume decays 10%
				// per frame, which depends on frame rate. These objects are destroyed when the timer runs out.
				if(attackTimer <= 10)
				{
					if(tempHealObj1)
					{
						((ParticleSystem)tempHealObj1.GetComponent(typeof(ParticleSystem))).loop = false;
						tempHealObj1.audio.volume *= 0.9f;
					}
					if(tempHealObj2)
					{
						((ParticleSystem)tempHealObj2.GetComponent(typeof(ParticleSystem))).loop = false;
						tempHealObj2.audio.volume *= 0.9f;
					}
				}
				
				// Once the channel ends the particles are removed and the references cleared, so
				// the death cleanup does not try to destroy them again.
				if(attackTimer < 0)
				{
					if(tempHealObj1){Destroy(tempHealObj1);}
					if(tempHealObj2){Destroy(tempHealObj2);}
					tempHealObj1 = null;
					tempHealObj2 = null;
				
					attackTimer = 10;
					attackPhase = 0;
					AIPhase = 0;
				
					targetPos = transform.position + (transform.rotation * new Vector3(0,0,0.1f));
				}
			}
		}
	}

	/// <summary>
	/// Looks at sibling objects under the same parent that are tagged "enemy" and carry a priest
	/// script, skipping this one; each wounded, living candidate gets a 1-in-2 roll and the first
	/// to pass becomes the target.
	/// </summary>
	public virtual void FindHealTargets()
	{
		int i = 0;
		GameObject[] tempArray = GameObject.FindGameObjectsWithTag("enemy");
		while(i < tempArray.Length)
		{
			if(tempArray[i].transform.parent == transform.parent && tempArray[i] != gameObject
			&& tempArray[i].GetComponent(typeof(scrPriest))
			&& (((scrPriest)tempArray[i].GetComponent(typeof(scrPriest))).hitPoints < (((scrPriest)tempArray[i].GetComponent(typeof(scrPriest))).hitPointsMax - 10)
			&& ((scrPriest)tempArray[i].GetComponent(typeof(scrPriest))).hitPoints > 0)
			&& Mathf.Floor(Random.Range(0,2)) == 0)
			{
				healTarget = tempArray[i];
				
				// Changing state here without returning means the heal channel block in AIRoutine
				// runs in the same frame.
				AIPhase = 1;
				attackPhase = 3;
				attackTimer = 30;
				
				tempHealObj1 = (GameObject)Instantiate(healParticle, transform.position, transform.rotation);
				tempHealObj2 = (GameObject)Instantiate(healParticle, healTarget.transform.position, transform.rotation);
				
				break;
			}
			
			i++;
		}
	}
	
	/// <summary>
	/// Picks the clip for the current state; CrossFade is called every frame and blends toward the
	/// clip when it is not already playing.
	/// </summary>
	public virtual void Animate()
	{
		if(AIPhase == -1 && attackPhase == -1)
		{
			animation.CrossFade("Die");
		}
	
		if(AIPhase == 0)
		{
			if(attackPhase == -3)
			{
				animation.CrossFade("Idle");
			}

			if(attackPhase == -2)
			{
				animation.CrossFade("Summon");
			}
			
			if(attackPhase == -1)
			{
				animation.CrossFade("Summon");
			}

			if(attackPhase == 0)
			{
				animation.CrossFade("Idle");
			}

			if(attackPhase == 1)
			{
				animation.CrossFade("Idle");
			}

			if(attackPhase == 2)
			{
				animation.CrossFade("Idle");
			}

			if(attackPhase == 3)
			{
				animation.CrossFade("Idle");
			}
		}
		
		if(AIPhase == 1)
		{
			if(attackPhase == 0)
			{
				animation.CrossFade("AttackStaff1");
			}

			if(attackPhase == 1)
			{
				animation.CrossFade("AttackStaff2");
			}

			if(attackPhase == 2)
			{
				animation.CrossFade("AttackStaff3");
			}
			
			if(attackPhase == 3)
			{
				animation.CrossFade("Summon");
			}
		}
	}

	public virtual void Backdash()
	{
		// During a heal a backdash only shortens the timer to 10, which ends the channel, and the
		// priest does not move.
		if(AIPhase == 1 && attackPhase == 3)
		{
			attackTimer = 10;
		}
		else
		{
			AIPhase = 0;
			attackPhase = 3;
			attackTimer = 10;
			
			// Starting z at -2 gives an immediate backward push before the retreat state eases it
			// toward -4.
			moveDir.z = -2;
			
			effectAudio.clip = sfx_swish2;
			effectAudio.pitch = 0.8f;
			effectAudio.volume = 0.3f;
			effectAudio.Play();
			
			// Removing the weapon tag and destroying a held shot cancels any attack the backdash
			// interrupted.
			staffObj.tag = "Untagged";
			if(shotParticle)
			{Destroy(shotParticle.gameObject);}
			
			transform.LookAt(playerPos);
		}
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		// Halberd hits only count while hurtTimer is exactly 0 and the priest is alive.
		if(other.tag == "weapon" && other.gameObject.name == "aHalberd1" && hurtTimer == 0 && AIPhase != -1)
		{
			if(AIPhase == 0)
			{
				// backdash defense
				if(attackPhase == 0 || attackPhase == 1)
				{
					// The Linecast checks for anything within 1 unit behind, so a dodge is only
					// chosen when there is room to hop back.
					if(Mathf.Floor(Random.Range(0,5)) == 0
					&& !Physics.Linecast(transform.position, (transform.position + (transform.rotation * new Vector3(0,0,-1)))))
					{
						Backdash();
						hurtTimer = 15;
						return;
					}
				}
			}
			
			// Against weaponEquip 2 or 2.3 a second 1-in-2 dodge roll follows, so overall 1/5 plus
			// 4/5 times 1/2, which is 3 in 5 hits, are dodged in these states.
			if(((scrCrusader)playerChar.GetComponent(typeof(scrCrusader))).weaponEquip == 2
			|| ((scrCrusader)playerChar.GetComponent(typeof(scrCrusader))).weaponEquip == 2.3f)
			{
				// backdash defense again
				if(AIPhase == 0)
				{
					if(attackPhase == 0 || attackPhase == 1)
					{
						if(Mathf.Floor(Random.Range(0,2)) == 0
						&& !Physics.Linecast(transform.position, (transform.position + (transform.rotation * new Vector3(0,0,-1)))))
						{
							Backdash();
							hurtTimer = 15;
							return;
						}
					}
				}
			}
			
			// Damage depends on the equipped weapon scaled by the player's powMod; for example
			// weaponEquip 2 with powMod 1.5 removes 45 hit points.
			float powMod = ((scrCrusader)playerChar.GetComponent(typeof(scrCrusader))).powMod;
			if(((scrCrusader)playerChar.GetComponent(typeof(scrCrusader))).weaponEquip == 2)
			{hitPoints -= 30 * powMod;}
			if(((scrCrusader)playerChar.GetComponent(typeof(scrCrusader))).weaponEquip == 2.2f)
			{hitPoints -= 15 * powMod;}
			if(((scrCrusader)playerChar.GetComponent(typeof(scrCrusader))).weaponEquip == 2.3f)
			{hitPoints -= 30 * powMod;}
			if(((scrCrusader)playerChar.GetComponent(typeof(scrCrusader))).weaponEquip == 2.4f)
			{hitPoints -= 15 * powMod;}
			if(((scrCrusader)playerChar.GetComponent(typeof(scrCrusader))).weaponEquip == 2.5f)
			{hitPoints -= 25 * powMod;}
			
			hurtTimer = 10;
			// The hit particle is parented to the weapon so it follows the blade.
			newParticle = (GameObject)Instantiate(enemyHit1Prefab, other.transform.position, other.transform.rotation);
			newParticle.transform.parent = other.transform;
			newParticle.transform.localPosition = new Vector3(0,0.05f,0);
			
			// A hit wakes a dormant priest, and during a heal it shortens the timer to 10, which
			// ends the channel.
			if(AIPhase == 0 && attackPhase < 0)
			{WakeUp();}
			
			if(AIPhase == 1 && attackPhase == 3)
			{attackTimer = 10;}
		}
		
		// A torch hit always triggers Backdash before the damage, so it pushes the priest back or
		// ends a heal, and it does a fixed 10 damage regardless of powMod.
		if(other.tag == "attackTorch" && hurtTimer == 0 && AIPhase != -1)
		{
			Backdash();
			
			hitPoints -= 10;
			hurtTimer = 10;
			
			newParticle = (GameObject)Instantiate(enemyHitFire1Prefab, other.transform.position, other.transform.rotation);
			newParticle.transform.parent = other.transform;
			newParticle.transform.localPosition = new Vector3(0,0.1f,0);
		}
	}
}
