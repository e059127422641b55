/*
 * Flickers a torch light and sizes two fire particle systems in proportion to torchHealth, each
 * physics step.
 */
using UnityEngine;

[System.Serializable]
public class scrTorchlight : MonoBehaviour
{
	public GameObject torchLight; // to reference from
	
	public float torchHealth;
	
	public ParticleSystem particle1;
	public ParticleSystem particle2;
	
	public float minLightIntensity = 0.8f;
	public float maxLightIntensity = 1.6f;
	public float minVariationFactor = 0.9f;
	public float maxVariationFactor = 1.1f;
	public float speedFactor = 2.0f;
	private float variationFactor;
	 public AudioClip sfx_fire1;
	
	public virtual void  Start ()
	{
		// Start runs one step so size and intensity are set before the first physics tick.
		FixedUpdate();
	}
	
	public virtual void  FixedUpdate ()
	{
		if (particle1)
			particle1.startSize = 0.05f*torchHealth + 0.01f;
		if (particle2)
			particle2.startSize = 0.03f*torchHealth + 0.01f;
		
		variationFactor = Random.Range(minVariationFactor, maxVariationFactor);
		((Light) torchLight.GetComponent(typeof(Light))).intensity = 0.1f + (minLightIntensity + Mathf.PingPong(Time.time * speedFactor, maxLightIntensity)) * variationFactor * torchHealth;
	}
	
	public virtual void  Main ()
	{
	}
}
