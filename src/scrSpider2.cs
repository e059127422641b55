/*
 * Drives one spider enemy as a two-level state machine. AIPhase picks the broad mode: -1 dying, 0
 * keeping distance, 1 attacking, 2 backing away and fading out, 3 fading in while moving forward.
 * attackPhase picks the step within that mode, and attackTimer counts down in thirtieths of a
 * second to time each step. Each Update refreshes the player's flattened position, decays the hurt
 * cooldown and checks for death, then runs AIRoutine to move and change state and Animate to
 * cross-fade the clip for the pair just chosen. Strikes tag the legs or grab object as
 * "weapon"/"weapon2" during a timer window, and incoming hits arrive through OnTriggerEnter.
 */
using UnityEngine;

[System.Serializable]
public class scrSpider2 : MonoBehaviour {

    public CharacterController charController;
    /// <summary>
    /// Local-space direction passed through TransformDirection into the CharacterController; z is
    /// forward or back, and y builds up gravity while the spider is airborne.
    /// </summary>
    public Vector3 moveDir;
    /// <summary>
    /// Distance per thirtieth of a second for each unit of moveDir: 0.02 with moveDir.z of 1 gives
    /// 0.02 * 30 = 0.6 units per second.
    /// </summary>
    public float moveSpeed;
    /// <summary>
    /// Point the spider looks at. It is lerped toward the player rather than set, so turns are
    /// smoothed, and it is reset just ahead of the spider when a state begins so turning starts
    /// from the current heading.
    /// </summary>
    public Vector3 targetPos;

    /// <summary>
    /// AIRoutine and Animate both branch on this together with attackPhase, so a new value needs
    /// handling in both.
    /// </summary>
    public int AIPhase;
    public int attackPhase;
    /// <summary>
    /// Falls by 1 (0.7 in one step) per thirtieth of a second whatever the frame rate, so 50 lasts
    /// about 1.7 s and 10 about 0.33 s.
    /// </summary>
    public float attackTimer;
    public GameObject playerChar;
    /// <summary>
    /// Player position with y replaced by the spider's own height, so distance checks and LookAt
    /// ignore height differences.
    /// </summary>
    public Vector3 playerPos;
    public GameObject playerTorch;
    public float hitPoints;
    /// <summary>
    /// While above zero it blocks further hits, because OnTriggerEnter accepts a hit only when it
    /// is exactly 0.
    /// </summary>
    public float hurtTimer;
    /// <summary>
    /// A value of 0 is turned into 1 in Start. It scales distance bands, sound volumes and damage
    /// taken (through 2 - sizeMod), and grabs need 1 or more.
    /// </summary>
    public float sizeMod;

    public GameObject legs;
    public GameObject legs2;
    public GameObject spiderGrab;
    public GameObject enemyHit1Prefab;
    public GameObject enemyHitFire1Prefab;

    public AudioSource stepAudio;
    public AudioSource effectAudio;
    public AudioClip sfx_swish2;
    public AudioClip sfx_spider2;

    public GameObject eyes;
    public GameObject glowEyeSparkle1;

	public virtual void Start () {
		// Aims one unit straight ahead, so the first lerp toward the player starts from the
		// current facing.
		this.targetPos = transform.position + transform.rotation * new Vector3 (0, 0, 1);

		if (this.sizeMod == 0) {
			this.sizeMod = 1;
		}

		this.SetAnimation ();

		
		// A spider that starts in AIPhase 3 begins fully transparent on the first four materials
		// of "theSpider1" and fades in later in AIRoutine. Indexing up to [3] needs at least four
		// materials on that renderer.
		if (this.AIPhase == 3) {
			float alph = 0f;
			Color tempColor = transform.Find ("theSpider1").renderer.materials [0].color;
			tempColor.a = alph;
			transform.Find ("theSpider1").renderer.materials [0].color = tempColor;
			
			float alph2 = 0f;
			Color tempColor2 = transform.Find ("theSpider1").renderer.materials [1].color;
			tempColor2.a = alph2;
			transform.Find ("theSpider1").renderer.materials [1].color = tempColor2;
			
			float alph3 = 0f;
			Color tempColor3 = transform.Find ("theSpider1").renderer.materials [2].color;
			tempColor3.a = alph3;
			transform.Find ("theSpider1").renderer.materials [2].color = tempColor3;
			
			float alph4 = 0f;
			Color tempColor4 = transform.Find ("theSpider1").renderer.materials [3].color;
			tempColor4.a = alph4;
			transform.Find ("theSpider1").renderer.materials [3].color = tempColor4;
		}
	}

	/// <summary>
	/// Idle and run clips loop, while the one-shot actions use ClampForever, so they hold their
	/// last frame until the next CrossFade replaces them.
	/// </summary>
	public virtual void SetAnimation () {
		// SET STUFF UP
		animation ["Blank"].wrapMode = WrapMode.Loop;
		animation ["Idle"].wrapMode = WrapMode.Loop;
		animation ["Idle2"].wrapMode = WrapMode.Loop;
		animation ["Run"].wrapMode = WrapMode.Loop;
		animation ["Attack1L"].wrapMode = WrapMode.ClampForever;
		animation ["Attack1R"].wrapMode = WrapMode.ClampForever;
		animation ["Attack2"].wrapMode = WrapMode.ClampForever;
		animation ["Hiss"].wrapMode = WrapMode.ClampForever;
		animation ["Climb"].wrapMode = WrapMode.ClampForever;
		animation ["Grab1"].wrapMode = WrapMode.ClampForever;
		animation ["Grab2"].wrapMode = WrapMode.ClampForever;

		animation ["Hiss"].speed = 0.6f;
		animation ["Idle2"].speed = 0.6f;
		animation ["Run"].speed = 1.2f;
		animation ["Attack1L"].speed = 0.5f;
		animation ["Attack1R"].speed = 0.5f;
		animation ["Attack2"].speed = 0.5f;
		animation ["Climb"].speed = 0.5f;
		animation ["Grab1"].speed = 0.5f;
		animation ["Grab2"].speed = 0.5f;

		// Stopping every clip first lets the starting clip play alone instead of blending with
		// whatever was already running.
		animation.Stop ();

		if (this.AIPhase != 3) {
			animation.Play ("Idle2");
		} else {
			animation.Play("Climb");
		}
	}

	public virtual void Update () {
		if (this.playerChar == null) {
			// The player is looked up by tag only while no reference is held, so the search runs
			// once unless the player object is lost.
			this.playerChar = GameObject.FindWithTag ("Player");
			this.playerTorch = GameObject.Find ("aTorch1");
		}
		this.playerPos = this.playerChar.transform.position;
		// Flattened here once per frame so that every distance test in AIRoutine compares
		// horizontal distance only.
		this.playerPos.y = transform.position.y;

		// HURT / DYING
		if (this.hurtTimer > 0) {
			// 1.2 per thirtieth of a second, so a hurtTimer of 10 runs out after about 8.3 frames,
			// roughly 0.28 s.
			this.hurtTimer -= 1.2f * Time.deltaTime * 30;
		} else if (this.AIPhase != -1) {
			// Clamping to exactly 0 lets the hurtTimer == 0 checks in OnTriggerEnter pass again. A
			// dying spider skips the clamp and its timer stays negative, but OnTriggerEnter
			// rejects it through AIPhase anyway.
			this.hurtTimer = 0;
		}

		// The AIPhase check makes this death block run once. It sets AIPhase to -1, so the
		// next frame skips it.
		if (this.hitPoints <= 0 && this.AIPhase != -1) {
			this.hitPoints = 0;
			this.AIPhase = -1;
			this.attackPhase = -1;
			// Clears the tag on every transform in the hierarchy, root included, which also
			// removes any "weapon" tag left on the legs by a strike in progress.
			foreach (Transform child in this.gameObject.GetComponentsInChildren(typeof(Transform))) {
				child.gameObject.tag = "Untagged";
			}
			this.effectAudio.volume = 0.1f * this.sizeMod;
			this.effectAudio.pitch = 0.6f;
			this.effectAudio.clip = this.sfx_spider2;
			this.effectAudio.Play ();
		}

		// AIRoutine runs before Animate, so the clip picked each frame matches the state set in
		// that same frame.
		this.AIRoutine ();
		this.Animate ();
	}

	public virtual void AIRoutine () {
		// Alpha falls by 0.02 per thirtieth of a second, so from 1 it reaches 0 after 50 frames,
		// about 1.7 s. Only material 0's alpha decides when the whole object is destroyed.
		if (this.AIPhase == -1 && this.attackPhase == -1) {
			if (this.eyes) {
				Destroy (this.eyes);
			}
			
			if (transform.Find ("theSpider1").renderer.materials [0].color.a > 0) {
				float alph = transform.Find ("theSpider1").renderer.materials [0].color.a - (0.02f * Time.deltaTime * 30);
				Color tempColor = transform.Find ("theSpider1").renderer.materials [0].color;
				tempColor.a = alph;
				transform.Find ("theSpider1").renderer.materials [0].color = tempColor;
				
				float alph2 = transform.Find ("theSpider1").renderer.materials [1].color.a - (0.02f * Time.deltaTime * 30);
				Color tempColor2 = transform.Find ("theSpider1").renderer.materials [1].color;
				tempColor2.a = alph2;
				transform.Find ("theSpider1").renderer.materials [1].color = tempColor2;
				
				float alph3 = transform.Find ("theSpider1").renderer.materials [2].color.a - (0.02f * Time.deltaTime * 30);
				Color tempColor3 = transform.Find ("theSpider1").renderer.materials [2].color;
				tempColor3.a = alph3;
				transform.Find ("theSpider1").renderer.materials [2].color = tempColor3;
				
				float alph4 = transform.Find ("theSpider1").renderer.materials [3].color.a - (0.02f * Time.deltaTime * 30);
				Color tempColor4 = transform.Find ("theSpider1").renderer.materials [3].color;
				tempColor4.a = alph4;
				transform.Find ("theSpider1").renderer.materials [3].color = tempColor4;
			} else {
				Destroy (gameObject);
			}
		}

		// These attackPhase checks are separate ifs, not else-ifs. A phase change made in one
		// block lets the following block run in the same frame.
		if (this.AIPhase == 0) {
			if (this.attackPhase == -1) {
				this.moveDir.x = 0;
				this.moveDir.z = 0;
				this.moveSpeed = 0.01f;

				// While airborne, gravity subtracts 0.05 from moveDir.y every frame rather than
				// per unit of time. On the ground it is zeroed so the fall speed does not build
				// up.
				if (!this.charController.isGrounded) {
					this.moveDir.y -= 0.05f;
				} else {
					this.moveDir.y = 0f;
				}
				this.charController.Move(transform.TransformDirection(this.moveDir) * this.moveSpeed * Time.deltaTime * 30);

				// This 1.6 wake-up distance is not scaled by sizeMod, unlike the bands used once
				// the spider is awake.
				if (Vector3.Distance(transform.position, this.playerPos) < 1.6f) {
					this.attackPhase = 0;
					this.targetPos = transform.position + transform.rotation * new Vector3 (0, 0, 1);
				}
			}
			if (this.attackPhase == 0) {
				this.moveDir.x = 0;
				this.moveDir.z = 0;
				this.moveSpeed = 0.01f;
				this.targetPos = Vector3.Lerp(this.targetPos, this.playerPos, Time.deltaTime);
				this.targetPos.y = transform.position.y;
				transform.LookAt(this.targetPos);
				
				if (!this.charController.isGrounded) {
					this.moveDir.y -= 0.05f;
				} else {
					this.moveDir.y = 0f;
				}
				this.charController.Move(transform.TransformDirection(this.moveDir) * this.moveSpeed * Time.deltaTime * 30);
				
				// Outside 1.6 * sizeMod the spider approaches, and inside 0.6 * sizeMod it backs
				// off; between the two it waits. With sizeMod 1.5 the bands are 2.4 and 0.9.
				if (Vector3.Distance(transform.position, this.playerPos) > 1.6f * this.sizeMod) {
					this.attackPhase = 1;
					this.attackTimer = 10f;
				} else if (Vector3.Distance(transform.position, this.playerPos) < 0.6f * this.sizeMod) {
					this.attackPhase = 2;
					this.attackTimer = 10f;
				} else {
					this.attackTimer -= 1 * Time.deltaTime * 30;
					if (this.attackTimer < 0) {
						// Random.Range with int arguments excludes the maximum, so randNum is 0 to
						// 3. 0 gives Attack1L, 1 Attack1R and 2 Attack2. 3 gives a grab for a
						// spider of full size or larger; a smaller one just waits another 10.
						int randNum = (int) Mathf.Floor(Random.Range(0, 4));
						if (randNum == 0) {
							this.AIPhase = 1;
							this.attackPhase = 0;
							this.attackTimer = 50;
						} else if (randNum == 1) {
							this.AIPhase = 1;
							this.attackPhase = 1;
							this.attackTimer = 50;
						} else if (randNum == 2) {
							this.AIPhase = 1;
							this.attackPhase = 2;
							this.attackTimer = 50;
						} else if (randNum == 3) {
							if (this.sizeMod >= 1) {
								this.AIPhase = 1;
								this.attackPhase = 4;
								this.attackTimer = 50f;
								this.Sparkle ();
							} else {
								this.attackTimer = 10;
							}
						}
					}
				}
			}
			// The spider walks forward at 0.6 units per second until within 1.4 * sizeMod. That is
			// tighter than the 1.6 that started the approach, so it does not flip between
			// approaching and waiting at a single distance.
			if (this.attackPhase == 1) {
				this.moveDir.x = 0;
				this.moveDir.z = 1;
				this.moveSpeed = 0.02f;
				this.targetPos = Vector3.Lerp(this.targetPos, this.playerPos, Time.deltaTime);
				this.targetPos.y = transform.position.y;
				transform.LookAt(this.targetPos);
				if (!this.charController.isGrounded) {
					this.moveDir.y -= 0.05f;
				} else {
					this.moveDir.y = 0f;
				}
				this.charController.Move(transform.TransformDirection(this.moveDir) * this.moveSpeed * Time.deltaTime * 30);

				if (Vector3.Distance(transform.position, this.playerPos) < 1.4f * this.sizeMod) {
					this.attackPhase = 0;
					this.attackTimer = 10f;
				} else {
					this.attackTimer -= 1 * Time.deltaTime * 30;
					// After the countdown, a full-size spider within an unscaled 2 units gets a
					// 1-in-3 chance to grab, and otherwise waits 50 more. If the size or distance
					// test fails, the timer keeps falling and the roll happens on the first frame
					// both tests pass.
					if (this.attackTimer < 0 && this.sizeMod >= 1 && Vector3.Distance(transform.position, this.playerPos) < 2) {
						if (Mathf.Floor(Random.Range(0, 3)) == 0) {
							this.AIPhase = 1;
							this.attackPhase = 4;
							this.attackTimer = 50f;
							this.Sparkle ();
						} else {
							this.attackTimer = 50;
						}
					}
				}
			}
			if (this.attackPhase == 2) {
				this.moveDir.x = 0;
				// A negative z walks the spider backward at 0.6 units per second while it still
				// faces the player. It waits again once it is beyond 0.8 * sizeMod.
				this.moveDir.z = -1;
				this.moveSpeed = 0.02f;
				this.targetPos = Vector3.Lerp(this.targetPos, this.playerPos, Time.deltaTime);
				this.targetPos.y = transform.position.y;
				transform.LookAt(this.targetPos);
				if (!this.charController.isGrounded) {
					this.moveDir.y -= 0.05f;
				} else {
					this.moveDir.y = 0f;
				}
				this.charController.Move(transform.TransformDirection(this.moveDir) * this.moveSpeed * Time.deltaTime * 30);
				
				if (Vector3.Distance(transform.position, this.playerPos) > 0.8f * this.sizeMod) {
					this.attackPhase = 0;
					this.attackTimer = 10f;
				} else {
					// The timer falls at only 0.7 here, so 10 lasts about 14 frames.
					this.attackTimer -= 0.7f * Time.deltaTime * 30;
					if (this.attackTimer < 0) {
						int randNum = 0;
						// Three of the six results start an attack, and the other half of the time
						// the spider waits 10 more.
						randNum = (int) Mathf.Floor(Random.Range(0, 6));
						if (randNum == 0) {
							this.AIPhase = 1;
							this.attackPhase = 0;
							this.attackTimer = 50;
						} else if (randNum == 1) {
							this.AIPhase = 1;
							this.attackPhase = 1;
							this.attackTimer = 50;
						} else if (randNum == 2) {
							this.AIPhase = 1;
							this.attackPhase = 2;
							this.attackTimer = 50;
						} else {
							this.attackTimer = 10;
						}
					}
				}
			}
		}
		// Each attack starts with attackTimer at 50 and counts down by 1 per frame. The swish
		// sounds once between 36 and 34, the legs are armed from below 28, and the attack ends
		// below 0.
		if (this.AIPhase == 1) {
			if (this.attackPhase == 0) {
				this.moveDir.x = 0;
				this.moveDir.z = 0;
				this.moveSpeed = 0.01f;
				// Aiming only resumes below 28, so the wind-up keeps its heading and the spider
				// re-aims during and after the strike.
				if (this.attackTimer < 36 - 8) {
					this.targetPos = Vector3.Lerp(this.targetPos, this.playerPos, Time.deltaTime * 3f);
					this.targetPos.y = transform.position.y;
					transform.LookAt(this.targetPos);
				}
				if (this.attackTimer < 36 && this.attackTimer > 36 - 2f) {
					// Snapping to 34 pushes the timer out of the (34, 36) window, so the swish
					// plays only once.
					this.attackTimer = 34f;
					this.effectAudio.volume = 0.3f * this.sizeMod;
					this.effectAudio.clip = this.sfx_swish2;
					this.effectAudio.pitch = 1f;
					this.effectAudio.Play();
				}
				
				if (this.attackTimer < 36 - 8f) {
					this.legs.tag = "weapon";
					this.legs2.tag = "weapon";
				}
				// Both tag checks run every frame. Below 20 the untag comes after the tag and
				// wins, leaving a strike window from 28 to 20 of about 8 frames, or 0.27 s.
				if (this.attackTimer < 20) {
					this.legs.tag = "Untagged";
					this.legs2.tag = "Untagged";
				}

				if (!this.charController.isGrounded) {
					this.moveDir.y -= 0.05f;
				} else {
					this.moveDir.y = 0f;
				}
				this.charController.Move(transform.TransformDirection(this.moveDir) * this.moveSpeed * Time.deltaTime * 30);

				this.attackTimer -= 1 * Time.deltaTime * 30;
				// The (4, 6) window spans about two frames at 30 fps. Each has a 1-in-6 chance to
				// restart Attack1L from 50, chaining strikes.
				if (this.attackTimer < 6 && this.attackTimer > 6f - 2f) {
					if (Mathf.Floor(Random.Range(0, 6)) == 0) {
						this.AIPhase = 1;
						this.attackPhase = 0;
						this.attackTimer = 50;					
					}
				}

				if (this.attackTimer < 0) {
					// The spider goes back to waiting at its current range with a fresh 10
					// countdown.
					this.AIPhase = 0;
					this.attackPhase = 0;
					this.attackTimer = 10f;						
				}
			}
			if (this.attackPhase == 1) {
				this.moveDir.x = 0;
				this.moveDir.z = 0;
				this.moveSpeed = 0.01f;
				if (this.attackTimer < 36 - 8) {
					this.targetPos = Vector3.Lerp(this.targetPos, this.playerPos, Time.deltaTime * 3f);
					this.targetPos.y = transform.position.y;
					transform.LookAt(this.targetPos);
				}
				if (this.attackTimer < 36 && this.attackTimer > 36 - 2f) {
					this.attackTimer = 34f;
					this.effectAudio.volume = 0.3f * this.sizeMod;
					this.effectAudio.clip = this.sfx_swish2;
					this.effectAudio.pitch = 1f;
					this.effectAudio.Play();
				}
				
				if (this.attackTimer < 36 - 8f) {
					this.legs.tag = "weapon";
					this.legs2.tag = "weapon";
				}
				if (this.attackTimer < 20) {
					this.legs.tag = "Untagged";
					this.legs2.tag = "Untagged";
				}
				
				if (!this.charController.isGrounded) {
					this.moveDir.y -= 0.05f;
				} else {
					this.moveDir.y = 0f;
				}
				this.charController.Move(transform.TransformDirection(this.moveDir) * this.moveSpeed * Time.deltaTime * 30);

				this.attackTimer -= 1 * Time.deltaTime * 30;
				// Attack1R chains into Attack2 rather than repeating itself.
				if (this.attackTimer < 6 && this.attackTimer > 6f - 2f) {
					if (Mathf.Floor(Random.Range(0, 6)) == 0) {
						this.AIPhase = 1;
						this.attackPhase = 2;
						this.attackTimer = 50;					
					}
				}
				
				if (this.attackTimer < 0) {
					this.AIPhase = 0;
					this.attackPhase = 0;
					this.attackTimer = 10f;						
				}
			}
			// Attack2 turns faster (lerp factor 4), has a lower swish and keeps the legs armed
			// until below 18, giving a 10-frame window. It has no chain roll.
			if (this.attackPhase == 2) {
				this.moveDir.x = 0;
				this.moveDir.z = 0;
				this.moveSpeed = 0.01f;
				if (this.attackTimer < 36 - 8) {
					this.targetPos = Vector3.Lerp(this.targetPos, this.playerPos, Time.deltaTime * 4f);
					this.targetPos.y = transform.position.y;
					transform.LookAt(this.targetPos);
				}
				if (this.attackTimer < 36 && this.attackTimer > 36 - 2f) {
					this.attackTimer = 34f;
					this.effectAudio.volume = 0.3f * this.sizeMod;
					this.effectAudio.clip = this.sfx_swish2;
					this.effectAudio.pitch = 0.8f;
					this.effectAudio.Play();
				}
				
				if (this.attackTimer < 36 - 8f) {
					this.legs.tag = "weapon";
					this.legs2.tag = "weapon";
				}
				if (this.attackTimer < 18) {
					this.legs.tag = "Untagged";
					this.legs2.tag = "Untagged";
				}
				
				if (!this.charController.isGrounded) {
					this.moveDir.y -= 0.05f;
				} else {
					this.moveDir.y = 0f;
				}
				this.charController.Move(transform.TransformDirection(this.moveDir) * this.moveSpeed * Time.deltaTime * 30);

				this.attackTimer -= 1 * Time.deltaTime * 30;
				if (this.attackTimer < 0) {
					this.AIPhase = 0;
					this.attackPhase = 0;
					this.attackTimer = 10f;
				}
			}
			if (this.attackPhase == 3) {
				
			}

			if (this.attackPhase == 4) {
				// The grab is chosen inside the AIPhase 0 block, and this AIPhase 1 block runs
				// later in the same call, before any decrement. That makes the exact == 50 test
				// true only on that first pass, so the growl plays once.
				if (this.attackTimer == 50f) {
					this.effectAudio.volume = 0.15f * this.sizeMod;
					this.effectAudio.pitch = 0.8f;
					this.effectAudio.clip = this.sfx_spider2;
					this.effectAudio.Play();
				}
				this.moveDir.x = 0;
				this.moveDir.z = 0;
				
				// Between timer 30 and 12, moveDir.z of 5 at speed 0.01 lunges 0.05 units per
				// frame, or 1.5 units per second. Aiming stops above this range, so the lunge goes
				// straight.
				if (this.attackTimer < 30) {
					this.moveDir.z = 5;
				}
				if (this.attackTimer < 12) {
					this.moveDir.z = 0;
				}
				
				this.moveSpeed = 0.01f;
				if (this.attackTimer > 30) {
					this.targetPos = Vector3.Lerp(this.targetPos, this.playerPos, Time.deltaTime * 2f);
					this.targetPos.y = transform.position.y;
					transform.LookAt(this.targetPos);
				}

				if (this.attackTimer < 36 - 1 && this.attackTimer > 36 - 3f) {
					// The snap to 33 leaves the (33, 35) window so this swish plays once.
					this.attackTimer = 33f;
					this.effectAudio.volume = 0.1f * this.sizeMod;
					this.effectAudio.clip = this.sfx_swish2;
					this.effectAudio.pitch = 0.5f;
					this.effectAudio.Play();
				}

				if (this.attackTimer < 36 - 8f) {
					// The grab object is armed from below 28 and disarmed below 12; GotPlayer
					// disarms it early on contact.
					this.spiderGrab.tag = "weapon2";
				}
				if (this.attackTimer < 12) {
					this.spiderGrab.tag = "Untagged";
				}
				
				if (!this.charController.isGrounded) {
					this.moveDir.y -= 0.05f;
				} else {
					this.moveDir.y = 0f;
				}
				this.charController.Move(transform.TransformDirection(this.moveDir) * this.moveSpeed * Time.deltaTime * 30);
				
				this.attackTimer -= 1 * Time.deltaTime * 30;
				if (this.attackTimer < 0) {
					this.AIPhase = 0;
					this.attackPhase = 0;
					this.attackTimer = 10f;						
				}
			}
			// There is no Move call in this phase, so the spider stays where GotPlayer placed it.
			// From 50 it takes about 26 frames to reach the (22, 24) window, where the bite fires
			// once because of the snap to 22.
			if (this.attackPhase == 5) {
				this.moveDir.x = 0;
				this.moveDir.z = 0;
				this.moveSpeed = 0.02f;

				this.attackTimer -= 1 * Time.deltaTime * 30;
				if (this.attackTimer < 24 && this.attackTimer > 24 - 2f) {
					this.attackTimer = 22f;

					GameObject tempHit = (GameObject) Instantiate(this.enemyHit1Prefab, this.playerChar.transform.position + new Vector3(0, -0.1f, 0), transform.rotation);	
					tempHit.transform.parent = this.playerChar.transform;

					GameObject tempHit2 = (GameObject) Instantiate(this.enemyHit1Prefab, this.playerChar.transform.position + new Vector3(0, -0.2f, 0), transform.rotation);	
					tempHit2.transform.parent = this.playerChar.transform;

					scrCrusader crusaderScript = (scrCrusader) this.playerChar.GetComponent(typeof(scrCrusader));
					// The damage amount is 0.08 * 2 = 0.16, applied through the player's
					// scrCrusader component, which must be present.
					crusaderScript.GetHurt(0.08f * 2, transform, 2, false);
				}

				if (this.attackTimer < 20) {
					// The spider goes back to waiting with a 20 countdown, twice the usual 10.
					this.AIPhase = 0;
					this.attackPhase = 0;
					this.attackTimer = 20;

					// Resets the look target just ahead, so re-aiming starts from the spider's
					// current facing.
					this.targetPos = transform.position + transform.rotation * new Vector3 (0, 0, 0.1f);
				}
			}
		}
		if (this.AIPhase == 2) {
			if (this.attackPhase == 0) {
				// This test uses the player's real position, height included, not the flattened
				// playerPos.
				if (Vector3.Distance(transform.position, this.playerChar.transform.position) < 2) {
					this.attackPhase = 1;
				}
			}
			if (this.attackPhase == 1) {
				// Translate moves the transform directly, without CharacterController collision or
				// gravity, backing away at 1.3 units per second.
				transform.Translate(new Vector3(0, 0, -1.3f) * Time.deltaTime);

				if (this.eyes) {
					Destroy (this.eyes);
				}
				
				if (transform.Find ("theSpider1").renderer.materials [0].color.a > 0) {
					// The fade here is 0.05 per frame, so alpha goes from 1 to 0 in about 20
					// frames (0.67 s) before the object is destroyed.
					float alph = transform.Find ("theSpider1").renderer.materials [0].color.a - (0.05f * Time.deltaTime * 30);
					Color tempColor = transform.Find ("theSpider1").renderer.materials [0].color;
					tempColor.a = alph;
					transform.Find ("theSpider1").renderer.materials [0].color = tempColor;
					
					float alph2 = transform.Find ("theSpider1").renderer.materials [1].color.a - (0.05f * Time.deltaTime * 30);
					Color tempColor2 = transform.Find ("theSpider1").renderer.materials [1].color;
					tempColor2.a = alph2;
					transform.Find ("theSpider1").renderer.materials [1].color = tempColor2;
					
					float alph3 = transform.Find ("theSpider1").renderer.materials [2].color.a - (0.05f * Time.deltaTime * 30);
					Color tempColor3 = transform.Find ("theSpider1").renderer.materials [2].color;
					tempColor3.a = alph3;
					transform.Find ("theSpider1").renderer.materials [2].color = tempColor3;
					
					float alph4 = transform.Find ("theSpider1").renderer.materials [3].color.a - (0.05f * Time.deltaTime * 30);
					Color tempColor4 = transform.Find ("theSpider1").renderer.materials [3].color;
					tempColor4.a = alph4;
					transform.Find ("theSpider1").renderer.materials [3].color = tempColor4;
				} else {
					Destroy (gameObject);
				}
			}
		}

		if (this.AIPhase == 3) {
			if (this.attackPhase == 0) {
				this.moveDir.x = 0;
				this.moveSpeed = 0.03f;
				if (this.attackTimer >= 10) {
					// Forward speed eases toward 1 at a lerp factor of 5 * deltaTime, and movement
					// stops for the last 10 units of the timer.
					this.moveDir.z = Mathf.Lerp(this.moveDir.z, 1f, Time.deltaTime * 5);

					if (!this.charController.isGrounded) {
						this.moveDir.y -= 0.05f;
					} else {
						this.moveDir.y = 0f;
					}
					this.charController.Move(transform.TransformDirection(this.moveDir) * this.moveSpeed * Time.deltaTime * 30);
				}

				if (transform.Find ("theSpider1").renderer.materials [0].color.a < 1) {
					// Alpha rises 0.03 per frame, going from 0 to 1 in about 33 frames.
					float alph = transform.Find ("theSpider1").renderer.materials [0].color.a + (0.03f * Time.deltaTime * 30);
					Color tempColor = transform.Find ("theSpider1").renderer.materials [0].color;
					tempColor.a = alph;
					transform.Find ("theSpider1").renderer.materials [0].color = tempColor;
					
					float alph2 = transform.Find ("theSpider1").renderer.materials [1].color.a + (0.03f * Time.deltaTime * 30);
					Color tempColor2 = transform.Find ("theSpider1").renderer.materials [1].color;
					tempColor2.a = alph2;
					transform.Find ("theSpider1").renderer.materials [1].color = tempColor2;
					
					float alph3 = transform.Find ("theSpider1").renderer.materials [2].color.a + (0.03f * Time.deltaTime * 30);
					Color tempColor3 = transform.Find ("theSpider1").renderer.materials [2].color;
					tempColor3.a = alph3;
					transform.Find ("theSpider1").renderer.materials [2].color = tempColor3;
					
					float alph4 = transform.Find ("theSpider1").renderer.materials [3].color.a + (0.03f * Time.deltaTime * 30);
					Color tempColor4 = transform.Find ("theSpider1").renderer.materials [3].color;
					tempColor4.a = alph4;
					transform.Find ("theSpider1").renderer.materials [3].color = tempColor4;
				}

				this.attackTimer -= 1 * Time.deltaTime * 30;
				if (this.attackTimer < 0) {
					// Only when leaving this phase are the root and the "Armature/Master/Spine"
					// child tagged "enemy".
					this.gameObject.tag = "enemy";
					transform.Find("Armature/Master/Spine").tag = "enemy";
					this.AIPhase = 0;
					this.attackPhase = 0;
					this.attackTimer = 10f;

					this.targetPos = transform.position + transform.rotation * new Vector3 (0.1f, 0, 0.1f);
				}
			}
		}
	}

	public virtual void GotPlayer () {
		// Has no effect unless a grab (AIPhase 1, attackPhase 4) is running. It places the spider
		// 0.2 below the player and 0.2 back along the spider's own facing.
		if (this.AIPhase == 1 && this.attackPhase == 4) {
			this.AIPhase = 1;
			this.attackPhase = 5;
			this.attackTimer = 50;
			this.spiderGrab.tag = "Untagged";
			transform.position = this.playerChar.transform.position + transform.rotation * new Vector3 (0f, -0.2f, -0.2f);
		}
	}

	public virtual void PlayStepSound () {
		// The random pitch between 1.2 and 1.4 varies repeated steps. Volume scales with size, so
		// sizeMod 1.5 gives 0.6.
		this.stepAudio.pitch = Random.Range (1.2f, 1.4f);
		this.stepAudio.volume = 0.4f * this.sizeMod;
		this.stepAudio.Play ();
	}

	public virtual void Sparkle () {
		// Walks every Transform under eyes, eyes itself included, and adds one sparkle to each one
		// that has a ParticleSystem. Each sparkle is parented so it follows. This needs eyes to
		// still exist, since dying and AIPhase 2 destroy it.
		foreach (Transform child in this.eyes.GetComponentsInChildren(typeof(Transform))) {
			if (child.GetComponent(typeof(ParticleSystem))) {
				GameObject newSparkle = (GameObject) Instantiate
					(this.glowEyeSparkle1, child.position, child.rotation);	
				newSparkle.transform.parent = child;
			}
		}
	}

	/// <summary>
	/// The Run clip's speed is set on every frame it is used, overriding the 1.2 from SetAnimation.
	/// It is 0.8 for forward walking, -0.8 for backing off and -1.2 for the faster backward walk in
	/// AIPhase 2.
	/// </summary>
	public virtual void Animate () {
		if (this.AIPhase == -1) {
			if (this.attackPhase == -1) {
				animation.CrossFade ("Hiss");
			}
			if (this.attackPhase == -5) {
				animation.CrossFade ("Idle2");
			}
		}
		if (this.AIPhase == 0) {
			if (this.attackPhase == -1) {
				animation.CrossFade ("Idle2");
			}
			if (this.attackPhase == 0) {
				animation.CrossFade ("Idle2");
			}
			if (this.attackPhase == 1) {
				animation.CrossFade ("Run");
				animation["Run"].speed = 0.8f;
			}
			if (this.attackPhase == 2) {
				animation.CrossFade ("Run");
				animation["Run"].speed = -0.8f;
			}
		}
		if (this.AIPhase == 1) {
			if (this.attackPhase == 0) {
				animation.CrossFade ("Attack1L");
			}
			if (this.attackPhase == 1) {
				animation.CrossFade ("Attack1R");
			}
			if (this.attackPhase == 2) {
				animation.CrossFade ("Attack2");
			}
			if (this.attackPhase == 3) {
				
			}
			if (this.attackPhase == 4) {
				animation.CrossFade ("Grab1");
			}
			if (this.attackPhase == 5) {
				// The 0.2 s fade blends faster than CrossFade's default of 0.3 s.
				animation.CrossFade ("Grab2", 0.2f);
			}
		}
		if (this.AIPhase == 2) {
			if (this.attackPhase == 0) {
				animation.CrossFade ("Idle2");
			}
			if (this.attackPhase == 1) {
				animation.CrossFade ("Run");
				animation["Run"].speed = -1.2f;
			}
		}
		if (this.AIPhase == 3) {
			if (this.attackPhase == 0) {
				animation.CrossFade ("Climb");
			}
		}
	}

	public virtual void OnTriggerEnter (Collider other) {
		// A halberd hit counts only when it has the "weapon" tag and the name "aHalberd1",
		// hurtTimer is exactly 0 and the spider is alive. Death itself is handled in the next
		// Update.
		if (
			other.tag == "weapon" &&
			other.gameObject.name == "aHalberd1" && 
			this.hurtTimer == 0 && 
			this.AIPhase != -1
		) {
			scrCrusader crusaderScript = (scrCrusader) this.playerChar.GetComponent(typeof(scrCrusader));
			float powMod = crusaderScript.powMod;
			if (crusaderScript.weaponEquip == 2) {
				// Damage is base * powMod * (2 - sizeMod), with a base of 80, 40, 80, 40 or 60
				// depending on weaponEquip. For example, weaponEquip 2, powMod 1.5 and sizeMod 1.2
				// give 80 * 1.5 * 0.8 = 96. Other weaponEquip values deal nothing but still set
				// the cooldown and spawn the effect.
				this.hitPoints -= (80 * powMod) * (2 - this.sizeMod);
			}
			if (crusaderScript.weaponEquip == 2.2f) {
				this.hitPoints -= (40 * powMod) * (2 - this.sizeMod);
			}
			if (crusaderScript.weaponEquip == 2.3f) {
				this.hitPoints -= (80 * powMod) * (2 - this.sizeMod);
			}
			if (crusaderScript.weaponEquip == 2.4f) {
				this.hitPoints -= (40 * powMod) * (2 - this.sizeMod);
			}
			if (crusaderScript.weaponEquip == 2.5f) {
				this.hitPoints -= (60 * powMod) * (2 - this.sizeMod);
			}
			// A cooldown of 10 lasts about 0.28 s through Update's decay.
			this.hurtTimer = 10;

			GameObject tempHit = (GameObject) Instantiate(this.enemyHit1Prefab, other.transform.position, other.transform.rotation);	
			tempHit.transform.parent = other.transform;
			tempHit.transform.localPosition = new Vector3(0, 0.1f, 0);
		}
		if (other.tag == "attackTorch" && this.hurtTimer == 0 && this.AIPhase != -1) {
			// Torch damage is a flat 50, regardless of size or powMod.
			this.hitPoints -= 50;
			this.hurtTimer = 10;

			transform.LookAt(this.playerPos);

			GameObject tempHit = (GameObject) Instantiate(
				this.enemyHitFire1Prefab, other.transform.position, other.transform.rotation);	
			tempHit.transform.parent = other.transform;
			tempHit.transform.localPosition = new Vector3(0, 0.1f, 0);
			
			// Only legs is untagged here; legs2 keeps whatever tag it had.
			legs.tag = "Untagged";
		}
	}
}
