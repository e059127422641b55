/*
 * Runs a timed strike hitbox whose collider grows and carries the weapon2 tag only between one
 * sixth and one third of lifeTime, then shrinks and is untagged. Type 1 destroys itself once
 * lifeTime passes, while type 2 resets its timer and restarts its particles, so it repeats.
 */
using System;
using UnityEngine;

[Serializable]
public class scrStrikeEffect : MonoBehaviour {
    public int strikeType;
    public float lifeTime;
    public float timer;
    public SphereCollider colliderObj;
    public Light lightObj;
    public ParticleSystem particleObj;

    public void Update() {
        // The timer counts 30 units per second, so with lifeTime 30 the active window is timer 5
        // to 10, about 0.17 to 0.33 seconds.
        timer += Time.deltaTime * 30;
        if (strikeType == 1) {
            if (timer < lifeTime / 3 && timer > lifeTime / 6) {
                // Lerp by a frame-scaled factor eases the radius toward 0.5 rather than reaching
                // it at a fixed time.
                colliderObj.radius = Mathf.Lerp(colliderObj.radius, 0.5f, Time.deltaTime * 2.5f);
                gameObject.tag = "weapon2";
            }
            if (timer > lifeTime / 3) {
                colliderObj.radius = Mathf.Lerp(colliderObj.radius, 0.1f, Time.deltaTime * 1.5f);
                gameObject.tag = "Untagged";
            }
            if (timer > lifeTime) {
                Destroy(this.gameObject);
            }
        }
        if (strikeType == 2) {
            if (timer < lifeTime / 3 && timer > lifeTime / 6) {
                colliderObj.radius = Mathf.Lerp(colliderObj.radius, 0.15f, Time.deltaTime * 1.5f);
                gameObject.tag = "weapon2";
            }
            if (timer > lifeTime / 3) {
                colliderObj.radius = Mathf.Lerp(colliderObj.radius, 0.01f, Time.deltaTime * 1.5f);
                gameObject.tag = "Untagged";
            }
            if (timer > lifeTime) {
                // Resetting to zero makes type 2 pass through the active window again on every
                // cycle.
                timer = 0;
                particleObj.Clear();
                particleObj.Play();
            }
        }
    }
}
