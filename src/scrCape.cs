/*
 * Drives a cape-wearing character's Unity legacy Animation component from a handful of public
 * state fields. Start calls SetAnimation once to set each clip's wrap mode and speed, then starts
 * the idle loop. Animate reads AIPhase, attackPhase, moveDir, moveSpeed, weaponEquip and dashDir,
 * and cross-fades to the matching clip. Animate also clears moveDir.z in one branch, and nothing
 * in this class calls it.
 */
using UnityEngine;

[System.Serializable]
public class scrCape : MonoBehaviour {

	/// <summary>
	/// Selects the branch in Animate; together with attackPhase it picks the clip.
	/// </summary>
	public int AIPhase;
	public int attackPhase;
	public int dashDir;
	public Vector3 moveDir;
	public float moveSpeed;
	public float attackTimer;
	/// <summary>
	/// Matched by exact float equality in Animate, so only 2.0, 2.2, 2.3, 2.4 and 2.5 choose a
	/// halberd clip.
	/// </summary>
	public float weaponEquip;

	public virtual void Start () {
		SetAnimation();
	}
	
	//Sets how each animation wraps and how fast it plays.
	public virtual void SetAnimation ()
	{
			animation["CapeIdle"].wrapMode = WrapMode.Loop;
			animation["CapeWalk"].wrapMode = WrapMode.Loop;
			animation["CapeRun"].wrapMode = WrapMode.Loop;
			// ClampForever holds the last frame, so Hurt1 to Hurt3 freeze at the end while Hurt4
			// repeats.
			animation["CapeHurt1"].wrapMode = WrapMode.ClampForever;
			animation["CapeHurt2"].wrapMode = WrapMode.ClampForever;
			animation["CapeHurt3"].wrapMode = WrapMode.ClampForever;
			animation["CapeHurt4"].wrapMode = WrapMode.Loop;
			animation["CapeStrafeD"].wrapMode = WrapMode.Loop;
			animation["CapeStrafeF"].wrapMode = WrapMode.Loop;
			animation["CapeStrafeL"].wrapMode = WrapMode.Loop;
			animation["CapeStrafeR"].wrapMode = WrapMode.Loop;
			animation["CapeTorch"].wrapMode = WrapMode.ClampForever;
			animation["CapeHalberd"].wrapMode = WrapMode.ClampForever;
			animation["CapeHalberd2"].wrapMode = WrapMode.ClampForever;
			animation["CapeHalberd3"].wrapMode = WrapMode.ClampForever;
			animation["CapeHalberd4"].wrapMode = WrapMode.ClampForever;
			animation["CapeHalberd5"].wrapMode = WrapMode.ClampForever;
			animation["CapeHalberd6"].wrapMode = WrapMode.ClampForever;
			animation["CapeBackdash"].wrapMode = WrapMode.ClampForever;
			animation["CapeBlock"].wrapMode = WrapMode.ClampForever;
			
			animation["CapeHurt1"].speed = 1.0f;
			animation["CapeHurt2"].speed = 0.5f;
			animation["CapeHurt3"].speed = 0.8f;
			animation["CapeHurt4"].speed = 0.5f;
			
			// The negative speed plays the strafe clip backwards; Animate overwrites this speed
			// while strafing.
			animation["CapeStrafeD"].speed = -0.7f;
			animation["CapeStrafeF"].speed = 0.7f;
			animation["CapeStrafeL"].speed = 0.7f;
			animation["CapeStrafeR"].speed = 0.7f;
			
			animation["CapeTorch"].speed = 1.2f;
			animation["CapeHalberd"].speed = 0.6f;
			animation["CapeHalberd2"].speed = 1.1f;
			animation["CapeHalberd3"].speed = 1.21f;
			animation["CapeHalberd4"].speed = 0.6f;
			animation["CapeHalberd5"].speed = 1.1f;
			animation["CapeHalberd6"].speed = 0.88f;
			
			animation["CapeIdle"].speed = 0.7f;
			animation["CapeWalk"].speed = 0.8f;
			animation["CapeRun"].speed = 1.1f;
			
			animation["CapeBackdash"].speed = 1.0f;
			animation["CapeBlock"].speed = 1.0f;
			
			// Stopping first clears any clip started before, so idle begins alone at full weight.
			animation.Stop();
			animation.Play("CapeIdle");
	}
	
	public virtual void Animate ()
	{
		//AI Phase -1 is Inactive/Default.
		if (AIPhase == -1 && attackPhase == -1) animation.CrossFade("CapeIdle");
		
		//AI Phase 0 is an idle moving state.
		if (AIPhase == 0) {
			if (attackPhase == -2) animation.CrossFade("CapeIdle");
			// The third argument is the fade length in seconds, so this hurt pose blends in over
			// 1.1 seconds.
			if (attackPhase == -1) animation.CrossFade("CapeHurt3", 1.1f);
			
			if (attackPhase == 0) {
				// Only the horizontal x and z parts count; for example moveDir (0.05, 1, 0.05) has
				// length about 0.07 and gives idle.
				if (new Vector2(moveDir.x, moveDir.z).magnitude < .1f) animation.CrossFade("CapeIdle");
				else if (moveSpeed > .02f) animation.CrossFade("CapeRun");
				else animation.CrossFade("CapeWalk");
			}
			
			if (attackPhase == 1) animation.CrossFade("CapeWalk");
		}
		
		//AI Phase 1 is an active attacking state.
		if (AIPhase == 1) {
			if (attackPhase == 0) {
				animation.CrossFade("CapeIdle");
				
				// The checks run in order, so on a diagonal the x-axis clip is requested last and
				// becomes the fade target.
				if (new Vector2(moveDir.x, moveDir.z).magnitude > .1f) {
					if (moveDir.z < 0) {
						animation.CrossFade("CapeStrafeD");
						// Playback scales with moveSpeed relative to 0.007; for example moveSpeed
						// 0.014 gives -0.7 × 2 = -1.4.
						animation["CapeStrafeD"].speed = -0.7f * (moveSpeed / 7.0000e-3f);
					}
					
					if (moveDir.z > 0) {
						animation.CrossFade("CapeStrafeF");
						animation["CapeStrafeF"].speed = 0.7f * (moveSpeed / 7.0000e-3f);
					}
					
					if (moveDir.x > 0) {
						animation.CrossFade("CapeStrafeL");
						animation["CapeStrafeL"].speed = 0.7f * (moveSpeed / 7.0000e-3f);
					}
					
					if (moveDir.x < 0) {
						animation.CrossFade("CapeStrafeR");
						animation["CapeStrafeR"].speed = 0.7f * (moveSpeed / 7.0000e-3f);
					}
				}
				
				// Clears the forward part of the shared field, so a z direction must be set again
				// before the next call to affect strafing.
				moveDir.z = 0;
			}
			
			if (attackPhase == 1) {
				// If no value matches, no new fade starts and the current clip keeps playing.
				if (weaponEquip == 2.0f) animation.CrossFade("CapeHalberd");
				if (weaponEquip == 2.2f) animation.CrossFade("CapeHalberd3");
				if (weaponEquip == 2.3f) animation.CrossFade("CapeHalberd4");
				if (weaponEquip == 2.4f) animation.CrossFade("CapeHalberd5");
				if (weaponEquip == 2.5f) animation.CrossFade("CapeHalberd6");
			}
			
			if (attackPhase == 2) animation.CrossFade("CapeTorch");
			
			if (attackPhase == 3) animation.CrossFade("CapeIdle");
			
			if (attackPhase == 4) {
				// dashDir 1 and -1 use halberd clips; only 0 uses the backdash.
				if (dashDir == 1) animation.CrossFade("CapeHalberd5");
				if (dashDir == -1) animation.CrossFade("CapeHalberd2");
				if (dashDir == 0) animation.CrossFade("CapeBackdash");
			}
			
			if (attackPhase == 5) animation.CrossFade("CapeIdle");
			
			if (attackPhase == 6) animation.CrossFade("CapeIdle");
			
			if (attackPhase == 7) animation.CrossFade("CapeBlock", 0.2f);
		}
		
		//AI Phase 2 is the Hurt phase.
		if (AIPhase == 2) {
			if (attackPhase == 0) animation.CrossFade("CapeHurt1", 0.4f);
			
			if (attackPhase == 1) animation.CrossFade("CapeHurt2");
			
			if (attackPhase == 2) animation.CrossFade("CapeHurt3");
			
			if (attackPhase == 3) animation.CrossFade("CapeHurt4");
		}
	}
	
	public virtual void Main () {
	}
}
