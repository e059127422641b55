/*
 * Turns a trigger area's prop and enemy spawners on while the player is inside it and off after
 * they leave. Start deactivates every assigned spawner. Trigger enter and exit set currentUnit and
 * call UpdateSpawn, which compares it with prevUnit so each entry or exit acts once. Which enemy
 * group appears depends on the time controller's timeZone at the moment of entry.
 */
using Boo.Lang;
using UnityEngine;
using System;
using UnityScript.Lang;

[Serializable]
public class scrUnitControl : MonoBehaviour
{
	public Transform prevUnit;
	public Transform currentUnit;
	
	public Transform propSpawn;
	public Transform enemySpawn;
	public Transform enemySpawn2;
	public Transform enemySpawn3;
	public Transform enemySpawn4;
	public Transform enemySpawn5;

	public int timeZone;
	
	public virtual void Start ()
	{
		if (propSpawn) propSpawn.gameObject.active = false;
		
		if (enemySpawn) enemySpawn.gameObject.active = false;
		if (enemySpawn2) enemySpawn2.gameObject.active = false;
		if (enemySpawn3) enemySpawn3.gameObject.active = false;
		if (enemySpawn4) enemySpawn4.gameObject.active = false;
		if (enemySpawn5) enemySpawn5.gameObject.active = false;
	}
	
	public virtual void UpdateSpawn()
	{
		// Read again on every call, so the active group reflects the zone at the moment of entry.
		timeZone = (int) ((scrTimeController) GameObject.Find("TimeController").GetComponent(typeof(scrTimeController))).timeZone;
		
		// While the Crusader is in AI phase 2 and attack phase 3, spawning is skipped and prevUnit
		// is left unchanged.
		if (GameObject.Find("theCrusader") && ((scrCrusader) GameObject.Find("theCrusader").GetComponent(typeof(scrCrusader))).AIPhase == 2 && ((scrCrusader) GameObject.Find("theCrusader").GetComponent(typeof(scrCrusader))).attackPhase == 3) {return;}

		// The prevUnit guard stops a second entry, without an exit in between, from re-running
		// activation.
		if (currentUnit == transform && prevUnit != currentUnit)
		{
		
			prevUnit = currentUnit;

			if (enemySpawn && timeZone == 1) enemySpawn.gameObject.active = true;		
			if (enemySpawn2 && timeZone == 2) enemySpawn2.gameObject.active = true;		
			if (enemySpawn3 && timeZone == 3) enemySpawn3.gameObject.active = true;		
			if (enemySpawn4 && timeZone == 4) enemySpawn4.gameObject.active = true;		
			// Time zones 5 and 6 share this group.
			if (enemySpawn5)
            {
                if (timeZone == 5 || timeZone == 6) enemySpawn5.gameObject.active = true;
            }

			if (propSpawn) propSpawn.gameObject.active = true;		
		}
		
		if (currentUnit == null && prevUnit == transform)
		{
			prevUnit = null;
		
			if (enemySpawn) enemySpawn.gameObject.active = false;
			if (enemySpawn2) enemySpawn2.gameObject.active = false;
			if (enemySpawn3) enemySpawn3.gameObject.active = false;
			if (enemySpawn4) enemySpawn4.gameObject.active = false;
			if (enemySpawn5) enemySpawn5.gameObject.active = false;

			if (propSpawn) propSpawn.gameObject.active = false;		
		}
	}
	
	public virtual void OnTriggerEnter(Collider other)
	{
	if(other.gameObject.tag == "Player")
	{
		currentUnit = transform;
		UpdateSpawn();
	}
	}
	
	public virtual void OnTriggerExit(Collider other)
	{
   		// Exits are ignored unless timeScale is exactly 1, so the spawners stay active if the
   		// player leaves while time is slowed or paused.
   		if (other.gameObject.tag == "Player" && Time.timeScale == 1)
    	{
			currentUnit = null;
			UpdateSpawn();
   		}
	}

	public virtual void Main() { }
}
