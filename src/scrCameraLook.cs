/*
 * Rotates the attached transform every frame in one of four modes chosen by rotationAxes. In mode
 * -1 it eases a LookAt target from prevDir to lookDir. In mode 0 it applies yaw and clamped pitch
 * from input. In mode 1 it swings yaw toward camObj's heading while moveDir.z is nonzero. Other
 * positive values apply clamped pitch only. inputType picks the axes: 0 reads the mouse, 1 reads
 * "Horizontal3"/"Vertical3".
 */
using System;
using UnityEngine;

[Serializable]
public class scrCameraLook : MonoBehaviour
{
	public float sensitivityX;

	public float sensitivityY;

	public float minimumX;

	public float minimumY;

	public float maximumX;

	public float maximumY;

	/// <summary>
	/// Accumulated pitch in degrees, kept across frames and clamped to [minimumY, maximumY] after
	/// each change.
	/// </summary>
	public float rotationY;

	public float rotationX;

	public int inputType;

	public int rotationAxes;

	public Vector3 lookDir;

	public Vector3 prevDir;

	public float startTime;

	public Vector3 moveDir;

	public Transform camObj;

	public virtual void Start()
	{
		// Freezing rigidbody rotation keeps physics from turning the object away from the angles
		// Update writes.
		if (base.rigidbody)
		{
			base.rigidbody.freezeRotation = true;
		}
	}

	public virtual void Update()
	{
		if (this.rotationAxes == -1)
		{
			// t = (Time.time - startTime) / 6 is clamped by Lerp, so the target reaches lookDir 6
			// seconds after startTime; 3 seconds in it aims at the midpoint.
			base.transform.LookAt(Vector3.Lerp(this.prevDir, this.lookDir, (Time.time - this.startTime) / 6f));
		}
		if (this.rotationAxes == 0)
		{
			if (this.inputType == 0)
			{
				// Yaw is rebuilt each frame from the current angle plus this frame's input, so
				// only pitch is accumulated in a field.
				this.rotationX = base.transform.localEulerAngles.y + Input.GetAxis("Mouse X") * this.sensitivityX;
				this.rotationY += Input.GetAxis("Mouse Y") * this.sensitivityY;
			}
			if (this.inputType == 1)
			{
				this.rotationX = base.transform.localEulerAngles.y + Input.GetAxis("Horizontal3") * this.sensitivityX;
				this.rotationY += Input.GetAxis("Vertical3") * this.sensitivityY;
			}
			this.rotationY = Mathf.Clamp(this.rotationY, this.minimumY, this.maximumY);
			// Pitch is negated because a positive X euler angle tilts the view down, so positive
			// vertical input looks up.
			base.transform.localEulerAngles = new Vector3(-this.rotationY, this.rotationX, 0f);
		}
		else
		{
			if (this.rotationAxes == 1)
			{
				float targetYaw = 0f;
				if (this.moveDir.z > 0)
				{
					targetYaw = this.camObj.eulerAngles.y;
					// eulerAngles.y lies in [0, 360), so the target is shifted by 360 to take the
					// short way: current 350 and target 10 differ by 340, so the target becomes
					// 370 and the turn is 20 degrees.
					if (base.transform.eulerAngles.y > 180 && targetYaw < 180)
					{
						if (Mathf.Abs(targetYaw - base.transform.eulerAngles.y) > 180)
						{
							targetYaw += 360;
						}
					}
					if (base.transform.eulerAngles.y < 180 && targetYaw > 180)
					{
						if (Mathf.Abs(targetYaw - base.transform.eulerAngles.y) > 180)
						{
							targetYaw -= 360;
						}
					}
					base.transform.eulerAngles = new Vector3(0, Mathf.Lerp(base.transform.eulerAngles.y, targetYaw, Time.deltaTime * 10), 0f);
				}
				if (this.moveDir.z < 0)
				{
					// Moving backward aims at the camera's heading plus 180, giving 180 to 540.
					// Example: current 190 and camera 350 give 530, which is more than 180 away,
					// so it becomes 170.
					targetYaw = this.camObj.eulerAngles.y + 180;
					if (base.transform.eulerAngles.y > 180 && targetYaw > 360)
					{
						if (Mathf.Abs(targetYaw - base.transform.eulerAngles.y) > 180)
						{
							targetYaw -= 360;
						}
					}
					if (base.transform.eulerAngles.y < 180 && targetYaw > 180)
					{
						if (Mathf.Abs(targetYaw - base.transform.eulerAngles.y) > 180)
						{
							targetYaw -= 360;
						}
					}
					base.transform.eulerAngles = new Vector3(0, Mathf.Lerp(base.transform.eulerAngles.y, targetYaw, Time.deltaTime * 10), 0f);
				}
			}
			else if (this.rotationAxes > 0)
			{
				if (this.inputType == 0)
				{
					this.rotationY += Input.GetAxis("Mouse Y") * this.sensitivityY;
				}
				if (this.inputType == 1)
				{
					this.rotationY += Input.GetAxis("Vertical3") * this.sensitivityY;
				}
				this.rotationY = Mathf.Clamp(this.rotationY, this.minimumY, this.maximumY);
				// Only pitch changes here; the existing local yaw is kept.
				base.transform.localEulerAngles = new Vector3(-this.rotationY, base.transform.localEulerAngles.y, 0f);
			}
		}
	}
}
