/*
 * Runs an enemy as a per-frame state machine. An instance with guardianSpiderType 0 reads the
 * player's position, advances the AI in AIRoutine, and copies its AIPhase and attackPhase into the
 * components on guardianObj and spiderObj; types 1 and 2 only turn those states into animation
 * clips. AIPhase 0 covers the dormant, idle, walk and backdash states, AIPhase 1 the attacks, and
 * -1 with attackPhase -1 the death fade. attackTimer counts down inside each state, and its
 * thresholds open hit windows by tagging body parts as weapons. OnTriggerEnter lowers hitPoints
 * and starts hurtTimer, while WakeUp and GotPlayer let other code push the state machine forward.
 */
using UnityEngine;

[System.Serializable]
public class scrGuardianSpider : MonoBehaviour
{
	public GameObject playerChar = null;
	public Vector3 playerPos = default(Vector3);
	/// <summary>
	/// Smoothed look-at point. Each tracking state lerps it toward playerPos so turns are gradual,
	/// and state exits reset it just ahead of the body so turning restarts from the current
	/// heading.
	/// </summary>
	public Vector3 targetPos = default(Vector3);
	/// <summary>
	/// Top-level state: 0 for dormant, idle, walk and backdash, 1 for attacks, -1 once dead;
	/// Animate copies it to the animation children every frame.
	/// </summary>
	public int AIPhase = 0;
	/// <summary>
	/// Sub-state within AIPhase. It is stored as a float, but this class only sets it to whole
	/// values from -1 to 5, so the equality tests below are exact.
	/// </summary>
	public float attackPhase = 0.0F;
	/// <summary>
	/// Counts down at a rate per frame times deltaTime times 30, so a rate of 1.2 drains 36 units
	/// per second; attack windows open when it crosses fixed thresholds.
	/// </summary>
	public float attackTimer = 0.0F;
	public CharacterController charController = null;
	/// <summary>
	/// Local-space movement: z is the forward speed chosen by each state, and y builds up gravity
	/// while airborne.
	/// </summary>
	public Vector3 moveDir = default(Vector3);
	public float moveSpeed = 0.0F;
	public float hitPoints = 0.0F;
	/// <summary>
	/// Hits register only while this is exactly 0. A hit sets it to 10, it drains at 36 per second
	/// (about 0.28 s), and is then clamped back to 0.
	/// </summary>
	public float hurtTimer = 0.0F;
	public GameObject enemyHit2Prefab = null;
	public GameObject enemyHitFire1Prefab = null;
	public GameObject fireShot1 = null;
	public GameObject dustStrike1 = null;
	public AudioClip sfx_swish2 = null;
	public AudioClip sfx_thud2 = null;
	public AudioClip sfx_growl4 = null;
	public AudioSource stepAudio = null;
	public AudioSource effectAudio = null;
	public GameObject skullObj1 = null;
	public GameObject skullObj2 = null;
	public GameObject skullObj3 = null;
	public GameObject rendObj1 = null;
	public GameObject rendObj2 = null;
	public GameObject guardianPawR = null;
	public GameObject guardianPawL = null;
	public GameObject guardianSkull = null;
	public GameObject spiderGrab = null;
	public GameObject eyes = null;
	public GameObject eyes2 = null;
	public GameObject glowEyeSparkle1 = null;
	public GameObject guardianObj = null;
	public GameObject spiderObj = null;
	/// <summary>
	/// 0 is the instance that runs the AI; 1 and 2 are animation-only instances that use the plain
	/// clip names and the "Spider"-suffixed ones.
	/// </summary>
	public int guardianSpiderType = 0;
	
	public virtual void Start()
	{
		SetAnimation();
		// Seeds the look-at point 0.1 units straight ahead so the first LookAt keeps the spawn
		// heading.
		targetPos = transform.position + (transform.rotation * new Vector3(0, 0, 0.1F));
	}
	
	/// <summary>
	/// A type 0 instance matches neither branch and configures nothing. Idle and walk clips loop,
	/// while attack, grab and backdash clips use ClampForever, so they hold their last pose until
	/// Animate cross-fades to another state.
	/// </summary>
	public virtual void SetAnimation()
	{
		if (guardianSpiderType == 1)
		{
			animation["Idle"].wrapMode = WrapMode.Loop;
			animation["Walk"].wrapMode = WrapMode.Loop;
			animation["Attack1L"].wrapMode = WrapMode.ClampForever;
			animation["Attack1R"].wrapMode = WrapMode.ClampForever;
			animation["Attack2"].wrapMode = WrapMode.ClampForever;
			animation["Attack3"].wrapMode = WrapMode.ClampForever;
			animation["Grab1"].wrapMode = WrapMode.ClampForever;
			animation["Grab2"].wrapMode = WrapMode.ClampForever;
			animation["Backdash"].wrapMode = WrapMode.ClampForever;
			animation["Idle"].speed = 0.3F;
			animation["Walk"].speed = 0.4F;
			animation["Attack1L"].speed = 0.5F;
			animation["Attack1R"].speed = 0.5F;
			animation["Attack2"].speed = 0.5F;
			animation["Attack3"].speed = 0.4F;
			animation["Grab1"].speed = 0.4F;
			animation["Grab2"].speed = 0.5F;
			animation["Backdash"].speed = 0.5F;
			animation.Play("Idle");
		}
		if (guardianSpiderType == 2)
		{
			animation["IdleSpider"].wrapMode = WrapMode.Loop;
			animation["WalkSpider"].wrapMode = WrapMode.Loop;
			animation["Attack1LSpider"].wrapMode = WrapMode.ClampForever;
			animation["Attack1RSpider"].wrapMode = WrapMode.ClampForever;
			animation["Attack2Spider"].wrapMode = WrapMode.ClampForever;
			animation["Attack3Spider"].wrapMode = WrapMode.ClampForever;
			animation["Grab1Spider"].wrapMode = WrapMode.ClampForever;
			animation["Grab2Spider"].wrapMode = WrapMode.ClampForever;
			animation["BackdashSpider"].wrapMode = WrapMode.ClampForever;
			animation["IdleSpider"].speed = 0.3F;
			animation["WalkSpider"].speed = 0.4F;
			animation["Attack1LSpider"].speed = 0.5F;
			animation["Attack1RSpider"].speed = 0.5F;
			animation["Attack2Spider"].speed = 0.5F;
			animation["Attack3Spider"].speed = 0.5F;
			animation["Grab1Spider"].speed = 0.4F;
			animation["Grab2Spider"].speed = 0.5F;
			animation["BackdashSpider"].speed = 0.5F;
			animation.Play("IdleSpider");
		}
	}
	
	public virtual void Update()
	{
		// Only the type 0 instance runs the AI, and its Animate call then feeds the children the
		// state computed this frame.
		if (guardianSpiderType == 0)
		{
			if (playerChar == null)
			{
				// Looked up once and cached; the next line dereferences it, so a Player-tagged
				// object must exist.
				playerChar = GameObject.FindWithTag("Player");
			}
			playerPos = playerChar.transform.position;
			// Flattened to the spider's height so LookAt turns only around the vertical axis.
			playerPos.y = transform.position.y;
			AIRoutine();
			Animate();
			// Once the timer is at or below zero it is clamped to exactly 0, which OnTriggerEnter
			// requires. After death AIRoutine holds it at -1 instead, so hits stop registering.
			if (!(hurtTimer <= 0))
			{
				hurtTimer -= (((1.2F * Time.deltaTime) * 30));
			}
			else if (AIPhase != -1)
			{
				hurtTimer = 0;
			}
			// The attackPhase test makes this run only once, because both phases are set to -1
			// here. AIRoutine starts the fade on the next frame.
			if (!(hitPoints > 0) && attackPhase != -1)
			{
				AIPhase = -1;
				attackPhase = -1;
				int i = 0;
				// Untags this object and every descendant, including the paws, skull and grab, so
				// none of them keeps acting as a weapon.
				Component[] tr = (Component[])gameObject.GetComponentsInChildren(typeof(Transform));
				for (; i < tr.Length; i++)
				{
					Transform child = (Transform) tr[i];
					child.gameObject.tag = "Untagged";
				}
				effectAudio.pitch = 0.55F;
				effectAudio.volume = 0.15F;
				effectAudio.clip = sfx_growl4;
				effectAudio.Play();
			}
		}
	}
	
	/// <summary>
	/// One pass per frame. The blocks are separate ifs, so a transition that does not return falls
	/// into a later block in the same frame; for example, idle switching to walk runs a walk step
	/// at once.
	/// </summary>
	public virtual void AIRoutine()
	{
		if (AIPhase == -1 && attackPhase == -1)
		{
			// Held at -1 so that Update does not reset it to 0 and OnTriggerEnter, which needs
			// exactly 0, ignores further hits.
			hurtTimer = -1;
			Destroy(charController);
			gameObject.tag = "Untagged";
			if (eyes)
			{
				Destroy(eyes);
			}
			if (eyes2)
			{
				Destroy(eyes2);
			}
			// Only material 0 of rendObj1 decides when the fade ends. Every listed material loses
			// 0.3 alpha per second, so from full opacity the body is gone in about 3.3 s and is
			// then destroyed.
			if (!(rendObj1.renderer.materials[0].color.a <= 0))
			{
				float sc = (rendObj1.renderer.materials[0].color.a - ((0.01F * Time.deltaTime) * 30));
				Color nc = rendObj1.renderer.materials[0].color;
				nc.a = sc;
				rendObj1.renderer.materials[0].color = nc;
				float sc2 = (rendObj1.renderer.materials[1].color.a - ((0.01F * Time.deltaTime) * 30));
				Color nc2 = rendObj1.renderer.materials[1].color;
				nc2.a = sc2;
				rendObj1.renderer.materials[1].color = nc2;
				float sc3 = (rendObj1.renderer.materials[2].color.a - ((0.01F * Time.deltaTime) * 30));
				Color nc3 = rendObj1.renderer.materials[2].color;
				nc3.a = sc3;
				rendObj1.renderer.materials[2].color = nc3;
				float sc4 = (rendObj1.renderer.materials[3].color.a - ((0.01F * Time.deltaTime) * 30));
				Color nc4 = rendObj1.renderer.materials[3].color;
				nc4.a = sc4;
				rendObj1.renderer.materials[3].color = nc4;
				float sc5 = (skullObj1.renderer.materials[0].color.a - ((0.01F * Time.deltaTime) * 30));
				Color nc5 = skullObj1.renderer.materials[0].color;
				nc5.a = sc5;
				skullObj1.renderer.materials[0].color = nc5;
				float sc6 = (skullObj1.renderer.materials[1].color.a - ((0.01F * Time.deltaTime) * 30));
				Color nc6 = skullObj1.renderer.materials[1].color;
				nc6.a = sc6;
				skullObj1.renderer.materials[1].color = nc6;
				float sc7 = (skullObj1.renderer.materials[2].color.a - ((0.01F * Time.deltaTime) * 30));
				Color nc7 = skullObj1.renderer.materials[2].color;
				nc7.a = sc7;
				skullObj1.renderer.materials[2].color = nc7;
				float sc8 = (skullObj2.renderer.materials[0].color.a - ((0.01F * Time.deltaTime) * 30));
				Color nc8 = skullObj2.renderer.materials[0].color;
				nc8.a = sc8;
				skullObj2.renderer.materials[0].color = nc8;
				float sc9 = (skullObj2.renderer.materials[1].color.a - ((0.01F * Time.deltaTime) * 30));
				Color nc9 = skullObj2.renderer.materials[1].color;
				nc9.a = sc9;
				skullObj2.renderer.materials[1].color = nc9;
				float sc10 = (skullObj2.renderer.materials[2].color.a - ((0.01F * Time.deltaTime) * 30));
				Color nc10 = skullObj2.renderer.materials[2].color;
				nc10.a = sc10;
				skullObj2.renderer.materials[2].color = nc10;
				float sc11 = (skullObj3.renderer.materials[0].color.a - ((0.01F * Time.deltaTime) * 30));
				Color nc11 = skullObj3.renderer.materials[0].color;
				nc11.a = sc11;
				skullObj3.renderer.materials[0].color = nc11;
				float sc12 = (skullObj3.renderer.materials[1].color.a - ((0.01F * Time.deltaTime) * 30));
				Color nc12 = skullObj3.renderer.materials[1].color;
				nc12.a = sc12;
				skullObj3.renderer.materials[1].color = nc12;
				float sc13 = (skullObj3.renderer.materials[2].color.a - ((0.01F * Time.deltaTime) * 30));
				Color nc13 = skullObj3.renderer.materials[2].color;
				nc13.a = sc13;
				skullObj3.renderer.materials[2].color = nc13;
				float sc14 = (rendObj2.renderer.materials[0].color.a - ((0.01F * Time.deltaTime) * 30));
				Color nc14 = rendObj2.renderer.materials[0].color;
				nc14.a = sc14;
				rendObj2.renderer.materials[0].color = nc14;
				float sc15 = (rendObj2.renderer.materials[1].color.a - ((0.01F * Time.deltaTime) * 30));
				Color nc15 = rendObj2.renderer.materials[1].color;
				nc15.a = sc15;
				rendObj2.renderer.materials[1].color = nc15;
				float sc16 = (rendObj2.renderer.materials[2].color.a - ((0.01F * Time.deltaTime) * 30));
				Color nc16 = rendObj2.renderer.materials[2].color;
				nc16.a = sc16;
				rendObj2.renderer.materials[2].color = nc16;
				float sc17 = (rendObj2.renderer.materials[3].color.a - ((0.01F * Time.deltaTime) * 30));
				Color nc17 = rendObj2.renderer.materials[3].color;
				nc17.a = sc17;
				rendObj2.renderer.materials[3].color = nc17;
			}
			else
			{
				Destroy(gameObject);
			}
		}
		if (AIPhase == 0)
		{
			// Dormant state: only gravity is applied until WakeUp sets attackPhase 0.
			if (attackPhase == -1)
			{
				moveDir.x = 0;
				moveDir.z = 0;
				// Every movement step is scaled by 0.01 * deltaTime * 30, so a moveDir.z of 1
				// moves 0.3 units per second.
				moveSpeed = 0.01F;
				if (!charController.isGrounded)
				{
					// Gravity builds by 0.05 per frame, not per second, and is zeroed on the
					// ground.
					moveDir.y = moveDir.y - 0.05F;
				}
				else
				{
					moveDir.y = 0;
				}
				charController.Move((((transform.TransformDirection(moveDir) * moveSpeed) * Time.deltaTime) * 30));
			}
			// Idle within reach: the spider faces the player and stands still while attackTimer
			// drains at 24 per second.
			if (attackPhase == 0)
			{
				targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime * 1.5F);
				targetPos.y = transform.position.y;
				transform.LookAt(targetPos);
				moveDir.x = 0;
				moveDir.z = 0;
				moveSpeed = 0.01F;
				if (!charController.isGrounded)
				{
					moveDir.y = moveDir.y - 0.05F;
				}
				else
				{
					moveDir.y = 0;
				}
				charController.Move((((transform.TransformDirection(moveDir) * moveSpeed) * Time.deltaTime) * 30));
				attackTimer -= ((0.8F * Time.deltaTime) * 30);
				if (Vector3.Distance(transform.position, playerChar.transform.position) < 1.8F && attackTimer < 0)
				{
					// The floor of a float in [0, 4.7] gives 0 to 4. Values 0 to 3 each have about
					// a 21% chance, and backdash about 15%, because only [4, 4.7] maps to 4.
					float randNum = Mathf.Floor(Random.Range(0f, 4.7F));
					if (randNum == 0)
					{
						AIPhase = 1;
						attackPhase = 0;
						attackTimer = 50;
						return;
					}
					else if (randNum == 1)
					{
						AIPhase = 1;
						attackPhase = 1;
						attackTimer = 50;
						return;
					}
					else if (randNum == 2)
					{
						AIPhase = 1;
						attackPhase = 2;
						attackTimer = 50;
						return;
					}
					else if (randNum == 3)
					{
						AIPhase = 1;
						attackPhase = 3;
						attackTimer = 50;
						// The fire attack and the grab are both announced with an eye sparkle.
						Sparkle();
						return;
					}
					else if (randNum == 4)
					{
						Backdash();
						return;
					}
					else
					{
						attackTimer = 10;
					}
				}
				// At 1.6 units or less it keeps idling; beyond that it starts walking with 15
				// units on the timer. Between 1.6 and 1.8 units it can still take the melee roll
				// above.
				if (Vector3.Distance(transform.position, playerChar.transform.position) <= 1.6F)
				{
				}
				else
				{
					attackPhase = 1;
					attackTimer = 15;
				}
			}
			// Walk: turns faster than idle (lerp rate 2) and moves forward at 0.3 units per
			// second.
			if (attackPhase == 1)
			{
				targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime * 2);
				targetPos.y = transform.position.y;
				transform.LookAt(targetPos);
				moveDir.x = 0;
				moveDir.z = 1;
				moveSpeed = 0.01F;
				if (!charController.isGrounded)
				{
					moveDir.y = moveDir.y - 0.05F;
				}
				else
				{
					moveDir.y = 0;
				}
				charController.Move((((transform.TransformDirection(moveDir) * moveSpeed) * Time.deltaTime) * 30));
				attackTimer -= ((1 * Time.deltaTime) * 30);
				// A ranged pick needs the player more than 1.6 units away in 3D but under 2 units
				// on the flattened plane. The 15 units set when entering from idle delay the first
				// pick by half a second.
				if (Vector3.Distance(transform.position, playerChar.transform.position) <= 1.6F || Vector3.Distance(transform.position, playerPos) >= 2)
				{
				}
				else
				{
					if (attackTimer < 0)
					{
						// The int overload returns 0 to 3. A 3 only sets a 10-unit retry, so
						// skull, fire and grab each have one chance in four per roll.
						float randNum = Mathf.Floor(Random.Range(0, 4));
						if (randNum == 0)
						{
							AIPhase = 1;
							attackPhase = 2;
							attackTimer = 50;
							return;
						}
						else if (randNum == 1)
						{
							AIPhase = 1;
							attackPhase = 3;
							attackTimer = 50;
							Sparkle();
							return;
						}
						else if (randNum == 2)
						{
							AIPhase = 1;
							attackPhase = 4;
							attackTimer = 50;
							Sparkle();
							return;
						}
						else
						{
							attackTimer = 10;
						}
					}
				}
				// Under 1.3 units the spider returns to idle with a 5-unit wait. Walking starts
				// only past 1.6, so between 1.3 and 1.6 it keeps its current state.
				if (Vector3.Distance(transform.position, playerChar.transform.position) >= 1.3F)
				{
				}
				else
				{
					AIPhase = 0;
					attackPhase = 0;
					attackTimer = 5;
				}
			}
			// Backdash: moves backward at 0.45 units per second for the 40 units Backdash sets
			// (about 1.33 s), then resumes walking with a reset look-at point.
			if (attackPhase == 2)
			{
				moveDir.x = 0;
				moveDir.z = -1.5F;
				moveSpeed = 0.01F;
				if (!charController.isGrounded)
				{
					moveDir.y = moveDir.y - 0.05F;
				}
				else
				{
					moveDir.y = 0;
				}
				charController.Move((((transform.TransformDirection(moveDir) * moveSpeed) * Time.deltaTime) * 30));
				attackTimer -= ((1 * Time.deltaTime) * 30);
				if (attackTimer >= 0)
				{
				}
				else
				{
					AIPhase = 0;
					attackPhase = 1;
					attackTimer = 0;
					targetPos = transform.position + (transform.rotation * new Vector3(0, 0, 0.1F));
					return;
				}
			}
		}
		if (AIPhase == 1)
		{
			// Left paw swipe. The timer starts at 50 and drains 36 per second; tracking stops
			// below 18. Below 26 the paw is a weapon and the body lunges, and below 14 the later
			// test wins and ends both.
			if (attackPhase == 0)
			{
				if (!(attackTimer <= 18))
				{
					targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime * 2);
					targetPos.y = transform.position.y;
					transform.LookAt(targetPos);
				}
				moveDir.x = 0;
				moveDir.z = 0;
				if (!(attackTimer >= 26))
				{
					moveDir.z = 5;
					guardianPawL.tag = "weapon";
				}
				if (!(attackTimer >= 14))
				{
					moveDir.z = 0;
					guardianPawL.tag = "Untagged";
				}
				// Snapping the timer to the lower edge of its window makes the swish play once;
				// the dust burst between 20 and 18 uses the same trick.
				if (!(attackTimer >= 25) && !(attackTimer <= 23))
				{
					audio.PlayOneShot(sfx_swish2, 0.4F);
					attackTimer = 23;
				}
				if (!(attackTimer >= 20) && !(attackTimer <= 18))
				{
					Instantiate(dustStrike1, transform.position + (transform.rotation * new Vector3(0, -1.1F, 0.7F)), transform.rotation);
					attackTimer = 18;
				}
				moveSpeed = 0.01F;
				if (!charController.isGrounded)
				{
					moveDir.y = moveDir.y - 0.05F;
				}
				else
				{
					moveDir.y = 0;
				}
				charController.Move((((transform.TransformDirection(moveDir) * moveSpeed) * Time.deltaTime) * 30));
				attackTimer -= ((1.2F * Time.deltaTime) * 30);
				// This is rolled on every frame the timer spends between 8 and 6, so the
				// one-in-two chance of chaining into the right paw applies per frame, not per
				// swing.
				if (!(attackTimer >= 8) && !(attackTimer <= 6) && Mathf.Floor(Random.Range(0, 2)) == 0)
				{
					AIPhase = 1;
					attackPhase = 1;
					attackTimer = 50;
					return;
				}
				if (attackTimer >= 0)
				{
				}
				else
				{
					// Returns to idle with 10 units before the next melee roll and a look-at point
					// 0.5 units ahead.
					AIPhase = 0;
					attackTimer = 10;
					attackPhase = 0;
					targetPos = transform.position + (transform.rotation * new Vector3(0, 0, 0.5F));
					return;
				}
			}
			// Right paw swipe, with the same timing as the left; it may chain into the skull
			// attack at one chance in four per frame.
			if (attackPhase == 1)
			{
				if (!(attackTimer <= 18))
				{
					targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime * 2);
					targetPos.y = transform.position.y;
					transform.LookAt(targetPos);
				}
				moveDir.x = 0;
				moveDir.z = 0;
				if (!(attackTimer >= 26))
				{
					moveDir.z = 5;
					guardianPawR.tag = "weapon";
				}
				if (!(attackTimer >= 14))
				{
					moveDir.z = 0;
					guardianPawR.tag = "Untagged";
				}
				if (!(attackTimer >= 25) && !(attackTimer <= 23))
				{
					audio.PlayOneShot(sfx_swish2, 0.4F);
					attackTimer = 23;
				}
				if (!(attackTimer >= 20) && !(attackTimer <= 18))
				{
					Instantiate(dustStrike1, transform.position + (transform.rotation * new Vector3(0, -1.1F, 0.7F)), transform.rotation);
					attackTimer = 18;
				}
				moveSpeed = 0.01F;
				if (!charController.isGrounded)
				{
					moveDir.y = moveDir.y - 0.05F;
				}
				else
				{
					moveDir.y = 0;
				}
				charController.Move((((transform.TransformDirection(moveDir) * moveSpeed) * Time.deltaTime) * 30));
				attackTimer -= ((1.2F * Time.deltaTime) * 30);
				if (!(attackTimer >= 8) && !(attackTimer <= 6) && Mathf.Floor(Random.Range(0, 4)) == 0)
				{
					AIPhase = 1;
					attackPhase = 2;
					attackTimer = 50;
					return;
				}
				if (attackTimer >= 0)
				{
				}
				else
				{
					AIPhase = 0;
					attackTimer = 10;
					attackPhase = 0;
					targetPos = transform.position + (transform.rotation * new Vector3(0, 0, 0.5F));
					return;
				}
			}
			// Skull charge: tracks while above 24, lunges at 3.6 units per second with the skull
			// tagged as a weapon from 25 down to 15, and may chain into the grab.
			if (attackPhase == 2)
			{
				if (!(attackTimer <= 24))
				{
					targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime * 2);
					targetPos.y = transform.position.y;
					transform.LookAt(targetPos);
				}
				moveDir.x = 0;
				moveDir.z = 0;
				if (!(attackTimer >= 25))
				{
					moveDir.z = 12;
					guardianSkull.tag = "weapon";
				}
				if (!(attackTimer >= 15))
				{
					moveDir.z = 0;
					guardianSkull.tag = "Untagged";
				}
				if (!(attackTimer >= 25) && !(attackTimer <= 23))
				{
					audio.PlayOneShot(sfx_swish2, 0.6F);
					attackTimer = 23;
				}
				moveSpeed = 0.01F;
				if (!charController.isGrounded)
				{
					moveDir.y = moveDir.y - 0.05F;
				}
				else
				{
					moveDir.y = 0;
				}
				charController.Move((((transform.TransformDirection(moveDir) * moveSpeed) * Time.deltaTime) * 30));
				attackTimer -= ((1.2F * Time.deltaTime) * 30);
				if (!(attackTimer >= 8) && !(attackTimer <= 6) && Mathf.Floor(Random.Range(0, 4)) == 0)
				{
					AIPhase = 1;
					attackPhase = 4;
					attackTimer = 50;
					Sparkle();
					return;
				}
				if (attackTimer >= 0)
				{
				}
				else
				{
					AIPhase = 0;
					attackTimer = 8;
					attackPhase = 0;
					targetPos = transform.position + (transform.rotation * new Vector3(0, 0, 0.5F));
					return;
				}
			}
			// Fire attack: stands still, tracks while above 25 and drains at 28.8 per second.
			if (attackPhase == 3)
			{
				if (!(attackTimer <= 25))
				{
					targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime * 1.5F);
					targetPos.y = transform.position.y;
					transform.LookAt(targetPos);
				}
				if (!(attackTimer >= 16) && !(attackTimer <= 14))
				{
					attackTimer = 14;
					// The first shot's offset is rotated by the body's rotation, the other two by
					// their own skull's rotation; each shot spawns with its skull's rotation.
					Instantiate(fireShot1, skullObj1.transform.position + (transform.rotation * new Vector3(0, -0.25F, 0.1F)), skullObj1.transform.rotation);
					Instantiate(fireShot1, skullObj2.transform.position + (skullObj2.transform.rotation * new Vector3(0, -0.25F, 0.1F)), skullObj2.transform.rotation);
					Instantiate(fireShot1, skullObj3.transform.position + (skullObj3.transform.rotation * new Vector3(0, -0.25F, 0.1F)), skullObj3.transform.rotation);
				}
				moveDir.x = 0;
				moveDir.z = 0;
				moveSpeed = 0.01F;
				if (!charController.isGrounded)
				{
					moveDir.y = moveDir.y - 0.05F;
				}
				else
				{
					moveDir.y = 0;
				}
				charController.Move((((transform.TransformDirection(moveDir) * moveSpeed) * Time.deltaTime) * 30));
				attackTimer -= ((0.96F * Time.deltaTime) * 30);
				if (attackTimer >= 0)
				{
				}
				else
				{
					AIPhase = 0;
					attackTimer = 10;
					attackPhase = 0;
					targetPos = transform.position + (transform.rotation * new Vector3(0, 0, 0.5F));
					return;
				}
			}
			if (attackPhase == 4)
			{
				// The timer equals 50 only on the frame the grab begins, because every entry
				// assigns exactly 50 and the drain runs after this test, so the growl plays once.
				if (attackTimer == 50)
				{
					effectAudio.pitch = 0.6F;
					effectAudio.volume = 0.3F;
					effectAudio.clip = sfx_growl4;
					effectAudio.Play();
				}
				if (!(attackTimer <= 25))
				{
					targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime * 1.5F);
					targetPos.y = transform.position.y;
					transform.LookAt(targetPos);
				}
				moveDir.x = 0;
				moveDir.z = 0;
				if (!(attackTimer >= 25))
				{
					moveDir.z = 8;
					// From 25 down to 15 the grab carries the tag "weapon2", distinct from the
					// "weapon" tag used by the paws and skull.
					spiderGrab.tag = "weapon2";
				}
				if (!(attackTimer >= 15))
				{
					moveDir.z = 0;
					spiderGrab.tag = "Untagged";
				}
				if (!(attackTimer >= 25) && !(attackTimer <= 23))
				{
					audio.PlayOneShot(sfx_swish2, 0.5F);
					attackTimer = 23;
				}
				moveSpeed = 0.01F;
				if (!charController.isGrounded)
				{
					moveDir.y = moveDir.y - 0.05F;
				}
				else
				{
					moveDir.y = 0;
				}
				charController.Move((((transform.TransformDirection(moveDir) * moveSpeed) * Time.deltaTime) * 30));
				attackTimer -= ((0.96F * Time.deltaTime) * 30);
				if (attackTimer >= 0)
				{
				}
				else
				{
					AIPhase = 0;
					attackTimer = 10;
					attackPhase = 0;
					targetPos = transform.position + (transform.rotation * new Vector3(0, 0, 0.5F));
					return;
				}
			}
			// Hold state after GotPlayer: the spider stands still, and below 24, if the player is
			// still parented to the grab, it deals the hit and releases the player.
			if (attackPhase == 5)
			{
				moveDir.x = 0;
				moveDir.z = 0;
				moveSpeed = 0.01F;
				if (!charController.isGrounded)
				{
					moveDir.y = moveDir.y - 0.05F;
				}
				else
				{
					moveDir.y = 0;
				}
				charController.Move((((transform.TransformDirection(moveDir) * moveSpeed) * Time.deltaTime) * 30));
				if (!(attackTimer >= 24) && playerChar.transform.parent == spiderGrab.transform)
				{
					// The timer is pulled to 22 and the player is unparented in this block, so the
					// parent test fails afterwards and the hit is not repeated.
					attackTimer = 22;
					((GameObject) Instantiate(enemyHit2Prefab, playerChar.transform.position + new Vector3(0, -0.1F, 0), transform.rotation)).transform.parent = playerChar.transform;
					((GameObject) Instantiate(enemyHit2Prefab, playerChar.transform.position + new Vector3(0, -0.2F, 0), transform.rotation)).transform.parent = playerChar.transform;
					((GameObject) Instantiate(enemyHit2Prefab, playerChar.transform.position, transform.rotation)).transform.parent = playerChar.transform;
					((scrCrusader) playerChar.GetComponent(typeof(scrCrusader))).GetHurt(0.31F, transform, 2, false);
					playerChar.transform.parent = null;
					playerChar.transform.rotation = transform.rotation;
					// With no parent, local angles equal world angles, so the player ends up
					// facing opposite the spider's heading.
					float sr = (playerChar.transform.localEulerAngles.y + 180);
					Vector3 nv = playerChar.transform.localEulerAngles;
					nv.y = sr;
					playerChar.transform.localEulerAngles = nv;
				}
				attackTimer -= ((1.2F * Time.deltaTime) * 30);
				// The hold ends at -2 rather than 0; from 50 that takes about 1.44 s at 36 per
				// second.
				if (attackTimer >= -2)
				{
				}
				else
				{
					AIPhase = 0;
					attackTimer = 8;
					attackPhase = 0;
					targetPos = transform.position + (transform.rotation * new Vector3(0, 0, 0.5F));
				}
			}
		}
	}
	
	/// <summary>
	/// Leaves the dormant state. attackTimer 10 gives about 0.4 s of idle drain before the first
	/// melee roll.
	/// </summary>
	public virtual void WakeUp()
	{
		AIPhase = 0;
		attackPhase = 0;
		attackTimer = 10;
	}
	
	/// <summary>
	/// GetComponentsInChildren includes eyes and eyes2 themselves. Every transform with a
	/// ParticleSystem gets a sparkle parented to it, so the sparkle follows the eye. Both eye
	/// objects must still exist; they are destroyed only in the death branch.
	/// </summary>
	public virtual void Sparkle()
	{
		int i = 0;
		Component[] tr = (Component[])eyes.GetComponentsInChildren(typeof(Transform));
		for (; i < tr.Length; i++)
		{
			Transform child = (Transform) tr[i];
			if (child.GetComponent(typeof(ParticleSystem)))
			{
				((GameObject) Instantiate(glowEyeSparkle1, child.position, child.rotation)).transform.parent = child;
			}
		}
		int j = 0;
		Component[] tr2 = (Component[])eyes2.GetComponentsInChildren(typeof(Transform));
		for (; j < tr2.Length; j++)
		{
			Transform child2 = (Transform) tr2[j];
			if (child2.GetComponent(typeof(ParticleSystem)))
			{
				((GameObject) Instantiate(glowEyeSparkle1, child2.position, child2.rotation)).transform.parent = child2;
			}
		}
	}
	
	/// <summary>
	/// Takes effect only during the grab attack. It switches to the hold state, untags the grab so
	/// it cannot catch again, and attaches the player to spiderGrab at a fixed local pose.
	/// </summary>
	public virtual void GotPlayer()
	{
		if (AIPhase == 1 && attackPhase == 4)
		{
			AIPhase = 1;
			attackPhase = 5;
			attackTimer = 50;
			spiderGrab.tag = "Untagged";
			playerChar.transform.parent = spiderGrab.transform;
			playerChar.transform.localEulerAngles = new Vector3(0, 90, 90);
			playerChar.transform.localPosition = new Vector3(-0.3F, 0, 0);
		}
	}
	
	/// <summary>
	/// Sets the backdash state directly, so it overrides any attack in progress; the torch reaction
	/// in OnTriggerEnter relies on this.
	/// </summary>
	public virtual void Backdash()
	{
		AIPhase = 0;
		attackPhase = 2;
		attackTimer = 40;
	}
	
	public virtual void Animate()
	{
		// The controller writes its state into both animation children and has them animate; a
		// type 0 instance plays no clip itself.
		if (guardianSpiderType == 0)
		{
			((scrGuardianSpider) guardianObj.GetComponent(typeof(scrGuardianSpider))).AIPhase = AIPhase;
			((scrGuardianSpider) guardianObj.GetComponent(typeof(scrGuardianSpider))).attackPhase = attackPhase;
			((scrGuardianSpider) guardianObj.GetComponent(typeof(scrGuardianSpider))).Animate();
			((scrGuardianSpider) spiderObj.GetComponent(typeof(scrGuardianSpider))).AIPhase = AIPhase;
			((scrGuardianSpider) spiderObj.GetComponent(typeof(scrGuardianSpider))).attackPhase = attackPhase;
			((scrGuardianSpider) spiderObj.GetComponent(typeof(scrGuardianSpider))).Animate();
		}
		if (guardianSpiderType == 1)
		{
			// Death reuses the skull attack clip slowed to 0.2, and ClampForever keeps its last
			// pose during the fade.
			if (AIPhase == -1 && attackPhase == -1)
			{
				animation.CrossFade("Attack2");
				animation["Attack2"].speed = 0.2F;
			}
			// The dormant and idle states share the idle clip.
			if (AIPhase == 0)
			{
				if (attackPhase == -1)
				{
					animation.CrossFade("Idle");
				}
				if (attackPhase == 0)
				{
					animation.CrossFade("Idle");
				}
				if (attackPhase == 1)
				{
					animation.CrossFade("Walk");
				}
				if (attackPhase == 2)
				{
					animation.CrossFade("Backdash");
				}
			}
			if (AIPhase == 1)
			{
				if (attackPhase == 0)
				{
					animation.CrossFade("Attack1L");
				}
				if (attackPhase == 1)
				{
					animation.CrossFade("Attack1R");
				}
				if (attackPhase == 2)
				{
					animation.CrossFade("Attack2");
				}
				if (attackPhase == 3)
				{
					animation.CrossFade("Attack3");
				}
				if (attackPhase == 4)
				{
					animation.CrossFade("Grab1");
				}
				if (attackPhase == 5)
				{
					animation.CrossFade("Grab2");
				}
			}
		}
		if (guardianSpiderType == 2)
		{
			if (AIPhase == -1 && attackPhase == -1)
			{
				animation.CrossFade("Attack2Spider");
				animation["Attack2Spider"].speed = 0.2F;
			}
			if (AIPhase == 0)
			{
				if (attackPhase == -1)
				{
					animation.CrossFade("IdleSpider");
				}
				if (attackPhase == 0)
				{
					animation.CrossFade("IdleSpider");
				}
				if (attackPhase == 1)
				{
					animation.CrossFade("WalkSpider");
				}
				if (attackPhase == 2)
				{
					animation.CrossFade("BackdashSpider");
				}
			}
			if (AIPhase == 1)
			{
				if (attackPhase == 0)
				{
					animation.CrossFade("Attack1LSpider");
				}
				if (attackPhase == 1)
				{
					animation.CrossFade("Attack1RSpider");
				}
				if (attackPhase == 2)
				{
					animation.CrossFade("Attack2Spider");
				}
				if (attackPhase == 3)
				{
					animation.CrossFade("Attack3Spider");
				}
				if (attackPhase == 4)
				{
					animation.CrossFade("Grab1Spider");
				}
				if (attackPhase == 5)
				{
					animation.CrossFade("Grab2Spider");
				}
			}
		}
	}
	
	/// <summary>
	/// Silent while dormant or dead. A type 1 instance forwards to the scrGuardianSpider on its
	/// parent, which then plays the thud and dust itself; types 0 and 2 play locally with their own
	/// stepAudio.
	/// </summary>
	public virtual void PlayStepSound()
	{
		if (!(attackPhase >= 0))
		{
			return;
		}
		if (guardianSpiderType == 1)
		{
			((scrGuardianSpider) transform.parent.GetComponent(typeof(scrGuardianSpider))).PlayStepSound();
		}
		else
		{
			stepAudio.clip = sfx_thud2;
			// Pitch is randomized between 0.7 and 0.9 so repeated steps vary.
			stepAudio.pitch = Random.Range(0.7F, 0.9F);
			stepAudio.volume = 0.6F;
			stepAudio.Play();
			Instantiate(dustStrike1, transform.position + (transform.rotation * new Vector3(0, -1.2F, 0.3F)), transform.rotation);
		}
	}
	
	/// <summary>
	/// Handles two hit sources: the halberd, whose damage is scaled by the player's powMod and
	/// weaponEquip, and a torch that deals a fixed 10 and can also force a backdash.
	/// </summary>
	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.tag == "weapon" && ((Object) other.gameObject).name == "aHalberd1" && hurtTimer == 0 && AIPhase != -1)
		{
			// Base damage by weaponEquip: 2 and 2.3 deal 90, 2.2 and 2.4 deal 50, and 2.5 deals
			// 75. Any other value deals nothing but still starts the hurt window. With powMod 1.5
			// and 2.5 equipped, 75 * 1.5 = 112.5 is taken.
			float em = ((scrCrusader) playerChar.GetComponent(typeof(scrCrusader))).powMod;
			if (((scrCrusader) playerChar.GetComponent(typeof(scrCrusader))).weaponEquip == 2)
			{
				hitPoints -= 90 * em;
			}
			if (((scrCrusader) playerChar.GetComponent(typeof(scrCrusader))).weaponEquip == 2.2F)
			{
				hitPoints -= 50 * em;
			}
			if (((scrCrusader) playerChar.GetComponent(typeof(scrCrusader))).weaponEquip == 2.3F)
			{
				hitPoints -= 90 * em;
			}
			if (((scrCrusader) playerChar.GetComponent(typeof(scrCrusader))).weaponEquip == 2.4F)
			{
				hitPoints -= 50 * em;
			}
			if (((scrCrusader) playerChar.GetComponent(typeof(scrCrusader))).weaponEquip == 2.5F)
			{
				hitPoints -= 75 * em;
			}
			hurtTimer = 10;
			GameObject go = (GameObject) Instantiate(enemyHit2Prefab, other.transform.position, other.transform.rotation);
			go.transform.parent = other.transform;
			go.transform.localPosition = new Vector3(0, 0.05F, 0);
		}
		// Unlike the halberd, the torch is also ignored while attackPhase is -1.
		if (other.tag == "attackTorch" && hurtTimer == 0 && AIPhase != -1 && attackPhase != -1)
		{
			// The backdash reaction happens only when a line one unit behind the spider hits
			// nothing, so it does not retreat into an obstacle; the damage applies either way.
			if (!Physics.Linecast(transform.position, transform.position + (transform.rotation * new Vector3(0, 0, -1))))
			{
				guardianPawL.tag = "Untagged";
				guardianPawR.tag = "Untagged";
				guardianSkull.tag = "Untagged";
				spiderGrab.tag = "Untagged";
				// A held player is released facing away from the spider's heading before the
				// backdash starts.
				if (playerChar.transform.parent == spiderGrab.transform)
				{
					playerChar.transform.parent = null;
					playerChar.transform.rotation = Quaternion.Euler(0, transform.eulerAngles.y + 180, 0);
				}
				Backdash();
			}
			hitPoints -= 10;
			hurtTimer = 10;
			GameObject go2 = (GameObject) Instantiate(enemyHitFire1Prefab, other.transform.position, other.transform.rotation);
			go2.transform.parent = other.transform;
			go2.transform.localPosition = new Vector3(0, 0.1F, 0);
		}
	}
}
