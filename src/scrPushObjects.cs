/*
 * Lets a CharacterController shove non-kinematic rigidbodies it walks into, setting their velocity
 * to the horizontal move direction times pushPower, except when moving steeply downward.
 */
using System;
using UnityEngine;

[System.Serializable]
public class scrPushObjects : MonoBehaviour
{
	
	public float pushPower;
	
	
	public scrPushObjects ()
	{
		pushPower = 2.0f;
	}
	
	public virtual void OnControllerColliderHit (ControllerColliderHit hit)
	{
		Rigidbody body = hit.collider.attachedRigidbody;
		
		if ((body == null || body.isKinematic))
		{
			return;
		}
		
		if ((hit.moveDirection.y < -0.3f))
		{
			return;
		}
 	
		var pushDir = new Vector3(hit.moveDirection.x, 0, hit.moveDirection.z);
		body.velocity = (pushDir * pushPower);
	}
	
}
