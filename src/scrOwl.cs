/*
 * Drives an owl enemy each frame. Update finds the player by tag, runs AIRoutine and then Animate,
 * counts down hurtTimer, and sets both phase fields to -1 once hitPoints is zero or below. While
 * AIPhase is 0, the owl settles to the ground until the player comes within 1.6 units. It then
 * switches to attackPhase 2, flies off along random headings from NewTarget and fades the four
 * materials of child "theOwl2", and it is destroyed when they are fully faded. OnTriggerEnter
 * takes hit points according to the player's scrCrusader.weaponEquip and attaches a hit effect to
 * the weapon.
 */
using UnityEngine;

[System.Serializable]

public class scrOwl : MonoBehaviour {
	
	public CharacterController charController;

	public Vector3 moveDir; 
	public float moveSpeed;
	
	public int AIPhase;
	public int attackPhase;
	public float attackTimer;
	
	public Vector3 targetPos;
	public Vector3 currentPos;
	
	public GameObject playerChar;
	public Vector3 playerPos;
	
	public float targetAngle;
	
	public float hitPoints;
	public float hurtTimer;
	public GameObject enemyHit2Prefab;
	
	public AudioClip sfx_bird1;
	public AudioClip sfx_bird2;	
	
	public virtual void  Start (){
		SetAnimation ();
	}
	
	/// <summary>
	/// Attack1 uses ClampForever so it holds its last frame, while the other clips loop; stopping
	/// everything first makes Idle2 the only clip playing at start.
	/// </summary>
	public virtual void  SetAnimation (){
		animation["Blank"].wrapMode = WrapMode.Loop;
	animation["Fly1"].wrapMode = WrapMode.Loop;
	animation["Idle2"].wrapMode = WrapMode.Loop;
	animation["Attack1"].wrapMode = WrapMode.ClampForever;
		
	animation["Idle2"].speed = 0.7f;
	animation["Attack1"].speed = 0.7f;
	
	animation["Fly1"].speed = 2.5f;
	
	animation.Stop();
	
		animation.Play ("Idle2");	
	}
	
	public virtual void  Update (){		
		if (playerChar == null)
		playerChar = GameObject.FindWithTag("Player");
		
		playerPos = playerChar.transform.position;
		
		AIRoutine ();
		Animate ();
		
		// At 45 units per second, a hit's hurtTimer of 15 runs out in about a third of a second.
		// The frame after it passes zero it is snapped back to exactly 0, which OnTriggerEnter
		// requires; dying owls are left at -1.
		if (hurtTimer > 0)
			hurtTimer -= 1.5f * Time.deltaTime * 30;
			
		else if (AIPhase != -1)
			hurtTimer = 0;
			
		
		//DIE
		
		if (hitPoints <= 0) {
			// AIRoutine has already run this frame, so the death fade begins on the next frame.
			if (AIPhase != -1 || attackPhase != -1) {
			AIPhase = -1;
			attackPhase = -1;					
		}
		}
	}	

	public virtual void  AIRoutine (){
		// In the death state the owl is untagged and its hurtTimer stays -1, so it no longer takes
		// hits. Alpha falls by 0.6 per second, so an opaque owl disappears in about 1.7 seconds.
		// Only material 0's alpha decides when the object is destroyed.
		if (AIPhase == -1 && attackPhase == -1) {
			hurtTimer = -1;			
			gameObject.tag = "Untagged";
			
			if (transform.Find ("theOwl2").renderer.materials[0].color.a > 0) {
			
			float a = transform.Find ("theOwl2").renderer.materials[0].color.a - 0.02f * Time.deltaTime * 30;			
			Color c = transform.Find ("theOwl2").renderer.materials[0].color;
			c.a = a;			
			transform.Find ("theOwl2").renderer.materials[0].color = c;
			
			float a1 = transform.Find ("theOwl2").renderer.materials[1].color.a - 0.02f * Time.deltaTime * 30;			
			Color c1 = transform.Find ("theOwl2").renderer.materials[1].color;
			c1.a = a1;			
			transform.Find ("theOwl2").renderer.materials[1].color = c1;
			
			float a2 = transform.Find ("theOwl2").renderer.materials[2].color.a - 0.02f * Time.deltaTime * 30;			
			Color c2 = transform.Find ("theOwl2").renderer.materials[2].color;
			c2.a = a2;			
			transform.Find ("theOwl2").renderer.materials[2].color = c2;
			
			float a3 = transform.Find ("theOwl2").renderer.materials[3].color.a - 0.02f * Time.deltaTime * 30;			
			Color c3 = transform.Find ("theOwl2").renderer.materials[3].color;
			c3.a = a3;			
			transform.Find ("theOwl2").renderer.materials[3].color = c3;
			
			} else {
				Destroy (gameObject);
			}
			
		}
		
		//NORMAL FLYING AI ROUTINE

		if (AIPhase == 0) {

		if (attackPhase == -1) {
		
		moveDir.x = 0;
		moveDir.z = 0;
		
		moveSpeed = 0.015f;

		// Each airborne frame subtracts 0.05 from moveDir.y regardless of frame time, and then
		// moveSpeed scales the result, so the owl speeds up as it sinks until it lands.
		if (!charController.isGrounded)
			moveDir.y -= 0.05f;
		else
			moveDir.y = 0;

		charController.Move(transform.TransformDirection(moveDir) * moveSpeed * Time.deltaTime * 30);
		
		if (Vector3.Distance (transform.position, playerChar.transform.position) < 1.6f) {
		attackPhase = 2;
		attackTimer = 100;	
		
		// The owl starts its flight with a strong upward push; phase 2 then eases y toward 1 and
		// forward z toward 3.
		moveDir.y = 3;
		moveDir.z = 1;
		NewTarget ();	
		}	
		
		}

		if (attackPhase == 0) {
		
		moveDir.x = 0;
		moveDir.z = 0;
		
		moveSpeed = 0.015f;
		
		// Unlike phase -1, phase 0 turns the owl to face the player on the horizontal plane.
		transform.LookAt (new Vector3 (playerPos.x, transform.position.y, playerPos.z));
		
		if (!charController.isGrounded)
			moveDir.y -= 0.05f;
		else
			moveDir.y = 0;

		charController.Move(transform.TransformDirection(moveDir) * moveSpeed * Time.deltaTime * 30);
		
		if (Vector3.Distance (transform.position, playerChar.transform.position) < 1.6f) {
		attackPhase = 2;
		attackTimer = 100;	
		
		moveDir.y = 3;
		moveDir.z = 1;
		NewTarget ();
		}	
		
		}
		
		
		
		if (attackPhase == 2) {

			moveDir.x = 0;
			moveDir.y = Mathf.Lerp (moveDir.y, 1, Time.deltaTime * 2);
			moveDir.z = Mathf.Lerp (moveDir.z, 3, Time.deltaTime);
			
			moveSpeed = 0.02f;
			
			// Each frame the yaw moves a fraction, 1.5 times deltaTime, of the way toward
			// targetAngle.
			float y = Mathf.Lerp (transform.localEulerAngles.y, targetAngle, Time.deltaTime * 1.5f);
		
			Vector3 angles = transform.localEulerAngles;
			angles.y = y;
			transform.localEulerAngles = angles;
			
	
			// This moves the transform directly in local space rather than through
			// charController.Move.
			transform.Translate (moveDir * moveSpeed * Time.deltaTime * 30);


			// At 60 units per second, a timer of 100 lasts about 1.7 seconds. Each new heading
			// then lasts 100 to 149 units.
			attackTimer -= 2 * Time.deltaTime * 30;

			if (attackTimer < 0) {
				NewTarget ();
				attackTimer = 100 + Random.Range(0,50);
			}
		
		// This fade is slower, at 0.21 alpha per second, so the flying owl vanishes after about
		// 4.8 seconds.
		if (transform.Find ("theOwl2").renderer.materials[0].color.a > 0) {
			
			float a = transform.Find ("theOwl2").renderer.materials[0].color.a - 0.007f * Time.deltaTime * 30;			
			Color c = transform.Find ("theOwl2").renderer.materials[0].color;
			c.a = a;			
			transform.Find ("theOwl2").renderer.materials[0].color = c;
			
			float a1 = transform.Find ("theOwl2").renderer.materials[1].color.a - 0.007f * Time.deltaTime * 30;			
			Color c1 = transform.Find ("theOwl2").renderer.materials[1].color;
			c1.a = a1;			
			transform.Find ("theOwl2").renderer.materials[1].color = c1;
			
			float a2 = transform.Find ("theOwl2").renderer.materials[2].color.a - 0.007f * Time.deltaTime * 30;			
			Color c2 = transform.Find ("theOwl2").renderer.materials[2].color;
			c2.a = a2;			
			transform.Find ("theOwl2").renderer.materials[2].color = c2;
			
			float a3 = transform.Find ("theOwl2").renderer.materials[3].color.a - 0.007f * Time.deltaTime * 30;			
			Color c3 = transform.Find ("theOwl2").renderer.materials[3].color;
			c3.a = a3;			
			transform.Find ("theOwl2").renderer.materials[3].color = c3;
			
			} else {
				Destroy (gameObject);
			}
		
		}
		
		}
	}

	public virtual void  NewTarget (){
		// The loop rejects exactly 0, so the result lies above 0 and below 360.
		targetAngle = 0;
		while (targetAngle == 0)
			targetAngle = Random.value * 360;
	}

	public virtual void  Animate (){
		
		// While flying, the volume follows half of the owl's opacity, so the sound fades out
		// together with the owl.
		if (AIPhase == 0 && attackPhase == 2)
			audio.volume = Mathf.Lerp (audio.volume, 0.5f * transform.Find ("theOwl2").renderer.materials[0].color.a, Time.deltaTime * 3);
		else
			audio.volume = Mathf.Lerp (audio.volume, 0, Time.deltaTime);
		
		if (AIPhase == 0) {
		
			if (attackPhase == -1) {
			animation.CrossFade ("Idle2");
			}
			
			if (attackPhase == 0) {
			animation.CrossFade ("Idle2");
			}
			
			if (attackPhase == 2) {
			animation.CrossFade ("Fly1");
			}

		}
		
		
	}

	public virtual void  OnTriggerEnter ( Collider other  ){
		// Only the weapon object named aHalberd1 can hit, and only while hurtTimer is 0. The
		// weaponEquip value picks the damage: 2 gives 100, 2.1 gives 40, 2.2 and 2.4 give 60, 2.3
		// gives 20, and 2.5 gives 80. Any other value does no damage, but it still starts
		// hurtTimer and spawns the effect.
		if (other.tag == "weapon" && other.gameObject.name == "aHalberd1" && hurtTimer == 0 && AIPhase != -1) {
			if (((scrCrusader) playerChar.GetComponent(typeof(scrCrusader))).weaponEquip == 2)	//Halberd
			hitPoints -= 100;
			
			if (((scrCrusader) playerChar.GetComponent(typeof(scrCrusader))).weaponEquip == 2.1f)	//Fist
			hitPoints -= 40;
			
			if (((scrCrusader) playerChar.GetComponent(typeof(scrCrusader))).weaponEquip == 2.2f)	//Falchion
			hitPoints -= 60;
			
			if (((scrCrusader) playerChar.GetComponent(typeof(scrCrusader))).weaponEquip == 2.3f)	//Dirk
			hitPoints -= 20;
			
			if (((scrCrusader) playerChar.GetComponent(typeof(scrCrusader))).weaponEquip == 2.4f)	//Sword
			hitPoints -= 60;
			
			if (((scrCrusader) playerChar.GetComponent(typeof(scrCrusader))).weaponEquip == 2.5f)	//Bastard Sword
			hitPoints -= 80;			
			
			hurtTimer = 15;
			
			GameObject hitHit = (GameObject) Instantiate (enemyHit2Prefab, other.transform.position, other.transform.rotation);
			
			// Parenting the effect to the weapon, 0.1 above its origin, makes the effect follow
			// the weapon.
			hitHit.transform.parent = other.transform;
			hitHit.transform.localPosition = new Vector3(0,0.1f,0);

		}

	}
	
	
	public virtual void Main () {}

}
