/*
 * A melee enemy whose behaviour is a state machine on two integers, AIPhase and attackPhase. Each
 * frame, Update runs AIRoutine to move, turn and change state, then Animate to cross-fade the clip
 * that matches the resulting state. AIPhase -1 covers both a dormant knight that waits for the
 * player and then raises its weapon, and a dead knight that fades out and destroys itself.
 * attackTimer counts down in ticks scaled by Time.deltaTime * 30, and narrow timer windows fire
 * sounds and effects and switch the weapon's "weapon" tag. OnTriggerEnter either starts the Block
 * coroutine or lowers hitPoints using the player's scrCrusader fields, and Update turns hitPoints
 * at or below zero into the death state.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class scrKnight : MonoBehaviour {
	/// <summary>
	/// -1 is dormant or dead, 0 is idle, walk or block, and 1 is one of three attacks; AIRoutine
	/// and Animate both branch on it.
	/// </summary>
	public int AIPhase;
	/// <summary>
	/// Sub-state inside AIPhase; with AIPhase -1, the value -1 means dead, 0 means waiting and 1
	/// means waking.
	/// </summary>
	public int attackPhase;
	/// <summary>
	/// Falls by rate * Time.deltaTime * 30 per frame, so at rate 1 it drops about 30 per second;
	/// for example, 70 at rate 1.56 lasts about 1.5 s.
	/// </summary>
	public float attackTimer;
	public float hitPoints;
	/// <summary>
	/// OnTriggerEnter accepts hits only while this is exactly 0, so Update counts it down and then
	/// snaps it back to 0.
	/// </summary>
	public float hurtTimer;
	public GameObject enemyHit2Prefab;
	public GameObject dustStrike1;
	public GameObject dustStrike2;
	public GameObject sparkStrike1;
	public GameObject blockStrike1;
	public GameObject playerChar;
	public Vector3 playerPos;
	public Vector3 targetPos;
	public float checkDist;
	public GameObject rendObj1;
	public GameObject rendObj2;
	public GameObject rendObj3;
	public CharacterController charController;
	public Vector3 moveDir;
	public float moveSpeed;
	public AudioSource effectAudio;
	public AudioSource stepAudio;
	public AudioClip sfx_step1;
	public AudioClip sfx_swish2;
	public GameObject eyes;
	/// <summary>
	/// Sets targetPos one unit ahead so the first LookAt keeps the current facing, and hides
	/// materials 1 and 2 of rendObj2 until the knight wakes.
	/// </summary>
	public virtual  void  Start (){
		targetPos = transform.position + transform.rotation * new Vector3 (0, 0, 1);
		SetAnimation ();
		if (eyes)
			eyes.active = false;
		float vis = 0;
		Color matCol = rendObj2.renderer.materials[1].color;
		matCol.a = vis;
		rendObj2.renderer.materials[1].color = matCol;
		vis = 0;
		matCol = rendObj2.renderer.materials[2].color;
		matCol.a = vis;
		rendObj2.renderer.materials[2].color = matCol;
		// A dormant knight has Spine1 untagged until the wake-up check in AIRoutine tags it
		// "enemy".
		if (AIPhase == -1)
			transform.Find ("Armature/Master/Spine1").tag = "Untagged";
	}
	/// <summary>
	/// Each named clip must exist on the Animation component, because the indexer returns null for
	/// a missing name and setting wrapMode on it then throws.
	/// </summary>
	public virtual  void  SetAnimation (){
		animation["Blank"].wrapMode = WrapMode.Loop;
		animation["Idle"].wrapMode = WrapMode.Loop;
		animation["Idle2"].wrapMode = WrapMode.PingPong;
		animation["Walk"].wrapMode = WrapMode.Loop;
		animation["Attack1L"].wrapMode = WrapMode.PingPong;
		animation["Attack2"].wrapMode = WrapMode.PingPong;
		animation["Attack3"].wrapMode = WrapMode.PingPong;
		animation["Die"].wrapMode = WrapMode.PingPong;
		animation["Block"].wrapMode = WrapMode.PingPong;
		animation["Idle"].speed = 0.7f;
		animation["Walk"].speed = 0.6f;
		animation["Die"].speed = 0.3f;
		animation["Attack1L"].speed = 0.48f;
		animation["Attack2"].speed = 0.36f;
		animation["Attack3"].speed = 0.5f;
		animation["Block"].speed = 0.6f;
		animation.Stop ();
		animation.Play ("Idle");
	}
	public virtual  void  Update (){
		if (playerChar == null)
			playerChar = GameObject.FindWithTag ("Player");
		// Flattened to the knight's own height, so later distance checks and LookAt work only in
		// the horizontal plane.
		playerPos = playerChar.transform.position;
		playerPos.y = transform.position.y;
		AIRoutine ();
		Animate ();
		// At rate 1.2, a value of 10 lasts about 0.28 s. The frame after it goes negative, it is
		// set to 0. Dormant or dead knights skip that reset.
		if (hurtTimer > 0)
			hurtTimer -= 1.2f * Time.deltaTime * 30;
		else
			if (AIPhase != -1)
				hurtTimer = 0;
		// The attackPhase guard makes this run once. Every Transform in the hierarchy is untagged,
		// not just colliders.
		if (hitPoints <= 0 && attackPhase != -1) {
			AIPhase = -1;
			attackPhase = -1;
			int j = 0;
			Component[] colliders = gameObject.GetComponentsInChildren(typeof(Transform));
			for (int count = colliders.Length; j < count; j++) {
				(colliders[j] as Transform).gameObject.tag = "Untagged";
			}
		}
	}
	/// <summary>
	/// The AIPhase blocks are separate ifs, not else-ifs. A state set by an earlier block can run a
	/// later block in the same frame unless a return ends the method. For example, a finished
	/// wake-up sets AIPhase 0 and the idle block then runs at once.
	/// </summary>
	public virtual  void  AIRoutine (){
		float rand;
		if (AIPhase == -1) {
			float vis;
			Color matCol;
			if (attackPhase == -1) {
				Destroy (charController);
				if (eyes)
					Destroy (eyes);
				rendObj3.tag = "Untagged";
				// Each tick lowers the alpha by 0.01, so fading from 1 takes about 100 ticks,
				// roughly 3.3 s. Only rendObj1's first material decides when the object is
				// destroyed.
				if (rendObj1.renderer.materials[0].color.a > 0) {
					vis = rendObj1.renderer.materials[0].color.a - 0.01f * Time.deltaTime * 30;
					matCol = rendObj1.renderer.materials[0].color;
					matCol.a = vis;
					rendObj1.renderer.materials[0].color = matCol;
					vis = rendObj2.renderer.materials[0].color.a - 0.01f * Time.deltaTime * 30;
					matCol = rendObj2.renderer.materials[0].color;
					matCol.a = vis;
					rendObj2.renderer.materials[0].color = matCol;
					vis = rendObj2.renderer.materials[1].color.a - 0.01f * Time.deltaTime * 30;
					matCol = rendObj2.renderer.materials[1].color;
					matCol.a = vis;
					rendObj2.renderer.materials[1].color = matCol;
					vis = rendObj2.renderer.materials[2].color.a - 0.01f * Time.deltaTime * 30;
					matCol = rendObj2.renderer.materials[2].color;
					matCol.a = vis;
					rendObj2.renderer.materials[2].color = matCol;
					vis = rendObj3.renderer.materials[0].color.a - 0.01f * Time.deltaTime * 30;
					matCol = rendObj3.renderer.materials[0].color;
					matCol.a = vis;
					rendObj3.renderer.materials[0].color = matCol;
				} else {
					Destroy (gameObject);
				}
			}
			if (attackPhase == 0) {
				rendObj3.transform.localPosition = new Vector3 (-0.14f, -0.44f, -0.14f);
				rendObj3.transform.localEulerAngles = new Vector3 (356, 324, 7);
				// A player moving faster than 0.025 is noticed farther away.
				if ((playerChar.GetComponent(typeof(scrCrusader)) as scrCrusader).moveSpeed > 0.025f)
					checkDist = 1.8f;
				else
					checkDist = 0.7f;
				// The test sphere is centred checkDist / 2.5 ahead. With 1.8, the centre is 0.72
				// ahead and the radius is 1.8. The unflattened player position is used here, so
				// height difference counts.
				if (Vector3.Distance (transform.position + transform.rotation * new Vector3 (0, 0, checkDist / 2.5f), playerChar.transform.position) < checkDist) {
					// Waking lasts 60 ticks, about 2 s. It shows the eyes again, restores the
					// alpha hidden in Start and makes Spine1 hittable.
					attackTimer = 60;
					attackPhase = 1;
					if (eyes)
						eyes.active = true;
					vis = 1;
					matCol = rendObj2.renderer.materials[1].color;
					matCol.a = vis;
					rendObj2.renderer.materials[1].color = matCol;
					vis = 1;
					matCol = rendObj2.renderer.materials[2].color;
					matCol.a = vis;
					rendObj2.renderer.materials[2].color = matCol;
					transform.Find ("Armature/Master/Spine1").tag = "enemy";
				}
			}
			if (attackPhase == 1) {
				rendObj3.transform.localPosition = Vector3.Lerp (rendObj3.transform.localPosition, new Vector3 (-0.2f, 0.5f, -0.05f), Time.deltaTime * 2);
				rendObj3.transform.localEulerAngles = Vector3.Lerp (rendObj3.transform.localEulerAngles, new Vector3 (359, 359, 180), Time.deltaTime * 2);
				attackTimer -= 1 * Time.deltaTime * 30;
				// Snaps the weapon to its final raised pose, because the lerp never quite reaches
				// it, and hands over to idle with 20 ticks before the first attack.
				if (attackTimer < 0) {
					AIPhase = 0;
					attackTimer = 20;
					attackPhase = 0;
					rendObj3.transform.localPosition = new Vector3 (-0.2f, 0.5f, -0.05f);
					rendObj3.transform.localEulerAngles = new Vector3 (0, 0, 180);
				}
			}
		}
		if (AIPhase == 0) {
			if (attackPhase == 0) {
				// The smoothed targetPos makes turning toward the player gradual instead of
				// instant.
				targetPos = Vector3.Lerp (targetPos, playerPos, Time.deltaTime * 1.5f);
				targetPos.y = transform.position.y;
				transform.LookAt (targetPos);
				moveDir.x = 0;
				moveDir.z = 0;
				moveSpeed = 0.01f;
				// While airborne, moveDir.y accumulates -0.05 every frame and is scaled by
				// moveSpeed, so falls speed up until grounded.
				if (!charController.isGrounded)
					moveDir.y = moveDir.y - 0.05f;
				else
					moveDir.y = 0;
				charController.Move (transform.TransformDirection (moveDir) * moveSpeed * Time.deltaTime * 30);
				attackTimer -= 1.2f * Time.deltaTime * 30;
				if (Vector3.Distance (transform.position, playerPos) < 1.1f && attackTimer < 0) {
					// Random.Range with int arguments returns 0, 1 or 2, so the three attacks are
					// equally likely.
					rand = Mathf.Floor (Random.Range (0, 3));
					if (rand == 0) {
						AIPhase = 1;
						attackPhase = 0;
						attackTimer = 70;
						return;
					}
					if (rand == 1) {
						AIPhase = 1;
						attackPhase = 1;
						attackTimer = 70;
						return;
					}
					if (rand == 2) {
						AIPhase = 1;
						attackPhase = 2;
						attackTimer = 70;
						return;
					}
				}
				// At exactly 1.1 neither branch fires and the knight stays idle.
				if (Vector3.Distance (transform.position, playerPos) > 1.1f) {
					attackPhase = 1;
					attackTimer = 20;
				}
			}
			// With z = 1, speed 0.01 and the 30 scale, the knight walks about 0.3 units per
			// second.
			if (attackPhase == 1) {
				targetPos = Vector3.Lerp (targetPos, playerPos, Time.deltaTime * 1.5f);
				targetPos.y = transform.position.y;
				transform.LookAt (targetPos);
				moveDir.x = 0;
				moveDir.z = 1;
				moveSpeed = 0.01f;
				if (!charController.isGrounded)
					moveDir.y = moveDir.y - 0.05f;
				else
					moveDir.y = 0;
				charController.Move (transform.TransformDirection (moveDir) * moveSpeed * Time.deltaTime * 30);
				attackTimer -= 1 * Time.deltaTime * 30;
				if (Vector3.Distance (transform.position, playerPos) < 1.9f && attackTimer < 0) {
						// Within 1.9, there is a one-in-three chance of the lunge attack;
						// otherwise the knight retries after 25 ticks.
						rand = Mathf.Floor (Random.Range (0, 3));
						if (rand == 0) {
							AIPhase = 1;
							attackPhase = 2;
							attackTimer = 70;
							return;
						}
						attackTimer = 25;
				}
				// Closer than 0.9, the knight returns to idle with a short 3-tick delay before it
				// may attack.
				if (Vector3.Distance (transform.position, playerPos) < 0.9f) {
					AIPhase = 0;
					attackPhase = 0;
					attackTimer = 3;
				}
			}
			// Block stance: the knight stands still until the timer runs out. After the 15 ticks
			// set by Block, that is 0.5 s.
			if (attackPhase == 2) {
				moveDir.x = 0;
				moveDir.z = 0;
				moveSpeed = 0.01f;
				if (!charController.isGrounded)
					moveDir.y = moveDir.y - 0.05f;
				else
					moveDir.y = 0;
				charController.Move (transform.TransformDirection (moveDir) * moveSpeed * Time.deltaTime * 30);
				attackTimer -= 1 * Time.deltaTime * 30;
				if (attackTimer < 0) {
					AIPhase = 0;
					attackPhase = 0;
					attackTimer = 30;
					return;
				}
			}
		}
		if (AIPhase == 1) {
			if (attackPhase == 0) {
				// The knight tracks the player only early in the swing, so the strike commits to a
				// direction.
				if (attackTimer > 35) {
					targetPos = Vector3.Lerp (targetPos, playerPos, Time.deltaTime * 2.5f);
					targetPos.y = transform.position.y;
					transform.LookAt (targetPos);
				}
				// Each window is 2 ticks wide. Setting the timer to the window's lower bound makes
				// the effect fire once. A frame whose drop exceeds 2 ticks passes the window with
				// no effect.
				if (attackTimer < 28 && attackTimer > 26) {
					attackTimer = 26;
					Instantiate (dustStrike1, transform.position + transform.rotation * new Vector3 (0, -0.9f, 0.1f), transform.rotation);
				}
				if (attackTimer < 20 && attackTimer > 18) {
					// The spark appears only if a 0.05-radius sphere at the blade point, 0.6 down
					// rendObj3's local axis, overlaps some collider.
					if (Physics.CheckSphere (rendObj3.transform.TransformPoint (new Vector3 (0, -0.6f, 0)), 0.05f)) {
						attackTimer = 18;
						Instantiate (sparkStrike1, rendObj3.transform.position + rendObj3.transform.rotation * new Vector3 (0, -0.6f, 0), transform.rotation);
					}
				}
				if (attackTimer < 40 && attackTimer > 38) {
					attackTimer = 38;
					effectAudio.volume = 0.5f;
					effectAudio.pitch = 0.8f;
					effectAudio.clip = sfx_swish2;
					effectAudio.Play ();
				}
				moveDir.x = 0;
				moveDir.z = 0;
				moveSpeed = 0.01f;
				if (!charController.isGrounded)
					moveDir.y = moveDir.y - 0.05f;
				else
					moveDir.y = 0;
				charController.Move (transform.TransformDirection (moveDir) * moveSpeed * Time.deltaTime * 30);
				attackTimer -= 1.56f * Time.deltaTime * 30;
				// The blade carries the "weapon" tag only while the timer is between 30 and 20. At
				// rate 1.56 that is about 0.21 s.
				if (attackTimer < 30)
					rendObj3.tag = "weapon";
				if (attackTimer < 20)
					rendObj3.tag = "Untagged";
				if (attackTimer < 0) {
					AIPhase = 0;
					attackPhase = 0;
					attackTimer = 20;
					return;
				}
			}
			if (attackPhase == 1) {
				if (attackTimer > 35) {
					targetPos = Vector3.Lerp (targetPos, playerPos, Time.deltaTime * 3);
					targetPos.y = transform.position.y;
					transform.LookAt (targetPos);
				}
				if (attackTimer < 42 && attackTimer > 40) {
					attackTimer = 40;
					effectAudio.volume = 0.5f;
					effectAudio.pitch = 0.6f;
					effectAudio.clip = sfx_swish2;
					effectAudio.Play ();
				}
				if (attackTimer < 28 && attackTimer > 26) {
					attackTimer = 26;
					Instantiate (dustStrike1, transform.position + transform.rotation * new Vector3 (0, -0.9f, 0.1f), transform.rotation);
				}
				moveDir.x = 0;
				moveDir.z = 0;
				moveSpeed = 0.01f;
				if (!charController.isGrounded)
					moveDir.y = moveDir.y - 0.05f;
				else
					moveDir.y = 0;
				charController.Move (transform.TransformDirection (moveDir) * moveSpeed * Time.deltaTime * 30);
				// Attack2 uses rate 1.2, so its 70 ticks last about 1.9 s.
				attackTimer -= 1.2f * Time.deltaTime * 30;
				if (attackTimer < 30)
					rendObj3.tag = "weapon";
				if (attackTimer < 20)
					rendObj3.tag = "Untagged";
				if (attackTimer < 0) {
					AIPhase = 0;
					attackPhase = 0;
					attackTimer = 30;
					return;
				}
			}
			if (attackPhase == 2) {
				if (attackTimer > 30) {
					targetPos = Vector3.Lerp (targetPos, playerPos, Time.deltaTime * 2.5f);
					targetPos.y = transform.position.y;
					transform.LookAt (targetPos);
				}
				if (attackTimer < 42 && attackTimer > 40) {
					attackTimer = 40;
					effectAudio.volume = 0.5f;
					effectAudio.pitch = 0.6f;
					effectAudio.clip = sfx_swish2;
					effectAudio.Play ();
				}
				if (attackTimer < 28 && attackTimer > 26) {
					attackTimer = 26;
					Instantiate (dustStrike1, transform.position + transform.rotation * new Vector3 (0, -0.9f, 0.1f), transform.rotation);
				}
				moveDir.x = 0;
				// The lunge sets z to 5, about 1.5 units per second. This lasts while the timer is
				// between 30 and 25, roughly 0.11 s at rate 1.5, or about 0.17 units.
				if (attackTimer < 30)
					moveDir.z = 5;
				if (attackTimer < 25)
					moveDir.z = 0;
				moveSpeed = 0.01f;
				if (!charController.isGrounded)
					moveDir.y = moveDir.y - 0.05f;
				else
					moveDir.y = 0;
				charController.Move (transform.TransformDirection (moveDir) * moveSpeed * Time.deltaTime * 30);
				attackTimer -= 1.5f * Time.deltaTime * 30;
				// The lunge's hit window opens earlier, at 35, than the other two attacks.
				if (attackTimer < 35)
					rendObj3.tag = "weapon";
				if (attackTimer < 20)
					rendObj3.tag = "Untagged";
				if (attackTimer < 0) {
					AIPhase = 0;
					attackPhase = 0;
					attackTimer = 30;
				}
			}
		}
	}
	public virtual  void  PlayStepSound (){
		stepAudio.clip = sfx_step1;
		// A random low pitch between 0.4 and 0.6 varies repeated footsteps.
		stepAudio.pitch = Random.Range (0.4f, 0.6f);
		stepAudio.volume = 1;
		stepAudio.Play ();
	}
	public virtual  void  Animate (){
		if (AIPhase == -1) {
			if (attackPhase == -1)
				animation.CrossFade ("Die");
			if (attackPhase == 0)
				animation.CrossFade ("Idle2");
			if (attackPhase == 1)
				animation.CrossFade ("Idle", 2);
		}
		if (AIPhase == 0) {
			if (attackPhase == 0)
				animation.CrossFade ("Idle");
			if (attackPhase == 1)
				animation.CrossFade ("Walk");
			if (attackPhase == 2)
				animation.CrossFade ("Block", 0.05f);
		}
		if (AIPhase == 1) {
			if (attackPhase == 0)
				animation.CrossFade ("Attack1L");
			if (attackPhase == 1)
				animation.CrossFade ("Attack2");
			if (attackPhase == 2)
				animation.CrossFade ("Attack3");
		}
	}
	/// <summary>
	/// Puts the knight into the block stance for 15 ticks. After 0.05 s it spawns blockStrike1
	/// slightly ahead and down, parented to the knight so it follows.
	/// </summary>
	public virtual  IEnumerator  Block (){
		AIPhase = 0;
		attackPhase = 2;
		attackTimer = 15;
		yield return new WaitForSeconds (0.05f);
		Vector3 createPos = transform.position + transform.rotation * new Vector3 (0, -0.28f, 0.28f);
		GameObject newParticle = Instantiate (blockStrike1, createPos, transform.rotation) as GameObject;
		newParticle.transform.parent = transform;
	}
	public virtual  void  OnTriggerEnter ( Collider other  ){
		GameObject newParticle;
		if (other.tag == "weapon" && other.gameObject.name == "aHalberd1" && hurtTimer == 0 && AIPhase != -1) {
			// The first roll blocks one hit in three for any weapon. The second roll applies only
			// to weaponEquip 2 or 2.3, raising the block chance against those to 5/9.
			if (AIPhase == 0 && Mathf.Floor (Random.Range (0, 3)) == 0) {
				StartCoroutine (Block ());
				hurtTimer = 15;
				return;
			}
			if (AIPhase == 0 && Mathf.Floor (Random.Range (0, 3)) == 0)
				if ((playerChar.GetComponent(typeof(scrCrusader)) as scrCrusader).weaponEquip == 2 || (playerChar.GetComponent(typeof(scrCrusader)) as scrCrusader).weaponEquip == 2.3f) {
					StartCoroutine (Block ());
					hurtTimer = 15;
					return;
				}
			// Damage table scaled by powMod: 2 and 2.3 deal 65, 2.2 and 2.4 deal 30, and 2.5 deals
			// 45. Any other value deals nothing but still sets hurtTimer.
			float powMod = (playerChar.GetComponent(typeof(scrCrusader)) as scrCrusader).powMod;
			if ((playerChar.GetComponent(typeof(scrCrusader)) as scrCrusader).weaponEquip == 2)
				hitPoints -= 65 * powMod;
			if ((playerChar.GetComponent(typeof(scrCrusader)) as scrCrusader).weaponEquip == 2.2f)
				hitPoints -= 30 * powMod;
			if ((playerChar.GetComponent(typeof(scrCrusader)) as scrCrusader).weaponEquip == 2.3f)
				hitPoints -= 65 * powMod;
			if ((playerChar.GetComponent(typeof(scrCrusader)) as scrCrusader).weaponEquip == 2.4f)
				hitPoints -= 30 * powMod;
			if ((playerChar.GetComponent(typeof(scrCrusader)) as scrCrusader).weaponEquip == 2.5f)
				hitPoints -= 45 * powMod;
			// A hurtTimer of 10 ignores further hits for about 0.28 s. The hit effect is parented
			// to the weapon so it moves with it.
			hurtTimer = 10;
			newParticle = Instantiate (enemyHit2Prefab, other.transform.position, other.transform.rotation) as GameObject;
			newParticle.transform.parent = other.transform;
			newParticle.transform.localPosition = new Vector3 (0, 0.05f, 0);
		}
		// Torch hits deal a flat 10, with no block roll and no powMod. They cannot land in the
		// same call as a halberd hit, because that hit has already set hurtTimer.
		if (other.tag == "attackTorch" && hurtTimer == 0 && AIPhase != -1) {
			hitPoints -= 10;
			hurtTimer = 10;
			newParticle = Instantiate (enemyHit2Prefab, other.transform.position, other.transform.rotation) as GameObject;
			newParticle.transform.parent = other.transform;
			newParticle.transform.localPosition = new Vector3 (0, 0.1f, 0);
		}
	}
}
