/*
 * Gives one object a behaviour chosen by miscType. Start sets up timed removal, tag changes or a
 * brief slow-motion. Update moves, steers, spins or hides the object each frame, and DestroyBullet
 * winds down a projectile. Several miscType values do nothing.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class scrMisc : MonoBehaviour  {
	public int miscType;
	public float lifeTime;
	private Transform playerChar;
	public Vector3 moveDir;
	public float attackTimer;
	public virtual IEnumerator Start () {
		if (Equals(miscType,1)) {
			this.gameObject.active = false;
		}
		else if (Equals(miscType,2)) {
			// A lifeTime left at 0 becomes 3 seconds.
			if (lifeTime == 0) {
				lifeTime = 3;
			}
			Destroy(base.gameObject,lifeTime);
		}
		else if (Equals(miscType,3)) {
		}
		else if (Equals(miscType,4)) {
		}
		else if (Equals(miscType,5)) {
		}
		else if (Equals(miscType,6)) {
		}
		else if (Equals(miscType,7)) {
		}
		else if (Equals(miscType,8)) {
			// WaitForSeconds counts scaled time, so at a scale of 0.05 this 0.05 s wait lasts
			// about one real second.
			Time.timeScale = 0.05f;
			yield return new WaitForSeconds(0.05f);
			// Restores normal speed only if nothing else has changed the time scale meanwhile.
			if (Equals(Time.timeScale,0.05f)) {
				Time.timeScale = 1;
			}
			Destroy(base.gameObject);
		}
		else if (Equals(miscType,9)) {
		}
		else if (Equals(miscType,10)) {
			Destroy(base.gameObject,0.5f);
		}
		else if (Equals(miscType,11)) {
			Destroy(base.gameObject,2);
			// The tag is "weapon2" from 0.3 s to 0.8 s after spawn, then cleared 1.2 s before the
			// object is destroyed.
			yield return new WaitForSeconds(0.3f);
			this.gameObject.tag = "weapon2";
			yield return new WaitForSeconds(0.5f);
			this.gameObject.tag = "Untagged";
		}
		else if (Equals(miscType,12)) {
		}
		else if (Equals(miscType,13)) {
		}
		else if (Equals(miscType,13)) {
		}
		else if (Equals(miscType,15)) {
		}
		else if (Equals(miscType,16)) {
			Destroy(base.gameObject,2);
		}
		else if (Equals(miscType,17)) {
			Destroy(base.gameObject,4);
		}
		else if (Equals(miscType,18)) {
			Destroy(base.gameObject,1);
		}
		else if (Equals(miscType,19)) {
			Destroy(base.gameObject,3);
		}
	}
	/// <summary>
	/// Does nothing without an AudioSource. Otherwise it stops particle emission so existing
	/// particles finish, halves the volume, removes the Light and clears the tag. Setting miscType
	/// to -10 matches no Update branch, so movement stops, while any Destroy already scheduled in
	/// Start still applies.
	/// </summary>
	public virtual void DestroyBullet () {
		if (!(bool)this.audio) {
			return;
		}
		int index = 0;
		Component[] parts = this.gameObject.GetComponentsInChildren(typeof(ParticleSystem)); int count = parts.Length; 
		while (index < count) {
			ParticleSystem part = (ParticleSystem)parts[index];
			part.loop = false;
			part.enableEmission = false;
			index++;
		}
		this.audio.volume = this.audio.volume / 2;
		Destroy((Light)this.gameObject.GetComponent(typeof(Light)));
		this.gameObject.tag = "Untagged";
		miscType = -10;
	}
	public virtual void Update () {
		// playerChar is found by the "Player" tag on the first Update; branches that use it need
		// that object to exist.
		if (Equals(playerChar,null)) {
			playerChar = GameObject.FindWithTag("Player").transform;
		}
		if (Equals(miscType,15)) {
			if (Vector3.Distance(this.transform.position,playerChar.transform.position) >= 6) {
				base.renderer.active = false;
			}
			else {
				base.renderer.active = true;
			}
		}
		else if (Equals(miscType,16)) {
			moveDir.z = 0.2f;
			moveDir.y = -0.08f;
			// z and y are reset each frame before the jitter, but x is not, so sideways drift
			// accumulates over the object's life.
			moveDir += new Vector3(Random.Range((0 - 0.01f),0.01f),Random.Range((0 - 0.1f),0.05f),0);
			// Movement is in local space; with the factor 10, moveDir.z of 0.3 gives 3 units per
			// second forward.
			this.transform.position += (this.transform.rotation * moveDir * Time.deltaTime * 10);
		}
		else if (Equals(miscType,17)) {
			moveDir.z = 0.3f;
			this.transform.position += (this.transform.rotation * moveDir * Time.deltaTime * 10);
			// CheckSphere reacts to any collider within 0.05, and the tag test limits this to the
			// armed state, since DestroyBullet clears the tag.
			if (Physics.CheckSphere(this.transform.position,0.05f) && Equals(this.gameObject.tag,"weapon2")) {
				DestroyBullet();
			}
		}
		else if (Equals(miscType,19)) {
			moveDir.z = 0.4f;
			// The timer rises 30 per second, so steering toward the player stops after one second.
			// It also stops at once within 0.5 units, which sets the timer to 50.
			attackTimer += 1 * Time.deltaTime * 30;
			Vector3 target = playerChar.transform.position;
			// Flattening the target to this object's height keeps the homing turn horizontal.
			target.y = this.transform.position.y;
			if (!(attackTimer >= 30)) {
				this.transform.LookAt(Vector3.Lerp(this.transform.position + this.transform.rotation * new Vector3(0,0,0.1f),target,Time.deltaTime / 2));
			}
			if (Vector3.Distance(this.transform.position,playerChar.transform.position) < 0.5f) {
				attackTimer = 50;
			}
			this.transform.position += (this.transform.rotation * moveDir * Time.deltaTime * 10);
		}
		else if (Equals(miscType,20)) {
			// Spins 120 degrees per second around its local Y axis.
			this.transform.Rotate(new Vector3(0,1,0),Time.deltaTime * 120);
		}
	}
}
