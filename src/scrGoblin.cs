/*
 * Runs one enemy as a per-frame state machine keyed by the pair AIPhase and attackPhase: it idles,
 * chases, swings, backdashes, grabs, slides in and dies. Update finds the player, ticks hurtTimer
 * and switches to dying when hitPoints reach zero; then AIRoutine moves the body and changes
 * state, and Animate crossfades the clip that matches the resulting pair. OnTriggerEnter applies
 * damage from player weapons and may call Backdash, which resets the state. Timers and speeds are
 * scaled by Time.deltaTime*30, so one unit is about one frame at 30 fps. Fades change the alpha of
 * the first three materials on the child "theGoblin2".
 */
using UnityEngine;

[System.Serializable]
public class scrGoblin : MonoBehaviour
{
	public CharacterController charController;
	public Vector3 moveDir;
	public float moveSpeed;
	/// <summary>
	/// Top-level state: -1 dying, 0 stance/chase/backdash, 1 swing, 2 grab mode, 3 slide-in; its
	/// starting value comes from the serialized field, since Start checks it for 3.
	/// </summary>
	public int AIPhase;
	/// <summary>
	/// Sub-state whose meaning depends on AIPhase; -1 together with AIPhase -1 marks dying.
	/// </summary>
	public int attackPhase;
	/// <summary>
	/// Countdown in frame units; fixed thresholds such as 28, 22 and 18 open and close hit windows
	/// and trigger sounds in each state.
	/// </summary>
	public float attackTimer;
	/// <summary>
	/// Smoothed aim point passed to LookAt; it is reset a short step ahead of the body on state
	/// changes so turning resumes from the current facing.
	/// </summary>
	public Vector3 targetPos;
	public GameObject playerChar;
	public Vector3 playerPos;
	public float checkDist;
	public float hitPoints;
	/// <summary>
	/// Invulnerability countdown after a hit; hits register only when it is exactly 0, and it is
	/// held at -1 once dying.
	/// </summary>
	public float hurtTimer;
	public GameObject enemyHit1Prefab;
	public GameObject enemyHitFire1Prefab;
	public GameObject hand1;
	public GameObject hand2;
	public AudioClip sfx_swish2;
	public AudioClip sfx_goblin1;
	public AudioSource effectAudio;
	public AudioSource stepAudio;
	public virtual void Start ()
	{
		// One unit straight ahead, so the first LookAt keeps the spawn facing.
		targetPos = transform.position + transform.rotation * new Vector3(0,0,1);
		SetAnimation();
		// The slide-in state starts fully transparent so that AIRoutine can fade it in.
		if (AIPhase == 3) {
			int fadeImg;
			Color fadeCol = transform.Find("theGoblin2").renderer.materials[0].color;
			fadeCol.a = 0;
			transform.Find("theGoblin2").renderer.materials[0].color = fadeCol;
			fadeImg = 0;
			Color fadeCol2 = transform.Find("theGoblin2").renderer.materials[1].color;
			fadeCol2.a = fadeImg;
			transform.Find("theGoblin2").renderer.materials[1].color = fadeCol2;
			int fadeImg2 = 0;
			Color fadeCol3 = transform.Find("theGoblin2").renderer.materials[2].color;
			fadeCol3.a = fadeImg2;
			transform.Find("theGoblin2").renderer.materials[2].color = fadeCol3;
		}
	}
	
	/// <summary>
	/// ClampForever clips hold their last frame, so each one-shot clip stays posed until it is
	/// rewound or crossfaded away; AIRoutine rewinds them before replaying.
	/// </summary>
	public virtual void SetAnimation ()
	{
		animation["Blank"].wrapMode = WrapMode.Loop;
		animation["Idle"].wrapMode = WrapMode.Loop;
		animation["Run"].wrapMode = WrapMode.Loop;
		animation["Attack1L"].wrapMode = WrapMode.ClampForever;
		animation["Attack1R"].wrapMode = WrapMode.ClampForever;
		animation["Die"].wrapMode = WrapMode.ClampForever;
		animation["Backdash"].wrapMode = WrapMode.ClampForever;
		animation["IdleGrab"].wrapMode = WrapMode.Loop;
		animation["RunGrab"].wrapMode = WrapMode.Loop;
		animation["AttackGrab"].wrapMode = WrapMode.ClampForever;
		animation["Slide"].wrapMode = WrapMode.Loop;
		animation["Idle"].speed = 0.7f;
		animation["Attack1L"].speed = 0.7f;
		animation["Attack1R"].speed = 0.7f;
		animation["Die"].speed = 0.7f;
		animation["Run"].speed = 1.2f;
		animation["Backdash"].speed = 1.44f;
		animation["IdleGrab"].speed = 0.7f;
		animation["RunGrab"].speed = 1.2f;
		animation["AttackGrab"].speed = 0.91f;
		animation["Slide"].speed = 0.7f;
		animation.Stop();
		animation.Play("Idle");
	}
	
	public virtual void Update ()
	{
		// Lookup is lazy and repeats each frame until an object tagged Player exists.
		if (playerChar == null)
			playerChar = GameObject.FindWithTag("Player");
		playerPos = playerChar.transform.position;
		// Flattening to the enemy's height makes distances and LookAt ignore vertical offset.
		playerPos.y = transform.position.y;
		// Decrements by 1.5 per frame unit, so a 10 lasts about 7 frames; once it goes negative,
		// the next frame snaps it to 0 and hits register again.
		if (hurtTimer > 0)
			hurtTimer = hurtTimer - 1.5f*Time.deltaTime*30;
		else if (AIPhase != -1)
			hurtTimer = 0;
		// The AIPhase != -1 check makes this block run only once. After it, AIPhase and
		// attackPhase are both -1, which is the dying state.
		if (hitPoints <= 0 && AIPhase != -1) {
			AIPhase = -1;
			attackPhase = -1;
			int i;
			Component[] children;
			// The result includes the object's own Transform, so the root and every descendant
			// lose their tags.
			children = gameObject.GetComponentsInChildren(typeof(Transform));
			for (i = 0; i < children.Length; i++)
				((Transform) children[i]).gameObject.tag = "Untagged";
			effectAudio.volume = 0.3f;
			effectAudio.pitch = 0.7f;
			effectAudio.clip = sfx_goblin1;
			effectAudio.Play();
		}
		// AIRoutine runs first so that Animate reflects the state chosen this frame.
		AIRoutine();
		Animate();
	}
	
	public virtual void AIRoutine ()
	{
		float rng;
		// Dying: the controller is removed and alpha drops by 0.02 per frame unit, so from 1 it
		// takes about 50 frames before the object is destroyed. No other AIPhase block matches -1.
		if (AIPhase == -1 && attackPhase == -1) {
			hurtTimer = -1;
			Destroy(charController);
			if (transform.Find("theGoblin2").renderer.materials[0].color.a > 0) {
				float fadeImg;
				Color fadeCol = transform.Find("theGoblin2").renderer.materials[0].color;
				fadeImg = transform.Find("theGoblin2").renderer.materials[0].color.a - 0.02f*Time.deltaTime*30;
				fadeCol.a = fadeImg;
				transform.Find("theGoblin2").renderer.materials[0].color = fadeCol;
				float fadeImg2;
				Color fadeCol2 = transform.Find("theGoblin2").renderer.materials[1].color;
				fadeImg2 = transform.Find("theGoblin2").renderer.materials[1].color.a - 0.02f*Time.deltaTime*30;
				fadeCol2.a = fadeImg2;
				transform.Find("theGoblin2").renderer.materials[1].color = fadeCol2;
				float fadeImg3;
				Color fadeCol3 = transform.Find("theGoblin2").renderer.materials[2].color;
				fadeImg3 = transform.Find("theGoblin2").renderer.materials[2].color.a - 0.02f*Time.deltaTime*30;
				fadeCol3.a = fadeImg3;
				transform.Find("theGoblin2").renderer.materials[2].color = fadeCol3;
			}
			else
				Destroy(gameObject);
		}
		// The attackPhase checks below are separate ifs, so a transition without return, such as
		// waking from -1 to 0, also runs the new sub-state in the same frame.
		if (AIPhase == 0) {
			if (attackPhase == -1) {
				moveDir.x = 0;
				moveDir.z = 0;
				// Idle: the body only falls, with downward speed growing by 0.05 per frame while
				// airborne.
				moveSpeed = 0.01f;
				if (!charController.isGrounded)
					moveDir.y = moveDir.y - 0.05f;
				else
					moveDir.y = 0;
				charController.Move(transform.TransformDirection(moveDir) * moveSpeed * Time.deltaTime*30);
				// A faster-moving player is noticed from farther away.
				if (((scrCrusader) playerChar.GetComponent(typeof(scrCrusader))).moveSpeed > 0.025f) 
					checkDist = 2;
				else 
					checkDist = 1.2f;
				// The probe point sits checkDist/2.5 ahead, biasing detection to the front: with
				// checkDist 2 the point is 0.8 ahead and the player must be within 2 of it.
				if (Vector3.Distance(transform.position + transform.rotation * new Vector3(0,0,checkDist/2.5f), playerChar.transform.position) < checkDist) {
					AIPhase = 0;
					attackPhase = 0;
					attackTimer = 5;
					targetPos = transform.position + transform.rotation * new Vector3(0,0,0.1f);
				}
			}
			if (attackPhase == 0) {
				moveDir.x = 0;
				moveDir.z = 0;
				moveSpeed = 0.01f;
				// Lerping the aim point, rather than looking straight at the player, turns the
				// body gradually.
				targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime*2);
				targetPos.y = transform.position.y;
				transform.LookAt(targetPos);
				if (!charController.isGrounded)
					moveDir.y = moveDir.y - 0.2f;
				else
					moveDir.y = 0;
				charController.Move(transform.TransformDirection(moveDir) * moveSpeed * Time.deltaTime*30);
				// Leaving at 1.1 and re-entering at 0.9 in the chase block gives a gap that keeps
				// the two states from flipping every frame.
				if (Vector3.Distance(transform.position, playerPos) > 1.1f) {
					AIPhase = 0;
					attackPhase = 1;
					attackTimer = 15;
					return;
				}
				else {
					attackTimer -= 1*Time.deltaTime*30;
					if (attackTimer < 0) {
						rng = 0;
						// Floor of a value in [0, 2.3) gives 0 or 1 with about 43% chance each and
						// 2, the backdash, with about 13%.
						rng = Mathf.Floor(Random.Range(0, 2.3f));
						if (rng == 0) {
							AIPhase = 1;
							attackPhase = 0;
							attackTimer = 50;
							animation.Rewind("Attack1L");
							return;
						}
						else if (rng == 1) {
							AIPhase = 1;
							attackPhase = 1;
							attackTimer = 50;
							animation.Rewind("Attack1R");
							return;
						}
						else if (rng == 2) {
							Backdash();
							return;
						}
						else {
							attackTimer = 10;
						}
					}
				}
			}
			if (attackPhase == 1) {
				moveDir.x = 0;
				moveDir.z = 1;
				// Chase: forward at 0.04 per frame unit while steering toward the player.
				moveSpeed = 0.04f;
				targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime*2);
				targetPos.y = transform.position.y;
				transform.LookAt(targetPos);
				if (!charController.isGrounded)
					moveDir.y = moveDir.y - 0.2f;
				else
					moveDir.y = 0;
				charController.Move(transform.TransformDirection(moveDir) * moveSpeed * Time.deltaTime*30);
				attackTimer -= 1*Time.deltaTime*30;
				if (Vector3.Distance(transform.position, playerPos) < 0.9f) {
					AIPhase = 0;
					attackPhase = 0;
					attackTimer = 5;
					return;
				}
			}
			// Backdash, entered with attackTimer 30 and counting down at 1.2 per frame unit. The
			// body tracks the player only above 26, moves backward at 0.05 per frame unit between
			// 24 and 10, then eases to a stop.
			if (attackPhase == 2) {
				moveDir.x = 0;
				if (attackTimer < 24 && attackTimer > 10)
					moveDir.z = -5;
				if (attackTimer < 10)
					moveDir.z = Mathf.Lerp(moveDir.z, 0, Time.deltaTime*3);
				moveSpeed = 0.01f;
				if (attackTimer > 26) {
					targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime*6);
					targetPos.y = transform.position.y;
					transform.LookAt(targetPos);
				}
				// The timer first lands just under 30; snapping it to 28 takes it out of this
				// band, so the swish plays once.
				if (attackTimer < 30 && attackTimer > 28) {
					attackTimer = 28;
					effectAudio.volume = 0.1f;
					effectAudio.pitch = 0.6f;
					effectAudio.clip = sfx_swish2;
					effectAudio.Play();
				}
				if (!charController.isGrounded)
					moveDir.y = moveDir.y - 0.2f;
				else
					moveDir.y = 0;
				charController.Move(transform.TransformDirection(moveDir) * moveSpeed * Time.deltaTime*30);
				attackTimer -= 1.2f*Time.deltaTime*30;
				// Finishing at -3 lets the idle crossfade in Animate settle before returning to
				// stance.
				if (attackTimer < -3) {
					attackTimer = 20;
					attackPhase = 0;
					AIPhase = 0;
					targetPos = transform.position + transform.rotation * new Vector3(0,0,0.1f);
					return;
				}
			}
		}
		if (AIPhase == 1) {
			if (attackPhase == 0) {
				// Exact float match is true only on the first swing frame, because attackTimer is
				// set to 50 and then decremented.
				if (attackTimer == 50) {
					effectAudio.volume=Random.Range(0, 0.3f);
					effectAudio.pitch=Random.Range(0.9f, 1.1f);
					effectAudio.clip = sfx_goblin1;
					effectAudio.Play();
				}
				moveDir.x = 0;
				// Lunge forward at 0.06 per frame unit between 28 and 22.
				if (attackTimer < 28 && attackTimer > 22)
					moveDir.z = 6;
				if (attackTimer < 20)
					moveDir.z = Mathf.Lerp(moveDir.z, 0, Time.deltaTime*5);
				moveSpeed = 0.01f;
				if (attackTimer > 28) {
					targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime*3);
					targetPos.y = transform.position.y;
					transform.LookAt(targetPos);
				}
				if (!charController.isGrounded)
					moveDir.y = moveDir.y - 0.2f;
				else
					moveDir.y = 0;
				charController.Move(transform.TransformDirection(moveDir) * moveSpeed * Time.deltaTime*30);
				attackTimer -= 1.5f*Time.deltaTime*30;
				// The hand carries the "weapon" tag only while the timer is between 28 and 18.
				if (attackTimer < 28)
					hand1.tag = "weapon";
				if (attackTimer < 18)
					hand1.tag = "Untagged";
				if (attackTimer < 24 && attackTimer > 22) {
					attackTimer = 22;
					effectAudio.volume = 0.2f;
					effectAudio.pitch = 0.8f;
					effectAudio.clip = sfx_swish2;
					effectAudio.Play();
				}
				// Integer Random.Range(0, 3) gives 0, 1 or 2, so each frame in the 10-to-8 band
				// has a one-in-three chance to chain into the right swing.
				if (attackTimer < 10 && attackTimer > 8 && Mathf.Floor(Random.Range(0, 3)) == 0) {
					AIPhase = 1;
					attackPhase = 1;
					attackTimer = 50;
					animation.Rewind("Attack1R");
					targetPos = transform.position + transform.rotation * new Vector3(0,0,0.1f);
					return;
				}
				else if (attackTimer < 0) {
					// Floor of a value in [0, 3.5) is 0 about 29% of the time; the backdash also
					// needs the player within 1.2, and otherwise the enemy returns to stance after
					// a 20-unit pause.
					if (Mathf.Floor(Random.Range(0, 3.5f)) == 0 && Vector3.Distance(transform.position, playerChar.transform.position) < 1.2f) {
						Backdash();
					}
					else {
						attackTimer = 20;
						attackPhase = 0;
						AIPhase = 0;
						targetPos = transform.position + transform.rotation * new Vector3(0,0,0.1f);
					}
					return;
				}
			}
			// Mirrors the left swing with hand2, without the chaining branch.
			if (attackPhase == 1) {
				if (attackTimer == 50) {
					effectAudio.volume=Random.Range(0, 0.3f);
					effectAudio.pitch=Random.Range(0.9f, 1.1f);
					effectAudio.clip = sfx_goblin1;
					effectAudio.Play();
				}
				moveDir.x = 0;
				if (attackTimer < 28 && attackTimer > 22)
					moveDir.z = 6;
				if (attackTimer < 20)
					moveDir.z = Mathf.Lerp(moveDir.z, 0, Time.deltaTime*5);
				moveSpeed = 0.01f;
				if (attackTimer > 28) {
					targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime*3);
					targetPos.y = transform.position.y;
					transform.LookAt(targetPos);
				}
				if (!charController.isGrounded)
					moveDir.y = moveDir.y - 0.2f;
				else
					moveDir.y = 0;
				charController.Move(transform.TransformDirection(moveDir) * moveSpeed * Time.deltaTime*30);
				attackTimer -= 1.5f*Time.deltaTime*30;
				if (attackTimer < 28)
					hand2.tag = "weapon";
				if (attackTimer < 18)
					hand2.tag = "Untagged";
				if (attackTimer < 24 && attackTimer > 22) {
					attackTimer = 22;
					effectAudio.volume = 0.2f;
					effectAudio.pitch = 0.8f;
					effectAudio.clip = sfx_swish2;
					effectAudio.Play();
				}
				if (attackTimer < 0) {
					if (Mathf.Floor(Random.Range(0, 3.5f)) == 0 && Vector3.Distance(transform.position, playerChar.transform.position) < 1.2f) {
						Backdash();
					}
					else {
						attackTimer = 20;
						attackPhase = 0;
						AIPhase = 0;
						targetPos = transform.position + transform.rotation * new Vector3(0,0,0.1f);
					}
					return;
				}
			}
		}
		// Grab mode never calls the controller, and OnTriggerEnter ignores AIPhase 2, so no hit
		// damages the enemy here.
		if (AIPhase == 2) {
			if (attackPhase == 0) {
				attackTimer -= 1*Time.deltaTime*30;
				if (((scrCrusader) playerChar.GetComponent(typeof(scrCrusader))).moveSpeed > 0.025f) 
					checkDist = 0.9f;
				else 
					checkDist = 0.6f;
				// The grab needs the cooldown finished and the player within 0.9 when moving fast,
				// or 0.6 otherwise.
				if (Vector3.Distance(transform.position, playerChar.transform.position) < checkDist && attackTimer <= 0) {
					AIPhase = 2;
					attackPhase = 2;
					attackTimer = 50;
					return;
				}
			}
			// After a grab the body rises 0.02 per frame unit and fades by 0.015 per unit, about
			// 67 frames from opaque, then destroys itself.
			if (attackPhase == 1) {
				moveSpeed = 0.02f;
				transform.Translate(new Vector3(0,1,0) * moveSpeed * Time.deltaTime*30);
				if (transform.Find("theGoblin2").renderer.materials[0].color.a > 0) {
					float fadeImg;
					Color fadeCol = transform.Find("theGoblin2").renderer.materials[0].color;
					fadeImg = transform.Find("theGoblin2").renderer.materials[0].color.a - 0.015f*Time.deltaTime*30;
					fadeCol.a = fadeImg;
					transform.Find("theGoblin2").renderer.materials[0].color = fadeCol;
					float fadeImg2;
					Color fadeCol2 = transform.Find("theGoblin2").renderer.materials[1].color;
					fadeImg2 = transform.Find("theGoblin2").renderer.materials[1].color.a - 0.015f*Time.deltaTime*30;
					fadeCol2.a = fadeImg2;
					transform.Find("theGoblin2").renderer.materials[1].color = fadeCol2;
					float fadeImg3;
					Color fadeCol3 = transform.Find("theGoblin2").renderer.materials[2].color;
					fadeImg3 = transform.Find("theGoblin2").renderer.materials[2].color.a - 0.015f*Time.deltaTime*30;
					fadeCol3.a = fadeImg3;
					transform.Find("theGoblin2").renderer.materials[2].color = fadeCol3;
				}
				else
					Destroy(gameObject);
			}
			if (attackPhase == 2) {
				if (attackTimer == 50) {
					effectAudio.volume=Random.Range(0, 0.3f);
					effectAudio.pitch=Random.Range(0.9f, 1.1f);
					effectAudio.clip = sfx_goblin1;
					effectAudio.Play();
				}
				// The grab counts down faster than a swing, at 1.95 per frame unit, so its hand2
				// window from 28 to 18 is shorter.
				attackTimer -= 1.95f*Time.deltaTime*30;
				if (attackTimer < 28)
					hand2.tag = "weapon";
				if (attackTimer < 18)
					hand2.tag = "Untagged";
				if (attackTimer < 24 && attackTimer > 22) {
					attackTimer = 22;
					effectAudio.volume = 0.2f;
					effectAudio.pitch = 0.8f;
					effectAudio.clip = sfx_swish2;
					effectAudio.Play();
				}
				if (attackTimer < 0) {
					attackTimer = 20;
					attackPhase = 1;
					AIPhase = 2;
					targetPos = transform.position + transform.rotation * new Vector3(0,0,0.1f);
					return;
				}
			}
		}
		// Slide-in: the body is pushed down at 0.03 per frame unit through the controller while
		// fading in by 0.03 per unit, about 33 frames from transparent to opaque.
		if (AIPhase == 3) {
			if (attackPhase == 0) {
				moveDir.x = 0;
				moveDir.z = 0;
				moveDir.y = -1;
				moveSpeed = 0.03f;
				charController.Move(transform.TransformDirection(moveDir) * moveSpeed * Time.deltaTime*30);
				if (transform.Find("theGoblin2").renderer.materials[0].color.a < 1) {
					float fadeImg;
					Color fadeCol = transform.Find("theGoblin2").renderer.materials[0].color;
					fadeImg = transform.Find("theGoblin2").renderer.materials[0].color.a + 0.03f*Time.deltaTime*30;
					fadeCol.a = fadeImg;
					transform.Find("theGoblin2").renderer.materials[0].color = fadeCol;
					float fadeImg2;
					Color fadeCol2 = transform.Find("theGoblin2").renderer.materials[1].color;
					fadeImg2 = transform.Find("theGoblin2").renderer.materials[1].color.a + 0.03f*Time.deltaTime*30;
					fadeCol2.a = fadeImg2;
					transform.Find("theGoblin2").renderer.materials[1].color = fadeCol2;
					float fadeImg3;
					Color fadeCol3 = transform.Find("theGoblin2").renderer.materials[2].color;
					fadeImg3 = transform.Find("theGoblin2").renderer.materials[2].color.a + 0.03f*Time.deltaTime*30;
					fadeCol3.a = fadeImg3;
					transform.Find("theGoblin2").renderer.materials[2].color = fadeCol3;
				}
				attackTimer -= 1*Time.deltaTime*30;
				// When the serialized countdown ends, the body is nudged and retagged "enemy",
				// then goes straight into the right swing. The AIPhase 1 block has already been
				// passed this frame, so the swing and its attackTimer == 50 sound begin next
				// frame.
				if (attackTimer < 0) {
					transform.position = transform.position + transform.rotation * new Vector3(0.13f,0,-0.07f);
					gameObject.tag = "enemy";
					transform.Find("Armature/Master/Spine1").tag = "enemy";
					AIPhase = 1;
					attackPhase = 1;
					attackTimer = 50;
					animation.Rewind("Attack1R");
					targetPos = transform.position + transform.rotation * new Vector3(0.1f,0,0.1f);
				}
			}
		}
	}
	
	public virtual void Backdash ()
	{
		// Cancels any swing: both hands lose the weapon tag so an interrupted attack leaves no
		// live hitbox. It is called from AIRoutine and from OnTriggerEnter.
		targetPos = transform.position + transform.rotation * new Vector3(0,0,0.1f);
		AIPhase = 0;
		attackPhase = 2;
		attackTimer = 30;
		animation.Rewind("Backdash");
		hand1.tag = "Untagged";
		hand2.tag = "Untagged";
	}
	
	public virtual void PlayStepSound ()
	{
		// Steps play only in AIPhase 0, with pitch 0.8 to 1.2 and volume 0.05 to 0.15 randomized
		// per step.
		if (AIPhase == 0) {
			stepAudio.pitch=Random.Range(0.8f, 1.2f);
			stepAudio.volume=Random.Range(0.05f, 0.15f);
			stepAudio.Play();
		}
	}
	
	public virtual void Animate ()
	{
		if (AIPhase == -1 && attackPhase == -1)
			animation.CrossFade("Die");
		if (AIPhase == 0) {
			if (attackPhase == -1)
				animation.CrossFade("Idle");
			if (attackPhase == 0)
				animation.CrossFade("Idle");
			if (attackPhase == 1)
				animation.CrossFade("Run");
			// The backdash clip holds while the timer is above 10, then blends to idle over 0.8
			// seconds while the body eases to a stop.
			if (attackPhase == 2) {
				if (attackTimer > 10)
					animation.CrossFade("Backdash");
				else
					animation.CrossFade("Idle", 0.8f);
			}
		}
		if (AIPhase == 1) {
			if (attackPhase == 0)
				animation.CrossFade("Attack1L");
			if (attackPhase == 1)
				animation.CrossFade("Attack1R");
		}
		if (AIPhase == 2) {
			if (attackPhase == 0)
				animation.CrossFade("IdleGrab");
			if (attackPhase == 1)
				animation.CrossFade("RunGrab");
			if (attackPhase == 2)
				animation.CrossFade("AttackGrab");
		}
		if (AIPhase == 3 && attackPhase == 0)
			animation.CrossFade("Slide");
	}
	
	public virtual void OnTriggerEnter (Collider other)
	{
		float powMod;
		GameObject go;
		// Halberd hits need a collider tagged "weapon" named "aHalberd1", hurtTimer exactly 0, and
		// a state other than dying or grab mode.
		if (other.tag == "weapon" && other.gameObject.name == "aHalberd1" && hurtTimer == 0 && AIPhase != -1 && AIPhase != 2) {
			if (AIPhase == 0) {
				if (attackPhase == 0 || attackPhase == 1) {
					// In stance or chase there is a one-in-four dodge if the line one unit behind
					// is unobstructed; a dodge deals no damage and sets hurtTimer to 15.
					if (Mathf.Floor(Random.Range(0, 4)) == 0 && !Physics.Linecast(transform.position, transform.position + transform.rotation * new Vector3(0,0,-1))) {
						Backdash();
						hurtTimer = 15;
						return;
					}
				}
			}
			// When weaponEquip is 2 or 2.3, a second dodge roll follows: Floor of [0, 1.5) is 0
			// two-thirds of the time, needing only 0.5 clear behind. With both rolls, about three
			// in four such hits are dodged.
			if (((scrCrusader) playerChar.GetComponent(typeof(scrCrusader))).weaponEquip == 2 || ((scrCrusader) playerChar.GetComponent(typeof(scrCrusader))).weaponEquip == 2.3f) {
				if (AIPhase == 0) {
					if (attackPhase == 0 || attackPhase == 1) {
						if (Mathf.Floor(Random.Range(0, 1.5f)) == 0 && !Physics.Linecast(transform.position,  transform.position + transform.rotation * new Vector3(0, 0, -0.5f))) {
							Backdash();
							hurtTimer = 15;
							return;
						}
					}
				}
			}
			powMod = ((scrCrusader) playerChar.GetComponent(typeof(scrCrusader))).powMod;
			// Damage scales with the player's powMod: weaponEquip 2 with powMod 1.5 removes 120.
			// Values not listed deal nothing but still set hurtTimer and spawn the hit effect.
			if (((scrCrusader) playerChar.GetComponent(typeof(scrCrusader))).weaponEquip == 2)
				hitPoints -= 80*powMod;
			if (((scrCrusader) playerChar.GetComponent(typeof(scrCrusader))).weaponEquip == 2.2f)
				hitPoints -= 40*powMod;
			if (((scrCrusader) playerChar.GetComponent(typeof(scrCrusader))).weaponEquip == 2.3f)
				hitPoints -= 80*powMod;
			if (((scrCrusader) playerChar.GetComponent(typeof(scrCrusader))).weaponEquip == 2.4f)
				hitPoints -= 40*powMod;
			if (((scrCrusader) playerChar.GetComponent(typeof(scrCrusader))).weaponEquip == 2.5f)
				hitPoints -= 60*powMod;
			hurtTimer = 10;
			// The effect is parented to the striking collider 0.1 up, so it follows the weapon.
			go = (GameObject) Object.Instantiate(enemyHit1Prefab, other.transform.position, other.transform.rotation);
			go.transform.parent = other.transform;
			go.transform.localPosition = new Vector3(0, 0.1f, 0);
		}
		// A torch hit forces a backdash and costs a flat 10, except while the goblin still rises from the
		// ground.
		if (other.tag == "attackTorch" && hurtTimer == 0 && AIPhase != -1 && AIPhase != 2 && AIPhase != 3)
		{
			Backdash();
			hitPoints -= 10;
			hurtTimer = 10;
			go = (GameObject) Object.Instantiate(enemyHitFire1Prefab, other.transform.position, other.transform.rotation);
			go.transform.parent = other.transform;
			go.transform.localPosition = new Vector3(0, 0.1f, 0);
		}
	}
}
