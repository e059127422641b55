/*
 * Swings a pair of door leaves open and shut, with doorOpen as the state: 0 closed, 0.5 opening, 1
 * open, -0.5 closing. OpenDoor starts opening and sets doorDir from the player's side; Update
 * turns the leaves opposite ways each frame and starts closing once the player is more than 1 unit
 * away.
 */
using UnityEngine;

public class scrDoor : MonoBehaviour {
	public AudioClip sfx_door1;
	public AudioClip sfx_door2;
	public AudioClip sfx_door3;
	public Transform doorObj;
	public Transform doorObj2;
	public float doorOpen;
	public int doorDir;
	public Transform playerChar;
	
	// Update is called once per frame
	public void Update () {
		if(playerChar == null) playerChar = GameObject.FindWithTag("Player").transform;
		if(doorOpen == 1) {
			if(Vector3.Distance(transform.position, playerChar.position) <= 1) {
				
			}
			else {
				doorOpen = -0.5f;
				audio.PlayOneShot(sfx_door2, 0.5f);
			}
		}
		if(doorOpen == -0.5f) {
			Vector3 doorAngles = doorObj.localEulerAngles;
			// Closing turns each leaf 7 degrees per 30 fps frame, about 210 degrees per second.
			doorAngles.y += (-1*doorDir)*7*Time.deltaTime*30;
			doorObj.localEulerAngles = doorAngles;
			Vector3 doorAngles2 = doorObj2.localEulerAngles;
			doorAngles2.y += (doorDir*7)*Time.deltaTime*30;
			doorObj2.localEulerAngles = doorAngles2;
			
			// Euler y reads back in 0..360, so it is taken as a signed angle along the opening
			// direction; a leaf within 5 degrees of zero or past it counts as closed.
			if(Mathf.DeltaAngle(0, doorObj.localEulerAngles.y)*doorDir >= 5) {
				
			}
			else {
				// Snaps both leaves to exactly 0 so the last frame's overshoot is removed.
				doorOpen = 0;
				doorAngles = doorObj.localEulerAngles;
				doorAngles.y = 0;
				doorObj.localEulerAngles = doorAngles;
				doorAngles2 = doorObj2.localEulerAngles;
				doorAngles2.y = 0;
				doorObj2.localEulerAngles = doorAngles2;
			}
		}
		if(doorOpen == 0.5f) {
			Vector3 doorAngles = doorObj.localEulerAngles;
			// Opening is slower: 2 degrees per 30 fps frame, about 60 degrees per second.
			doorAngles.y += (doorDir)*2*Time.deltaTime*30;
			doorObj.localEulerAngles = doorAngles;
			Vector3 doorAngles2 = doorObj2.localEulerAngles;
			doorAngles2.y += (-1*doorDir)*2*Time.deltaTime*30;
			doorObj2.localEulerAngles = doorAngles2;
			
			if(Mathf.Abs(doorObj.localEulerAngles.y) <= 85) {
				
			}
			else {
				// Euler y reads back in 0..360, so the leaf counts as open once past 85 degrees
				// either way: with doorDir 1, y rises above 85; with doorDir -1, y falls from 360
				// below 275.
				if(Mathf.Abs(doorObj.localEulerAngles.y) < 275)
					doorOpen = 1;
			}
		}
	}
	
	public void OpenDoor(bool inverse)  {
		doorOpen = 0.5f;
		audio.PlayOneShot(sfx_door1, 0.2f);
		
		// Points half a unit along local +x and -x mark the door's two sides; a player nearer +x
		// gets doorDir -1.
		if(Vector3.Distance(transform.position + transform.rotation*new Vector3(0.5f, 0, 0), playerChar.position) < Vector3.Distance(transform.position + transform.rotation*new Vector3(-0.5f, 0, 0), playerChar.position))
			doorDir = -1;
		else
			doorDir = 1;
		
		if(inverse == true) {
			doorDir = -doorDir;
			Vector3 doorAngles = doorObj.localEulerAngles;
			// An inverse opening flips the direction and starts the leaves 45 degrees open, and
			// the player is not turned.
			doorAngles.y += (doorDir)*45;
			doorObj.localEulerAngles = doorAngles;
			Vector3 doorAngles2 = doorObj2.localEulerAngles;
			doorAngles2.y += (-1*doorDir)*45;
			doorObj2.localEulerAngles = doorAngles2;
		}
		
		Vector3 lookDir = new Vector3();
		if(doorDir == -1) {
			lookDir = transform.position + transform.rotation*new Vector3(-0.5f, 0, 0);
		}
		if(doorDir == 1) {
			lookDir = transform.position + transform.rotation*new Vector3(0.5f, 0, 0);
		}
		
		// The player faces the far side point at its own height, so LookAt changes only yaw.
		lookDir.y = playerChar.position.y;
		if(inverse == false)
			playerChar.LookAt(lookDir);
	}
}
