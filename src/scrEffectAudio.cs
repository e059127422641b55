/*
 * When audioType is 0, plays audioClip through sAudio with audioParam as volume, pitch and
 * optional max distance, then destroys its object two seconds later.
 */
using UnityEngine;

public class scrEffectAudio : MonoBehaviour {
	public int audioType = 0;
	public AudioSource sAudio;
	public AudioClip audioClip;
	public Vector3 audioParam;
	
	// Use this for initialization
	public void Start () {
		if(audioType == 0) {
			sAudio.clip = audioClip;
			sAudio.volume = audioParam.x;
			sAudio.pitch = audioParam.y;
			if(audioParam.z != 0)
				sAudio.maxDistance = audioParam.z;
			sAudio.Play();
			Destroy(gameObject, 2);
		}
	}
}
