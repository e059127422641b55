/*
 * Orbits the camera around target each LateUpdate in one of two modes. With no camWatch, mouse and
 * stick axes accumulate yaw x and pitch y, which are limited and turned into a rotation placed
 * currentDistance behind the target. With camWatch set, the camera aims between target and
 * camWatch and moves the targetLockon marker onto it. camWatch is cleared at the end of every
 * LateUpdate, so look-at mode lasts only while something assigns it each frame. Linecasts pull the
 * camera in when geometry blocks the target.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class scrMouseOrbit : MonoBehaviour
{
	public Transform target;
	
	/// <summary>
	/// currentDistance is the live distance; it shrinks toward minDistance when the view is blocked
	/// and eases back toward targetDistance otherwise.
	/// </summary>
	public float currentDistance;
	public float targetDistance;
	public float distAdjust;
	public float minDistance;
	
	public Transform camWatch;
	public int inputType = 0;
	public float xSpeed;
	public float ySpeed;
	
	public float xMinLimit = -20f;
	public float xMaxLimit = 80f;
	public float yMinLimit = -20f;
	public float yMaxLimit = 80f;

	public float lerpT = 0.0f;
	
	public Quaternion prevRot;
	public Vector3 prevPos;
	
	public float prevX;
	public float prevY;
	
	/// <summary>
	/// Accumulated yaw (x) and pitch (y) in degrees, used as Quaternion.Euler(y, x, 0).
	/// </summary>
	public float x = 0.0f;
	public float y = 0.0f;
	public float xOffset = 0.0f;
	public Quaternion rotation;
	public Vector3 position;
	
	public Transform playerChar;
	public GUITexture targetLockon;
	/// <summary>
	/// With 0 the lockon marker is kept fully transparent; with 1 it can show and fade.
	/// </summary>
	public float targetMod;
	
	/// <summary>
	/// Multiplied into the input axes, so a negative value reverses that axis.
	/// </summary>
	public float invertMod1;
	public float invertMod2;
	public float invertModx1;
	public float invertModx2;
	
	/// <summary>
	/// With value 1 and no look input, the camera re-aims at the target automatically.
	/// </summary>
	public float followCam;
	
	public IEnumerator Start ()
	{
		Vector3 angles = transform.eulerAngles;
		x = angles.y;
		y = angles.x;
			
		// The Player lookup and initial placement happen after this 0.025-second wait.
		yield return new WaitForSeconds(0.025f);

		if (playerChar == null)
			playerChar = GameObject.FindWithTag("Player").transform;
		
		// Place the camera at an estimated position behind the player
		transform.position = playerChar.transform.position + playerChar.transform.rotation * new Vector3(0, 0.5f, -1);
	}
	
	public virtual void  LateUpdate ()
	{
		// Find the player object if not yet set, and do nothing while the game is paused
		if (playerChar == null)
			playerChar = GameObject.FindWithTag("Player").transform;
		// If the player has no scrCrusader, the pause check is skipped.
		if (((scrCrusader) playerChar.GetComponent(typeof(scrCrusader))) && ((scrCrusader) playerChar.GetComponent(typeof(scrCrusader))).gamePaused == true)
			return;
		
		Vector3 front;
		float targetAlphaLerp;
		
		Vector3 trgtPos;
		float targetAlphaLerp2;
		
		// Force target lockon to vanish after a second
		if (targetLockon && camWatch == null)
		{
			if (targetLockon.color.a > 0)
			{
				// Alpha falls 0.05 per 1/30 s, so a fully opaque marker is gone in about two
				// thirds of a second.
				float targetAlphaLerp3 = targetLockon.color.a-0.05f*Time.deltaTime*30;
				Color tlTempCol = targetLockon.color;
				tlTempCol.a = targetAlphaLerp3;
				targetLockon.color = tlTempCol;
			}
		}
		
		if (target)
		{
			front = new Vector3();
			
			// Check for position distance variation
			front = transform.rotation * new Vector3(0, 0, -1);
			// front is a point 0.01 units behind the camera, used to test whether moving back
			// would be blocked.
			front = 0.01f*front;
			front = front + transform.position;
			// A blocked line of sight shrinks the distance by 0.04 per 1/30 s while above
			// minDistance, and it restarts the ease-back speed at zero.
			if (Physics.Linecast(target.position, transform.position) && currentDistance > minDistance)
			{
				currentDistance -= 0.04f*Time.deltaTime*30;
				distAdjust = 0;
			}
			else if (currentDistance < targetDistance && !Physics.Linecast(target.position, front))
			{
				// distAdjust ramps toward 12, so the return to targetDistance starts slowly and
				// speeds up.
				currentDistance = Mathf.Lerp(currentDistance, targetDistance, Time.deltaTime*distAdjust);
				distAdjust = Mathf.Lerp(distAdjust, 12.0f, Time.deltaTime*0.5f);
			}
			
			// Free look
			if (!camWatch)
			{
				xOffset = 0;
			
				// Input is scaled by speed, inversion and deltaTime*30, so speeds are per 1/30 s
				// frame.
				x += Input.GetAxis("Mouse X") * xSpeed * invertModx1 * Time.deltaTime*30;
				y -= Input.GetAxis("Mouse Y") * ySpeed * invertMod1 * Time.deltaTime*30;
				
				x += Input.GetAxis("Horizontal3") * xSpeed * invertModx2 * Time.deltaTime*30;
				y -= Input.GetAxis("Vertical3") * ySpeed * invertMod2 * Time.deltaTime*30;
				
				// Fixes the weird ass bug that happens if xSpeed > 360
				if (x > 350)
					if (transform.localEulerAngles.y < 10)
						x -= 360;
				
				// When x is near 0 but the transform shows yaw near 360, x gains 360 so the two
				// agree.
				if (x < 10)
					if (transform.localEulerAngles.y > 350)
						x += 360;
				
				// Y value angle limiters
				if (y > 80 && y < 90)
					y = 80;
				
				// 440 to 450 equals 80 to 90 after one full turn, so it is capped at 80 too.
				if (y > 440 && y < 450)
					y = 80;
				
				// Pitch from 310 to 330 is looking up past -30 degrees, so it is held at 330.
				if (y < 330 && y > 310)
					y = 330;
				
				// With no look input, the camera aims straight at the target and then reads x and
				// y back from the result.
				if (Input.GetAxis("Vertical3") == 0 && Input.GetAxis("Mouse Y") == 0 && Input.GetAxis("Horizontal3") == 0 && Input.GetAxis("Mouse X") == 0 && followCam == 1)
				{
					transform.LookAt(target.position);
					rotation = transform.rotation;
					
					if (x > 350)
						if (transform.localEulerAngles.y < 10)
							x -= 360;
					
					if (x < 10)
						if (transform.localEulerAngles.y > 350)
							x += 360;
				
					// Pitch overshooting fix start - x
					x = transform.localEulerAngles.y;
						
					// Keeps pitch in the 0 to 360 form that the limiters expect; an angle of
					// exactly 0 becomes 360.
					if (transform.localEulerAngles.x > 0)
						y = transform.localEulerAngles.x;
					else
						y = transform.localEulerAngles.x + 360;
						
					// Pitch overshooting fix end
					
					// Y value angle limiters
					if (y > 80 && y < 90)
						y = 80;
					
					if (y < 330 && y > 310)
						y = 330;
					
					rotation = Quaternion.Euler(y, x, 0);
					position = rotation * new Vector3(xOffset, 0.0f, -currentDistance) + target.position;
					
					transform.rotation = rotation;
					transform.position = position;
				}
				else
				{
					// Pitch overshooting fix start - y
					if (y < 0)
						y += 360;
					
					if (y > 80 && y < 90)
						y = 80;
					
					if (y < 330 && y > 310)
						y = 330;
					// Pitch overshooting fix end
					
					rotation = Quaternion.Euler(y, x, 0);
					position = rotation * new Vector3(xOffset, 0.0f, -currentDistance) + target.position;
					
					transform.rotation = rotation;
					transform.position = position;
				}
			}
			// Look at control
			else
			{
				// The camera shifts sideways by up to 0.15, so the target sits off centre in
				// look-at mode.
				xOffset = Mathf.Lerp(xOffset, 0.15f, Time.deltaTime*6);
				lerpT += 3*Time.deltaTime;
				lerpT = Mathf.Clamp(lerpT, 0, 1);
				
				// From 0.5 units away, the aim blends toward the midpoint. Nearer, the offset
				// divisor is -0.5 + 5*distance: 2 at 0.5 (the midpoint), and 1 at 0.3, which aims
				// at camWatch itself.
				if (Vector3.Distance(target.position, camWatch.position) > 0.5f)
					trgtPos = Vector3.Lerp(transform.rotation * new Vector3(xOffset, 0.0f, 0) + target.position, (camWatch.position-target.position)/2 + target.position, lerpT);
				else
					trgtPos = (camWatch.position-target.position) / (-0.5f + 5*Vector3.Distance(target.position, camWatch.position)) + target.position;
				
				// LookAt is skipped when camWatch is within 0.1 units horizontally of the target,
				// that is, nearly straight above or below it.
				if (Vector3.Distance(target.position, new Vector3(camWatch.position.x, target.position.y, camWatch.position.z)) > 0.1f)
					transform.LookAt(trgtPos);
				
				// Pitch overshooting fix start - x
				x = transform.eulerAngles.y;
				
				// Pitch is signed here (350 becomes -10), so the -30 floor can compare directly.
				if (transform.eulerAngles.x <= 180)
					y = transform.eulerAngles.x;
				else
					y = transform.eulerAngles.x - 360;
				// Pitch overshooting fix end
				
				if (y < -30)
				{
					Vector3 tempRot = transform.eulerAngles;
					y = -30;
						
					tempRot.x = y;
					transform.eulerAngles = tempRot;
				}
				
				position = transform.rotation * new Vector3(xOffset, 0.0f, -currentDistance) + target.position;
				transform.position = position;
				
				// Enemy target lockon start
				if (targetMod == 1 && camWatch.tag == "enemy" && targetLockon)
				{
					// Transition from alwaysVisible to visibleOnFocus state
					targetAlphaLerp2 = Mathf.Lerp(targetLockon.color.a, 0.1f, Time.deltaTime*3);
					Color tlTempCol = targetLockon.color;
					tlTempCol.a = targetAlphaLerp2;
					targetLockon.color = tlTempCol;
				}
				
				// Set targetLockon GUITexture to target position
				if (camWatch.renderer.isVisible && targetLockon)
					targetLockon.transform.position = camera.WorldToViewportPoint(camWatch.position);
				// Enemy target lockon end
			}
		}
		
		// targetMod 0 hides the marker at once; with targetMod 1 and nothing watched, it fades
		// toward zero.
		if (targetMod == 0 && targetLockon)
		{
			int targetAlphaLerp4 = 0;
			Color tlTempCol2 = targetLockon.color;
			tlTempCol2.a = targetAlphaLerp4;
			targetLockon.color = tlTempCol2;
		}
		
		if (targetMod == 1 && camWatch == null && targetLockon)
		{
			targetAlphaLerp = Mathf.Lerp(targetLockon.color.a, 0f, Time.deltaTime*9);
			Color tlTempCol3 = targetLockon.color;
			tlTempCol3.a = targetAlphaLerp;
			targetLockon.color = tlTempCol3;
		}
		
		// Any component must set camWatch again before the next LateUpdate to keep look-at mode.
		camWatch = null;
	}
	
	public virtual void  Main ()
	{
	}
}
