/*
 * Runs the player character as a frame-by-frame state machine keyed by AIPhase and attackPhase,
 * with attackTimer counting down in frame units (rate × Time.deltaTime × 30). Each Update reads
 * input through InputCheck and DoubleTap, advances the current phase in AIRoutine, then maps the
 * phase pair to animation clips and mirrors it onto the cape in Animate; LateUpdate eases the
 * camera's field of view and settles the heel bones on the ground. ActionA, ActionB, ActionC,
 * Backdash and Block start new phases from input, while OnTriggerEnter turns contacts into GetHurt
 * calls that spend soulHealth first, then torchHealth, and switch to hurt phases. The halberd and
 * torch are tagged as weapons only inside timed windows of their swings, and carried keys live in
 * doorKeys from index 0 up to currentKey.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class scrCrusader : MonoBehaviour
{
	/// <summary>
	/// Every Move call in AIRoutine goes through this controller, and its isGrounded flag decides
	/// whether moveDir.y keeps adding gravity or is zeroed.
	/// </summary>
	public CharacterController charController;

	/// <summary>
	/// Read differently per phase: local-space input in lock-on and dash phases (passed through
	/// TransformDirection), a world-space push in block and hurt phases (moved directly), and in
	/// free movement a world point the character turns toward. Its y accumulates gravity while
	/// airborne.
	/// </summary>
	public Vector3 moveDir;

	/// <summary>
	/// Distance scale per frame unit: 0.015 walking, easing up to 0.03 running, 0.05 in push
	/// phases. Animate treats anything above 0.02 as running, and LateUpdate and PlayStepSound
	/// scale with it.
	/// </summary>
	public float moveSpeed;

	/// <summary>
	/// Turn blend for free movement; it grows 0.2 per second while moving and drops to 0 on
	/// stopping, so turns start gentle and tighten the longer the player keeps moving.
	/// </summary>
	public float lerpT;

	/// <summary>
	/// Sub-state inside AIPhase; the pair picks the branch in AIRoutine and the clip in Animate. -1
	/// is dying (or the frozen mode with AIPhase -1) and -2 is asleep.
	/// </summary>
	public int attackPhase;

	/// <summary>
	/// Top-level mode: 0 free movement, 1 lock-on and timed actions, 2 hurt, and -1 (with
	/// attackPhase -1) a frozen idle.
	/// </summary>
	public int AIPhase;

	/// <summary>
	/// Countdown in frame units: each step subtracts rate × Time.deltaTime × 30, so 30 units last
	/// one second at rate 1. Attack windows compare against it, and in free movement and lock-on
	/// idle it is the cooldown before the next action may fire.
	/// </summary>
	public float attackTimer;

	/// <summary>
	/// Set by Backdash from the stick or keys: -1 left, 1 right, 0 backward.
	/// </summary>
	public int dashDir;

	/// <summary>
	/// Immunity countdown set by GetHurt; while above 0 new hits and blocks are ignored.
	/// </summary>
	public float hurtTimer;

	/// <summary>
	/// Life value: Update clamps it to 0..1 and starts Die once it reaches 0.
	/// </summary>
	public float torchHealth;

	/// <summary>
	/// Absorbs damage before torchHealth; GetHurt clamps it to 0..powMod and the soul pickup in
	/// ActionA clamps it to 0..1.
	/// </summary>
	public float soulHealth;

	/// <summary>
	/// Divisor on every damage amount in GetHurt; PowInc raises it by 0.2.
	/// </summary>
	public float powMod;

	/// <summary>
	/// While nonzero, the direction-based inputs are off: a forward double tap no longer starts the
	/// heavy swing and pulling back with attack no longer blocks, leaving only the dedicated keys
	/// and buttons.
	/// </summary>
	public float controlMod;

	public float torchLight;

	public Light torchObjLight;

	/// <summary>
	/// Its tag becomes "attackTorch" only inside the torch swing's hit window, and its
	/// scrTorchlight receives torchHealth every frame.
	/// </summary>
	public GameObject torchObj;

	/// <summary>
	/// Faded in and out by Update through its first material's alpha; its tag is "weapon" only
	/// inside a swing's hit window.
	/// </summary>
	public GameObject halberdObj;

	/// <summary>
	/// Carries the scrCape that Animate feeds with this object's state each frame.
	/// </summary>
	public GameObject capeObj;

	/// <summary>
	/// Spawned at each damaging hit; its AudioSource is muted for strength 0 hits.
	/// </summary>
	public GameObject playerHit1Prefab;

	/// <summary>
	/// Spawned where the halberd tip strikes a collider late in a basic swing.
	/// </summary>
	public GameObject sparkStrike1;

	/// <summary>
	/// Spawned and parented to the player when a block deflects a hit.
	/// </summary>
	public GameObject blockStrike1;

	/// <summary>
	/// Spawned at a soul pickup.
	/// </summary>
	public GameObject soulBurst1;

	/// <summary>
	/// Picks the halberd swing: 2 basic, 2.3 lunging heavy, 2.2, 2.4 and 2.5 the three combo
	/// swings, and 2.1 set by Backdash and Block. It is only assigned these literals, so the exact
	/// float comparisons elsewhere match.
	/// </summary>
	public float weaponEquip;

	/// <summary>
	/// Only z is read: 1 lets Update show the halberd, 0 makes ActionA ignore lock-on attacks.
	/// </summary>
	public Vector3 haveWeapon;

	/// <summary>
	/// Found by name in Update when unset; the code expects Camera, scrMouseOrbit and scrFade on
	/// it.
	/// </summary>
	public Transform mainCamera;

	/// <summary>
	/// Update resets it to 60 each frame, phases in AIRoutine override it, and LateUpdate eases the
	/// camera toward what remains.
	/// </summary>
	public int fovTarget;

	/// <summary>
	/// The locked enemy transform, or the itemCue child of a ghost or save point while reading.
	/// </summary>
	public Transform lockonTarget;

	/// <summary>
	/// Lock-on search radius in ActionB; an existing lock breaks beyond 1.5 times this distance.
	/// </summary>
	public float enemyDist;

	/// <summary>
	/// True while the lock is held; a second lock-on press clears it, after which the target is
	/// dropped.
	/// </summary>
	public bool lockonToggle;

	/// <summary>
	/// Carried key objects, filled from index 0 up to currentKey.
	/// </summary>
	public UnityScript.Lang.Array doorKeys;

	/// <summary>
	/// Index of the newest key, with -1 meaning none (ActionA's rattle branch tests for it). AddKey
	/// pre-increments it and spending a key decrements it.
	/// </summary>
	public int currentKey;

	/// <summary>
	/// 0 by default, 1 on snow, 2 on carpet, set by the trigger handlers; it selects the footstep
	/// sound and turns off halberd sparks on snow.
	/// </summary>
	public int floorType;

	public GameObject snowStep;

	/// <summary>
	/// 0 for keyboard and mouse, 1 for gamepad; InputCheck recomputes it every frame.
	/// </summary>
	public int inputType;

	/// <summary>
	/// While true, Update skips input, AIRoutine and the pause keys.
	/// </summary>
	public bool gamePaused;

	private bool controllerCheck;

	/// <summary>
	/// Tap counters per direction (x forward, y back, z left, w right) that rise by 1 on each fresh
	/// press and decay 3 per second within 0..2; above 1 means a second tap came in time.
	/// </summary>
	public Vector4 tapInput;

	/// <summary>
	/// 1 while running; keyboard running sets it on a double tap, gamepad running follows stick
	/// deflection.
	/// </summary>
	public int runCheck;

	/// <summary>
	/// Last raw axis values (x vertical, y horizontal) used to spot fresh presses; only zero versus
	/// nonzero is tested.
	/// </summary>
	public Vector2 prevAxis;

	public AudioClip sfx_footstep1;

	public AudioClip sfx_torch1;

	public AudioClip sfx_torch2;

	public AudioClip sfx_item1;

	public AudioClip sfx_swish2;

	public AudioClip sfx_unlock1;

	/// <summary>
	/// Footstep source reused by PlayStepSound.
	/// </summary>
	public AudioSource stepAudio;

	/// <summary>
	/// Source for item, torch and unlock clips, each set up just before Play.
	/// </summary>
	public AudioSource effectAudio;

	/// <summary>
	/// Prefab instantiated per swish sound, configured through its scrEffectAudio.
	/// </summary>
	public GameObject effectAudioObj;

	/// <summary>
	/// Holds only the last spawned audio object long enough to configure it.
	/// </summary>
	private GameObject tempAudio;

	public Transform head;

	public Transform shoulderR;

	public Transform shoulderL;

	public Transform spine1;

	public Vector3 shoulderOffset;

	public scrCrusader()
	{
		// Starts empty; Main sets its length.
		doorKeys = new UnityScript.Lang.Array();
	}

	// Sets up the clips, and on Continue (SaveData 2) restores the save once the palace starts.
	public virtual void Start()
	{
		// Runs first, so every clip has its wrap mode, speed and layer before any loading happens.
		SetAnimation();
		// FindObjectOfType returns null when nothing matches, so ?? falls back to the older save
		// component; the Unity bool test then skips loading when neither exists.
		Component savePoint = (Component)(UnityEngine.Object.FindObjectOfType(typeof(scrSave)) ?? UnityEngine.Object.FindObjectOfType(typeof(scrSave_old)));
		if (savePoint)
		{
			savePoint.SendMessage("DoLoad");
		}
	}

	public virtual void SetAnimation()
	{
		// Locomotion and hold clips loop, while action clips play once and their phase timer in
		// AIRoutine decides when the action ends.
		base.animation["Blank"].wrapMode = WrapMode.Loop;
		base.animation["Idle"].wrapMode = WrapMode.Loop;
		base.animation["Walk"].wrapMode = WrapMode.Loop;
		base.animation["Run"].wrapMode = WrapMode.Loop;
		base.animation["Light"].wrapMode = WrapMode.Once;
		base.animation["UnlockDoor"].wrapMode = WrapMode.Once;
		base.animation["Hurt1"].wrapMode = WrapMode.Once;
		base.animation["Hurt2"].wrapMode = WrapMode.Once;
		base.animation["Hurt3"].wrapMode = WrapMode.Once;
		base.animation["Hurt4"].wrapMode = WrapMode.Loop;
		base.animation["StrafeD"].wrapMode = WrapMode.Loop;
		base.animation["StrafeF"].wrapMode = WrapMode.Loop;
		base.animation["StrafeL"].wrapMode = WrapMode.Loop;
		base.animation["StrafeR2"].wrapMode = WrapMode.Loop;
		base.animation["StrafeD2"].wrapMode = WrapMode.Loop;
		base.animation["StrafeF2"].wrapMode = WrapMode.Loop;
		base.animation["StrafeL2"].wrapMode = WrapMode.Loop;
		base.animation["StrafeR"].wrapMode = WrapMode.Loop;
		base.animation["AttackTorch"].wrapMode = WrapMode.Once;
		base.animation["AttackHalberd"].wrapMode = WrapMode.Once;
		base.animation["AttackHalberd3"].wrapMode = WrapMode.Once;
		base.animation["AttackHalberd4"].wrapMode = WrapMode.Once;
		base.animation["AttackHalberd5"].wrapMode = WrapMode.Once;
		base.animation["AttackHalberd6"].wrapMode = WrapMode.Once;
		base.animation["LockOn"].wrapMode = WrapMode.Loop;
		base.animation["ClosedFist"].wrapMode = WrapMode.Loop;
		base.animation["Block"].wrapMode = WrapMode.Once;
		base.animation["Backdash"].wrapMode = WrapMode.Once;
		base.animation["DashB"].wrapMode = WrapMode.Once;
		base.animation["DashL"].wrapMode = WrapMode.Once;
		base.animation["DashR"].wrapMode = WrapMode.Once;
		// ClosedFist runs on layer 20 and mixes only the two hand bones, so it overrides the hands
		// over whatever body clip plays below; Animate replays it every frame.
		base.animation["ClosedFist"].layer = 20;
		base.animation["ClosedFist"].AddMixingTransform(base.transform.Find("Armature/Master/Spine1/Shoulder_l/Arm1_l/Arm2_l/Hand1_l/Hand2_l"));
		base.animation["ClosedFist"].AddMixingTransform(base.transform.Find("Armature/Master/Spine1/Shoulder_r/Arm1_r/Arm2_r/Hand1_r/Hand2_r"));
		base.animation["UnlockDoor"].speed = 0.35f;
		base.animation["Idle"].speed = 0.7f;
		base.animation["Walk"].speed = 0.85f;
		base.animation["Run"].speed = 1.1f;
		base.animation["StrafeD"].speed = 0.7f;
		base.animation["StrafeF"].speed = 0.7f;
		base.animation["StrafeL"].speed = 0.7f;
		base.animation["StrafeR"].speed = 0.7f;
		base.animation["StrafeD2"].speed = 0.9f;
		base.animation["StrafeF2"].speed = 0.9f;
		base.animation["StrafeL2"].speed = 0.9f;
		base.animation["StrafeR2"].speed = 0.9f;
		base.animation["LockOn"].speed = 0.7f;
		base.animation["AttackTorch"].speed = 1.2f;
		base.animation["Light"].speed = 0.5f;
		base.animation["AttackHalberd"].speed = 0.6f;
		base.animation["AttackHalberd3"].speed = 1.21f;
		base.animation["AttackHalberd4"].speed = 0.6f;
		base.animation["AttackHalberd5"].speed = 1.21f;
		base.animation["AttackHalberd6"].speed = 0.96f;
		base.animation["Hurt1"].speed = 1f;
		base.animation["Hurt2"].speed = 0.5f;
		base.animation["Hurt3"].speed = 0.8f;
		base.animation["Hurt4"].speed = 0.5f;
		base.animation["Block"].speed = 1f;
		base.animation["Backdash"].speed = 1.56f;
		base.animation["DashB"].speed = 1.04f;
		base.animation["DashL"].speed = 1.04f;
		base.animation["DashR"].speed = 1.04f;
		// Stop clears anything already playing before Idle and the fist overlay start.
		base.animation.Stop();
		base.animation.Play("Idle");
		base.animation.Play("ClosedFist");
	}

	public virtual void Update()
	{
		// Kept true for comparing GameObject.active below.
		bool flag = true;
		if (mainCamera == null)
		{
			// Looked up by name once, then cached in the field.
			mainCamera = GameObject.Find("Main Camera").transform;
		}
		// Reset every frame; phases in AIRoutine overwrite it later in the same Update.
		fovTarget = 60;
		((scrTorchlight)torchObj.GetComponent(typeof(scrTorchlight))).torchHealth = torchHealth;
		// Skipped while already dying (Die sets attackPhase -1 before anything else, so only one
		// coroutine starts) and during the AIPhase 2 hurt phases; once a hurt phase ends with
		// torchHealth still at 0, this starts Die.
		if (!(torchHealth > 0) && attackPhase != -1 && AIPhase != 2)
		{
			StartCoroutine(Die());
		}
		// Clamped after the death check, so an overshooting hit still reads as 0 or less above.
		torchHealth = Mathf.Clamp(torchHealth, 0f, 1f);
		// The torch keeps a tag only during the torch swing (AIPhase 1, attackPhase 2); leaving
		// that phase untags it here on the next frame.
		if (AIPhase != 1 || attackPhase != 2)
		{
			if (torchObj.tag != "Untagged")
			{
				torchObj.tag = "Untagged";
			}
		}
		if (!(hurtTimer <= 0f))
		{
			// One unit per frame at 30 fps.
			hurtTimer -= 1f * Time.deltaTime * 30f;
		}
		// A time scale of 0 (menu) or gamePaused (sleep) stops input and phase changes, while
		// Animate below still runs so clips and the cape stay in step.
		if (!(Time.timeScale <= 0f) && !gamePaused)
		{
			InputCheck();
			DoubleTap();
			AIRoutine();
		}
		Animate();
		// Pause keys are ignored while dying, in the frozen -1 mode, and while reading (AIPhase 1,
		// attackPhase 6).
		if (!gamePaused && attackPhase != -1 && AIPhase != -1 && (AIPhase != 1 || attackPhase != 6))
		{
			if (Input.GetKeyDown(KeyCode.Escape) || Input.GetButtonDown("Start"))
			{
				// Escape or Start opens the game controller's pause mode 1: ResetInputAxes clears
				// held input so it doesn't carry into the menu, and the cursor goes back to its
				// first position.
				if (((scrGameController)GameObject.Find("GameController").GetComponent(typeof(scrGameController))).gamePaused == 0)
				{
					Input.ResetInputAxes();
					Time.timeScale = 0f;
					((scrGameController)GameObject.Find("GameController").GetComponent(typeof(scrGameController))).gamePaused = 1;
					((scrGameController)GameObject.Find("GameController").GetComponent(typeof(scrGameController))).cursorPos = new Vector2(0f, 0f);
				}
				else
				{
					// Pressed again while any pause mode is open, the same key resumes play.
					Time.timeScale = 1f;
					((scrGameController)GameObject.Find("GameController").GetComponent(typeof(scrGameController))).gamePaused = 0;
				}
			}
			if (Input.GetKeyDown(KeyCode.Tab) || Input.GetButtonDown("Select"))
			{
				// Tab or Select opens pause mode 2 unless the time controller is in time zone 6;
				// in that zone, or while already paused, the press resumes play instead.
				if (((scrGameController)GameObject.Find("GameController").GetComponent(typeof(scrGameController))).gamePaused == 0 && ((scrTimeController)GameObject.Find("TimeController").GetComponent(typeof(scrTimeController))).timeZone != 6)
				{
					Input.ResetInputAxes();
					Time.timeScale = 0f;
					((scrGameController)GameObject.Find("GameController").GetComponent(typeof(scrGameController))).gamePaused = 2;
					((scrGameController)GameObject.Find("GameController").GetComponent(typeof(scrGameController))).cursorPos = new Vector2(0f, 0f);
				}
				else
				{
					Time.timeScale = 1f;
					((scrGameController)GameObject.Find("GameController").GetComponent(typeof(scrGameController))).gamePaused = 0;
				}
			}
		}
		// With time frozen, any lock-on is dropped; if the target carries a scrGhost or scrSave,
		// StopRead is called on the matching component of its parent.
		if (Time.timeScale == 0 && lockonTarget)
		{
			if ((scrGhost)lockonTarget.GetComponent(typeof(scrGhost)))
			{
				((scrGhost)lockonTarget.transform.parent.GetComponent(typeof(scrGhost))).StopRead();
			}
			if ((scrSave)lockonTarget.GetComponent(typeof(scrSave)))
			{
				((scrSave)lockonTarget.transform.parent.GetComponent(typeof(scrSave))).StopRead();
			}
			lockonTarget = null;
		}
		// The halberd may show only in lock-on idle, a halberd or torch swing, a dash or a block,
		// in any hurt phase while a target is locked, or while dying; everywhere else it fades
		// out.
		if (AIPhase == 1 && (attackPhase == 0 || attackPhase == 1 || attackPhase == 2 || attackPhase == 4 || attackPhase == 7) || (AIPhase == 2 && lockonTarget || (AIPhase == 0 && attackPhase == -1)))
		{
			// Nothing here changes unless haveWeapon.z is 1.
			if (haveWeapon.z == 1f)
			{
				// Floor admits every variant from 2.0 to 2.5, including the 2.1 of dash and block.
				if (Mathf.Floor(weaponEquip) == 2f)
				{
					// Alpha rises 0.1 per frame unit, so a fade from 0 to 1 takes about 10 frames
					// at 30 fps.
					if (!(halberdObj.renderer.materials[0].color.a >= 1f))
					{
						Color color = halberdObj.renderer.materials[0].color;
						color.a = halberdObj.renderer.materials[0].color.a + 0.1f * Time.deltaTime * 30f;
						halberdObj.renderer.materials[0].color = color;
					}
					halberdObj.active = true;
				}
				else if (halberdObj.active == flag)
				{
					// Fading out takes the same 10 frames; the object is deactivated only once
					// alpha reaches 0.
					if (!(halberdObj.renderer.materials[0].color.a <= 0f))
					{
						Color color3 = halberdObj.renderer.materials[0].color;
						color3.a = halberdObj.renderer.materials[0].color.a - 0.1f * Time.deltaTime * 30f;
						halberdObj.renderer.materials[0].color = color3;
					}
					else
					{
						halberdObj.active = false;
					}
				}
			}
		}
		else if (halberdObj.active == flag)
		{
			if (!(halberdObj.renderer.materials[0].color.a <= 0f))
			{
				Color color5 = halberdObj.renderer.materials[0].color;
				color5.a = halberdObj.renderer.materials[0].color.a - 0.1f * Time.deltaTime * 30f;
				halberdObj.renderer.materials[0].color = color5;
			}
			else
			{
				// On a full fade outside those phases, the halberd's first child, if any, is
				// destroyed before deactivation.
				if (halberdObj.transform.childCount > 0)
				{
					UnityEngine.Object.Destroy(halberdObj.transform.GetChild(0).gameObject);
				}
				halberdObj.active = false;
			}
		}
		// The grip eases at 10 per second toward one of three local offsets: one for the 2.4 combo
		// swing, one while dying, and a default.
		if (halberdObj.active == flag)
		{
			if (AIPhase == 1 && attackPhase == 1 && weaponEquip == 2.4f)
			{
				halberdObj.transform.localPosition = Vector3.Lerp(halberdObj.transform.localPosition, new Vector3(-0.075f, -0.17f, -0.027f), Time.deltaTime * 10f);
			}
			else if (AIPhase == 0 && attackPhase == -1)
			{
				halberdObj.transform.localPosition = Vector3.Lerp(halberdObj.transform.localPosition, new Vector3(-0.09f, -0.25f, -0.05f), Time.deltaTime * 10f);
			}
			else
			{
				halberdObj.transform.localPosition = Vector3.Lerp(halberdObj.transform.localPosition, new Vector3(-0.1f, -0.3f, -0.055f), Time.deltaTime * 10f);
			}
		}
	}

	public virtual void LateUpdate()
	{
		// Eases at 5 per second toward the fovTarget left by Update.
		if (mainCamera)
		{
			((Camera)mainCamera.GetComponent(typeof(Camera))).fieldOfView = Mathf.Lerp(((Camera)mainCamera.GetComponent(typeof(Camera))).fieldOfView, fovTarget, Time.deltaTime * 5f);
			// In free movement moveDir's horizontal part holds a world point, so its normalized
			// magnitude is 1 whenever that point is off the origin; the camera's lerpT is then
			// multiplied by about 0.
			if (AIPhase == 0 && attackPhase == 0 && !(new Vector2(moveDir.x, moveDir.z).normalized.magnitude <= 0.1f))
			{
				((scrMouseOrbit)mainCamera.GetComponent(typeof(scrMouseOrbit))).lerpT *= 1f - new Vector2(moveDir.x, moveDir.z).normalized.magnitude;
			}
		}
		// Heel bones are adjusted after animation each frame so the feet rest on the ground under
		// them.
		RaycastHit hitInfo = default(RaycastHit);
		Transform transform = base.transform.Find("Armature/Master/Heel_r");
		Transform transform2 = base.transform.Find("Armature/Master/Heel_l");
		// Smoothing divisor: 1.5 when moveDir is shorter than 1, else 3 × moveSpeed / 0.015.
		// Running at 0.03 gives 6, so a heel closes one sixth of its gap per frame; walking at
		// 0.015 gives 3.
		float magnitude = moveSpeed / 0.015f;
		if (!(moveDir.magnitude >= 1f))
		{
			magnitude = 1.5f;
		}
		else
		{
			magnitude = 3f * magnitude;
		}
		// The ray starts 0.1 above the heel and reaches 0.3 down, so only ground up to 0.2 below
		// the heel pulls it; the target height is 0.05 above the hit point.
		if (Physics.Raycast(transform.position + new Vector3(0f, 0.1f, 0f), new Vector3(0f, -1f, 0f), out hitInfo, 0.3f))
		{
			Vector3 position = transform.position;
			position.y = transform.position.y + (hitInfo.point.y + 0.05f - transform.position.y) / magnitude;
			transform.position = position;
		}
		if (Physics.Raycast(transform2.position + new Vector3(0f, 0.1f, 0f), new Vector3(0f, -1f, 0f), out hitInfo, 0.3f))
		{
			Vector3 position2 = transform2.position;
			position2.y = transform2.position.y + (hitInfo.point.y + 0.05f - transform2.position.y) / magnitude;
			transform2.position = position2;
		}
	}

	public virtual void InputCheck()
	{
		// Starts as keyboard each frame; any held pad button or nonzero pad axis switches to
		// gamepad, so an idle pad reads as keyboard and the camera's scrMouseOrbit gets the same
		// value.
		inputType = 0;
		if (Input.GetButton("AButton"))
		{
			inputType = 1;
		}
		if (Input.GetButton("RBump"))
		{
			inputType = 1;
		}
		if (Input.GetButton("LBump"))
		{
			inputType = 1;
		}
		if (Input.GetButton("BButton"))
		{
			inputType = 1;
		}
		if (Input.GetButton("XButton"))
		{
			inputType = 1;
		}
		if (Input.GetButton("YButton"))
		{
			inputType = 1;
		}
		if (Input.GetAxis("Vertical2") != 0f)
		{
			inputType = 1;
		}
		if (Input.GetAxis("Vertical3") != 0f)
		{
			inputType = 1;
		}
		if (Input.GetAxis("Horizontal2") != 0f)
		{
			inputType = 1;
		}
		if (Input.GetAxis("Horizontal3") != 0f)
		{
			inputType = 1;
		}
		((scrMouseOrbit)mainCamera.GetComponent(typeof(scrMouseOrbit))).inputType = inputType;
	}

	public virtual void DoubleTap()
	{
		// A tap sets a counter near 1 and decay brings it to 0 in a third of a second, so a second
		// tap in that window lifts it above 1. Example: tap forward, wait 0.2 s (counter 0.4), tap
		// again for 1.4, and holding forward then sets runCheck.
		tapInput -= new Vector4(1f, 1f, 1f, 1f) * Time.deltaTime * 3f;
		tapInput.x = Mathf.Clamp(tapInput.x, 0f, 2f);
		tapInput.y = Mathf.Clamp(tapInput.y, 0f, 2f);
		tapInput.z = Mathf.Clamp(tapInput.z, 0f, 2f);
		tapInput.w = Mathf.Clamp(tapInput.w, 0f, 2f);
		if (inputType == 0)
		{
			// Only a raw axis at exactly ±1 after a zero on the previous frame counts, so holding
			// a key adds once.
			if (Input.GetAxisRaw("Vertical") == 1f && prevAxis.x == 0f)
			{
				tapInput.x++;
			}
			if (Input.GetAxisRaw("Vertical") == -1f && prevAxis.x == 0f)
			{
				tapInput.y++;
			}
			if (Input.GetAxisRaw("Horizontal") == -1f && prevAxis.y == 0f)
			{
				tapInput.z++;
			}
			if (Input.GetAxisRaw("Horizontal") == 1f && prevAxis.y == 0f)
			{
				tapInput.w++;
			}
			prevAxis.x = Input.GetAxisRaw("Vertical");
			prevAxis.y = Input.GetAxisRaw("Horizontal");
			// If the raw axis reads 0 while the smoothed axis is still at ±1, prevAxis stays
			// nonzero this frame so no new tap is counted; the sign stored doesn't matter because
			// only zero is tested.
			if (prevAxis.x == 0f && Input.GetAxis("Vertical") == 1f)
			{
				prevAxis.x = 1f;
			}
			if (prevAxis.x == 0f && Input.GetAxis("Vertical") == -1f)
			{
				prevAxis.x = -1f;
			}
			if (prevAxis.y == 0f && Input.GetAxis("Horizontal") == 1f)
			{
				prevAxis.y = -1f;
			}
			if (prevAxis.y == 0f && Input.GetAxis("Horizontal") == -1f)
			{
				prevAxis.y = 1f;
			}
			// Running needs a counter above 1 with the same direction still held; nothing here
			// clears runCheck on the keyboard, AIRoutine does when movement stops.
			if (!(tapInput.x <= 1f) && Input.GetAxisRaw("Vertical") == 1f)
			{
				runCheck = 1;
			}
			if (!(tapInput.y <= 1f) && Input.GetAxisRaw("Vertical") == -1f)
			{
				runCheck = 1;
			}
			if (!(tapInput.z <= 1f) && Input.GetAxisRaw("Horizontal") == -1f)
			{
				runCheck = 1;
			}
			if (!(tapInput.w <= 1f) && Input.GetAxisRaw("Horizontal") == 1f)
			{
				runCheck = 1;
			}
		}
		if (inputType == 1)
		{
			// On a pad only forward flicks past 0.2 are counted, feeding tapInput.x for ActionA's
			// heavy swing test.
			if (!(Input.GetAxisRaw("Vertical2") <= 0.2f) && prevAxis.x == 0f)
			{
				tapInput.x++;
			}
			prevAxis.x = Input.GetAxisRaw("Vertical2");
			if (prevAxis.x == 0f && !(Input.GetAxis("Vertical2") <= 0.2f))
			{
				prevAxis.x = 1f;
			}
			// Pad running is analog: either stick axis past 0.8 or total deflection past 0.7 runs,
			// anything less walks.
			if (!(Mathf.Abs(Input.GetAxisRaw("Vertical2")) <= 0.8f))
			{
				runCheck = 1;
			}
			else if (!(Mathf.Abs(Input.GetAxisRaw("Horizontal2")) <= 0.8f))
			{
				runCheck = 1;
			}
			else if (!(new Vector2(Input.GetAxisRaw("Horizontal2"), Input.GetAxisRaw("Vertical2")).magnitude <= 0.7f))
			{
				runCheck = 1;
			}
			else
			{
				runCheck = 0;
			}
		}
	}

	public virtual void AIRoutine()
	{
		// Frozen mode: no horizontal motion, gravity 0.25 per frame unit, tiny speed.
		if (AIPhase == -1 && attackPhase == -1)
		{
			moveDir.x = 0f;
			moveDir.z = 0f;
			moveSpeed = 0.01f;
			if (!charController.isGrounded)
			{
				moveDir.y -= 0.25f;
			}
			else
			{
				moveDir.y = 0f;
			}
			charController.Move(base.transform.TransformDirection(moveDir) * moveSpeed * Time.deltaTime * 30f);
		}
		if (AIPhase == 0)
		{
			// Asleep: held in place with lighter gravity; while gamePaused is true Update doesn't
			// call this method at all.
			if (attackPhase == -2)
			{
				moveDir.x = 0f;
				moveDir.z = 0f;
				moveSpeed = 0.01f;
				if (!charController.isGrounded)
				{
					moveDir.y -= 0.05f;
				}
				else
				{
					moveDir.y = 0f;
				}
				charController.Move(base.transform.TransformDirection(moveDir) * moveSpeed * Time.deltaTime * 30f);
			}
			// Dying: Die sets the timer to 2000, far more than the countdown can spend before the
			// level reloads. Master volume drops 5% per frame, so after n frames it is 0.95^n of
			// its start.
			if (attackPhase == -1)
			{
				attackTimer -= 1f * Time.deltaTime * 30f;
				if (!(attackTimer >= 0f))
				{
					attackTimer = 0f;
					attackPhase = 0;
				}
				AudioListener.volume *= 0.95f;
				moveDir.x = 0f;
				moveDir.z = 0f;
				moveSpeed = 0.01f;
				if (!charController.isGrounded)
				{
					moveDir.y -= 0.05f;
				}
				else
				{
					moveDir.y = 0f;
				}
				charController.Move(base.transform.TransformDirection(moveDir) * moveSpeed * Time.deltaTime * 30f);
			}
			if (attackPhase == 0)
			{
				// moveDir still holds last frame's value here: above 0.3 the speed eases toward
				// 0.03, otherwise it snaps back to 0.015.
				if (inputType == 0)
				{
					if (!(new Vector2(moveDir.x, moveDir.z).magnitude <= 0.3f))
					{
						moveSpeed = Mathf.Lerp(moveSpeed, 0.03f, Time.deltaTime * 5f);
					}
					else
					{
						moveSpeed = 0.015f;
					}
					// Left shift forces walking.
					if (Input.GetKey("left shift"))
					{
						moveSpeed = 0.015f;
					}
					moveDir.x = Input.GetAxis("Horizontal");
					moveDir.z = Input.GetAxis("Vertical");
				}
				if (inputType == 1)
				{
					if (!(new Vector2(moveDir.x, moveDir.z).magnitude <= 0.3f))
					{
						moveSpeed = Mathf.Lerp(moveSpeed, 0.03f, Time.deltaTime * 5f);
					}
					else
					{
						moveSpeed = 0.015f;
					}
					// A pad reaches run speed only while DoubleTap reports a full deflection.
					if (runCheck == 0)
					{
						moveSpeed = 0.015f;
					}
					moveDir.x = Input.GetAxis("Horizontal2");
					moveDir.z = Input.GetAxis("Vertical2");
				}
				// Move scale is 1.5 × speed: 0.0225 per frame unit walking, up to 0.045 running.
				float freeSpeed = 1.5f * moveSpeed;
				if (!(new Vector2(moveDir.x, moveDir.z).magnitude <= 0.1f))
				{
					// Input is turned by the camera's yaw and added to the position, giving a
					// world point one unit away in the input direction; it is stored back into
					// moveDir's x and z.
					Vector3 vector = base.transform.position + Quaternion.Euler(0f, mainCamera.transform.eulerAngles.y, 0f) * moveDir.normalized;
					moveDir.x = vector.x;
					moveDir.z = vector.z;
					// The tiny sideways offset keeps a target straight behind off the line through
					// the character, so the blended look point below never lands exactly on the
					// character's own position.
					moveDir += base.transform.rotation * new Vector3(0.0001f, 0f, 0f);
					Vector3 vector2 = base.transform.position + base.transform.rotation * new Vector3(0f, 0f, 0.01f);
					vector2.y = base.transform.position.y;
					lerpT += 0.2f * Time.deltaTime;
					// Facing turns from a point 0.01 ahead toward the target by lerpT, and the
					// move then follows the new facing, so the character arcs into turns instead
					// of strafing.
					base.transform.LookAt(Vector3.Lerp(vector2, new Vector3(moveDir.x, base.transform.position.y, moveDir.z), lerpT));
					charController.Move(base.transform.TransformDirection(new Vector3(0f, 0f, 1f)) * freeSpeed * Time.deltaTime * 30f);
				}
				else
				{
					// Stopping resets the turn blend and cancels running.
					lerpT = 0f;
					runCheck = 0;
				}
				if (!charController.isGrounded)
				{
					moveDir.y -= 0.1f;
				}
				else
				{
					moveDir.y = 0f;
				}
				// Gravity goes through a second Move scaled by the same speed.
				charController.Move(new Vector3(0f, moveDir.y, 0f) * freeSpeed * Time.deltaTime * 30f);
				// Here the timer is only a cooldown; actions fire once it reaches 0.
				if (!(attackTimer <= 0f))
				{
					attackTimer -= 1f * Time.deltaTime * 30f;
				}
				else
				{
					attackTimer = 0f;
				}
				if (inputType == 0 && !(attackTimer > 0f))
				{
					if (Input.GetMouseButtonDown(0))
					{
						ActionA();
					}
					if (Input.GetMouseButtonDown(1))
					{
						ActionB();
					}
				}
				if (inputType == 1 && !(attackTimer > 0f))
				{
					if (Input.GetButtonDown("AButton"))
					{
						ActionA();
					}
					if (Input.GetButtonDown("RBump"))
					{
						ActionB();
					}
				}
				// Returning skips the lock-on and hurt branches this frame, so a phase set by
				// ActionA or ActionB starts running next frame.
				return;
			}
			else if (attackPhase == 1)
			{
				// Walking through an opened door: forward at walk speed with FOV 50 for 40 frame
				// units, then back to free movement.
				fovTarget = 50;
				moveDir.x = 0f;
				moveDir.z = 1f;
				moveSpeed = 0.015f;
				if (!charController.isGrounded)
				{
					moveDir.y -= 0.25f;
				}
				else
				{
					moveDir.y = 0f;
				}
				charController.Move(base.transform.TransformDirection(moveDir) * moveSpeed * Time.deltaTime * 30f);
				attackTimer -= 1f * Time.deltaTime * 30f;
				if (!(attackTimer > 0f))
				{
					AIPhase = 0;
					attackPhase = 0;
					attackTimer = 0f;
				}
				// z is cleared after the move so the forward push does not remain in moveDir for
				// other readers.
				moveDir.z = 0f;
			}
		}
		if (AIPhase == 1)
		{
			if (attackPhase == 0)
			{
				// Cooldown before the next lock-on action.
				if (!(attackTimer <= 0f))
				{
					attackTimer -= 1f * Time.deltaTime * 30f;
				}
				if (lockonTarget)
				{
					// The lock breaks when the target is farther than 1.5 × enemyDist or has lost
					// its tag.
					if (!(Vector3.Distance(base.transform.position, lockonTarget.position) <= enemyDist * 1.5f))
					{
						lockonTarget = null;
					}
					else if (lockonTarget.gameObject.tag == "Untagged")
					{
						lockonTarget = null;
					}
				}
				if (inputType == 0)
				{
					if (!(new Vector2(moveDir.x, moveDir.z).magnitude <= 0.3f))
					{
						moveSpeed = Mathf.Lerp(moveSpeed, 0.03f, Time.deltaTime * 5f);
					}
					else
					{
						moveSpeed = 0.015f;
					}
					if (Input.GetMouseButtonDown(1) && !(attackTimer >= 3f))
					{
						lockonToggle = false;
					}
					// Movement input is read only while the lock is held; once released the target
					// is cleared and the no-target branch below returns to free movement.
					if (lockonToggle)
					{
						if (lockonTarget && !(attackTimer <= -5f))
						{
							moveDir.x = Input.GetAxis("Horizontal");
							moveDir.z = Input.GetAxis("Vertical");
						}
					}
					else if (!(attackTimer <= -5f))
					{
						lockonTarget = null;
					}
					// Nearly still input cancels running.
					if (!(new Vector2(moveDir.x, moveDir.z).magnitude >= 0.2f))
					{
						runCheck = 0;
					}
				}
				if (inputType == 1)
				{
					if (!(new Vector2(moveDir.x, moveDir.z).magnitude <= 0.3f))
					{
						moveSpeed = Mathf.Lerp(moveSpeed, 0.03f, Time.deltaTime * 5f);
					}
					else
					{
						moveSpeed = 0.015f;
					}
					if (runCheck == 0)
					{
						moveSpeed = 0.015f;
					}
					if (Input.GetButtonDown("RBump") && !(attackTimer >= 3f))
					{
						lockonToggle = false;
					}
					// Unlike the keyboard branch, the pad zeroes moveDir inside a 0.1 dead zone
					// instead of keeping last frame's value.
					if (lockonToggle)
					{
						if (lockonTarget && !(attackTimer <= -5f) && !(new Vector2(Input.GetAxis("Horizontal2"), Input.GetAxis("Vertical2")).magnitude <= 0.1f))
						{
							moveDir.x = Input.GetAxis("Horizontal2");
							moveDir.z = Input.GetAxis("Vertical2");
						}
						else
						{
							moveDir.x = 0f;
							moveDir.z = 0f;
						}
					}
					else if (!(attackTimer <= -5f))
					{
						lockonTarget = null;
					}
				}
				if (!charController.isGrounded)
				{
					moveDir.y -= 0.3f;
				}
				else
				{
					moveDir.y = 0f;
				}
				// Strafing moves in local space at 1.25 × speed, so walking covers 0.01875 per
				// frame unit.
				charController.Move(base.transform.TransformDirection(moveDir) * moveSpeed * 1.25f * Time.deltaTime * 30f);
				((scrMouseOrbit)mainCamera.GetComponent(typeof(scrMouseOrbit))).camWatch = lockonTarget;
				if (lockonTarget)
				{
					// FOV widens 5 per unit of distance from 45; a target 3 units away gives 60,
					// and the int cast truncates fractions.
					fovTarget = (int)(45f + 5f * Vector3.Distance(base.transform.position, lockonTarget.position));
					base.transform.LookAt(new Vector3(lockonTarget.position.x, base.transform.position.y, lockonTarget.position.z));
				}
				// Actions wait for the cooldown; Backdash returns at once so no other branch reads
				// input on that frame.
				if (!(attackTimer > 0f))
				{
					if (lockonTarget)
					{
						if (inputType == 0)
						{
							if (Input.GetMouseButtonDown(0) || Input.GetKeyDown("q") || Input.GetKeyDown("x") || Input.GetKeyDown("space"))
							{
								ActionA();
							}
							if (Input.GetMouseButtonDown(2) || Input.GetKeyDown("f"))
							{
								ActionC();
							}
							if (Input.GetKeyDown("e") || Input.GetKeyDown("left shift"))
							{
								Backdash();
								return;
							}
						}
						if (inputType == 1)
						{
							if (Input.GetButtonDown("AButton") || Input.GetButtonDown("YButton") || Input.GetButtonDown("LBump"))
							{
								ActionA();
							}
							if (Input.GetButtonDown("XButton"))
							{
								ActionC();
							}
							if (Input.GetButtonDown("BButton"))
							{
								Backdash();
								return;
							}
						}
					}
					else
					{
						// With no target the character drops back to free movement with a cooldown
						// of 5, so the same press can't fire a free-mode action at once.
						AIPhase = 0;
						attackPhase = 0;
						attackTimer = 5f;
					}
				}
			}
			if (attackPhase == 1)
			{
				((scrMouseOrbit)mainCamera.GetComponent(typeof(scrMouseOrbit))).camWatch = lockonTarget;
				// Halberd swings: motion is reset each frame and pushed forward only inside the
				// variant's lunge window.
				moveDir.x = 0f;
				moveDir.z = 0f;
				// Variant 2 lunges between 20 and 12; the heavy 2.3 lunges from its start at 40
				// down to 12.
				if (weaponEquip == 2f && !(attackTimer <= 12f) && !(attackTimer >= 20f))
				{
					moveDir.z = 1.8f;
				}
				if (weaponEquip == 2.3f && !(attackTimer <= 12f) && !(attackTimer >= 40f))
				{
					moveDir.z = 1.8f;
				}
				// The combo swings lunge in narrow windows and stop advancing within 0.7 of the
				// target.
				if (lockonTarget != null)
				{
					if (weaponEquip == 2.5f && !(attackTimer <= 16f) && !(attackTimer >= 23f) && !(Vector3.Distance(base.transform.position, lockonTarget.position) <= 0.7f))
					{
						moveDir.z = 2f;
					}
					if (weaponEquip == 2.2f && !(attackTimer <= 18f) && !(attackTimer >= 22f) && !(Vector3.Distance(base.transform.position, lockonTarget.position) <= 0.7f))
					{
						moveDir.z = 1.8f;
					}
					if (weaponEquip == 2.4f && !(attackTimer <= 18f) && !(attackTimer >= 22f) && !(Vector3.Distance(base.transform.position, lockonTarget.position) <= 0.7f))
					{
						moveDir.z = 1.8f;
					}
				}
				moveSpeed = 0.03f;
				if (!charController.isGrounded)
				{
					moveDir.y -= 0.05f;
				}
				else
				{
					moveDir.y = 0f;
				}
				charController.Move(base.transform.TransformDirection(moveDir) * moveSpeed * Time.deltaTime * 30f);
				// The decrement rate sets each swing's length: from 40, rate 1.2 lasts about 33
				// frames, 1.98 about 20, and 1.8 about 22.
				if (weaponEquip == 2f)
				{
					attackTimer -= 1.2f * Time.deltaTime * 30f;
				}
				if (weaponEquip == 2.2f)
				{
					attackTimer -= 1.98f * Time.deltaTime * 30f;
				}
				if (weaponEquip == 2.3f)
				{
					attackTimer -= 1.2f * Time.deltaTime * 30f;
				}
				if (weaponEquip == 2.4f)
				{
					attackTimer -= 1.98f * Time.deltaTime * 30f;
				}
				if (weaponEquip == 2.5f)
				{
					attackTimer -= 1.8f * Time.deltaTime * 30f;
				}
				// The character turns toward the target only during the first 10 units of a swing,
				// while the timer is above 30.
				if (!(attackTimer <= 30f) && lockonTarget != null)
				{
					base.transform.LookAt(Vector3.Lerp(base.transform.position + base.transform.rotation * new Vector3(0f, 0f, 0.2f), new Vector3(lockonTarget.position.x, base.transform.position.y, lockonTarget.transform.position.z), Time.deltaTime * 2f));
				}
				// Sounds fire when the timer enters a narrow window, then the timer is snapped to
				// the window's lower edge so they play once; for example 22.9 plays the swish and
				// becomes 22.
				if (weaponEquip == 2f || weaponEquip == 2.3f)
				{
					if (!(attackTimer >= 24f) && !(attackTimer <= 22f))
					{
						tempAudio = (GameObject)UnityEngine.Object.Instantiate(effectAudioObj, base.transform.position, base.transform.rotation);
						((scrEffectAudio)tempAudio.GetComponent(typeof(scrEffectAudio))).audioClip = sfx_swish2;
						((scrEffectAudio)tempAudio.GetComponent(typeof(scrEffectAudio))).audioParam = new Vector3(0.6f, 0.45f, 0f);
						attackTimer = 22f;
					}
				}
				if (weaponEquip == 2.2f || weaponEquip == 2.4f)
				{
					if (!(attackTimer >= 26f) && !(attackTimer <= 24f))
					{
						tempAudio = (GameObject)UnityEngine.Object.Instantiate(effectAudioObj, base.transform.position, base.transform.rotation);
						((scrEffectAudio)tempAudio.GetComponent(typeof(scrEffectAudio))).audioClip = sfx_swish2;
						((scrEffectAudio)tempAudio.GetComponent(typeof(scrEffectAudio))).audioParam = new Vector3(0.4f, 0.65f, 0f);
						attackTimer = 24f;
					}
				}
				// The 2.5 swing snaps from its 26 to 28 window down to 24.
				if (weaponEquip == 2.5f && !(attackTimer >= 28f) && !(attackTimer <= 26f))
				{
					tempAudio = (GameObject)UnityEngine.Object.Instantiate(effectAudioObj, base.transform.position, base.transform.rotation);
					((scrEffectAudio)tempAudio.GetComponent(typeof(scrEffectAudio))).audioClip = sfx_swish2;
					((scrEffectAudio)tempAudio.GetComponent(typeof(scrEffectAudio))).audioParam = new Vector3(0.4f, 0.55f, 0f);
					attackTimer = 24f;
				}
				// A finished swing returns to lock-on idle with a cooldown of 5 and resets the
				// variant to 2.
				if (!(attackTimer >= 0f))
				{
					AIPhase = 1;
					attackPhase = 0;
					attackTimer = 5f;
					weaponEquip = 2f;
					runCheck = 0;
					return;
				}
				else if (weaponEquip != 2f)
				{
					// For the combo and heavy variants the halberd counts as a weapon from 22 down
					// to 12.
					if (!(attackTimer <= 22f))
					{
						halberdObj.tag = "Untagged";
					}
					if (!(attackTimer >= 22f))
					{
						halberdObj.tag = "weapon";
					}
					if (!(attackTimer >= 12f))
					{
						halberdObj.tag = "Untagged";
					}
				}
				// Runs after the block above and overrides it: 2.3 passes both, and the net result
				// is "weapon" only from 20 down to 8, the same as variant 2.
				if (weaponEquip == 2f || weaponEquip == 2.3f)
				{
					if (!(attackTimer <= 20f))
					{
						halberdObj.tag = "Untagged";
					}
					if (!(attackTimer >= 20f))
					{
						halberdObj.tag = "weapon";
					}
					if (!(attackTimer >= 8f))
					{
						halberdObj.tag = "Untagged";
					}
				}
				// One step sound on entering the 12 to 14 window.
				if (!(attackTimer >= 14f) && !(attackTimer <= 12f))
				{
					PlayStepSound();
					attackTimer = 12f;
				}
				// From 14 down a combo swing can be cancelled: attack while pulling back
				// (controlMod 0) or a block key blocks, the dodge key backdashes, and a plain
				// attack restarts at 40 as the next swing, 2.2 then 2.4 then 2.5, which has no
				// further chain.
				if (weaponEquip == 2.2f && !(attackTimer >= 14f) && lockonTarget != null && (Input.GetMouseButtonDown(0) && !(Input.GetAxis("Vertical") >= -0.2f) && controlMod == 0f || (Input.GetButtonDown("AButton") && !(Input.GetAxis("Vertical2") >= -0.2f) && controlMod == 0f || Input.GetKeyDown("x") || Input.GetKeyDown("space") || Input.GetButtonDown("LBump"))))
				{
					Block();
					return;
				}
				if (weaponEquip == 2.2f && !(attackTimer >= 14f) && lockonTarget != null)
				{
					if (Input.GetKeyDown("e") || Input.GetButtonDown("BButton") || Input.GetKeyDown("left shift"))
					{
						Backdash();
						return;
					}
					if (Input.GetMouseButtonDown(0) || Input.GetButtonDown("AButton"))
					{
						attackTimer = 40f;
						halberdObj.tag = "Untagged";
						base.animation.Rewind("AttackHalberd5");
						weaponEquip = 2.4f;
						return;
					}
				}
				if (weaponEquip == 2.4f && !(attackTimer >= 14f) && lockonTarget != null && (Input.GetMouseButtonDown(0) && !(Input.GetAxis("Vertical") >= -0.2f) && controlMod == 0f || (Input.GetButtonDown("AButton") && !(Input.GetAxis("Vertical2") >= -0.2f) && controlMod == 0f || Input.GetKeyDown("x") || Input.GetKeyDown("space") || Input.GetButtonDown("LBump"))))
				{
					Block();
					return;
				}
				if (weaponEquip == 2.4f && !(attackTimer >= 14f) && lockonTarget != null)
				{
					if (Input.GetKeyDown("e") || Input.GetButtonDown("BButton") || Input.GetKeyDown("left shift"))
					{
						Backdash();
						return;
					}
					if (Input.GetMouseButtonDown(0) || Input.GetButtonDown("AButton"))
					{
						attackTimer = 40f;
						halberdObj.tag = "Untagged";
						base.animation.Rewind("AttackHalberd6");
						weaponEquip = 2.5f;
						return;
					}
				}
				if (weaponEquip == 2.5f && !(attackTimer >= 14f) && lockonTarget != null && (Input.GetMouseButtonDown(0) && !(Input.GetAxis("Vertical") >= -0.2f) && controlMod == 0f || (Input.GetButtonDown("AButton") && !(Input.GetAxis("Vertical2") >= -0.2f) && controlMod == 0f || Input.GetKeyDown("x") || Input.GetKeyDown("space") || Input.GetButtonDown("LBump"))))
				{
					Block();
					return;
				}
				if (weaponEquip == 2.5f && !(attackTimer >= 14f) && lockonTarget != null && (Input.GetKeyDown("e") || Input.GetButtonDown("BButton") || Input.GetKeyDown("left shift")))
				{
					Backdash();
					return;
				}
				// && binds tighter than ||, so variant 2 enters without a target and 2.3 only with
				// one.
				if (weaponEquip == 2f || weaponEquip == 2.3f && lockonTarget != null)
				{
					// Between 8 and 6, if a 0.05 sphere at the halberd tip overlaps any collider
					// and the floor is not snow, sparks spawn there and the timer snaps to 6 so it
					// happens once.
					if (!(attackTimer >= 8f) && !(attackTimer <= 6f) && floorType != 1 && floorType != 1 && Physics.CheckSphere(halberdObj.transform.TransformPoint(new Vector3(0.03f, 0.05f, 0f)), 0.05f))
					{
						attackTimer = 6f;
						UnityEngine.Object.Instantiate(sparkStrike1, halberdObj.transform.TransformPoint(new Vector3(0.03f, 0.05f, 0f)), base.transform.rotation);
					}
					// From 6 down the basic swings can also be cancelled into a block or backdash.
					if (!(attackTimer > 6f) && (Input.GetMouseButtonDown(0) && !(Input.GetAxis("Vertical") >= -0.2f) && controlMod == 0f || (Input.GetButtonDown("AButton") && !(Input.GetAxis("Vertical2") >= -0.2f) && controlMod == 0f || Input.GetKeyDown("x") || Input.GetKeyDown("space") || Input.GetButtonDown("LBump"))))
					{
						Block();
						return;
					}
					if (!(attackTimer > 6f) && (Input.GetKeyDown("e") || Input.GetButtonDown("BButton") || Input.GetKeyDown("left shift")))
					{
						Backdash();
						return;
					}
				}
			}
			// Torch swing, started by ActionC at 25 and spent at rate 1.2 (about 21 frames): it
			// lunges between 20 and 12, tags the torch "attackTorch" from 12 to 6, and plays a
			// swish at 20 to 22 and a step at 11 to 13, each snapped to play once.
			if (attackPhase == 2)
			{
				((scrMouseOrbit)mainCamera.GetComponent(typeof(scrMouseOrbit))).camWatch = lockonTarget;
				moveDir.x = 0f;
				moveDir.z = 0f;
				if (!(attackTimer >= 20f) && !(attackTimer <= 12f))
				{
					moveDir.z = 2.2f;
				}
				moveSpeed = 0.03f;
				if (!charController.isGrounded)
				{
					moveDir.y -= 0.05f;
				}
				else
				{
					moveDir.y = 0f;
				}
				charController.Move(base.transform.TransformDirection(moveDir) * moveSpeed * Time.deltaTime * 30f);
				attackTimer -= 1.2f * Time.deltaTime * 30f;
				if (!(attackTimer >= 12f))
				{
					torchObj.tag = "attackTorch";
				}
				if (!(attackTimer >= 6f))
				{
					torchObj.tag = "Untagged";
				}
				if (!(attackTimer >= 22f) && !(attackTimer <= 20f))
				{
					tempAudio = (GameObject)UnityEngine.Object.Instantiate(effectAudioObj, base.transform.position, base.transform.rotation);
					((scrEffectAudio)tempAudio.GetComponent(typeof(scrEffectAudio))).audioClip = sfx_swish2;
					((scrEffectAudio)tempAudio.GetComponent(typeof(scrEffectAudio))).audioParam = new Vector3(0.6f, 0.55f, 0f);
					attackTimer = 20f;
				}
				if (!(attackTimer >= 13f) && !(attackTimer <= 11f))
				{
					PlayStepSound();
					attackTimer = 11f;
				}
				// The end untags the torch and returns to lock-on idle with a cooldown of 5.
				if (!(attackTimer > 0f))
				{
					AIPhase = 1;
					attackPhase = 0;
					attackTimer = 5f;
					torchObj.tag = "Untagged";
				}
			}
			// Lighting a torch from ActionA: 40 frame units in place, then free movement with no
			// cooldown.
			if (attackPhase == 3)
			{
				attackTimer -= 1f * Time.deltaTime * 30f;
				if (!(attackTimer > 0f))
				{
					AIPhase = 0;
					attackPhase = 0;
					attackTimer = 0f;
				}
			}
			// Dash: facing stays on the target while moveDir eases toward -3.5 back or ±4 sideways
			// in local space, scaled by 0.03, so it peaks near 0.12 per frame unit.
			if (attackPhase == 4)
			{
				((scrMouseOrbit)mainCamera.GetComponent(typeof(scrMouseOrbit))).camWatch = lockonTarget;
				if (lockonTarget)
				{
					fovTarget = (int)(45f + 5f * Vector3.Distance(base.transform.position, lockonTarget.position));
					base.transform.LookAt(new Vector3(lockonTarget.position.x, base.transform.position.y, lockonTarget.position.z));
				}
				if (dashDir == 0)
				{
					moveDir.z = Mathf.Lerp(moveDir.z, -3.5f, Time.deltaTime * 5f);
				}
				if (dashDir == -1)
				{
					moveDir.x = Mathf.Lerp(moveDir.x, -4f, Time.deltaTime * 5f);
				}
				if (dashDir == 1)
				{
					moveDir.x = Mathf.Lerp(moveDir.x, 4f, Time.deltaTime * 5f);
				}
				moveSpeed = 0.03f;
				if (!charController.isGrounded)
				{
					moveDir.y -= 0.15f;
				}
				else
				{
					moveDir.y = 0f;
				}
				charController.Move(base.transform.TransformDirection(moveDir) * moveSpeed * Time.deltaTime * 30f);
				// From 20 at rate 1.04 the dash lasts about 19 frames and ends with a shorter
				// cooldown of 3.
				attackTimer -= 1.04f * Time.deltaTime * 30f;
				if (!(attackTimer > 0f))
				{
					AIPhase = 1;
					attackPhase = 0;
					attackTimer = 3f;
					weaponEquip = 2f;
					runCheck = 0;
					return;
				}
				else
				{
					// Step plus swish at 12 to 14 and a second step at 1 to 3.
					if (!(attackTimer >= 14f) && !(attackTimer <= 12f))
					{
						PlayStepSound();
						tempAudio = (GameObject)UnityEngine.Object.Instantiate(effectAudioObj, base.transform.position, base.transform.rotation);
						((scrEffectAudio)tempAudio.GetComponent(typeof(scrEffectAudio))).audioClip = sfx_swish2;
						((scrEffectAudio)tempAudio.GetComponent(typeof(scrEffectAudio))).audioParam = new Vector3(0.1f, 0.9f, 0f);
						attackTimer = 12f;
					}
					if (!(attackTimer >= 3f) && !(attackTimer <= 1f))
					{
						PlayStepSound();
						attackTimer = 1f;
					}
				}
				// Below 4, attack turns the dash into the first combo swing, 2.2.
				if (!(attackTimer >= 4f) && lockonTarget != null && (Input.GetMouseButtonDown(0) || Input.GetButtonDown("AButton")))
				{
					attackTimer = 40f;
					halberdObj.tag = "Untagged";
					base.animation.Rewind("AttackHalberd3");
					AIPhase = 1;
					attackPhase = 1;
					weaponEquip = 2.2f;
					return;
				}
			}
			// Unlock: still for 60 frame units, then every "lock" within 1 unit is destroyed
			// together with the key at currentKey, which drops by one per lock, and free movement
			// resumes with a cooldown of 10.
			if (attackPhase == 5)
			{
				moveDir.x = 0f;
				moveDir.z = 0f;
				if (!charController.isGrounded)
				{
					moveDir.y -= 0.05f;
				}
				else
				{
					moveDir.y = 0f;
				}
				charController.Move(base.transform.TransformDirection(moveDir) * moveSpeed * Time.deltaTime * 30f);
				attackTimer -= 1f * Time.deltaTime * 30f;
				if (!(attackTimer > 0f))
				{
					AIPhase = 0;
					attackPhase = 0;
					attackTimer = 10f;
					int num = 0;
					GameObject[] array = GameObject.FindGameObjectsWithTag("lock");
					int num2 = array.Length;
					while (num < num2)
					{
						if (!(Vector3.Distance(array[num].transform.position, base.transform.position) >= 1f))
						{
							UnityEngine.Object.Destroy(array[num]);
							// doorKeys holds untyped elements, so each is cast or coerced to a
							// Unity object before Destroy.
							object obj = doorKeys[currentKey];
							UnityEngine.Object obj2;
							if (!((obj2 = obj as UnityEngine.Object) != null))
							{
								obj2 = RuntimeServices.Coerce(obj, typeof(UnityEngine.Object)) as UnityEngine.Object;
							}
							UnityEngine.Object.Destroy(obj2);
							currentKey--;
						}
						num++;
					}
					effectAudio.clip = sfx_unlock1;
					effectAudio.volume = 0.5f;
					effectAudio.pitch = 1f;
					effectAudio.Play();
				}
			}
			// Reading: the player stands still facing the ghost or save point.
			if (attackPhase == 6)
			{
				moveDir.x = 0f;
				moveDir.z = 0f;
				attackTimer -= 1f * Time.deltaTime * 30f;
				if (inputType == 0)
				{
					if (Input.GetMouseButtonDown(1) && !(attackTimer >= 3f))
					{
						lockonToggle = false;
					}
					if (lockonToggle)
					{
						if (lockonTarget)
						{
							// FOV grows 15 per unit from 45, so a cue 1 unit away gives 60.
							fovTarget = (int)(45f + 15f * Vector3.Distance(base.transform.position, lockonTarget.position));
							moveSpeed = 0.01f;
						}
					}
					else if (lockonTarget.transform.parent)
					{
						// On release, StopRead is called on whichever reader the cue's parent has,
						// and the target is cleared in every branch.
						if ((scrGhost)lockonTarget.transform.parent.GetComponent(typeof(scrGhost)))
						{
							((scrGhost)lockonTarget.transform.parent.GetComponent(typeof(scrGhost))).StopRead();
							lockonTarget = null;
						}
						else if ((scrSave)lockonTarget.transform.parent.GetComponent(typeof(scrSave)))
						{
							((scrSave)lockonTarget.transform.parent.GetComponent(typeof(scrSave))).StopRead();
							lockonTarget = null;
						}
						else
						{
							lockonTarget = null;
						}
					}
					else if (lockonTarget)
					{
						lockonTarget = null;
					}
				}
				if (inputType == 1)
				{
					if (Input.GetButtonDown("RBump") && !(attackTimer >= 3f))
					{
						lockonToggle = false;
					}
					if (lockonToggle)
					{
						if (lockonTarget)
						{
							fovTarget = (int)(45f + 15f * Vector3.Distance(base.transform.position, lockonTarget.position));
							moveSpeed = 0.01f;
						}
					}
					else if (lockonTarget.transform.parent)
					{
						if ((scrGhost)lockonTarget.transform.parent.GetComponent(typeof(scrGhost)))
						{
							((scrGhost)lockonTarget.transform.parent.GetComponent(typeof(scrGhost))).StopRead();
							lockonTarget = null;
						}
						else if ((scrSave)lockonTarget.transform.parent.GetComponent(typeof(scrSave)))
						{
							((scrSave)lockonTarget.transform.parent.GetComponent(typeof(scrSave))).StopRead();
							lockonTarget = null;
						}
						else
						{
							lockonTarget = null;
						}
					}
					else if (lockonTarget)
					{
						lockonTarget = null;
					}
				}
				if (!charController.isGrounded)
				{
					moveDir.y -= 0.05f;
				}
				else
				{
					moveDir.y = 0f;
				}
				charController.Move(base.transform.TransformDirection(moveDir) * moveSpeed * Time.deltaTime * 30f);
				// With a target the character turns slowly toward it; once cleared it returns to
				// free movement with a cooldown of 5 and the camera stops watching.
				if (lockonTarget)
				{
					base.transform.LookAt(Vector3.Lerp(base.transform.position + base.transform.rotation * new Vector3(0f, 0f, 0.5f), new Vector3(lockonTarget.position.x, base.transform.position.y, lockonTarget.position.z), Time.deltaTime * 3f));
					((scrMouseOrbit)mainCamera.GetComponent(typeof(scrMouseOrbit))).camWatch = lockonTarget;
				}
				else
				{
					AIPhase = 0;
					attackPhase = 0;
					attackTimer = 5f;
					((scrMouseOrbit)mainCamera.GetComponent(typeof(scrMouseOrbit))).camWatch = null;
				}
			}
			// Block: moveDir is the world-space push from GetHurt (length 2 away from the enemy),
			// moved without TransformDirection at 0.05, so the first frame pushes 0.1 and it
			// decays at 5 per second over 10 frame units.
			if (attackPhase == 7)
			{
				moveDir.x = Mathf.Lerp(moveDir.x, 0f, Time.deltaTime * 5f);
				moveDir.z = Mathf.Lerp(moveDir.z, 0f, Time.deltaTime * 5f);
				moveSpeed = 0.05f;
				if (!charController.isGrounded)
				{
					moveDir.y -= 0.05f;
				}
				else
				{
					moveDir.y = 0f;
				}
				charController.Move(moveDir * moveSpeed * Time.deltaTime * 30f);
				attackTimer -= 1f * Time.deltaTime * 30f;
				if (!(attackTimer > 0f))
				{
					AIPhase = 1;
					attackPhase = 0;
					attackTimer = 5f;
					weaponEquip = 2f;
					runCheck = 0;
				}
				((scrMouseOrbit)mainCamera.GetComponent(typeof(scrMouseOrbit))).camWatch = lockonTarget;
			}
		}
		if (AIPhase == 2)
		{
			// Running is cancelled in every hurt phase.
			runCheck = 0;
			// Stagger: 10 units with moveDir zeroed by GetHurt; it ends in free movement, or in
			// lock-on if the target is still held.
			if (attackPhase == 0)
			{
				moveSpeed = 0.05f;
				if (!charController.isGrounded)
				{
					moveDir.y -= 0.05f;
				}
				else
				{
					moveDir.y = 0f;
				}
				charController.Move(moveDir * moveSpeed * Time.deltaTime * 30f);
				attackTimer -= 1f * Time.deltaTime * 30f;
				if (!(attackTimer > 0f))
				{
					AIPhase = 0;
					attackPhase = 0;
					attackTimer = 0f;
					moveDir = Vector3.zero;
				}
				if (lockonTarget != null && lockonToggle)
				{
					((scrMouseOrbit)mainCamera.GetComponent(typeof(scrMouseOrbit))).camWatch = lockonTarget;
					if (!(attackTimer > 0f))
					{
						AIPhase = 1;
						attackPhase = 0;
					}
				}
			}
			// Knockback: GetHurt sets moveDir to a unit vector away from the enemy, so it moves
			// 0.05 per frame unit at full strength until the timer drops below 32, then eases off
			// for the rest of its 35 units.
			if (attackPhase == 1)
			{
				if (!(attackTimer >= 32f))
				{
					moveDir.x = Mathf.Lerp(moveDir.x, 0f, Time.deltaTime * 5f);
					moveDir.z = Mathf.Lerp(moveDir.z, 0f, Time.deltaTime * 5f);
				}
				moveSpeed = 0.05f;
				if (!charController.isGrounded)
				{
					moveDir.y -= 0.05f;
				}
				else
				{
					moveDir.y = 0f;
				}
				charController.Move(moveDir * moveSpeed * Time.deltaTime * 30f);
				attackTimer -= 1f * Time.deltaTime * 30f;
				if (!(attackTimer > 0f))
				{
					AIPhase = 0;
					attackPhase = 0;
					attackTimer = 0f;
					moveDir.x = 0f;
					moveDir.z = 0f;
					moveSpeed = 0f;
				}
				if (lockonTarget != null && lockonToggle)
				{
					((scrMouseOrbit)mainCamera.GetComponent(typeof(scrMouseOrbit))).camWatch = lockonTarget;
					if (!(attackTimer > 0f))
					{
						AIPhase = 1;
						attackPhase = 0;
						moveDir.x = 0f;
						moveDir.z = 0f;
						moveSpeed = 0f;
					}
				}
			}
			// When this countdown ends Die starts; Update itself does not start Die while AIPhase
			// is 2.
			if (attackPhase == 2)
			{
				attackTimer -= 1f * Time.deltaTime * 30f;
				if (!(attackTimer > 0f))
				{
					StartCoroutine(Die());
				}
			}
			// Grabbed: lock and motion are cleared every frame, and nothing in this method leaves
			// the phase.
			if (attackPhase == 3)
			{
				lockonToggle = false;
				lockonTarget = null;
				moveDir = Vector3.zero;
			}
		}
	}

	public virtual void ActionA()
	{
		Vector3 position = default(Vector3);
		// In free movement ActionA tries a door, then an item, then a torch; a match sets a new
		// phase, so the later free-mode checks in this method fail.
		if (AIPhase == 0 && attackPhase == 0)
		{
			int num = 0;
			GameObject[] array = GameObject.FindGameObjectsWithTag("door");
			int num2 = array.Length;
			while (num < num2)
			{
				if (!(Vector3.Distance(array[num].transform.position, base.transform.position) >= 1.2f))
				{
					position = array[num].transform.position;
					position.y = base.transform.position.y;
					// A door counts when it is within 1.2 units and, at the player's height,
					// within 0.2 of a point 0.2 ahead, so the player must face it closely; open
					// doors are skipped.
					if (!(Vector3.Distance(position, base.transform.position + base.transform.rotation * new Vector3(0f, 0f, 0.2f)) >= 0.2f) && ((scrDoor)array[num].GetComponent(typeof(scrDoor))).doorOpen == 0)
					{
						int lockCount = 0;
						GameObject gameObject = null;
						// The enumerator yields untyped objects, so each is cast or coerced to
						// GameObject.
						IEnumerator enumerator = GameObject.FindGameObjectsWithTag("lock").GetEnumerator();
						while (enumerator.MoveNext())
						{
							object obj = enumerator.Current;
							GameObject gameObject2;
							if (!((gameObject2 = obj as GameObject) != null))
							{
								gameObject2 = RuntimeServices.Coerce(obj, typeof(GameObject)) as GameObject;
							}
							gameObject = gameObject2;
							if (!(Vector3.Distance(gameObject.transform.position, base.transform.position) >= 1f))
							{
								lockCount++;
							}
						}
						IEnumerator enumerator2 = GameObject.FindGameObjectsWithTag("lock2").GetEnumerator();
						while (enumerator2.MoveNext())
						{
							object obj2 = enumerator2.Current;
							GameObject gameObject3;
							if (!((gameObject3 = obj2 as GameObject) != null))
							{
								gameObject3 = RuntimeServices.Coerce(obj2, typeof(GameObject)) as GameObject;
							}
							gameObject = gameObject3;
							if (!(Vector3.Distance(gameObject.transform.position, base.transform.position) >= 1f))
							{
								lockCount = 10;
							}
						}
						// lockCount is the number of "lock" objects within 1 unit, and one key is spent
						// per lock. Any "lock2" nearby forces lockCount to 10, which needs ten keys.
						// Pickups stop at three keys, so that branch can never be reached. With no
						// locks at all, the door opens directly in the branch below.
						if (lockCount > 0 && currentKey + 1 >= lockCount)
						{
							// Enough keys: the unlock phase runs for 60 units facing the door, and
							// the key at currentKey moves to the left hand in a fixed pose; phase
							// 5 in AIRoutine destroys it at the end.
							AIPhase = 1;
							attackPhase = 5;
							attackTimer = 60f;
							moveDir = Vector3.zero;
							position = array[num].transform.position;
							position.y = base.transform.position.y;
							base.transform.LookAt(position);
							Transform transform = base.transform.Find("Armature/Master/Spine1/Shoulder_l/Arm1_l/Arm2_l/Hand1_l");
							object obj3 = doorKeys[currentKey];
							object property = UnityRuntimeServices.GetProperty(obj3, "transform");
							RuntimeServices.SetProperty(property, "parent", transform);
							UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[] { new UnityRuntimeServices.MemberValueTypeChange(obj3, "transform", property) });
							Vector3 vector = new Vector3(-0.04f, 0f, -0.01f);
							object obj4 = doorKeys[currentKey];
							object property2 = UnityRuntimeServices.GetProperty(obj4, "transform");
							RuntimeServices.SetProperty(property2, "localPosition", vector);
							UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[] { new UnityRuntimeServices.MemberValueTypeChange(obj4, "transform", property2) });
							Vector3 vector2 = new Vector3(0f, 180f, 90f);
							object obj5 = doorKeys[currentKey];
							object property3 = UnityRuntimeServices.GetProperty(obj5, "transform");
							RuntimeServices.SetProperty(property3, "localEulerAngles", vector2);
							UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[] { new UnityRuntimeServices.MemberValueTypeChange(obj5, "transform", property3) });
							return;
						}
						else if (lockCount == 0)
						{
							// No locks: the door opens and the player walks through (phase 0/1).
							// The door loop goes on without returning, but attackPhase 1 makes the
							// item and torch checks below fail.
							AIPhase = 0;
							attackPhase = 1;
							attackTimer = 40f;
							moveDir = Vector3.zero;
							((scrDoor)array[num].GetComponent(typeof(scrDoor))).OpenDoor(false);
						}
						else if (currentKey == -1)
						{
							((AudioSource)array[num].GetComponent(typeof(AudioSource))).PlayOneShot(((scrDoor)array[num].GetComponent(typeof(scrDoor))).sfx_door3, 0.1f);
							return;
						}
						else if (lockCount != 0)
						{
							((AudioSource)array[num].GetComponent(typeof(AudioSource))).PlayOneShot(((scrDoor)array[num].GetComponent(typeof(scrDoor))).sfx_door3, 0.1f);
							return;
						}
					}
				}
				num++;
			}
		}
		if (AIPhase == 0 && attackPhase == 0)
		{
			int num4 = 0;
			GameObject[] array2 = GameObject.FindGameObjectsWithTag("item");
			int num5 = array2.Length;
			while (num4 < num5)
			{
				Vector3 vector3 = default(Vector3);
				vector3 = array2[num4].transform.position;
				vector3.y = base.transform.position.y;
				// Item test: within 0.3 of a point 0.3 ahead at the player's height, and within 1
				// unit in full 3D.
				if (!(Vector3.Distance(vector3, base.transform.position + base.transform.rotation * new Vector3(0f, 0f, 0.3f)) >= 0.3f) && !(Vector3.Distance(array2[num4].transform.position, base.transform.position) >= 1f))
				{
					// Keys are picked up only while currentKey is below 2, so at most indices 0 to
					// 2 fill.
					if (array2[num4].transform.Find("aKey") && currentKey < 2)
					{
						AddKey(array2[num4].transform.Find("aKey").gameObject);
						UnityEngine.Object.Destroy(array2[num4]);
						effectAudio.clip = sfx_item1;
						effectAudio.volume = 0.6f;
						effectAudio.pitch = 1f;
						effectAudio.Play();
						return;
					}
					// Souls only while soulHealth is below 1; adding 0.5 clamps at 1, so 0.8
					// becomes 1.
					if (array2[num4].transform.Find("aSoul") && !(soulHealth >= 1f))
					{
						UnityEngine.Object.Instantiate(soulBurst1, array2[num4].transform.position, base.transform.rotation);
						UnityEngine.Object.Destroy(array2[num4]);
						soulHealth += 0.5f;
						soulHealth = Mathf.Clamp(soulHealth, 0f, 1f);
						effectAudio.clip = sfx_item1;
						effectAudio.volume = 0.6f;
						effectAudio.pitch = 1f;
						effectAudio.Play();
						return;
					}
				}
				num4++;
			}
		}
		if (AIPhase == 0 && attackPhase == 0)
		{
			int num6 = 0;
			GameObject[] array3 = GameObject.FindGameObjectsWithTag("torch");
			int num7 = array3.Length;
			while (num6 < num7)
			{
				Vector3 vector4 = array3[num6].transform.position;
				vector4.y = base.transform.position.y;
				// Torch test: within 1 unit and within 0.3 of the point 0.3 ahead, both at the
				// player's height.
				if (!(Vector3.Distance(base.transform.position, vector4) >= 1f) && !(Vector3.Distance(vector4, base.transform.position + base.transform.rotation * new Vector3(0f, 0f, 0.3f)) >= 0.3f))
				{
					// An unlit candle lights, adds 0.3 to torchHealth (Update clamps it to 1),
					// removes the cue and starts the 40-unit lighting phase.
					if (array3[num6].transform.Find("CandleA") && !array3[num6].transform.Find("CandleA").active)
					{
						base.transform.LookAt(vector4);
						AIPhase = 1;
						attackPhase = 3;
						moveDir = Vector3.zero;
						attackTimer = 40f;
						array3[num6].transform.Find("CandleA").active = true;
						UnityEngine.Object.Destroy(array3[num6].transform.Find("itemCue").gameObject);
						torchHealth += 0.3f;
						effectAudio.clip = sfx_torch2;
						effectAudio.volume = 1f;
						effectAudio.pitch = 1f;
						effectAudio.Play();
						return;
					}
					// The other torch kind lights the same way but restores no health.
					if (array3[num6].transform.Find("FireCueStart") && !array3[num6].transform.Find("FireCueStart").active)
					{
						base.transform.LookAt(vector4);
						AIPhase = 1;
						attackPhase = 3;
						moveDir = Vector3.zero;
						attackTimer = 40f;
						array3[num6].transform.Find("FireCueStart").active = true;
						UnityEngine.Object.Destroy(array3[num6].transform.Find("itemCue").gameObject);
						effectAudio.clip = sfx_torch2;
						effectAudio.volume = 1f;
						effectAudio.pitch = 1f;
						effectAudio.Play();
						return;
					}
				}
				num6++;
			}
		}
		// Lock-on attacks; AIRoutine calls ActionA here only with a target set, which the distance
		// check below relies on.
		if (AIPhase == 1 && attackPhase == 0)
		{
			if (haveWeapon.z == 0f)
			{
				return;
			}
			// Heavy swing: a recent forward double tap (tapInput.x above 0.7) with controlMod 0,
			// or q or Y, unless a dodge or block key went down the same frame. Beyond 1.5 units it
			// becomes the lunging 2.3; nearer it keeps the variant 2 that ending phases leave.
			if (!(tapInput.x <= 0.7f) && controlMod == 0f || Input.GetKeyDown("q") || Input.GetButtonDown("YButton"))
			{
				if (!Input.GetButtonDown("LBump") && !Input.GetButtonDown("BButton") && !Input.GetKeyDown("e") && !Input.GetKeyDown("x") && !Input.GetKeyDown("space"))
				{
					attackTimer = 40f;
					halberdObj.tag = "Untagged";
					base.animation.Rewind("AttackHalberd");
					base.animation.Rewind("AttackHalberd4");
					AIPhase = 1;
					attackPhase = 1;
					if (!(Vector3.Distance(base.transform.position, lockonTarget.position) <= 1.5f))
					{
						weaponEquip = 2.3f;
					}
					return;
				}
			}
			// Otherwise the dodge key backdashes, pulling back or a block key blocks, and anything
			// else starts the first combo swing, 2.2.
			if (Input.GetKeyDown("e") || Input.GetButtonDown("BButton"))
			{
				Backdash();
			}
			else if ((Input.GetAxis("Vertical") < -0.2f || !(Input.GetAxis("Vertical2") >= -0.2f)) && controlMod == 0f || Input.GetKeyDown("x") || Input.GetKeyDown("space") || Input.GetButtonDown("LBump"))
			{
				moveDir = Vector3.zero;
				Block();
			}
			else
			{
				attackTimer = 40f;
				halberdObj.tag = "Untagged";
				base.animation.Rewind("AttackHalberd3");
				AIPhase = 1;
				attackPhase = 1;
				weaponEquip = 2.2f;
			}
		}
	}

	/// <summary>
	/// The lock-on button in free movement. A ghost or save point tagged "item" is read when its
	/// "itemCue" child passes the item test (within 1 unit, and within 0.3 of a point 0.3 ahead):
	/// the cue becomes the target, so phase 6 finds the reader on its parent. Otherwise the nearest
	/// object tagged "enemy" within enemyDist is locked on. A timer of 5 keeps the same press from
	/// releasing either at once.
	/// </summary>
	public virtual void ActionB()
	{
		int num = 0;
		GameObject[] array = GameObject.FindGameObjectsWithTag("item");
		int num2 = array.Length;
		while (num < num2)
		{
			Transform transform = array[num].transform.Find("itemCue");
			if (transform && (array[num].GetComponent(typeof(scrGhost)) || array[num].GetComponent(typeof(scrSave)) || array[num].GetComponent(typeof(scrSave_old))))
			{
				Vector3 position = transform.position;
				position.y = base.transform.position.y;
				if (!(Vector3.Distance(position, base.transform.position + base.transform.rotation * new Vector3(0f, 0f, 0.3f)) >= 0.3f) && !(Vector3.Distance(transform.position, base.transform.position) >= 1f))
				{
					lockonTarget = transform;
					lockonToggle = true;
					AIPhase = 1;
					attackPhase = 6;
					attackTimer = 5f;
					moveDir = Vector3.zero;
					// The first reader found on the item gets StartRead, checked as ghost, then
					// save, then old save.
					if ((scrGhost)array[num].GetComponent(typeof(scrGhost)))
					{
						((scrGhost)array[num].GetComponent(typeof(scrGhost))).StartRead();
					}
					else if ((scrSave)array[num].GetComponent(typeof(scrSave)))
					{
						((scrSave)array[num].GetComponent(typeof(scrSave))).StartRead();
					}
					else
					{
						((scrSave_old)array[num].GetComponent(typeof(scrSave_old))).StartRead();
					}
					return;
				}
			}
			num++;
		}
		Transform transform2 = null;
		// num3 starts at enemyDist and shrinks to each closer hit, so transform2 ends as the
		// nearest enemy strictly inside that radius.
		float num3 = enemyDist;
		GameObject[] array2 = GameObject.FindGameObjectsWithTag("enemy");
		for (num = 0; num < array2.Length; num++)
		{
			if (!(Vector3.Distance(array2[num].transform.position, base.transform.position) >= num3))
			{
				num3 = Vector3.Distance(array2[num].transform.position, base.transform.position);
				transform2 = array2[num].transform;
			}
		}
		// With no enemy in range the state is left unchanged.
		if (transform2)
		{
			lockonTarget = transform2;
			lockonToggle = true;
			AIPhase = 1;
			attackPhase = 0;
			attackTimer = 5f;
			moveDir = Vector3.zero;
		}
	}

	public virtual void ActionC()
	{
		// Only from lock-on idle; AIRoutine calls this with a target held and the cooldown spent.
		if (AIPhase == 1 && attackPhase == 0)
		{
			effectAudio.clip = sfx_torch1;
			effectAudio.volume = 0.5f;
			effectAudio.pitch = 1f;
			effectAudio.Play();
			AIPhase = 1;
			attackPhase = 2;
			attackTimer = 25f;
			torchObj.tag = "Untagged";
			base.animation.Rewind("AttackTorch");
		}
	}

	public virtual IEnumerator Die()
	{
		// attackPhase -1 is set before the yield, and Update doesn't start Die while it is -1.
		torchHealth = 0f;
		// WaitForSeconds counts scaled time, so at half speed the 2.2 seconds last 4.4 real
		// seconds while the fade runs.
		Time.timeScale = 0.5f;
		((scrFade)mainCamera.GetComponent(typeof(scrFade))).fadeOut();
		weaponEquip = 2f;
		attackPhase = -1;
		AIPhase = 0;
		// The dying countdown spends about 66 units over those 4.4 seconds, so 2000 lets the
		// reload come first.
		attackTimer = 2000f;
		yield return new WaitForSeconds(2.2f);
		// Time scale is restored before and after reloading the current level.
		Time.timeScale = 1f;
		Debug.Log("Loaded level: " + Application.loadedLevel);
		Application.LoadLevel(Application.loadedLevel);
		Time.timeScale = 1f;
	}

	public virtual void FallAsleep()
	{
		// gamePaused true stops InputCheck and AIRoutine in Update, so the character holds Idle
		// with no gravity steps; this class does not set gamePaused back to false.
		AIPhase = 0;
		attackPhase = -2;
		attackTimer = 0f;
		moveDir = Vector3.zero;
		torchObj.tag = "Untagged";
		halberdObj.tag = "Untagged";
		lockonTarget = null;
		lockonToggle = false;
		gamePaused = true;
		Debug.Log("fall asleep");
	}

	/// <summary>
	/// A cutscene NPC's blow, started every frame by scrCutsceneEvent scenes 3 and 4: an
	/// unblockable stagger (strength 1, damage 0.21) through GetHurt, skipped while the player is
	/// still in a hurt phase. A player held asleep by the scene keeps the stagger until the next
	/// stage's FallAsleep, so each stage lands one blow.
	/// </summary>
	public virtual IEnumerator AttackMe()
	{
		if (AIPhase != 2)
		{
			GetHurt(0.21f, base.transform, 1, true);
		}
		yield break;
	}

	public virtual void Backdash()
	{
		AIPhase = 1;
		attackPhase = 4;
		attackTimer = 20f;
		halberdObj.tag = "Untagged";
		base.animation.Rewind("Backdash");
		base.animation.Rewind("DashB");
		base.animation.Rewind("DashL");
		base.animation.Rewind("DashR");
		// 2.1 matches none of the swing variants, so swing-specific branches stay quiet, while its
		// floor of 2 keeps the halberd visible.
		weaponEquip = 2.1f;
		// Direction comes from the keyboard or the pad past 0.35; left is tested first, and no
		// sideways input means backward.
		if (Input.GetAxis("Horizontal") < -0.35f || !(Input.GetAxis("Horizontal2") >= -0.35f))
		{
			dashDir = -1;
		}
		else if (Input.GetAxis("Horizontal") > 0.35f || !(Input.GetAxis("Horizontal2") <= 0.35f))
		{
			dashDir = 1;
		}
		else
		{
			dashDir = 0;
		}
		moveDir.z = 0f;
		moveDir.x = 0f;
	}

	public virtual void Block()
	{
		// Ten frame units; GetHurt calls this again on every deflected hit, restarting the timer.
		AIPhase = 1;
		attackPhase = 7;
		attackTimer = 10f;
		halberdObj.tag = "Untagged";
		base.animation.Rewind("Block");
		weaponEquip = 2.1f;
		moveDir.z = 0f;
		moveDir.x = 0f;
	}

	public virtual void PowInc()
	{
		// From 1 to 1.2, for example, a 0.21 hit on torchHealth costs 0.175.
		powMod += 0.2f;
	}

	public virtual void Animate()
	{
		((scrCape)capeObj.GetComponent(typeof(scrCape))).AIPhase = AIPhase;
		((scrCape)capeObj.GetComponent(typeof(scrCape))).attackPhase = attackPhase;
		((scrCape)capeObj.GetComponent(typeof(scrCape))).moveDir = moveDir;
		((scrCape)capeObj.GetComponent(typeof(scrCape))).moveSpeed = moveSpeed;
		((scrCape)capeObj.GetComponent(typeof(scrCape))).attackTimer = attackTimer;
		((scrCape)capeObj.GetComponent(typeof(scrCape))).weaponEquip = weaponEquip;
		((scrCape)capeObj.GetComponent(typeof(scrCape))).dashDir = dashDir;
		((scrCape)capeObj.GetComponent(typeof(scrCape))).Animate();
		// The cape, updated just above, mirrors the same state fields this method reads.
		if (AIPhase == -1 && attackPhase == -1)
		{
			base.animation.CrossFade("Idle");
		}
		if (AIPhase == 0)
		{
			if (attackPhase == -2)
			{
				base.animation.CrossFade("Idle");
			}
			if (attackPhase == -1)
			{
				base.animation.CrossFade("Hurt3", 1.1f);
			}
			// Idle below 0.1 horizontal magnitude, Run above speed 0.02, Walk otherwise.
			if (attackPhase == 0)
			{
				if (!(new Vector2(moveDir.x, moveDir.z).magnitude >= 0.1f))
				{
					base.animation.CrossFade("Idle");
				}
				else if (!(moveSpeed <= 0.02f))
				{
					base.animation.CrossFade("Run");
				}
				else
				{
					base.animation.CrossFade("Walk");
				}
			}
			if (attackPhase == 1)
			{
				base.animation.CrossFade("Walk");
			}
		}
		if (AIPhase == 1)
		{
			if (attackPhase == 0)
			{
				base.animation.CrossFade("LockOn");
				// Strafe clips follow moveDir's local signs, and the later CrossFade in a frame
				// wins, so diagonal input plays a sideways clip; the faster clips with suffix 2
				// play above speed 0.02.
				if (!(new Vector2(moveDir.x, moveDir.z).magnitude <= 0.1f))
				{
					if (!(moveSpeed <= 0.02f))
					{
						if (!(moveDir.z >= 0f))
						{
							base.animation.CrossFade("StrafeD2");
						}
						if (!(moveDir.z <= 0f))
						{
							base.animation.CrossFade("StrafeF2");
						}
						if (!(moveDir.x <= 0f))
						{
							base.animation.CrossFade("StrafeL2");
						}
						if (!(moveDir.x >= 0f))
						{
							base.animation.CrossFade("StrafeR2");
						}
					}
					else
					{
						if (!(moveDir.z >= 0f))
						{
							base.animation.CrossFade("StrafeD");
						}
						if (!(moveDir.z <= 0f))
						{
							base.animation.CrossFade("StrafeF");
						}
						if (!(moveDir.x <= 0f))
						{
							base.animation.CrossFade("StrafeL");
						}
						if (!(moveDir.x >= 0f))
						{
							base.animation.CrossFade("StrafeR");
						}
					}
				}
			}
			// One clip per weaponEquip swing variant; 2.1 matches none here.
			if (attackPhase == 1)
			{
				if (weaponEquip == 2f)
				{
					base.animation.CrossFade("AttackHalberd");
				}
				if (weaponEquip == 2.2f)
				{
					base.animation.CrossFade("AttackHalberd3");
				}
				if (weaponEquip == 2.3f)
				{
					base.animation.CrossFade("AttackHalberd4");
				}
				if (weaponEquip == 2.4f)
				{
					base.animation.CrossFade("AttackHalberd5");
				}
				if (weaponEquip == 2.5f)
				{
					base.animation.CrossFade("AttackHalberd6");
				}
			}
			if (attackPhase == 2)
			{
				base.animation.CrossFade("AttackTorch");
			}
			if (attackPhase == 3)
			{
				base.animation.CrossFade("Light");
			}
			if (attackPhase == 4)
			{
				if (dashDir == 0)
				{
					base.animation.CrossFade("DashB");
				}
				if (dashDir == -1)
				{
					base.animation.CrossFade("DashL");
				}
				if (dashDir == 1)
				{
					base.animation.CrossFade("DashR");
				}
			}
			if (attackPhase == 5)
			{
				base.animation.CrossFade("UnlockDoor");
			}
			if (attackPhase == 6)
			{
				base.animation.CrossFade("Idle");
			}
			if (attackPhase == 7)
			{
				base.animation.CrossFade("Block", 0.2f);
			}
		}
		if (AIPhase == 2)
		{
			if (attackPhase == 0)
			{
				base.animation.CrossFade("Hurt1", 0.4f);
			}
			if (attackPhase == 1)
			{
				base.animation.CrossFade("Hurt2");
			}
			if (attackPhase == 2)
			{
				base.animation.CrossFade("Hurt3");
			}
			if (attackPhase == 3)
			{
				base.animation.CrossFade("Hurt4");
			}
		}
		// Replayed every frame so the layer 20 hand overlay stays on over the body clips.
		base.animation.Play("ClosedFist");
	}

	public virtual void PlayStepSound()
	{
		// Volume grows with moveSpeed: at 0.03, (0.1 + 0.45) × 1.2 = 0.66, and walking at 0.015
		// gives 0.39. Snow plays lower pitched and carpet quieter (× 0.7).
		if (floorType == 0)
		{
			stepAudio.pitch = UnityEngine.Random.Range(0.6f, 0.8f);
			stepAudio.volume = (0.1f + moveSpeed * 15f) * 1.2f;
			stepAudio.Play();
		}
		if (floorType == 1)
		{
			stepAudio.pitch = UnityEngine.Random.Range(0.2f, 0.4f);
			stepAudio.volume = (0.1f + moveSpeed * 15f) * 1f;
			stepAudio.Play();
			// Snow also leaves a print 0.45 below and 0.05 ahead of the player.
			UnityEngine.Object.Instantiate(snowStep, base.transform.position + base.transform.rotation * new Vector3(0f, -0.45f, 0.05f), base.transform.rotation);
		}
		if (floorType == 2)
		{
			stepAudio.pitch = UnityEngine.Random.Range(0.4f, 0.6f);
			stepAudio.volume = (0.1f + moveSpeed * 15f) * 0.7f;
			stepAudio.Play();
		}
	}

	public virtual void AddKey(GameObject tempKey)
	{
		// Pre-increment: with no keys (-1) the first key lands at index 0.
		currentKey++;
		doorKeys[currentKey] = tempKey;
		// Keys hang from Spine1, each 0.01 further along local z: index 0 at -0.03, index 2 at
		// -0.01.
		Transform transform = base.transform.Find("Armature/Master/Spine1");
		object obj = doorKeys[currentKey];
		// The element is untyped, so its transform is changed through the UnityScript runtime
		// services, and PropagateValueTypeChanges writes the changed member back.
		object property = UnityRuntimeServices.GetProperty(obj, "transform");
		RuntimeServices.SetProperty(property, "parent", transform);
		UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[] { new UnityRuntimeServices.MemberValueTypeChange(obj, "transform", property) });
		Vector3 vector = new Vector3(0.03f, -0.04f, -0.03f + 0.01f * (float)currentKey);
		object obj2 = doorKeys[currentKey];
		object property2 = UnityRuntimeServices.GetProperty(obj2, "transform");
		RuntimeServices.SetProperty(property2, "localPosition", vector);
		UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[] { new UnityRuntimeServices.MemberValueTypeChange(obj2, "transform", property2) });
		Vector3 vector2 = new Vector3(0.3f, 0.3f, -0.5f);
		object obj3 = doorKeys[currentKey];
		object property3 = UnityRuntimeServices.GetProperty(obj3, "transform");
		RuntimeServices.SetProperty(property3, "localScale", vector2);
		UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[] { new UnityRuntimeServices.MemberValueTypeChange(obj3, "transform", property3) });
		Vector3 vector3 = new Vector3(280f, 110f, 0f);
		object obj4 = doorKeys[currentKey];
		object property4 = UnityRuntimeServices.GetProperty(obj4, "transform");
		RuntimeServices.SetProperty(property4, "localEulerAngles", vector3);
		UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[] { new UnityRuntimeServices.MemberValueTypeChange(obj4, "transform", property4) });
	}

	public virtual void GetHurt(float damage, Transform enemy, int strength, bool unblockable)
	{
		Vector3 position = default(Vector3);
		GameObject gameObject = null;
		// Hits are ignored while dying.
		if (attackPhase == -1)
		{
			return;
		}
		// A blockable hit during the block phase with no immunity left is deflected and does no
		// damage.
		if (!unblockable && AIPhase == 1 && attackPhase == 7 && !(hurtTimer > 0f))
		{
			position = base.transform.position + base.transform.rotation * new Vector3(0f, -0.05f, 0.2f);
			gameObject = (GameObject)UnityEngine.Object.Instantiate(blockStrike1, position, base.transform.rotation);
			gameObject.transform.parent = base.transform;
			Vector3 vector = default(Vector3);
			vector = enemy.position;
			// The pushback source is the nearest ancestor tagged "enemy" when the hitting part has
			// a parent.
			if (enemy.parent)
			{
				Transform transform = null;
				for (transform = enemy.parent; transform.gameObject.tag != "enemy"; transform = transform.parent)
				{
				}
				vector = transform.position;
			}
			vector.y = base.transform.position.y;
			// A world-space push of length 2 away from the enemy, spent by the block phase's
			// movement.
			moveDir = (base.transform.position - vector).normalized * 2f;
			moveDir.y = 0f;
			// 15 frame units, half a second at 30 fps, before another hit or block counts.
			hurtTimer = 15f;
			PlayStepSound();
			Block();
		}
		else if (!(hurtTimer > 0f))
		{
			// Soul takes 1.5 × damage / powMod, otherwise torch takes 1 × damage / powMod. With
			// powMod 1 a 0.21 hit costs 0.315 soul or 0.21 torch, and a hit on 0.1 soul ends at 0
			// without spilling onto the torch.
			if (!(soulHealth <= 0f))
			{
				soulHealth -= damage * 1.5f / powMod;
			}
			else
			{
				torchHealth -= damage * 1f / powMod;
			}
			hurtTimer = 15f;
			soulHealth = Mathf.Clamp(soulHealth, 0f, 1f * powMod);
			// The hit effect sits 0.05 from the player toward the enemy; halving the offset
			// doesn't change its normalized direction.
			position = enemy.position - base.transform.position;
			position /= 2f;
			position = base.transform.position + 0.05f * position.normalized;
			gameObject = (GameObject)UnityEngine.Object.Instantiate(playerHit1Prefab, position, base.transform.rotation);
			// The effect is tilted -135 on x and turned to face opposite the enemy's yaw.
			Vector3 eulerAngles = gameObject.transform.eulerAngles;
			eulerAngles.x = -135;
			gameObject.transform.eulerAngles = eulerAngles;
			Vector3 eulerAngles2 = gameObject.transform.eulerAngles;
			eulerAngles2.y = enemy.eulerAngles.y - 180f;
			gameObject.transform.eulerAngles = eulerAngles2;
			// Strength 0 is chip damage: no phase change and a muted effect.
			if (strength == 0)
			{
				((AudioSource)gameObject.GetComponent(typeof(AudioSource))).volume = 0f;
			}
			// Strength 1 staggers for 10 units and stops any reading.
			if (strength == 1)
			{
				AIPhase = 2;
				attackPhase = 0;
				attackTimer = 10f;
				moveDir = Vector3.zero;
				halberdObj.tag = "Untagged";
				weaponEquip = 2f;
				if (lockonTarget)
				{
					if ((scrGhost)lockonTarget.GetComponent(typeof(scrGhost)))
					{
						((scrGhost)lockonTarget.GetComponent(typeof(scrGhost))).StopRead();
						lockonTarget = null;
					}
					if ((scrSave)lockonTarget.GetComponent(typeof(scrSave)))
					{
						((scrSave)lockonTarget.GetComponent(typeof(scrSave))).StopRead();
						lockonTarget = null;
					}
				}
			}
			// Strength 2 knocks back for 35 units with 40 units of immunity.
			if (strength == 2)
			{
				AIPhase = 2;
				attackPhase = 1;
				attackTimer = 35f;
				hurtTimer = 40f;
				Vector3 position2 = enemy.position;
				position2.y = base.transform.position.y;
				moveDir = (base.transform.position - position2).normalized;
				moveDir.y = 0f;
				halberdObj.tag = "Untagged";
				weaponEquip = 2f;
				if (lockonTarget)
				{
					if ((scrGhost)lockonTarget.GetComponent(typeof(scrGhost)))
					{
						((scrGhost)lockonTarget.GetComponent(typeof(scrGhost))).StopRead();
						lockonTarget = null;
					}
					if ((scrSave)lockonTarget.GetComponent(typeof(scrSave)))
					{
						((scrSave)lockonTarget.GetComponent(typeof(scrSave))).StopRead();
						lockonTarget = null;
					}
				}
			}
			// Strength 3 is a grab: the grabbing part's name picks which root to find by walking
			// up parents by name, that root's GotPlayer is called, and the hit effect is removed.
			if (strength == 3)
			{
				AIPhase = 2;
				attackPhase = 3;
				halberdObj.tag = "Untagged";
				weaponEquip = 2f;
				if (lockonTarget)
				{
					if ((scrGhost)lockonTarget.GetComponent(typeof(scrGhost)))
					{
						((scrGhost)lockonTarget.GetComponent(typeof(scrGhost))).StopRead();
						lockonTarget = null;
					}
					if ((scrSave)lockonTarget.GetComponent(typeof(scrSave)))
					{
						((scrSave)lockonTarget.GetComponent(typeof(scrSave))).StopRead();
						lockonTarget = null;
					}
				}
				Transform transform3 = null;
				transform3 = enemy.parent;
				if (enemy.name == "guardianPaw2")
				{
					while (transform3.gameObject.name != "theGuardian" && transform3.gameObject.name != "guardianStat")
					{
						transform3 = transform3.parent;
					}
					((scrGuardian)transform3.GetComponent(typeof(scrGuardian))).GotPlayer();
					UnityEngine.Object.Destroy(gameObject);
				}
				if (enemy.name == "kingGrab")
				{
					while (transform3.gameObject.name != "theKing")
					{
						transform3 = transform3.parent;
					}
					((scrKing)transform3.GetComponent(typeof(scrKing))).GotPlayer();
					UnityEngine.Object.Destroy(gameObject);
				}
				if (enemy.name == "GiantGrab")
				{
					while (transform3.gameObject.name != "theGiant")
					{
						transform3 = transform3.parent;
					}
					((scrGiant)transform3.GetComponent(typeof(scrGiant))).GotPlayer();
					UnityEngine.Object.Destroy(gameObject);
				}
				if (enemy.name == "ogreGrab")
				{
					while (transform3.gameObject.name != "theOgre")
					{
						transform3 = transform3.parent;
					}
					((scrOgre)transform3.GetComponent(typeof(scrOgre))).GotPlayer();
					UnityEngine.Object.Destroy(gameObject);
				}
				if (enemy.name == "usurperHand")
				{
					while (transform3.gameObject.name != "theUsurper" && transform3.gameObject.name != "theUsurperNPC")
					{
						transform3 = transform3.parent;
					}
					if ((scrUsurper)transform3.GetComponent(typeof(scrUsurper)))
					{
						((scrUsurper)transform3.GetComponent(typeof(scrUsurper))).GotPlayer();
						UnityEngine.Object.Destroy(gameObject);
					}
					if ((scrUsurperNPC)transform3.GetComponent(typeof(scrUsurperNPC)))
					{
						((scrUsurperNPC)transform3.GetComponent(typeof(scrUsurperNPC))).GotPlayer();
						UnityEngine.Object.Destroy(gameObject);
					}
				}
				if (enemy.name == "spiderGrab")
				{
					while (transform3.gameObject.name != "theSpider" && transform3.gameObject.name != "spiderClimb")
					{
						transform3 = transform3.parent;
					}
					((scrSpider2)transform3.GetComponent(typeof(scrSpider2))).GotPlayer();
					UnityEngine.Object.Destroy(gameObject);
				}
				if (enemy.name == "spiderGuardianGrab")
				{
					while (transform3.gameObject.name != "theGuardianSpider")
					{
						transform3 = transform3.parent;
					}
					((scrGuardianSpider)transform3.GetComponent(typeof(scrGuardianSpider))).GotPlayer();
					UnityEngine.Object.Destroy(gameObject);
				}
			}
			// Strengths 1 to 3 have already moved AIPhase to 2, so this runs only when the unlock
			// phase survives the hit, as with strength 0; the key in hand returns to the belt pose
			// AddKey uses.
			if (AIPhase == 1 && attackPhase == 5 && RuntimeServices.ToBool(doorKeys[currentKey]))
			{
				Transform transform4 = base.transform.Find("Armature/Master/Spine1");
				object obj = doorKeys[currentKey];
				object property = UnityRuntimeServices.GetProperty(obj, "transform");
				RuntimeServices.SetProperty(property, "parent", transform4);
				UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[] { new UnityRuntimeServices.MemberValueTypeChange(obj, "transform", property) });
				Vector3 vector4 = new Vector3(0.03f, -0.04f, -0.03f + 0.01f * (float)currentKey);
				object obj2 = doorKeys[currentKey];
				object property2 = UnityRuntimeServices.GetProperty(obj2, "transform");
				RuntimeServices.SetProperty(property2, "localPosition", vector4);
				UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[] { new UnityRuntimeServices.MemberValueTypeChange(obj2, "transform", property2) });
				Vector3 vector5 = new Vector3(0.3f, 0.3f, -0.5f);
				object obj3 = doorKeys[currentKey];
				object property3 = UnityRuntimeServices.GetProperty(obj3, "transform");
				RuntimeServices.SetProperty(property3, "localScale", vector5);
				UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[] { new UnityRuntimeServices.MemberValueTypeChange(obj3, "transform", property3) });
				Vector3 vector6 = new Vector3(280f, 110f, 0f);
				object obj4 = doorKeys[currentKey];
				object property4 = UnityRuntimeServices.GetProperty(obj4, "transform");
				RuntimeServices.SetProperty(property4, "localEulerAngles", vector6);
				UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[] { new UnityRuntimeServices.MemberValueTypeChange(obj4, "transform", property4) });
			}
		}
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		// "weapon" contacts are blockable hits chosen by collider name, each with its damage and
		// strength; names not listed do nothing.
		if (other.gameObject.tag == "weapon")
		{
			if (other.name == "theKing1Sword1")
			{
				GetHurt(0.31f, other.transform, 2, false);
			}
			else if (other.name == "aSpear2")
			{
				GetHurt(0.21f, other.transform, 1, false);
			}
			else if (other.name == "aSpear1")
			{
				GetHurt(0.21f, other.transform, 1, false);
			}
			else if (other.name == "aStaff1")
			{
				GetHurt(0.21f, other.transform, 1, false);
			}
			else if (other.name == "beastPawL")
			{
				GetHurt(0.21f, other.transform, 1, false);
			}
			else if (other.name == "beastPawR")
			{
				GetHurt(0.21f, other.transform, 1, false);
			}
			else if (other.name == "beastHorns")
			{
				GetHurt(0.26f, other.transform, 2, false);
			}
			else if (other.name == "beastJaw")
			{
				GetHurt(0.71f, other.transform, 1, false);
			}
			else if (other.name == "guardianPaw")
			{
				GetHurt(0.26f, other.transform, 2, false);
			}
			else if (other.name == "beastBody")
			{
				GetHurt(1.1f, other.transform, 2, false);
			}
			else if (other.name == "goblinPaw")
			{
				GetHurt(0.11f, other.transform, 1, false);
			}
			else if (other.name == "aBardiche1")
			{
				GetHurt(0.26f, other.transform, 1, false);
			}
			else if (other.name == "aPike1")
			{
				GetHurt(0.26f, other.transform, 1, false);
			}
			else if (other.name == "wyvernPaw")
			{
				GetHurt(0.16f, other.transform, 1, false);
			}
			else if (other.name == "wyvernTail")
			{
				GetHurt(0.16f, other.transform, 2, false);
			}
			else if (other.name == "wyvernBody")
			{
				GetHurt(0.31f, other.transform, 2, false);
			}
			else if (other.name == "princessRapier")
			{
				GetHurt(0.16f, other.transform, 2, false);
			}
			else if (other.name == "GiantFootR")
			{
				GetHurt(0.26f, other.transform, 2, false);
			}
			else if (other.name == "GiantFootL")
			{
				GetHurt(0.26f, other.transform, 2, false);
			}
			else if (other.name == "GiantHandR")
			{
				GetHurt(0.26f, other.transform, 2, false);
			}
			else if (other.name == "GiantHandL")
			{
				GetHurt(0.26f, other.transform, 2, false);
			}
			else if (other.name == "ogrePaw")
			{
				GetHurt(0.21f, other.transform, 1, false);
			}
			else if (other.name == "ogreBody")
			{
				GetHurt(0.26f, other.transform, 2, false);
			}
			else if (other.name == "aKnightSword1")
			{
				GetHurt(0.26f, other.transform, 1, false);
			}
			else if (other.name == "spiderBite")
			{
				GetHurt(0.21f, other.transform, 1, false);
			}
			else if (other.name == "ghoulHand")
			{
				GetHurt(0.21f, other.transform, 1, false);
			}
			else if (other.name == "usurperClub")
			{
				GetHurt(0.22f, other.transform, 2, false);
			}
			else if (other.name == "paintingWeapon")
			{
				GetHurt(0.21f, other.transform, 2, false);
			}
			else if (other.name == "guardianSkull")
			{
				GetHurt(0.31f, other.transform, 2, false);
			}
			else if (other.name == "princeHand")
			{
				GetHurt(0f, other.transform, 1, false);
			}
		}
		else if (other.gameObject.tag == "weapon2")
		{
			// "weapon2" contacts are unblockable; instantiated ones match with the "(Clone)"
			// suffix Unity adds to copies. aBardiche1, aPike1 and ghoulHand also appear under
			// "weapon" with different values, and the grab parts here use strength 3, whose lookup
			// in GetHurt matches these same names.
			if (other.name == "fireBreath2(Clone)")
			{
				GetHurt(0.16f, other.transform, 0, true);
			}
			else if (other.name == "fireBreath3(Clone)")
			{
				GetHurt(0.16f, other.transform, 0, true);
			}
			else if (other.name == "thunderShot1(Clone)")
			{
				GetHurt(0.26f, other.transform, 1, true);
			}
			else if (other.name == "fireShot1(Clone)")
			{
				GetHurt(0.21f, other.transform, 2, true);
			}
			else if (other.name == "bigStrike3(Clone)")
			{
				GetHurt(0.36f, other.transform, 2, true);
			}
			else if (other.name == "boomStrike1(Clone)")
			{
				GetHurt(0.36f, other.transform, 2, true);
			}
			else if (other.name == "boomStrike2(Clone)")
			{
				GetHurt(0.26f, other.transform, 2, true);
			}
			else if (other.name == "bigStrike5(Clone)")
			{
				GetHurt(0.26f, other.transform, 2, true);
			}
			else if (other.name == "rapierSlash1(Clone)")
			{
				GetHurt(0.21f, other.transform, 2, true);
			}
			else if (other.name == "rapierSlash2(Clone)")
			{
				GetHurt(0.26f, other.transform, 2, true);
			}
			else if (other.name == "aFirebarrier1")
			{
				GetHurt(0.3f, other.transform, 0, true);
			}
			else if (other.name == "InfFire")
			{
				GetHurt(0.11f, other.transform, 0, true);
			}
			else if (other.name == "BlizzardKill")
			{
				GetHurt(0.21f, other.transform, 0, true);
			}
			else if (other.name == "GiantGrab")
			{
				GetHurt(0.16f, other.transform, 3, true);
			}
			else if (other.name == "usurperHand")
			{
				GetHurt(0.16f, other.transform, 3, true);
			}
			else if (other.name == "ogreGrab")
			{
				GetHurt(0.11f, other.transform, 3, true);
			}
			else if (other.name == "kingGrab")
			{
				GetHurt(0.11f, other.transform, 3, true);
			}
			else if (other.name == "guardianPaw2")
			{
				GetHurt(0.16f, other.transform, 3, true);
			}
			else if (other.name == "spiderGrab")
			{
				GetHurt(0.11f, other.transform, 3, true);
			}
			else if (other.name == "spiderGuardianGrab")
			{
				GetHurt(0.11f, other.transform, 3, true);
			}
			else if (other.name == "aBardiche1")
			{
				GetHurt(0.41f, other.transform, 2, true);
			}
			else if (other.name == "aPike1")
			{
				GetHurt(0.36f, other.transform, 2, true);
			}
			else if (other.name == "ghoulHand")
			{
				GetHurt(0.31f, other.transform, 2, true);
			}
			else if (other.name == "theHorseDash")
			{
				GetHurt(0.31f, other.transform, 2, true);
			}
		}
		else if (other.gameObject.name == "snowTrigger")
		{
			// Floor triggers only set floorType for footsteps and sparks.
			floorType = 1;
		}
		else if (other.gameObject.name == "aCarpet1")
		{
			floorType = 2;
		}
		else if (other.gameObject.name == "aCarpet2")
		{
			floorType = 2;
		}
	}

	public virtual void OnTriggerExit(Collider other)
	{
		// Leaving any floor trigger resets to 0, even while still inside another one.
		if (other.gameObject.name == "snowTrigger")
		{
			floorType = 0;
		}
		else if (other.gameObject.name == "aCarpet1")
		{
			floorType = 0;
		}
		else if (other.gameObject.name == "aCarpet2")
		{
			floorType = 0;
		}
	}

	public virtual void Main()
	{
		// Three slots, matching ActionA's three-key pickup cap.
		doorKeys.length = 3;
	}
}
