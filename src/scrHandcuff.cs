/*
 * Keeps this object at the midpoint between the two cuffs once both are assigned.
 */
using UnityEngine;

[System.Serializable]
public class scrHandcuff : MonoBehaviour {
	public Transform cuff1;
	public Transform cuff2;

	public virtual void LateUpdate () {
		if (cuff1 && cuff2)
			transform.position = (cuff1.position + cuff2.position) / 2;
	}
}
