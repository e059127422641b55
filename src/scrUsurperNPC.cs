/*
 * Drives an enemy that drifts toward the player, then lunges to grab them, holds them, and throws
 * them with damage, built on Unity's legacy Animation and CharacterController. Each Update
 * flattens the player's position to the enemy's height, runs the AIPhase/attackPhase state machine
 * in AIRoutine, then has Animate cross-fade body and cloak clips to match. GotPlayer switches the
 * lunge into the hold, and attackTimer is the shared countdown every phase reads.
 */
using System;

[Serializable]
public class scrUsurperNPC : UnityEngine.MonoBehaviour
{
	public UnityEngine.CharacterController charController;
	public UnityEngine.Vector3 moveDir;
	public float moveSpeed;
	public UnityEngine.Vector3 targetPos;
	public int AIPhase;
	public int attackPhase;
	public float attackTimer;
	public UnityEngine.GameObject playerChar;
	public UnityEngine.Vector3 playerPos;
	public UnityEngine.GameObject cloakObj;
	public UnityEngine.GameObject hand1;
	public UnityEngine.AudioSource effectAudio;
	public UnityEngine.AudioClip sfx_swish2;
	public UnityEngine.GameObject eyes;
	public UnityEngine.GameObject glowEyeSparkle1;
	public virtual void Start()
	{
		// Starting the aim point one unit ahead keeps the first LookAt from snapping to the
		// player.
		targetPos = transform.position + transform.rotation * new UnityEngine.Vector3(0, 0, 1);
		SetAnimation();
	}
	public virtual void SetAnimation()
	{
		animation["Idle2"].wrapMode = UnityEngine.WrapMode.Loop;
		animation["Grab2"].wrapMode = UnityEngine.WrapMode.Loop;
		// ClampForever holds the last grab pose until AIRoutine rewinds the clip for the next
		// lunge.
		animation["Grab1"].wrapMode = UnityEngine.WrapMode.ClampForever;
		animation["Grab3"].wrapMode = UnityEngine.WrapMode.ClampForever;
		animation["Idle2"].speed = 0.3f;
		animation["Grab1"].speed = 0.5f;
		animation["Grab2"].speed = 0.7f;
		animation["Grab3"].speed = 0.5f;
		cloakObj.animation["CloakIdle2"].wrapMode = UnityEngine.WrapMode.Loop;
		cloakObj.animation["CloakGrab2"].wrapMode = UnityEngine.WrapMode.Loop;
		cloakObj.animation["CloakGrab1"].wrapMode = UnityEngine.WrapMode.ClampForever;
		cloakObj.animation["CloakIdle2"].speed = 0.3f;
		cloakObj.animation["CloakGrab1"].speed = 0.5f;
		cloakObj.animation["CloakGrab2"].speed = 0.7f;
		animation.Stop();
		animation.Play("Idle2");
	}
	public virtual void Update()
	{
		if (playerChar == null)
		{
			playerChar = UnityEngine.GameObject.FindWithTag("Player");
		}
		playerPos = playerChar.transform.position;
		// Flattening to the enemy's height makes every LookAt turn only around the vertical axis.
		playerPos.y = transform.position.y;
		AIRoutine();
		Animate();
	}
	public virtual void AIRoutine()
	{
		if (AIPhase == 0 && attackPhase == 0)
		{
			moveDir.x = 0;
			moveDir.z = 0;
			moveSpeed = 0.01f;
			// Lerping by deltaTime moves the aim point a frame-rate-scaled fraction toward the
			// player, so the enemy turns slowly rather than tracking instantly.
			targetPos = UnityEngine.Vector3.Lerp(targetPos, playerPos, UnityEngine.Time.deltaTime);
			targetPos.y = transform.position.y;
			transform.LookAt(targetPos);
			if (!charController.isGrounded)
			{
				// Gravity builds up by 0.05 each airborne frame and is cleared on landing.
				moveDir.y = moveDir.y - 0.05f;
			}
			else
			{
				moveDir.y = 0;
			}
			// Multiplying by deltaTime*30 scales per-frame values tuned for 30 fps; at 60 fps each
			// step is halved.
			charController.Move(transform.TransformDirection(moveDir) * moveSpeed * UnityEngine.Time.deltaTime * 30);
			// The lunge starts only when attackTimer is exactly 0; the resets below set it to 20.
			if (attackTimer == 0)
			{
				AIPhase = 1;
				attackPhase = 0;
				attackTimer = 40;
				animation.Rewind("Grab1");
				Sparkle();
				return;
			}
		}
		if (AIPhase == 1)
		{
			if (attackPhase == 0)
			{
				if (attackTimer > 16)
				{
					targetPos = UnityEngine.Vector3.Lerp(targetPos, playerPos, UnityEngine.Time.deltaTime * 4);
					targetPos.y = transform.position.y;
					transform.LookAt(targetPos);
				}
				// Clamping to 22 means the swish plays on a single frame: with the timer at 23.5
				// it drops to 22 and plays, and the next frame fails the "> 22" test.
				if (attackTimer < 24 && attackTimer > 22)
				{
					attackTimer = 22;
					effectAudio.volume = 0.6f;
					effectAudio.pitch = 0.7f;
					effectAudio.clip = sfx_swish2;
					effectAudio.Play();
				}
				moveDir.x = 0;
				moveDir.z = 0;
				// The forward burst runs while the timer is in [10, 20): z of 4 at speed 0.03
				// gives 0.12 units per 30 fps frame.
				if (attackTimer < 20)
				{
					moveDir.z = 4;
				}
				if (attackTimer < 10)
				{
					moveDir.z = 0;
				}
				moveSpeed = 0.03f;
				if (!charController.isGrounded)
				{
					moveDir.y = moveDir.y - 0.05f;
				}
				else
				{
					moveDir.y = 0;
				}
				charController.Move(transform.TransformDirection(moveDir) * moveSpeed * UnityEngine.Time.deltaTime * 30);
				attackTimer -= 1 * UnityEngine.Time.deltaTime * 30;
				if (attackTimer < 25)
				{
					// The hand carries the "weapon2" tag while the timer is between 25 and 8.
					// Below 8 both checks run, and Untagged wins.
					hand1.tag = "weapon2";
				}
				if (attackTimer < 8)
				{
					hand1.tag = "Untagged";
				}
				if (attackTimer < -5)
				{
					AIPhase = 0;
					attackPhase = 0;
					attackTimer = 20;
					targetPos = transform.position + transform.rotation * new UnityEngine.Vector3(0, 0, 0.3f);
				}
			}
			// Held: the enemy stands still and the timer runs 1.2 times faster than in the lunge.
			if (attackPhase == 1)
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
				charController.Move(transform.TransformDirection(moveDir) * moveSpeed * UnityEngine.Time.deltaTime * 30);
				attackTimer -= 1.2f * UnityEngine.Time.deltaTime * 30;
			}
			if (attackPhase == 2)
			{
				moveDir.x = 0;
				moveDir.z = 0;
				moveSpeed = 0.02f;
				attackTimer -= 1 * UnityEngine.Time.deltaTime * 30;
				if (attackTimer < 16 && attackTimer > 14)
				{
					attackTimer = 14;
					// The clamp to 14 makes the release run once. It unparents the player, turns
					// them to share the enemy's facing, then adds 180° of yaw before applying
					// damage.
					playerChar.transform.parent = null;
					playerChar.transform.rotation = transform.rotation;
					UnityEngine.Vector3 playerAngles = playerChar.transform.localEulerAngles;
					playerAngles.y += 180;
					playerChar.transform.localEulerAngles = playerAngles;
					((scrCrusader)playerChar.GetComponent(typeof(scrCrusader))).GetHurt(0.5f, transform, 2, false);
				}
				if (attackTimer < 0)
				{
					AIPhase = 0;
					attackPhase = 0;
					attackTimer = 20;
					targetPos = transform.position + transform.rotation * new UnityEngine.Vector3(0, 0, 0.3f);
				}
			}
		}
	}
	public virtual void GotPlayer()
	{
		// A grab counts only during the lunge. It stops the hand from hitting again and pins the
		// player to the hand at a fixed local pose.
		if (AIPhase == 1 && attackPhase == 0)
		{
			AIPhase = 1;
			attackPhase = 1;
			attackTimer = 50;
			hand1.tag = "Untagged";
			playerChar.transform.parent = hand1.transform;
			playerChar.transform.localEulerAngles = new UnityEngine.Vector3(0, 85, 185);
			playerChar.transform.localPosition = new UnityEngine.Vector3(-0.2f, -0.2f, -0.3f);
		}
	}
	public virtual void Sparkle()
	{
		// The search includes the eyes object itself. A sparkle is spawned and parented on each
		// transform that has a ParticleSystem.
		UnityEngine.Component[] componentsInChildren = eyes.GetComponentsInChildren(typeof(UnityEngine.Transform));
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			UnityEngine.Transform eye = (UnityEngine.Transform)componentsInChildren[i];
			if (eye.GetComponent(typeof(UnityEngine.ParticleSystem)))
			{
				UnityEngine.Transform sparkle = ((UnityEngine.GameObject)UnityEngine.Object.Instantiate(glowEyeSparkle1, eye.position, eye.rotation)).transform;
				sparkle.parent = eye;
			}
		}
	}
	public virtual void Animate()
	{
		// CrossFade runs every frame, and asking again for the clip already playing keeps it
		// going. The cloak has no clip for attackPhase 2.
		if (AIPhase == 0 && attackPhase == 0)
		{
			animation.CrossFade("Idle2");
			cloakObj.animation.CrossFade("CloakIdle2");
		}
		if (AIPhase == 1)
		{
			if (attackPhase == 0)
			{
				animation.CrossFade("Grab1", 0.6f);
				cloakObj.animation.CrossFade("CloakGrab1", 0.6f);
			}
			if (attackPhase == 1)
			{
				animation.CrossFade("Grab2");
				cloakObj.animation.CrossFade("CloakGrab2");
			}
			if (attackPhase == 2)
			{
				animation.CrossFade("Grab3");
			}
		}
	}
}
