/*
 * Hides this object's renderer while the player's collider is inside its trigger and shows it
 * again when the player leaves.
 */
using System;
using UnityEngine;

[Serializable]
public class scrLitRoom : MonoBehaviour
{
	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Player")
		{
			renderer.enabled = false;
		}
	}

	public virtual void OnTriggerExit(Collider other)
	{
		if (other.gameObject.tag == "Player")
		{
			renderer.enabled = true;
		}
	}

	public virtual void Main()
	{
	}
}
