/*
 * Drives a beast enemy as a timer-based state machine. Each Update refreshes the player's
 * position, runs AIRoutine to move, turn, tag attack parts and spawn effects, then calls Animate
 * to crossfade the clip that matches the current state. The pair AIPhase and attackPhase selects
 * the state and attackTimer counts down inside it, so AIRoutine and Animate must agree on these
 * codes. Damage arrives through OnTriggerEnter, and Update turns low hitPoints into the AIPhase -1
 * death state, which fades the model's five materials and then destroys the object. WakeUp moves a
 * resting or sleeping beast into its snarl-then-fight sequence.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class scrBeast : MonoBehaviour
{
	/// <summary>
	/// Scale applied to moveDir in every Move call; most states set it to 0.01 each frame, and only
	/// the walk state (AIPhase 0, attackPhase 1) raises it to 0.025.
	/// </summary>
	public float moveSpeed;
	/// <summary>
	/// Velocity in the beast's local space, converted by TransformDirection before each Move, so z
	/// always follows the current facing. y accumulates vertical speed: it drops by 0.05 per frame
	/// while airborne and is zeroed on the ground.
	/// </summary>
	public Vector3 moveDir;
	public CharacterController charController;
	/// <summary>
	/// Top-level state: -1 dying, 0 idle, approaching or resting, 1 attacking.
	/// </summary>
	public int AIPhase;
	/// <summary>
	/// Sub-state within AIPhase. In AIPhase 0 the negative values are resting poses (-5 snarl, -4
	/// and -2 proximity-triggered, -3 asleep, -1 eating), 0 is standing and 1 is walking. In
	/// AIPhase 1, values 0 to 5 pick the attack. Only Start reads -10. The field is a float but is
	/// only ever assigned whole numbers, so the equality tests hold.
	/// </summary>
	public float attackPhase;
	/// <summary>
	/// Countdown inside the current state, in units of 1/30 s. Each decrement multiplies
	/// Time.deltaTime by 30 and a per-state rate, so events land at the same moments whatever the
	/// frame rate.
	/// </summary>
	public float attackTimer;
	/// <summary>
	/// Paw used by the claw attack: 0 right, 1 left. It also selects Attack1R or Attack1L in
	/// Animate.
	/// </summary>
	public int attackType;
	/// <summary>
	/// 0 enables the horn charge, backdash and roar, and dies at zero hitPoints. A value of 1 or
	/// more starts untagged and dies once hitPoints fall to 1000 - 100*beastType or lower.
	/// </summary>
	public int beastType;
	/// <summary>
	/// Lowered by OnTriggerEnter; the proximity states -4 and -2 also set it to 100.
	/// </summary>
	public float hitPoints;
	/// <summary>
	/// Invulnerability countdown. A hit sets it to 10, and further hits land only while it equals
	/// exactly 0.
	/// </summary>
	public float hurtTimer;
	/// <summary>
	/// Random pick index: 0-4 from the idle state, 0-2 from the walk state.
	/// </summary>
	private int tempRand;
	public GameObject playerChar;
	/// <summary>
	/// Player position flattened to the beast's own height, so distances and LookAt targets ignore
	/// any vertical offset.
	/// </summary>
	public Vector3 playerPos;
	/// <summary>
	/// Smoothed look target. Each turning state lerps it toward playerPos and calls LookAt on it,
	/// so the beast swings round gradually instead of snapping.
	/// </summary>
	public Vector3 targetPos;
	public GameObject enemyHit1Prefab;
	public GameObject enemyHitFire1Prefab;
	public GameObject bigStrike2;
	public GameObject dustStrike1;
	public GameObject fireShot1;
	public GameObject shotParticle;
	public GameObject snowStep;
	public AudioSource stepAudio;
	public AudioSource effectAudio;
	public AudioClip sfx_swish2;
	public AudioClip sfx_swish4;
	public AudioClip sfx_boom1;
	public AudioClip sfx_roar1;
	/// <summary>
	/// Prefab instantiated for one-shot sounds; each event sets the clip and an audioParam vector
	/// on its scrEffectAudio component.
	/// </summary>
	public GameObject effectAudioObj;
	private GameObject tempAudio;
	/// <summary>
	/// Its renderer needs at least five materials. Indices 0-4 are faded together, and index 4
	/// alone is also hidden and restored along with the eyes.
	/// </summary>
	public GameObject renderObj1;
	/// <summary>
	/// The jaw, the paws and the horns have their tag switched to "weapon" only during the hit
	/// window of the matching attack, then back to "Untagged".
	/// </summary>
	public GameObject beastJaw;
	public GameObject beastPawL;
	public GameObject beastPawR;
	public GameObject beastHorns;
	/// <summary>
	/// Hidden while asleep, scanned by Sparkle for particle children, and destroyed when the death
	/// state begins.
	/// </summary>
	public GameObject eyes;
	public GameObject glowEyeSparkle3;

	public scrBeast()
	{
	}

	public virtual void Start()
	{
		moveSpeed = 0.01f;
		SetAnimation();
		// Sets the first look target 0.1 straight ahead, so the first lerp starts from the current
		// heading rather than turning abruptly.
		targetPos = transform.position + transform.rotation*new Vector3(
			0,
			0,
			0.1f);
		// Beasts with beastType 1 or more start untagged on the body and on Spine1, so they can't
		// be targeted until WakeUp retags them. A sleeping one (-3) also starts with its eye
		// material transparent and its eye object inactive.
		if (beastType >= 1) 
		{
			gameObject.tag = "Untagged";
			transform.Find("Armature/Master/Spine1").tag = "Untagged";
			if (attackPhase == -3) 
			{
				Color eyeColor;
				eyeColor = renderObj1.renderer.materials[4].color;
				eyeColor.a = 0;
				renderObj1.renderer.materials[4].color = eyeColor;
				eyes.active = false;
			}
		}
		// Spawn-in mode: the beast becomes the walk state with all five materials at alpha 0. The
		// fade-in in the AIPhase 0 and 1 branches then raises them by 0.02 per frame unit,
		// reaching 1 after about 50 units.
		if (attackPhase == -10) 
		{
			AIPhase = 0;
			attackPhase = 1;
			Color color0;
			color0 = renderObj1.renderer.materials[0].color;
			color0.a = 0;
			renderObj1.renderer.materials[0].color = color0;
			Color color1;
			color1 = renderObj1.renderer.materials[1].color;
			color1.a = 0;
			renderObj1.renderer.materials[1].color = color1;
			Color color2;
			color2 = renderObj1.renderer.materials[2].color;
			color2.a = 0;
			renderObj1.renderer.materials[2].color = color2;
			Color color3;
			color3 = renderObj1.renderer.materials[3].color;
			color3.a = 0;
			renderObj1.renderer.materials[3].color = color3;
			Color color4;
			color4 = renderObj1.renderer.materials[4].color;
			color4.a = 0;
			renderObj1.renderer.materials[4].color = color4;
		}
	}

	/// <summary>
	/// Looping clips are the ongoing poses. ClampForever clips hold their last frame once finished,
	/// which is why the attack entries in AIRoutine call Rewind before Animate crossfades to them.
	/// The speeds slow the clips down, for example Roar plays at 0.35.
	/// </summary>
	public virtual void SetAnimation()
	{
		animation["Blank"].wrapMode = WrapMode.Loop;
		animation["Idle"].wrapMode = WrapMode.Loop;
		animation["Idle2"].wrapMode = WrapMode.Loop;
		animation["Idle3"].wrapMode = WrapMode.Loop;
		animation["Walk"].wrapMode = WrapMode.Loop;
		animation["Fly1"].wrapMode = WrapMode.Loop;
		animation["Hurt"].wrapMode = WrapMode.Loop;
		animation["Eat"].wrapMode = WrapMode.Loop;
		animation["Backdash"].wrapMode = WrapMode.ClampForever;
		animation["Attack1L"].wrapMode = WrapMode.ClampForever;
		animation["Attack1R"].wrapMode = WrapMode.ClampForever;
		animation["Attack2"].wrapMode = WrapMode.ClampForever;
		animation["Attack3"].wrapMode = WrapMode.ClampForever;
		animation["Attack4"].wrapMode = WrapMode.ClampForever;
		animation["Roar"].wrapMode = WrapMode.ClampForever;
		animation["Leap"].wrapMode = WrapMode.ClampForever;
		animation["Snarl"].wrapMode = WrapMode.ClampForever;
		animation.Stop();
		animation.Play("Idle");
		animation["Attack1R"].speed = 0.66f;
		animation["Attack1L"].speed = 0.66f;
		animation["Attack2"].speed = 0.6f;
		animation["Attack3"].speed = 0.4f;
		animation["Attack4"].speed = 0.5f;
		animation["Idle"].speed = 0.5f;
		animation["Idle2"].speed = 0.5f;
		animation["Idle3"].speed = 0.5f;
		animation["Eat"].speed = 0.8f;
		animation["Fly1"].speed = 0.5f;
		animation["Walk"].speed = 0.72f;
		animation["Roar"].speed = 0.35f;
		animation["Leap"].speed = 0.5f;
		animation["Backdash"].speed = 0.5f;
		animation["Hurt"].speed = 0.5f;
		animation["Snarl"].speed = 0.6f;
	}

	/// <summary>
	/// AIRoutine runs before Animate so the clip always matches the state just set. The death
	/// checks come after both, so a state change made by AIRoutine in this frame can trigger death
	/// in the same Update.
	/// </summary>
	public virtual void Update()
	{
		// The player is looked up lazily by tag; every step below dereferences playerChar.
		if (playerChar == null) 
		{
			playerChar = GameObject.FindWithTag("Player");
		}
		playerPos = playerChar.transform.position;
		playerPos.y = transform.position.y;
		AIRoutine();
		Animate();
		// A hit sets hurtTimer to 10, which drains at 1.2 per frame unit and goes below zero after
		// about 9 frames at 30 fps. The next Update then snaps it to 0, which reopens
		// OnTriggerEnter. While dying (AIPhase -1) the snap is skipped, so the -1 that AIRoutine
		// sets stays in place.
		if (hurtTimer <= 0) 
		{
			if (AIPhase != -1) 
			{
				hurtTimer = 0;
			}
		}
		else 
		{
			hurtTimer -= 1.2f*Time.deltaTime*30;
		}
		// Death for beastType 0. The attackPhase != -1 guard stops re-entry, because entering
		// death itself sets attackPhase to -1.
		if (hitPoints <= 0) 
		{
			if (attackPhase != -1) 
			{
				if (beastType == 0) 
				{
					AIPhase = -1;
					attackPhase = -1;
					// The 55 starts the death timeline in AIRoutine. Backdash is rewound because
					// it is ClampForever and may still sit at its final frame.
					attackTimer = 55;
					animation.Rewind("Backdash");
					float powMod;
					powMod = ((scrCrusader)playerChar.GetComponent(typeof(scrCrusader))).powMod;
					// A powMod within 0.01 of 1.4 (a tolerant float test) triggers an achievement
					// call. ForceAchievement is invoked by name with argument 0 on the looked-up
					// component, so its existence and signature are resolved only at run time.
					if (powMod > 1.39f && powMod < 1.41f) 
					{
						Component achievementClient;
						achievementClient = GameObject.Find("MalebolgiaClient").GetComponent("MalebolgiaClient");
						UnityRuntimeServices.Invoke(achievementClient, "ForceAchievement", new object[]{0}, typeof(MonoBehaviour));
					}
					// Untags every transform under the beast, including the paws, horns and jaw,
					// so nothing on the corpse still counts as an enemy or a weapon.
					int index;
					index = 0;
					Component[] children;
					children = gameObject.GetComponentsInChildren(typeof(Transform));
					for (
						int count = children.Length;
						 index < count;
						 index++) 
					{
						(children[index] as Transform).gameObject.tag = "Untagged";
					}
				}
			}
		}
		// Beasts with beastType 1 or more use a raised threshold: type 1 dies at 900 or less, type
		// 2 at 800 or less. The proximity states -4 and -2 set hitPoints to 100, which already
		// meets these thresholds. For these types, a proximity trigger therefore enters death in
		// the same Update, with moveDir.y still lifted.
		if (hitPoints <= 1000 - beastType*100) 
		{
			if (attackPhase != -1) 
			{
				if (beastType >= 1) 
				{
					AIPhase = -1;
					attackPhase = -1;
					attackTimer = 55;
					animation.Rewind("Backdash");
					int index;
					index = 0;
					Component[] children;
					children = gameObject.GetComponentsInChildren(typeof(Transform));
					for (
						int count = children.Length;
						 index < count;
						 index++) 
					{
						(children[index] as Transform).gameObject.tag = "Untagged";
					}
				}
			}
		}
	}

	/// <summary>
	/// Runs the state chosen by AIPhase and attackPhase. The sub-state checks are separate ifs, so
	/// a branch that changes attackPhase without returning lets a later matching branch run in the
	/// same frame. For example, -5 ending in 0 runs the idle block at once, and idle switching to 1
	/// also runs the walk block. Branches that start an attack return immediately.
	/// </summary>
	public virtual void AIRoutine()
	{
		if (AIPhase == -1 && attackPhase == -1) 
		{
			// Holding hurtTimer at -1 keeps OnTriggerEnter closed for the rest of the death.
			hurtTimer = -1;
			if (eyes!=null) { Destroy(eyes); }
			if (beastType >= 0) 
			{
				// attackTimer starts at 55 and falls 0.4 per frame unit. The beast faces the
				// player for the first 25 units, backs away at z -3 from 45 down to 10 (about 88
				// units), then stands still. Turning and gravity are skipped while moveDir.y is
				// 0.3 or more, so a beast lifted by a proximity state keeps rising instead of
				// falling.
				if (attackTimer > 45 && moveDir.y < 0.3f) 
				{
					targetPos = Vector3.Lerp(targetPos,playerPos,Time.deltaTime*2);
					targetPos.y = transform.position.y;
					transform.LookAt(targetPos);
				}
				attackTimer -= 0.4f*Time.deltaTime*30;
				moveDir.x = 0;
				if (attackTimer >= 45 || attackTimer <= 10) 
				{
					moveDir.z = 0;
				}
				else 
				{
					moveDir.z = -3;
				}
				moveSpeed = 0.01f;
				if (moveDir.y < 0.3f) 
				{
					if (!charController.isGrounded) 
					{
						moveDir.y = moveDir.y - 0.05f;
					}
					else 
					{
						moveDir.y = 0;
					}
				}
				charController.Move(transform.TransformDirection(moveDir)*moveSpeed*Time.deltaTime*30);
				// One-shot window. The timer is pinned to the lower bound, which the strict > test
				// excludes, so the sound fires once: 47.2 passes, is set to 46, and 46 fails the
				// next check. The same pattern is used for every timed event below. An airborne
				// beast gets 11 instead of 0 as the third audioParam component.
				if (attackTimer < 48 && attackTimer > 46) 
				{
					attackTimer = 46;
					tempAudio = Instantiate(effectAudioObj, transform.position, transform.rotation) as GameObject;
					((scrEffectAudio)tempAudio.GetComponent(typeof(scrEffectAudio))).audioClip = sfx_roar1;
					if (moveDir.y < 0.3f) 
					{
						((scrEffectAudio)tempAudio.GetComponent(typeof(scrEffectAudio))).audioParam = new Vector3(0.8f,0.7f,0);
					}
					else 
					{
						((scrEffectAudio)tempAudio.GetComponent(typeof(scrEffectAudio))).audioParam = new Vector3(0.8f,0.7f,11);
					}
				}
				// This 0.005 step stacks with the 0.01 step below, giving 0.015 per frame unit, so
				// alpha 1 reaches 0 in about 67 units. Only material 0's alpha is tested, because
				// all five change together.
				if (renderObj1.renderer.materials[0].color.a > 0) 
				{
					float alpha0;
					alpha0 = renderObj1.renderer.materials[0].color.a - 0.005f*Time.deltaTime*30;
					Color color0;
					color0 = renderObj1.renderer.materials[0].color;
					color0.a = alpha0;
					renderObj1.renderer.materials[0].color = color0;
					float alpha1;
					alpha1 = renderObj1.renderer.materials[1].color.a - 0.005f*Time.deltaTime*30;
					Color color1;
					color1 = renderObj1.renderer.materials[1].color;
					color1.a = alpha1;
					renderObj1.renderer.materials[1].color = color1;
					float alpha2;
					alpha2 = renderObj1.renderer.materials[2].color.a - 0.005f*Time.deltaTime*30;
					Color color2;
					color2 = renderObj1.renderer.materials[2].color;
					color2.a = alpha2;
					renderObj1.renderer.materials[2].color = color2;
					float alpha3;
					alpha3 = renderObj1.renderer.materials[3].color.a - 0.005f*Time.deltaTime*30;
					Color color3;
					color3 = renderObj1.renderer.materials[3].color;
					color3.a = alpha3;
					renderObj1.renderer.materials[3].color = color3;
					float alpha4;
					alpha4 = renderObj1.renderer.materials[4].color.a - 0.005f*Time.deltaTime*30;
					Color color4;
					color4 = renderObj1.renderer.materials[4].color;
					color4.a = alpha4;
					renderObj1.renderer.materials[4].color = color4;
				}
			}
			// Applies to every dying beast. Once material 0 reaches alpha 0 or below, the object
			// is destroyed and the player's torchHealth is set to 1; Destroy takes effect after
			// the frame, so the access that follows still runs.
			if (renderObj1.renderer.materials[0].color.a > 0) 
			{
				float alpha0;
				alpha0 = renderObj1.renderer.materials[0].color.a - 0.01f*Time.deltaTime*30;
				Color color0;
				color0 = renderObj1.renderer.materials[0].color;
				color0.a = alpha0;
				renderObj1.renderer.materials[0].color = color0;
				float alpha1;
				alpha1 = renderObj1.renderer.materials[1].color.a - 0.01f*Time.deltaTime*30;
				Color color1;
				color1 = renderObj1.renderer.materials[1].color;
				color1.a = alpha1;
				renderObj1.renderer.materials[1].color = color1;
				float alpha2;
				alpha2 = renderObj1.renderer.materials[2].color.a - 0.01f*Time.deltaTime*30;
				Color color2;
				color2 = renderObj1.renderer.materials[2].color;
				color2.a = alpha2;
				renderObj1.renderer.materials[2].color = color2;
				float alpha3;
				alpha3 = renderObj1.renderer.materials[3].color.a - 0.01f*Time.deltaTime*30;
				Color color3;
				color3 = renderObj1.renderer.materials[3].color;
				color3.a = alpha3;
				renderObj1.renderer.materials[3].color = color3;
				float alpha4;
				alpha4 = renderObj1.renderer.materials[4].color.a - 0.01f*Time.deltaTime*30;
				Color color4;
				color4 = renderObj1.renderer.materials[4].color;
				color4.a = alpha4;
				renderObj1.renderer.materials[4].color = color4;
			}
			else 
			{
				Destroy(gameObject);
				((scrCrusader)playerChar.GetComponent(typeof(scrCrusader))).torchHealth = 1;
			}
		}
		if (AIPhase == 0) 
		{
			// Snarl after WakeUp: a slow turn (lerp factor deltaTime/2), a roar once at 28, then
			// idle with attackTimer 5. Starting from WakeUp's 50, the roar comes after 22 units
			// and the snarl ends after 50.
			if (attackPhase == -5) 
			{
				targetPos = Vector3.Lerp(targetPos,playerPos,Time.deltaTime/2);
				targetPos.y = transform.position.y;
				transform.LookAt(targetPos);
				moveDir.x = 0;
				moveDir.z = 0;
				moveSpeed = 0.01f;
				if (!charController.isGrounded) 
				{
					moveDir.y = moveDir.y - 0.05f;
				}
				else 
				{
					moveDir.y = 0;
				}
				charController.Move(transform.TransformDirection(moveDir)*moveSpeed*Time.deltaTime*30);
				attackTimer -= 1*Time.deltaTime*30;
				if (attackTimer < 30 && attackTimer > 28) 
				{
					attackTimer = 28;
					tempAudio = Instantiate(effectAudioObj, transform.position, transform.rotation) as GameObject;
					((scrEffectAudio)tempAudio.GetComponent(typeof(scrEffectAudio))).audioClip = sfx_roar1;
					((scrEffectAudio)tempAudio.GetComponent(typeof(scrEffectAudio))).audioParam = new Vector3(
						1,
						1.3f,
						0);
				}
				if (attackTimer <= 0) 
				{
					AIPhase = 0;
					attackPhase = 0;
					attackTimer = 5;
				}
			}
			// Waits in place with no gravity step. When the player's real, unflattened position is
			// within 2.2, moveDir.y rises by 1.2 and hitPoints becomes 100; the return skips the
			// rest of AIRoutine for that frame.
			if (attackPhase == -4) 
			{
				moveDir.x = 0;
				moveDir.z = 0;
				moveSpeed = 0.01f;
				charController.Move(transform.TransformDirection(moveDir)*moveSpeed*Time.deltaTime*30);
				if (Vector3.Distance(transform.position,playerChar.transform.position) < 2.2f) 
				{
					moveDir.y = moveDir.y + 1.2f;
					hitPoints = 100;
					return;
				}
			}
			// Asleep: holds still under gravity, and only WakeUp ends this state.
			if (attackPhase == -3) 
			{
				moveDir.x = 0;
				moveDir.z = 0;
				moveSpeed = 0.01f;
				if (!charController.isGrounded) 
				{
					moveDir.y = moveDir.y - 0.05f;
				}
				else 
				{
					moveDir.y = 0;
				}
				charController.Move(transform.TransformDirection(moveDir)*moveSpeed*Time.deltaTime*30);
			}
			// Same as -4, but with a 5.6 radius and a lift of 0.9.
			if (attackPhase == -2) 
			{
				moveDir.x = 0;
				moveDir.z = 0;
				moveSpeed = 0.01f;
				charController.Move(transform.TransformDirection(moveDir)*moveSpeed*Time.deltaTime*30);
				if (Vector3.Distance(transform.position,playerChar.transform.position) < 5.6f) 
				{
					moveDir.y = moveDir.y + 0.9f;
					hitPoints = 100;
					return;
				}
			}
			// Eating: the same hold as the sleep state, also ended only by WakeUp.
			if (attackPhase == -1) 
			{
				moveDir.x = 0;
				moveDir.z = 0;
				moveSpeed = 0.01f;
				if (!charController.isGrounded) 
				{
					moveDir.y = moveDir.y - 0.05f;
				}
				else 
				{
					moveDir.y = 0;
				}
				charController.Move(transform.TransformDirection(moveDir)*moveSpeed*Time.deltaTime*30);
			}
			// Stands facing the player. A distance under 0.8 or over 1.6 hands over to the walk
			// state, which then runs in this same frame.
			if (attackPhase == 0) 
			{
				targetPos = Vector3.Lerp(targetPos,playerPos,Time.deltaTime*2.5f);
				targetPos.y = transform.position.y;
				transform.LookAt(targetPos);
				moveDir.x = 0;
				moveDir.z = 0;
				moveSpeed = 0.01f;
				if (!charController.isGrounded) 
				{
					moveDir.y = moveDir.y - 0.05f;
				}
				else 
				{
					moveDir.y = 0;
				}
				charController.Move(transform.TransformDirection(moveDir)*moveSpeed*Time.deltaTime*30);
				if (Vector3.Distance(transform.position,playerPos) < 0.8f) 
				{
					attackPhase = 1;
					attackTimer = 5;
				}
				if (Vector3.Distance(transform.position,playerPos) > 1.6f) 
				{
					attackPhase = 1;
					attackTimer = 5;
				}
				attackTimer -= 1*Time.deltaTime*30;
				// Attack pick, made when the player is within 1.6 and the timer has run out.
				// Random.Range with a float maximum returns [0, 4.5), floored to 0-4: each of 0 to
				// 3 has a chance of 1/4.5, and 4 has 0.5/4.5. The picks are 0 claw, 1 horn charge,
				// 2 bite, 3 backdash and 4 roar. If a pick's conditions fail, the timer resets to
				// 5 and the pick is retried.
				if (Vector3.Distance(transform.position,playerPos) < 1.6f && attackTimer < 0) 
				{
					tempRand = (int)Mathf.Floor(UnityEngine.Random.Range(0,4.5f));
					if (tempRand == 0) 
					{
						AIPhase = 1;
						attackPhase = 0;
						attackType = 0;
						attackTimer = 55;
						// Both paw clips are rewound here because the left-paw combo later
						// switches attackType without rewinding.
						animation.Rewind("Attack1L");
						animation.Rewind("Attack1R");
						return;
					}
					// The horn charge is available only to beastType 0 and only when the player is
					// farther than 1.2.
					if (tempRand == 1 && beastType == 0 && Vector3.Distance(transform.position,playerPos) > 1.2f) 
					{
						AIPhase = 1;
						attackPhase = 1;
						attackTimer = 50;
						animation.Rewind("Attack2");
						return;
					}
					if (tempRand == 2) 
					{
						AIPhase = 1;
						attackPhase = 2;
						attackTimer = 40;
						animation.Rewind("Attack3");
						return;
					}
					// The backdash and the roar are reserved for beastType 0.
					if (tempRand == 3 && beastType == 0) 
					{
						AIPhase = 1;
						attackPhase = 5;
						attackTimer = 55;
						animation.Rewind("Backdash");
						return;
					}
					if (tempRand == 4 && beastType == 0) 
					{
						AIPhase = 1;
						attackPhase = 4;
						attackTimer = 70;
						animation.Rewind("Roar");
						Sparkle();
						return;
					}
					attackTimer = 5;
				}
				// Fade-in for a beast that started transparent: 0.02 per frame unit, 50 units from
				// 0 to 1. The same block repeats in the walk state and at the top of AIPhase 1.
				if (renderObj1.renderer.materials[0].color.a < 1) 
				{
					float alpha0;
					alpha0 = renderObj1.renderer.materials[0].color.a + 0.02f*Time.deltaTime*30;
					Color color0;
					color0 = renderObj1.renderer.materials[0].color;
					color0.a = alpha0;
					renderObj1.renderer.materials[0].color = color0;
					float alpha1;
					alpha1 = renderObj1.renderer.materials[1].color.a + 0.02f*Time.deltaTime*30;
					Color color1;
					color1 = renderObj1.renderer.materials[1].color;
					color1.a = alpha1;
					renderObj1.renderer.materials[1].color = color1;
					float alpha2;
					alpha2 = renderObj1.renderer.materials[2].color.a + 0.02f*Time.deltaTime*30;
					Color color2;
					color2 = renderObj1.renderer.materials[2].color;
					color2.a = alpha2;
					renderObj1.renderer.materials[2].color = color2;
					float alpha3;
					alpha3 = renderObj1.renderer.materials[3].color.a + 0.02f*Time.deltaTime*30;
					Color color3;
					color3 = renderObj1.renderer.materials[3].color;
					color3.a = alpha3;
					renderObj1.renderer.materials[3].color = color3;
					float alpha4;
					alpha4 = renderObj1.renderer.materials[4].color.a + 0.02f*Time.deltaTime*30;
					Color color4;
					color4 = renderObj1.renderer.materials[4].color;
					color4.a = alpha4;
					renderObj1.renderer.materials[4].color = color4;
				}
			}
			// Walks toward the player at speed 0.025: z 1.2 gives 0.03 units per 1/30 s, and
			// within a distance of 1 the beast backs off at z -1 instead. Coming to rest between 1
			// and 1.4 returns it to idle with timer 10.
			if (attackPhase == 1) 
			{
				targetPos = Vector3.Lerp(targetPos,playerPos,Time.deltaTime*2);
				targetPos.y = transform.position.y;
				transform.LookAt(targetPos);
				moveDir.x = 0;
				moveDir.z = 1.2f;
				if (Vector3.Distance(transform.position,playerPos) <= 1) 
				{
					moveDir.z = -1;
				}
				moveSpeed = 0.025f;
				if (!charController.isGrounded) 
				{
					moveDir.y = moveDir.y - 0.05f;
				}
				else 
				{
					moveDir.y = 0;
				}
				charController.Move(transform.TransformDirection(moveDir)*moveSpeed*Time.deltaTime*30);
				if (Vector3.Distance(transform.position,playerPos) < 1.4f && Vector3.Distance(transform.position,playerPos) > 1) 
				{
					attackPhase = 0;
					attackTimer = 10;
				}
				attackTimer -= 0.5f*Time.deltaTime*30;
				// Ranged pick between 1.3 and 2.2. Range(0, 2.5f) floored gives 0 or 1 with chance
				// 0.4 each and 2 with 0.2. 0 is the horn charge (beastType 0 only), 1 is the fire
				// shot with an eye sparkle, and anything else waits another 10 units.
				if (Vector3.Distance(transform.position,playerPos) > 1.3f && Vector3.Distance(transform.position,playerPos) < 2.2f && attackTimer < 0) 
				{
					tempRand = (int)Mathf.Floor(UnityEngine.Random.Range(0,2.5f));
					if (tempRand == 0 && beastType == 0) 
					{
						AIPhase = 1;
						attackPhase = 1;
						attackTimer = 50;
						animation.Rewind("Attack2");
						return;
					}
					if (tempRand == 1) 
					{
						AIPhase = 1;
						attackPhase = 3;
						attackTimer = 70;
						animation.Rewind("Attack4");
						Sparkle();
						return;
					}
					attackTimer = 10;
				}
				if (renderObj1.renderer.materials[0].color.a < 1) 
				{
					float alpha0;
					alpha0 = renderObj1.renderer.materials[0].color.a + 0.02f*Time.deltaTime*30;
					Color color0;
					color0 = renderObj1.renderer.materials[0].color;
					color0.a = alpha0;
					renderObj1.renderer.materials[0].color = color0;
					float alpha1;
					alpha1 = renderObj1.renderer.materials[1].color.a + 0.02f*Time.deltaTime*30;
					Color color1;
					color1 = renderObj1.renderer.materials[1].color;
					color1.a = alpha1;
					renderObj1.renderer.materials[1].color = color1;
					float alpha2;
					alpha2 = renderObj1.renderer.materials[2].color.a + 0.02f*Time.deltaTime*30;
					Color color2;
					color2 = renderObj1.renderer.materials[2].color;
					color2.a = alpha2;
					renderObj1.renderer.materials[2].color = color2;
					float alpha3;
					alpha3 = renderObj1.renderer.materials[3].color.a + 0.02f*Time.deltaTime*30;
					Color color3;
					color3 = renderObj1.renderer.materials[3].color;
					color3.a = alpha3;
					renderObj1.renderer.materials[3].color = color3;
					float alpha4;
					alpha4 = renderObj1.renderer.materials[4].color.a + 0.02f*Time.deltaTime*30;
					Color color4;
					color4 = renderObj1.renderer.materials[4].color;
					color4.a = alpha4;
					renderObj1.renderer.materials[4].color = color4;
				}
			}
		}
		// Attack states. Each one ends by returning to idle with a short timer and targetPos reset
		// 0.3 ahead of the current facing, so the next lerp turns from wherever the beast points
		// now.
		if (AIPhase == 1) 
		{
			if (renderObj1.renderer.materials[0].color.a < 1) 
			{
				float alpha0;
				alpha0 = renderObj1.renderer.materials[0].color.a + 0.02f*Time.deltaTime*30;
				Color color0;
				color0 = renderObj1.renderer.materials[0].color;
				color0.a = alpha0;
				renderObj1.renderer.materials[0].color = color0;
				float alpha1;
				alpha1 = renderObj1.renderer.materials[1].color.a + 0.02f*Time.deltaTime*30;
				Color color1;
				color1 = renderObj1.renderer.materials[1].color;
				color1.a = alpha1;
				renderObj1.renderer.materials[1].color = color1;
				float alpha2;
				alpha2 = renderObj1.renderer.materials[2].color.a + 0.02f*Time.deltaTime*30;
				Color color2;
				color2 = renderObj1.renderer.materials[2].color;
				color2.a = alpha2;
				renderObj1.renderer.materials[2].color = color2;
				float alpha3;
				alpha3 = renderObj1.renderer.materials[3].color.a + 0.02f*Time.deltaTime*30;
				Color color3;
				color3 = renderObj1.renderer.materials[3].color;
				color3.a = alpha3;
				renderObj1.renderer.materials[3].color = color3;
				float alpha4;
				alpha4 = renderObj1.renderer.materials[4].color.a + 0.02f*Time.deltaTime*30;
				Color color4;
				color4 = renderObj1.renderer.materials[4].color;
				color4.a = alpha4;
				renderObj1.renderer.materials[4].color = color4;
			}
			// Claw: the timer falls 1.32 per frame unit from 55. The lunge (z 4) runs from 32 down
			// to 26, turning stops below 26, and the chosen paw is tagged as a weapon from 32 down
			// to 22.
			if (attackPhase == 0) 
			{
				moveDir.x = 0;
				moveDir.z = 0;
				if (attackTimer < 32) 
				{
					moveDir.z = 4;
				}
				if (attackTimer < 26) 
				{
					moveDir.z = 0;
				}
				moveSpeed = 0.01f;
				if (attackTimer > 26) 
				{
					targetPos = Vector3.Lerp(targetPos,playerPos,Time.deltaTime*3);
					targetPos.y = transform.position.y;
					transform.LookAt(targetPos);
				}
				if (!charController.isGrounded) 
				{
					moveDir.y = moveDir.y - 0.05f;
				}
				else 
				{
					moveDir.y = 0;
				}
				charController.Move(transform.TransformDirection(moveDir)*moveSpeed*Time.deltaTime*30);
				attackTimer -= 1.32f*Time.deltaTime*30;
				if (attackType == 0) 
				{
					if (attackTimer < 32) 
					{
						beastPawR.tag = "weapon";
					}
					if (attackTimer < 22) 
					{
						beastPawR.tag = "Untagged";
					}
				}
				if (attackType == 1) 
				{
					if (attackTimer < 32) 
					{
						beastPawL.tag = "weapon";
					}
					if (attackTimer < 22) 
					{
						beastPawL.tag = "Untagged";
					}
				}
				if (attackTimer < 40 && attackTimer > 38) 
				{
					attackTimer = 38;
					tempAudio = Instantiate(effectAudioObj, transform.position, transform.rotation) as GameObject;
					((scrEffectAudio)tempAudio.GetComponent(typeof(scrEffectAudio))).audioClip = sfx_swish2;
					((scrEffectAudio)tempAudio.GetComponent(typeof(scrEffectAudio))).audioParam = new Vector3(0.6f,0.8f,0);
				}
				// Combo rolls near the end of a swing while the player is within 1.5. A right-paw
				// swing between 16 and 13 has a one-in-four chance (integer Range(0,4) gives 0-3)
				// to restart at 55 with the left paw. A left-paw swing between 15 and 13 has a
				// one-in-five chance to go straight into the bite at 40. Both paws are already
				// untagged by then, since the timer is below 22.
				if (attackTimer < 16 && attackTimer > 13 && Vector3.Distance(transform.position,playerPos) < 1.5f && attackType == 0 && Mathf.Floor((float)UnityEngine.Random.Range(0,4)) == 0) 
				{
					attackTimer = 55;
					attackType = 1;
					return;
				}
				if (attackTimer < 15 && attackTimer > 13 && Vector3.Distance(transform.position,playerPos) < 1.5f && attackType == 1 && Mathf.Floor((float)UnityEngine.Random.Range(0,5)) == 0) 
				{
					attackTimer = 40;
					attackPhase = 2;
					return;
				}
				// The claw ends at 6 rather than 0, returning to idle with timer 8.
				if (attackTimer < 6) 
				{
					attackTimer = 8;
					AIPhase = 0;
					attackPhase = 0;
					targetPos = transform.position + transform.rotation*new Vector3(
						0,
						0,
						0.3f);
					return;
				}
			}
			// Horn charge: the timer falls 1 per frame unit from 50. The beast rushes at z 8 from
			// 28 down to 6, aims only above 20, and its horns are a weapon from 28 down to 10. A
			// roar at 45, a swish at 33 and a step sound with snow at 8 each fire once.
			if (attackPhase == 1) 
			{
				attackTimer -= 1*Time.deltaTime*30;
				moveDir.x = 0;
				moveDir.z = 0;
				if (attackTimer < 28) 
				{
					moveDir.z = 8;
				}
				if (attackTimer < 6) 
				{
					moveDir.z = 0;
				}
				moveSpeed = 0.01f;
				if (attackTimer > 20) 
				{
					targetPos = Vector3.Lerp(targetPos,playerPos,Time.deltaTime*2.5f);
					targetPos.y = transform.position.y;
					transform.LookAt(targetPos);
				}
				if (!charController.isGrounded) 
				{
					moveDir.y = moveDir.y - 0.05f;
				}
				else 
				{
					moveDir.y = 0;
				}
				charController.Move(transform.TransformDirection(moveDir)*moveSpeed*Time.deltaTime*30);
				if (attackTimer < 28) 
				{
					beastHorns.tag = "weapon";
				}
				if (attackTimer < 10) 
				{
					beastHorns.tag = "Untagged";
				}
				if (attackTimer < 35 && attackTimer > 33) 
				{
					attackTimer = 33;
					tempAudio = Instantiate(effectAudioObj, transform.position, transform.rotation) as GameObject;
					((scrEffectAudio)tempAudio.GetComponent(typeof(scrEffectAudio))).audioClip = sfx_swish4;
					((scrEffectAudio)tempAudio.GetComponent(typeof(scrEffectAudio))).audioParam = new Vector3(0.5f,0.7f,0);
				}
				if (attackTimer < 47 && attackTimer > 45) 
				{
					attackTimer = 45;
					tempAudio = Instantiate(effectAudioObj, transform.position, transform.rotation) as GameObject;
					((scrEffectAudio)tempAudio.GetComponent(typeof(scrEffectAudio))).audioClip = sfx_roar1;
					((scrEffectAudio)tempAudio.GetComponent(typeof(scrEffectAudio))).audioParam = new Vector3(0.5f,1.4f,0);
				}
				if (attackTimer < 10 && attackTimer > 8) 
				{
					attackTimer = 8;
					PlayStepSound();
				}
				if (attackTimer < 0) 
				{
					attackTimer = 10;
					AIPhase = 0;
					attackPhase = 0;
					targetPos = transform.position + transform.rotation*new Vector3(
						0,
						0,
						0.3f);
					return;
				}
			}
			// Bite from 40, decremented by 0.8 per frame unit after the event checks. The lunge (z
			// 5) runs from 20 down to 13, the jaw is a weapon from 20 down to 12, and tracking is
			// sharpest (lerp 4.5) while the timer is above 16.
			if (attackPhase == 2) 
			{
				moveDir.x = 0;
				moveDir.z = 0;
				if (attackTimer < 20) 
				{
					moveDir.z = 5;
				}
				if (attackTimer < 13) 
				{
					moveDir.z = 0;
				}
				moveSpeed = 0.01f;
				if (!charController.isGrounded) 
				{
					moveDir.y = moveDir.y - 0.05f;
				}
				else 
				{
					moveDir.y = 0;
				}
				charController.Move(transform.TransformDirection(moveDir)*moveSpeed*Time.deltaTime*30);
				if (attackTimer > 16) 
				{
					targetPos = Vector3.Lerp(targetPos,playerPos,Time.deltaTime*4.5f);
					targetPos.y = transform.position.y;
					transform.LookAt(targetPos);
				}
				if (attackTimer < 20) 
				{
					beastJaw.tag = "weapon";
				}
				if (attackTimer < 12) 
				{
					beastJaw.tag = "Untagged";
				}
				if (attackTimer < 37 && attackTimer > 35) 
				{
					attackTimer = 35;
					tempAudio = Instantiate(effectAudioObj, transform.position, transform.rotation) as GameObject;
					((scrEffectAudio)tempAudio.GetComponent(typeof(scrEffectAudio))).audioClip = sfx_roar1;
					((scrEffectAudio)tempAudio.GetComponent(typeof(scrEffectAudio))).audioParam = new Vector3(0.5f,1.4f,0);
				}
				if (attackTimer < 26 && attackTimer > 24) 
				{
					attackTimer = 24;
					tempAudio = Instantiate(effectAudioObj, transform.position, transform.rotation) as GameObject;
					((scrEffectAudio)tempAudio.GetComponent(typeof(scrEffectAudio))).audioClip = sfx_swish2;
					((scrEffectAudio)tempAudio.GetComponent(typeof(scrEffectAudio))).audioParam = new Vector3(0.4f,0.7f,0);
				}
				attackTimer -= 0.8f*Time.deltaTime*30;
				if (attackTimer < 0) 
				{
					attackTimer = 10;
					AIPhase = 0;
					attackPhase = 0;
					targetPos = transform.position + transform.rotation*new Vector3(
						0,
						0,
						0.3f);
					return;
				}
			}
			// Fire shot from 70 at 1.5 per frame unit. The beast aims for about 27 units while the
			// timer is above 30, then spawns fireShot1 once at 28, just in front of the jaw and
			// facing the beast's forward direction.
			if (attackPhase == 3) 
			{
				moveDir.x = 0;
				moveDir.z = 0;
				moveSpeed = 0.01f;
				if (!charController.isGrounded) 
				{
					moveDir.y = moveDir.y - 0.05f;
				}
				else 
				{
					moveDir.y = 0;
				}
				charController.Move(transform.TransformDirection(moveDir)*moveSpeed*Time.deltaTime*30);
				attackTimer -= 1.5f*Time.deltaTime*30;
				if (attackTimer > 30) 
				{
					targetPos = Vector3.Lerp(targetPos,playerPos,Time.deltaTime*2);
					targetPos.y = transform.position.y;
					transform.LookAt(targetPos);
				}
				if (attackTimer < 30 && attackTimer > 28) 
				{
					attackTimer = 28;
					Instantiate(fireShot1, beastJaw.transform.position + transform.rotation*new Vector3(
						0,
						-0.1f,
						0.05f), transform.rotation);
				}
				if (attackTimer < 0) 
				{
					attackTimer = 10;
					AIPhase = 0;
					attackPhase = 0;
					targetPos = transform.position + transform.rotation*new Vector3(
						0,
						0,
						0.3f);
					return;
				}
			}
			if (attackPhase == 4) 
			{
				moveDir.x = 0;
				moveDir.z = 0;
				moveSpeed = 0.01f;
				if (!charController.isGrounded) 
				{
					moveDir.y = moveDir.y - 0.05f;
				}
				else 
				{
					moveDir.y = 0;
				}
				charController.Move(transform.TransformDirection(moveDir)*moveSpeed*Time.deltaTime*30);
				attackTimer -= 1*Time.deltaTime*30;
				// At 52 the beast plays the roar and spawns bigStrike2 0.6 below itself with that
				// object's own AudioSource muted; the pin to 52 comes after the spawns and keeps
				// them from repeating.
				if (attackTimer < 54 && attackTimer > 52) 
				{
					tempAudio = Instantiate(effectAudioObj, transform.position, transform.rotation) as GameObject;
					((scrEffectAudio)tempAudio.GetComponent(typeof(scrEffectAudio))).audioClip = sfx_roar1;
					((scrEffectAudio)tempAudio.GetComponent(typeof(scrEffectAudio))).audioParam = new Vector3(0.4f,1.4f,0);
					((GameObject)Instantiate(bigStrike2, transform.position + new Vector3(
						0,
						-0.6f,
						0), transform.rotation)).audio.volume = 0;
					attackTimer = 52;
				}
				if (attackTimer < 0) 
				{
					attackTimer = 10;
					AIPhase = 0;
					attackPhase = 0;
					targetPos = transform.position + transform.rotation*new Vector3(
						0,
						0,
						0.3f);
					return;
				}
			}
			// Backdash from 55 at 0.8 per frame unit. The beast aims while above 45, slides back
			// at z -5.5 from 45 to 10, roars at 48, raises dust at 43, swishes on its own
			// effectAudio at 38, and raises dust plus a step sound at 12.
			if (attackPhase == 5) 
			{
				attackTimer -= 0.8f*Time.deltaTime*30;
				moveDir.x = 0;
				moveDir.z = 0;
				if (attackTimer < 45) 
				{
					moveDir.z = -5.5f;
				}
				if (attackTimer < 10) 
				{
					moveDir.z = 0;
				}
				moveSpeed = 0.01f;
				if (attackTimer > 45) 
				{
					targetPos = Vector3.Lerp(targetPos,playerPos,Time.deltaTime*2.5f);
					targetPos.y = transform.position.y;
					transform.LookAt(targetPos);
				}
				if (!charController.isGrounded) 
				{
					moveDir.y = moveDir.y - 0.05f;
				}
				else 
				{
					moveDir.y = 0;
				}
				charController.Move(transform.TransformDirection(moveDir)*moveSpeed*Time.deltaTime*30);
				if (attackTimer < 50 && attackTimer > 48) 
				{
					attackTimer = 48;
					tempAudio = Instantiate(effectAudioObj, transform.position, transform.rotation) as GameObject;
					((scrEffectAudio)tempAudio.GetComponent(typeof(scrEffectAudio))).audioClip = sfx_roar1;
					((scrEffectAudio)tempAudio.GetComponent(typeof(scrEffectAudio))).audioParam = new Vector3(
						1,
						0.8f,
						0);
				}
				if (attackTimer < 45 && attackTimer > 43) 
				{
					attackTimer = 43;
					Instantiate(dustStrike1, transform.position + transform.rotation*new Vector3(
						0,
						-1,
						0.3f), transform.rotation);
				}
				if (attackTimer < 40 && attackTimer > 38) 
				{
					attackTimer = 38;
					effectAudio.volume = 0.7f;
					effectAudio.pitch = 0.8f;
					effectAudio.clip = sfx_swish2;
					effectAudio.Play();
				}
				if (attackTimer < 14 && attackTimer > 12) 
				{
					attackTimer = 12;
					Instantiate(dustStrike1, transform.position + transform.rotation*new Vector3(
						0,
						-1,
						0.3f), transform.rotation);
					PlayStepSound();
				}
				// Unlike the other attacks, the backdash ends in the walk state (AIPhase 0,
				// attackPhase 1) rather than idle.
				if (attackTimer < 5) 
				{
					attackTimer = 5;
					AIPhase = 0;
					attackPhase = 1;
					targetPos = transform.position + transform.rotation*new Vector3(
						0,
						0,
						0.3f);
				}
			}
		}
	}

	/// <summary>
	/// Plays stepAudio at a random low pitch between 0.2 and 0.4. When a snowStep prefab is
	/// assigned, two puffs spawn in the beast's frame, 0.1 to either side, 0.67 down and 0.4
	/// forward.
	/// </summary>
	public virtual void PlayStepSound()
	{
		stepAudio.pitch = UnityEngine.Random.Range(0.2f,0.4f);
		stepAudio.volume = 0.4f;
		stepAudio.Play();
		if (snowStep) 
		{
			Instantiate(snowStep, transform.position + transform.rotation*new Vector3(
				-0.1f,
				-0.67f,
				0.4f), transform.rotation);
			Instantiate(snowStep, transform.position + transform.rotation*new Vector3(
				0.1f,
				-0.67f,
				0.4f), transform.rotation);
		}
	}

	/// <summary>
	/// Adds a glowEyeSparkle3 instance to each particle-carrying transform under eyes. Only attack
	/// starts from the idle and walk states call it, and those never run after the death state has
	/// destroyed eyes.
	/// </summary>
	public virtual void Sparkle()
	{
		int index = 0;
		Component[] children;
		children = eyes.GetComponentsInChildren(typeof(Transform));
		for (
			int count = children.Length;
			 index < count;
			 index++) 
		{
			// GetComponentsInChildren also returns the eyes transform itself; this check keeps
			// only transforms that carry a ParticleSystem.
			if ((children[index] as Transform).GetComponent(typeof(ParticleSystem)))
			{
				GameObject go = Instantiate(glowEyeSparkle3, (children[index] as Transform).position, (children[index] as Transform).rotation) as GameObject;
				// Parenting makes the sparkle follow the eye as it animates.
				go.transform.parent = (children[index] as Transform);
			}
		}
	}

	/// <summary>
	/// Acts only in the eating (-1) and sleeping (-3) states of AIPhase 0 and ignores any other
	/// state. Both move to the snarl state with timer 50 and a fresh look target, and retag the
	/// body and Spine1 as "enemy", undoing Start's untagging for beastType 1 and up.
	/// </summary>
	public virtual void WakeUp()
	{
		if (AIPhase == 0 && attackPhase == -1) 
		{
			AIPhase = 0;
			attackPhase = -5;
			attackTimer = 50;
			targetPos = transform.position + transform.rotation*new Vector3(
				0,
				0,
				0.1f);
			gameObject.tag = "enemy";
			transform.Find("Armature/Master/Spine1").tag = "enemy";
		}
		if (AIPhase == 0 && attackPhase == -3) 
		{
			AIPhase = 0;
			attackPhase = -5;
			attackTimer = 50;
			targetPos = transform.position + transform.rotation*new Vector3(
				0,
				0,
				0.1f);
			gameObject.tag = "enemy";
			transform.Find("Armature/Master/Spine1").tag = "enemy";
			// Waking from sleep also restores the eye material's alpha and shows the eye object
			// that Start hid.
			Color eyeColor;
			eyeColor = renderObj1.renderer.materials[4].color;
			eyeColor.a = 1;
			renderObj1.renderer.materials[4].color = eyeColor;
			eyes.active = true;
		}
	}

	/// <summary>
	/// Maps the current AIPhase and attackPhase to a clip each frame, mirroring the states that
	/// AIRoutine runs.
	/// </summary>
	public virtual void Animate()
	{
		if (AIPhase == -1) 
		{
			if (attackPhase == -1) 
			{
				if (beastType == 0) 
				{
					// While dying, the beast plays Backdash at 0.3, slower than its normal 0.5,
					// and switches to Idle3 once attackTimer reaches 12, when the back-away
					// movement stops.
					if (attackTimer <= 12) 
					{
						animation.CrossFade("Idle3");
					}
					else 
					{
						animation.CrossFade("Backdash");
					}
					animation["Backdash"].speed = 0.3f;
				}
			}
			if (attackPhase == -1) 
			{
				if (beastType >= 1) 
				{
					if (attackTimer <= 12) 
					{
						animation.CrossFade("Idle3");
					}
					else 
					{
						animation.CrossFade("Backdash");
					}
					animation["Backdash"].speed = 0.3f;
				}
			}
		}
		if (AIPhase == 0) 
		{
			if (attackPhase == -5) 
			{
				animation.CrossFade("Snarl");
			}
			if (attackPhase == -4) 
			{
				animation.CrossFade("Idle2");
			}
			if (attackPhase == -3) 
			{
				animation.CrossFade("Idle3");
			}
			if (attackPhase == -2) 
			{
				animation.CrossFade("Idle2");
			}
			if (attackPhase == -1) 
			{
				animation.CrossFade("Eat");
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
				animation.CrossFade("Fly1");
			}
		}
		if (AIPhase == 1) 
		{
			if (attackPhase == 0) 
			{
				if (attackType == 0) 
				{
					animation.CrossFade("Attack1R");
				}
				if (attackType == 1) 
				{
					animation.CrossFade("Attack1L");
				}
			}
			if (attackPhase == 1) 
			{
				// The horn charge shows Idle for its last 8 timer units, once the rush has ended.
				if (attackTimer > 8) 
				{
					animation.CrossFade("Attack2");
				}
				else 
				{
					animation.CrossFade("Idle");
				}
			}
			if (attackPhase == 2) 
			{
				animation.CrossFade("Attack3");
			}
			if (attackPhase == 3) 
			{
				animation.CrossFade("Attack4");
			}
			if (attackPhase == 4) 
			{
				animation.CrossFade("Roar");
			}
			if (attackPhase == 5) 
			{
				// The backdash switches to Idle at 12, as the slide ends at 10.
				if (attackTimer <= 12) 
				{
					animation.CrossFade("Idle");
				}
				else 
				{
					animation.CrossFade("Backdash");
				}
			}
		}
	}

	/// <summary>
	/// Only colliders tagged "weapon" and named aHalberd1, or tagged "attackTorch", do damage, and
	/// only while hurtTimer is exactly 0 and the beast is not dying. The first branch sets
	/// hurtTimer to 10, which also blocks the second branch in the same call.
	/// </summary>
	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.tag == "weapon" && other.gameObject.name == "aHalberd1" && hurtTimer == 0 && AIPhase != -1) 
		{
			float powMod;
			powMod = ((scrCrusader)playerChar.GetComponent(typeof(scrCrusader))).powMod;
			// Damage depends on the player's weaponEquip, matched by exact value, multiplied by
			// powMod: weaponEquip 2 with powMod 1.4 removes 84. Any other weaponEquip value
			// removes nothing but still starts hurtTimer and spawns the hit effect.
			if (((scrCrusader)playerChar.GetComponent(typeof(scrCrusader))).weaponEquip == 2) 
			{
				hitPoints -= 60*powMod;
			}
			if (((scrCrusader)playerChar.GetComponent(typeof(scrCrusader))).weaponEquip == 2.2f) 
			{
				hitPoints -= 30*powMod;
			}
			if (((scrCrusader)playerChar.GetComponent(typeof(scrCrusader))).weaponEquip == 2.3f) 
			{
				hitPoints -= 60*powMod;
			}
			if (((scrCrusader)playerChar.GetComponent(typeof(scrCrusader))).weaponEquip == 2.4f) 
			{
				hitPoints -= 30*powMod;
			}
			if (((scrCrusader)playerChar.GetComponent(typeof(scrCrusader))).weaponEquip == 2.5f) 
			{
				hitPoints -= 45*powMod;
			}
			hurtTimer = 10;
			GameObject hitEffect;
			// The hit effect is parented to the weapon that struck, at a small local offset, so it
			// moves with that weapon.
			hitEffect = Instantiate(enemyHit1Prefab, other.transform.position, other.transform.rotation) as GameObject;
			hitEffect.transform.parent = other.transform;
			hitEffect.transform.localPosition = new Vector3(
				0,
				0.05f,
				0);
		}
		if (other.tag == "attackTorch" && hurtTimer == 0 && AIPhase != -1) 
		{
			// Torch hits remove a flat 10, unaffected by powMod or weaponEquip.
			hitPoints -= 10;
			hurtTimer = 10;
			GameObject hitEffect;
			hitEffect = Instantiate(enemyHitFire1Prefab, other.transform.position, other.transform.rotation) as GameObject;
			hitEffect.transform.parent = other.transform;
			hitEffect.transform.localPosition = new Vector3(
				0,
				0.1f,
				0);
		}
	}

	public virtual void Main()
	{
	}
}
