/*
 * A hit effect that destroys itself after 0.8 seconds. For hitType 0 it scales its particles by
 * the player's powMod and nearly freezes time until hitTimer runs out.
 */
using UnityEngine;

[System.Serializable]
public class scrHitEffect : MonoBehaviour {

	public int hitType;
	public float hitTimer;
	public ParticleSystem partSystem;

	public virtual void Start () {
		Destroy(gameObject, 0.8f);
		if (hitType == 0) {
			var powMod = default(float);
			if (GameObject.FindWithTag("Player").GetComponent(typeof(scrCrusader)))
				powMod = ((scrCrusader)GameObject.FindWithTag("Player").GetComponent(typeof(scrCrusader))).powMod;
			if (GameObject.FindWithTag("Player").GetComponent(typeof(scrCrusaderAlt)))
				powMod = ((scrCrusaderAlt)GameObject.FindWithTag("Player").GetComponent(typeof(scrCrusaderAlt))).powMod;
			if (partSystem) {
				partSystem.startSize *= powMod;
				partSystem.emissionRate *= powMod;
			}
		}
	}
	
	public virtual void Update () {
		if (Time.timeScale == 0)
			return;
		if (hitType == 0) {
			Time.timeScale = 0.001f;
			// Counts down once per frame, not by time, because game time is almost stopped. Below
			// zero, timeScale goes back to 1.
			hitTimer -= 0.2625f;
			if (hitTimer < 0)
				Time.timeScale = 1;
		}
	}
}
