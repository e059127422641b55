/*
 * Shows a lock-on marker over this object when the player is near and facing it. While the marker
 * is visible, it writes a ghost-talk request (1, 104 + textCue.x) into the scrTextController on
 * textController. Update eases drawAlpha, OnGUI draws the marker and claims or releases the
 * request as drawAlpha crosses 0.1, and OnDestroy releases it too.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class scrItemCue : MonoBehaviour
{
	public GameObject playerChar;

	public Vector3 playerPos;

	public float cueRadius;

	public Texture lockOn;

	/// <summary>
	/// From WorldToScreenPoint, origin bottom-left, so OnGUI flips y.
	/// </summary>
	public Vector2 drawPos;

	public float drawAlpha;

	/// <summary>
	/// x selects the message (0 or less never claims one); y is 1 while this cue holds the request.
	/// </summary>
	public Vector2 textCue;

	public GameObject textController;

	public virtual void Update()
	{
		if (playerChar == null)
		{
			playerChar = GameObject.FindWithTag("Player");
		}
		// Player position flattened to the cue's height; OnGUI measures the radius against this.
		playerPos = playerChar.transform.position;
		playerPos.y = transform.position.y;
		if (!(Vector3.Distance(transform.position, playerChar.transform.position) < cueRadius))
		{
			drawAlpha = Mathf.Lerp(drawAlpha, 0f, Time.deltaTime * 10f);
		}
		else if (Vector3.Distance(transform.position, playerPos + playerChar.transform.rotation * new Vector3(0f, 0f, 0.3f)) < 0.3f)
		{
			drawAlpha = Mathf.Lerp(drawAlpha, 0.4f, Time.deltaTime * 10f);
		}
		else
		{
			drawAlpha = Mathf.Lerp(drawAlpha, 0f, Time.deltaTime * 10f);
		}
		// Paused time hides the marker at once.
		if (Time.deltaTime == 0f)
		{
			drawAlpha = 0f;
		}
	}

	public virtual void OnDestroy()
	{
		if (!(textCue.y != 1f))
		{
			if (textController)
			{
				// Clears only a request that still matches this cue, e.g. (1, 107) for textCue.x
				// 3, leaving another cue's request alone.
				if (((scrTextController)textController.GetComponent(typeof(scrTextController))).ghostTalk == new Vector2(1f, 104f + textCue.x))
				{
					((scrTextController)textController.GetComponent(typeof(scrTextController))).ghostTalk.x = 0f;
				}
			}
		}
	}

	public virtual void OnGUI()
	{
		if (!(Vector3.Distance(transform.position, playerPos) < cueRadius))
		{
			if (textCue.y == 1f)
			{
				if (!(drawAlpha >= 0.1f))
				{
					textCue.y = 0f;
					if (((scrTextController)textController.GetComponent(typeof(scrTextController))).ghostTalk == new Vector2(1f, 104f + textCue.x))
					{
						((scrTextController)textController.GetComponent(typeof(scrTextController))).ghostTalk.x = 0f;
					}
				}
			}
		}
		else
		{
			if (Camera.main)
			{
				drawPos = Camera.main.WorldToScreenPoint(transform.position);
			}
			Color color = GUI.color;
			color.a = drawAlpha;
			GUI.color = color;
			// A 58-pixel marker offset 26 up and left of the projected point.
			GUI.DrawTexture(new Rect(drawPos.x - 26f, (float)Screen.height - drawPos.y - 26f, 58f, 58f), lockOn);
			if (!(drawAlpha <= 0.1f) && !(textCue.x <= 0f) && textCue.y == 0f)
			{
				textCue.y = 1f;
				if (((scrTextController)textController.GetComponent(typeof(scrTextController))).ghostTalk != new Vector2(1f, 104f + textCue.x))
				{
					((scrTextController)textController.GetComponent(typeof(scrTextController))).ghostTalk = new Vector2(1f, 104f + textCue.x);
				}
			}
			if (textCue.y == 1f)
			{
				if (!(drawAlpha >= 0.1f))
				{
					textCue.y = 0f;
					if (((scrTextController)textController.GetComponent(typeof(scrTextController))).ghostTalk == new Vector2(1f, 104f + textCue.x))
					{
						((scrTextController)textController.GetComponent(typeof(scrTextController))).ghostTalk.x = 0f;
					}
				}
			}
		}
	}

	public virtual void Main()
	{
	}
}
