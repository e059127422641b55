/*
 * Runs a tutorial fight as a step counter in talkProgress, which Update advances every frame and
 * OnGUI draws as prompts. TutorialFight reads lock-on and attack state from the player's
 * scrCrusaderAlt and scared/AIPhase from the enemy's scrGhoul. It moves the step by relative
 * offsets through MoreTalk, which also resets guiAlpha so each new prompt fades in. Prompts appear
 * only when ghostTalk.x is positive and ghostTalk.y is 101.
 */
using System;
using UnityEngine;

[Serializable]
public class scrTutorialScript : MonoBehaviour
{
	public GameObject playerChar;

	public GameObject enemyChar;

	public Transform enemyCharLockon;

	public Vector2 ghostTalk;

	/// <summary>
	/// Step values set here are -1 to 4 during the fight, 9 once the enemy loses its "enemy" tag
	/// and 10 once the enemy is gone. OnGUI draws text only for 0, 1, 3 and 4.
	/// </summary>
	public int talkProgress;

	public GUIStyle cantoStyle;

	public GUIStyle cantoBG;

	public float guiScale;

	public float guiAlpha;

	public Texture2D[] buttonSet1 = new Texture2D[22];

	public virtual void Update()
	{
		// The cursor is hidden and locked again every frame, so other code that unlocks it is
		// overridden on the next Update.
		Screen.showCursor = false;
		Screen.lockCursor = true;
		this.TutorialFight();
	}

	public virtual void TutorialFight()
	{
		// A destroyed or unassigned enemy tests false, so this check runs first and keeps the
		// GetComponent calls below from running on a missing object.
		if (!this.enemyChar)
		{
			this.talkProgress = 10;
			return;
		}
		if (this.enemyChar.tag != "enemy")
		{
			this.talkProgress = 9;
			return;
		}
		// Distance is measured from a point 0.7 ahead of the player along its facing. With the
		// player at the origin facing +z and the enemy at (0, 0, 1.4), the distance is 0.7, which
		// is under 0.8, so the step advances to 0.
		if (this.talkProgress == -1 && Vector3.Distance(this.enemyChar.transform.position, this.playerChar.transform.position + this.playerChar.transform.rotation * new Vector3(0f, 0f, 0.7f)) < 0.8f)
		{
			this.enemyCharLockon.tag = "enemy";
			this.MoreTalk(1);
		}
		// The checks are separate ifs in sequence, so a step reached above is handled again in the
		// same call. Step 0 falls back to -1 only beyond 1 unit, which leaves a gap between the
		// 0.8 and 1 thresholds.
		if (this.talkProgress == 0)
		{
			if (Vector3.Distance(this.enemyChar.transform.position, this.playerChar.transform.position + this.playerChar.transform.rotation * new Vector3(0f, 0f, 0.7f)) > 1f)
			{
				this.MoreTalk(-1);
			}
			if ((this.playerChar.GetComponent(typeof(scrCrusaderAlt)) as scrCrusaderAlt).lockonTarget == this.enemyCharLockon)
			{
				this.MoreTalk(1);
			}
		}
		if (this.talkProgress == 1)
		{
			if ((this.playerChar.GetComponent(typeof(scrCrusaderAlt)) as scrCrusaderAlt).lockonTarget != this.enemyCharLockon)
			{
				this.MoreTalk(-1);
			}
			// From step 1, scared == 2 jumps to step 4 and AIPhase == 1 jumps to step 3.
			if ((this.enemyChar.GetComponent(typeof(scrGhoul)) as scrGhoul).scared == 2)
			{
				this.MoreTalk(3);
			}
			if ((this.enemyChar.GetComponent(typeof(scrGhoul)) as scrGhoul).AIPhase == 1)
			{
				this.MoreTalk(2);
			}
		}
		if (this.talkProgress == 2 && (this.enemyChar.GetComponent(typeof(scrGhoul)) as scrGhoul).AIPhase == 1)
		{
			this.MoreTalk(1);
		}
		if (this.talkProgress == 3)
		{
			// Step 3 returns to step 1 when AIPhase leaves 1 or attackPhase is 7, and to step 0
			// when lock-on on enemyCharLockon is lost.
			if ((this.enemyChar.GetComponent(typeof(scrGhoul)) as scrGhoul).AIPhase != 1)
			{
				this.MoreTalk(-2);
			}
			if ((this.playerChar.GetComponent(typeof(scrCrusaderAlt)) as scrCrusaderAlt).attackPhase == 7)
			{
				this.MoreTalk(-2);
			}
			if ((this.playerChar.GetComponent(typeof(scrCrusaderAlt)) as scrCrusaderAlt).lockonTarget != this.enemyCharLockon)
			{
				this.MoreTalk(-3);
			}
		}
		if (this.talkProgress == 4)
		{
			if ((this.playerChar.GetComponent(typeof(scrCrusaderAlt)) as scrCrusaderAlt).lockonTarget != this.enemyCharLockon)
			{
				this.MoreTalk(-4);
			}
		}
	}

	public virtual void MoreTalk(int talkDir)
	{
		// Offsets are relative, so each caller's value depends on the step it was written for.
		this.talkProgress += talkDir;
		this.guiAlpha = 0f;
	}

	public virtual void OnGUI()
	{
		// Scale is 1 at a screen height of 1080 and 0.667 at 720.
		this.guiScale = (float)Screen.height * 1f / 1080f;
		if (!(this.ghostTalk.x <= 0f))
		{
			this.guiScale = 2f * this.guiScale;
			this.cantoStyle.fontSize = (int)(this.guiScale * 24f);
			// Scale is recomputed from the whole-number font size so positions match the text. At
			// 768 pixels, 0.711 * 2 * 24 = 34.1 becomes font 34 and scale 1.417.
			this.guiScale = (float)this.cantoStyle.fontSize * 1f / 24f;
			Color color = GUI.color;
			color.a = GUI.color.a * this.guiAlpha;
			GUI.color = color;
			// Lerp by deltaTime eases alpha toward 1 on each OnGUI call, and OnGUI can run several
			// times per frame.
			this.guiAlpha = Mathf.Lerp(this.guiAlpha, 1f, Time.deltaTime);
			float y = this.ghostTalk.y;
			if (y == 101)
			{
				if (this.talkProgress == 0)
				{
					// The background is drawn three times in the same rect, layering the cantoBG
					// style three times.
					GUI.Label(new Rect(-10f, this.guiScale * 60, Screen.width + 10, this.guiScale * 30), GUIContent.none, this.cantoBG);
					GUI.Label(new Rect(-10f, this.guiScale * 60, Screen.width + 10, this.guiScale * 30), GUIContent.none, this.cantoBG);
					GUI.Label(new Rect(-10f, this.guiScale * 60, Screen.width + 10, this.guiScale * 30), GUIContent.none, this.cantoBG);
					GUI.Label(new Rect(Screen.width / 2 - this.guiScale * 280, this.guiScale * 60, this.guiScale * 800, this.guiScale * 90), "Alright, Leo... Keep him in your sights.  (           or            ) ", this.cantoStyle);
					// Button icons are placed in the gaps inside the prompt's parentheses, offset
					// from screen centre by guiScale.
					GUI.Label(new Rect(Screen.width / 2 + this.guiScale * 90, this.guiScale * 55, this.guiScale * 60, this.guiScale * 40), this.buttonSet1[9]);
					GUI.Label(new Rect(Screen.width / 2 + this.guiScale * 175, this.guiScale * 55, this.guiScale * 60, this.guiScale * 40), this.buttonSet1[15]);
				}
				if (this.talkProgress == 1)
				{
					GUI.Label(new Rect(-10f, this.guiScale * 60, Screen.width + 10, this.guiScale * 30), GUIContent.none, this.cantoBG);
					GUI.Label(new Rect(-10f, this.guiScale * 60, Screen.width + 10, this.guiScale * 30), GUIContent.none, this.cantoBG);
					GUI.Label(new Rect(-10f, this.guiScale * 60, Screen.width + 10, this.guiScale * 30), GUIContent.none, this.cantoBG);
					GUI.Label(new Rect(Screen.width / 2 - this.guiScale * 280, this.guiScale * 60, this.guiScale * 800, this.guiScale * 90), "Cut this villain down! Make him suffer!  (           or            ) ", this.cantoStyle);
					GUI.Label(new Rect(Screen.width / 2 + this.guiScale * 100, this.guiScale * 55, this.guiScale * 60, this.guiScale * 40), this.buttonSet1[8]);
					GUI.Label(new Rect(Screen.width / 2 + this.guiScale * 185, this.guiScale * 55, this.guiScale * 60, this.guiScale * 40), this.buttonSet1[0]);
				}
				// Step 2 has no prompt, so nothing is drawn until the step reaches 3.
				if (this.talkProgress == 3)
				{
					GUI.Label(new Rect(-10f, this.guiScale * 60, Screen.width + 10, this.guiScale * 30), GUIContent.none, this.cantoBG);
					GUI.Label(new Rect(-10f, this.guiScale * 60, Screen.width + 10, this.guiScale * 30), GUIContent.none, this.cantoBG);
					GUI.Label(new Rect(-10f, this.guiScale * 60, Screen.width + 10, this.guiScale * 30), GUIContent.none, this.cantoBG);
					GUI.Label(new Rect(Screen.width / 2 - this.guiScale * 270, this.guiScale * 60, this.guiScale * 800, this.guiScale * 90), "He prepares to attack... I must guard!  (           or            ) ", this.cantoStyle);
					GUI.Label(new Rect(Screen.width / 2 + this.guiScale * 100, this.guiScale * 55, this.guiScale * 60, this.guiScale * 40), this.buttonSet1[20]);
					GUI.Label(new Rect(Screen.width / 2 + this.guiScale * 180, this.guiScale * 55, this.guiScale * 60, this.guiScale * 40), this.buttonSet1[19]);
				}
				if (this.talkProgress == 4)
				{
					GUI.Label(new Rect(-10f, this.guiScale * 60, Screen.width + 10, this.guiScale * 30), GUIContent.none, this.cantoBG);
					GUI.Label(new Rect(-10f, this.guiScale * 60, Screen.width + 10, this.guiScale * 30), GUIContent.none, this.cantoBG);
					GUI.Label(new Rect(-10f, this.guiScale * 60, Screen.width + 10, this.guiScale * 30), GUIContent.none, this.cantoBG);
					GUI.Label(new Rect(Screen.width / 2 - this.guiScale * 275, this.guiScale * 60, this.guiScale * 800, this.guiScale * 90), "Without mercy, the finishing blow.  (           or            ) ", this.cantoStyle);
					GUI.Label(new Rect(Screen.width / 2 + this.guiScale * 60, this.guiScale * 55, this.guiScale * 60, this.guiScale * 40), this.buttonSet1[17]);
					GUI.Label(new Rect(Screen.width / 2 + this.guiScale * 145, this.guiScale * 55, this.guiScale * 60, this.guiScale * 40), this.buttonSet1[3]);
				}
			}
		}
	}
}
