/*
 * Drives a lightning flash and its sound, but only while the TimeController's timeZone is 4. A
 * countdown fires one sound, fades a flickering light out, and then rearms with a random delay.
 */
using UnityEngine;

[System.Serializable]
public class scrExtEffect : MonoBehaviour
{
	public float minLightIntensity = 0.8f;
	public float maxLightIntensity = 1.6f;
	public float minVariationFactor = 0.9f;
	public float maxVariationFactor = 1.1f;
	public float speedFactor = 2.5f;
	public float variationFactor;
	public float flashTimer;
	public GameObject lightning;
	public Light lightningLight;
	 public AudioClip sfx_lightning;
	public float lerpT = 0.0f;
	
	public GameObject timeController;
	
	public virtual void  Start ()
	{
		lightningLight = (Light) lightning.GetComponent(typeof(Light));
		flashTimer = Random.Range(10, 100);
		audio.volume = 0.3f;
		
		timeController = GameObject.Find("TimeController");
	}
	
	public virtual void  Update ()
	{
		if (((scrTimeController) timeController.GetComponent(typeof(scrTimeController))).timeZone != 4)
			return;
		
		// The countdown drops about 30 units per second, so a start value of 10 to 100 lasts
		// roughly 0.3 to 3.3 seconds.
		flashTimer -= 1 * Time.deltaTime * 30;
		if (flashTimer < 0)
		{
			if (flashTimer > -3)
			{
				// Jumping past -3 keeps the sound from replaying during the same flash.
				flashTimer = -3.5f;
				audio.PlayOneShot(sfx_lightning);
			}
			variationFactor = Random.Range(minVariationFactor, maxVariationFactor);
			// The last factor fades brightness linearly to zero at -30, giving 0.5 at -15.
			lightningLight.intensity = (minLightIntensity + Mathf.PingPong(Time.time * speedFactor, maxLightIntensity * 1.5f)) * variationFactor * ((30-Mathf.Abs(flashTimer))/30);
			if (flashTimer < -30)
			{
				flashTimer = Random.Range(50, 250);
				lightningLight.intensity = 0;
			}
		}
	}
	
	public virtual void  Main ()
	{
	}
}
