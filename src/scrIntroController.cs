/*
 * Runs the title sequence as a state machine on loadProgress. At -1 it waits for any key or
 * button. At 0 it shows a three-row menu (new game, continue, exit) driven by stick, keys or
 * mouse, and a confirmed choice starts loading the next scene asynchronously. States 1 to 3 hold
 * scene activation, play a camera fade through QuickFade, wait for a tutorial or boss condition,
 * put the player to sleep, fade out and finally release activation. OnGUI draws each state scaled
 * to a 720-pixel-tall layout, and the PlayerPrefs key SaveData, set from whether the save file
 * exists, enables or dims Continue.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class scrIntroController : MonoBehaviour
{
	/// <summary>
	/// Counter appended to screenshot filenames so several shots taken in the same minute get
	/// distinct names.
	/// </summary>
	private int i;

	/// <summary>
	/// Debounce for stick and key navigation: set after one cursor step and cleared only when every
	/// navigation axis is back under 0.2, so holding a direction moves the cursor once.
	/// </summary>
	private bool controllerCheck;

	/// <summary>
	/// -1 title prompt, 0 menu, 1 load started, 2 waiting to fall asleep, 3 fading out until
	/// activation; the state checks in Update have no else, so several can run in one frame.
	/// </summary>
	public int loadProgress;

	public int gameLoaded;

	/// <summary>
	/// Only x is used, as the selected row: 0 new game, 1 continue, 2 exit.
	/// </summary>
	public Vector2 cursorPos;

	public float gammaMod;

	public float volumeMod;

	public GUIStyle cantoStyle;

	public GUIStyle cantoStyle2;

	public GUIStyle cantoBG;

	public GUIStyle cantoBG2;

	public AsyncOperation nextScene;

	public Texture2D fadeOutTexture;

	public Texture2D loadScreen;

	public Texture2D startScreen;

	public GameObject shrineObj;

	public GameObject playerChar;

	public GameObject tutorialController;

	public GameObject mainCam;

	/// <summary>
	/// Screen height divided by 720, recomputed in OnGUI and multiplied into every menu rect; at
	/// 1080 pixels high it is 1.5.
	/// </summary>
	public float guiScale;

	/// <summary>
	/// Multiplier on GUI alpha that OnGUI eases toward 1, so setting it to 0 makes the menu fade
	/// in.
	/// </summary>
	public float guiAlpha;

	public Rect myRect;

	public AudioSource bgAudio;

	public AudioClip sfx_menu1;

	public Texture2D pointerButton;

	/// <summary>
	/// Scene load started by LoadPalace; states 1 to 3 and the loading bar read it.
	/// </summary>
	public AsyncOperation async;

	public string savepath;

	/// <summary>
	/// Set by QuickFade once its first fade-out has finished; gates the Loading label.
	/// </summary>
	public bool camerafaded;

	public scrIntroController()
	{
		Rect myRect;
		myRect = default(Rect);
		this.myRect = myRect;
		// Relative path, so File.Exists resolves it against the process working directory.
		savepath = "MalebolgiaSave1.xml";
	}

	public virtual void Start()
	{
		Application.targetFrameRate = 60;
		// Only the title state hides and locks the cursor and resets time scale to 1, which lets
		// QuickFade's timed waits and deltaTime-based fades advance.
		if (loadProgress == -1)
		{
			Screen.showCursor = false;
			Screen.lockCursor = true;
			bgAudio.ignoreListenerPause = true;
			Time.timeScale = 1f;
		}
		// SaveData is 0 without a save file and 2 with one; OnGUI dims Continue at 0 and the menu
		// accepts Continue only above 0.
		if (!System.IO.File.Exists(savepath))
		{
			PlayerPrefs.SetInt("SaveData", 0);
		}
		else
		{
			PlayerPrefs.SetInt("SaveData", 2);
		}
	}

	/// <summary>
	/// StartCoroutine runs this up to the first yield at once, so async is set before Update enters
	/// state 1 in the same frame.
	/// </summary>
	public virtual System.Collections.IEnumerator LoadPalace()
	{
		async = Application.LoadLevelAsync("MalebolgiaPalace1");
		yield return async;
	}

	public virtual void Update()
	{
		if (Input.GetKeyDown("n"))
		{
			// Name is a prefix, month_day_, 12-hour hour_minute_, the counter i and .png.
			Application.CaptureScreenshot(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Malebolgia_", DateTime.Now.ToString("MM_dd_")), DateTime.Now.ToString("hh_mm_")), i), ".png"));
			i++;
			Debug.Log("screenshot");
		}
		if (loadProgress == -1)
		{
			// Each title frame shows and unlocks the cursor again.
			Screen.showCursor = true;
			Screen.lockCursor = false;
			if (Input.anyKeyDown)
			{
				loadProgress = 0;
			}
			if (Input.GetButtonDown("AButton"))
			{
				loadProgress = 0;
			}
			if (Input.GetButtonDown("BButton"))
			{
				loadProgress = 0;
			}
			if (Input.GetButtonDown("Start"))
			{
				loadProgress = 0;
			}
			if (Input.GetButtonDown("Select"))
			{
				loadProgress = 0;
			}
			// Returning keeps the key that left the title from also confirming a menu row this
			// frame; with a save present the cursor starts on Continue.
			if (loadProgress == 0)
			{
				if (PlayerPrefs.GetInt("SaveData") > 0)
				{
					cursorPos.x = 1f;
				}
				guiAlpha = 0f;
				return;
			}
		}
		if (loadProgress == 0)
		{
			Screen.showCursor = true;
			Screen.lockCursor = false;
			// Up on either stick or the d-pad moves one row up; the sound is skipped at row 0, and
			// the resulting -1 is clamped back to 0 below.
			if (Input.GetAxisRaw("Vertical") > 0.5f || Input.GetAxis("Vertical2") > 0.5f || !(Input.GetAxis("Vertical2 Dpad") <= 0.5f))
			{
				if (!controllerCheck)
				{
					if (!(cursorPos.x <= 0f))
					{
						audio.PlayOneShot(sfx_menu1, 0.7f);
					}
					cursorPos.x -= 1f;
					controllerCheck = true;
				}
			}
			// Down works the same way; at row 2 the step to 3 is silent and clamped back to 2.
			if (Input.GetAxisRaw("Vertical") < -0.5f || Input.GetAxis("Vertical2") < -0.5f || !(Input.GetAxis("Vertical2 Dpad") >= -0.5f))
			{
				if (!controllerCheck)
				{
					if (!(cursorPos.x >= 2f))
					{
						audio.PlayOneShot(sfx_menu1, 0.7f);
					}
					cursorPos.x += 1f;
					controllerCheck = true;
				}
			}
			// Hover rects use GUI space with the origin top-left, hence the flipped mouse y; at
			// 1280x720 the New Game rect spans x 910 to 1130, y 330 to 380. Hovering plays the
			// sound only on a change.
			myRect = new Rect((float)Screen.width / 2f + guiScale * 270f, (float)Screen.height / 2f - guiScale * 30f, guiScale * 220f, guiScale * 50f);
			if (myRect.Contains(new Vector2(Input.mousePosition.x, (float)Screen.height - Input.mousePosition.y)))
			{
				if (cursorPos.x != 0f)
				{
					cursorPos.x = 0f;
					audio.PlayOneShot(sfx_menu1, 0.7f);
				}
			}
			myRect = new Rect((float)Screen.width / 2f + guiScale * 270f, (float)Screen.height / 2f + guiScale * 30f, guiScale * 100f, guiScale * 50f);
			if (myRect.Contains(new Vector2(Input.mousePosition.x, (float)Screen.height - Input.mousePosition.y)))
			{
				if (cursorPos.x != 1f)
				{
					cursorPos.x = 1f;
					audio.PlayOneShot(sfx_menu1, 0.7f);
				}
			}
			myRect = new Rect((float)Screen.width / 2f + guiScale * 270f, (float)Screen.height / 2f + guiScale * 90f, guiScale * 100f, guiScale * 50f);
			if (myRect.Contains(new Vector2(Input.mousePosition.x, (float)Screen.height - Input.mousePosition.y)))
			{
				if (cursorPos.x != 2f)
				{
					cursorPos.x = 2f;
					audio.PlayOneShot(sfx_menu1, 0.7f);
				}
			}
			cursorPos.x = Mathf.Clamp(cursorPos.x, 0f, 2f);
			cursorPos.y = Mathf.Clamp(cursorPos.y, 0f, 1f);
			// Debounce is released only when all six axes are near rest.
			if (!(Mathf.Abs(Input.GetAxis("Vertical2")) >= 0.2f))
			{
				if (!(Mathf.Abs(Input.GetAxis("Horizontal2")) >= 0.2f))
				{
					if (!(Mathf.Abs(Input.GetAxis("Vertical2 Dpad")) >= 0.2f))
					{
						if (!(Mathf.Abs(Input.GetAxis("Horizontal2 Dpad")) >= 0.2f))
						{
							if (!(Mathf.Abs(Input.GetAxisRaw("Vertical")) >= 0.2f))
							{
								if (!(Mathf.Abs(Input.GetAxisRaw("Horizontal")) >= 0.2f))
								{
									controllerCheck = false;
								}
							}
						}
					}
				}
			}
			// The save file is rechecked, so a deleted save turns SaveData back to 0 and makes
			// Continue do nothing.
			if (Input.GetKeyDown("return") || Input.GetKeyDown("enter") || Input.GetMouseButtonDown(0) || Input.GetButtonDown("AButton"))
			{
				if (!System.IO.File.Exists(savepath))
				{
					PlayerPrefs.SetInt("SaveData", 0);
				}
				// New game lowers SaveData from 2 to 1, while Continue needs SaveData above 0 and
				// sets it to 2; both start LoadPalace.
				if (cursorPos.x == 0f)
				{
					if (PlayerPrefs.GetInt("SaveData") == 2)
					{
						PlayerPrefs.SetInt("SaveData", 1);
					}
					StartCoroutine(LoadPalace());
					loadProgress = 1;
					guiAlpha = 1f;
				}
				if (cursorPos.x == 1f)
				{
					if (PlayerPrefs.GetInt("SaveData") > 0)
					{
						PlayerPrefs.SetInt("SaveData", 2);
						StartCoroutine(LoadPalace());
						loadProgress = 1;
						guiAlpha = 1f;
					}
				}
				if (cursorPos.x == 2f)
				{
					Application.Quit();
				}
			}
		}
		// Holding activation lets the load run in the background while the shrine object is shown
		// and QuickFade plays.
		if (loadProgress == 1)
		{
			async.allowSceneActivation = false;
			shrineObj.active = true;
			StartCoroutine(QuickFade());
			loadProgress = 2;
		}
		if (loadProgress == 2)
		{
			// Leaves state 2 when the tutorial's talkProgress reaches 10, or, on the Continue
			// path, when the PrinceBoss object's bossPhase is 0 and the load has passed 0.75; the
			// boss lookup runs only if the first test fails and row 1 was chosen.
			if (((scrTutorialScript)tutorialController.GetComponent(typeof(scrTutorialScript))).talkProgress == 10 || (cursorPos.x == 1f && ((scrBossSpawn)GameObject.Find("PrinceBoss").GetComponent(typeof(scrBossSpawn))).bossPhase == 0 && !(async.progress < 0.75f)))
			{
				((scrCrusaderAlt)playerChar.GetComponent(typeof(scrCrusaderAlt))).FallAsleep();
				((scrFade)mainCam.GetComponent(typeof(scrFade))).fadeSpeed = 0.9f;
				((scrFade)mainCam.GetComponent(typeof(scrFade))).fadeOut();
				loadProgress = 3;
			}
		}
		if (loadProgress == 3)
		{
			// Volume drops 10% per frame, to about 0.35 of its start after ten frames.
			audio.volume *= 0.9f;
			// With activation held, Unity stops reporting progress at 0.9, so 0.89 means the load
			// is done; the scene then activates once the fade alpha is above 0.95.
			if (!(async.progress >= 0.89f))
			{
				return;
			}
			if (!(((scrFade)mainCam.GetComponent(typeof(scrFade))).alpha <= 0.95f))
			{
				async.allowSceneActivation = true;
			}
		}
	}

	/// <summary>
	/// Fades out quickly with the second fade texture and, after 0.5 s, turns off any object named
	/// Camera and sets camerafaded. It then fades back in slowly and, after 1.5 s, restores the
	/// normal fade texture for state 2's fade-out.
	/// </summary>
	public virtual System.Collections.IEnumerator QuickFade()
	{
		yield return new WaitForSeconds(0.1f);
		((scrFade)mainCam.GetComponent(typeof(scrFade))).fadeOutTextureToUse = ((scrFade)mainCam.GetComponent(typeof(scrFade))).fadeOutTexture2;
		((scrFade)mainCam.GetComponent(typeof(scrFade))).fadeSpeed = 1.5f;
		((scrFade)mainCam.GetComponent(typeof(scrFade))).fadeOut();
		yield return new WaitForSeconds(0.5f);
		if (GameObject.Find("Camera"))
		{
			GameObject.Find("Camera").active = false;
		}
		camerafaded = true;
		((scrFade)mainCam.GetComponent(typeof(scrFade))).fadeOutTextureToUse = ((scrFade)mainCam.GetComponent(typeof(scrFade))).fadeOutTexture2;
		((scrFade)mainCam.GetComponent(typeof(scrFade))).fadeSpeed = 0.3f;
		((scrFade)mainCam.GetComponent(typeof(scrFade))).fadeIn();
		yield return new WaitForSeconds(1.5f);
		((scrFade)mainCam.GetComponent(typeof(scrFade))).fadeOutTextureToUse = ((scrFade)mainCam.GetComponent(typeof(scrFade))).fadeOutTexture;
	}

	public virtual void OnGUI()
	{
		// guiAlpha is applied before it advances, and OnGUI can run several times per frame, so
		// the fade-in speed follows the number of GUI events.
		guiScale = (float)Screen.height * 1f / 720f;
		Color color = GUI.color;
		color.a = GUI.color.a * guiAlpha;
		GUI.color = color;
		guiAlpha = Mathf.Lerp(guiAlpha, 1f, Time.deltaTime);
		if (loadProgress == -1)
		{
			GUI.Label(new Rect(-10f, (float)Screen.height - guiScale * 75f, (float)Screen.width + 10f, guiScale * 60f), GUIContent.none, cantoBG);
			cantoStyle2.fontSize = (int)(guiScale * 40f);
			// Each text is drawn twice, cantoStyle2 offset by two scaled pixels under cantoStyle,
			// giving a shadow.
			GUI.Label(new Rect((float)Screen.width / 2f - guiScale * 298f, (float)Screen.height - guiScale * 68f, guiScale * 100f, guiScale * 30f), "- Lasciate ogni speranza, voi ch'entrate. -", cantoStyle2);
			cantoStyle.fontSize = (int)(guiScale * 40f);
			GUI.Label(new Rect((float)Screen.width / 2f - guiScale * 300f, (float)Screen.height - guiScale * 70f, guiScale * 100f, guiScale * 30f), "- Lasciate ogni speranza, voi ch'entrate. -", cantoStyle);
		}
		if (loadProgress == 0)
		{
			GUI.Label(new Rect((float)Screen.width / 2f + guiScale * 175f, -10f, 440f * guiScale, (float)Screen.height + 10f), GUIContent.none, cantoBG);
			cantoStyle.fontSize = (int)(guiScale * 90f);
			cantoStyle2.fontSize = (int)(guiScale * 90f);
			GUI.Label(new Rect((float)Screen.width / 2f + guiScale * 197f, (float)Screen.height / 2f - guiScale * 198f, guiScale * 500f, guiScale * 200f), "Malebolgia", cantoStyle2);
			GUI.Label(new Rect((float)Screen.width / 2f + guiScale * 195f, (float)Screen.height / 2f - guiScale * 200f, guiScale * 500f, guiScale * 200f), "Malebolgia", cantoStyle);
			cantoStyle2.fontSize = (int)(guiScale * 50f);
			GUI.Label(new Rect((float)Screen.width / 2f + guiScale * 272f, (float)Screen.height / 2f - guiScale * 28f, guiScale * 100f, guiScale * 150f), "New Game", cantoStyle2);
			// Without a save, Continue is drawn at 0.1 of guiAlpha; alpha is restored for Exit.
			if (PlayerPrefs.GetInt("SaveData") == 0)
			{
				Color color3 = GUI.color;
				color3.a = 0.1f * guiAlpha;
				GUI.color = color3;
			}
			GUI.Label(new Rect((float)Screen.width / 2f + guiScale * 272f, (float)Screen.height / 2f + guiScale * 32f, guiScale * 100f, guiScale * 150f), "Continue", cantoStyle2);
			Color color5 = GUI.color;
			color5.a = 1f * guiAlpha;
			GUI.color = color5;
			GUI.Label(new Rect((float)Screen.width / 2f + guiScale * 272f, (float)Screen.height / 2f + guiScale * 92f, guiScale * 100f, guiScale * 150f), "Exit", cantoStyle2);
			cantoStyle.fontSize = (int)(guiScale * 50f);
			GUI.Label(new Rect((float)Screen.width / 2f + guiScale * 270f, (float)Screen.height / 2f - guiScale * 30f, guiScale * 100f, guiScale * 150f), "New Game", cantoStyle);
			if (PlayerPrefs.GetInt("SaveData") == 0)
			{
				Color color7 = GUI.color;
				color7.a = 0.1f * guiAlpha;
				GUI.color = color7;
			}
			GUI.Label(new Rect((float)Screen.width / 2f + guiScale * 270f, (float)Screen.height / 2f + guiScale * 30f, guiScale * 100f, guiScale * 150f), "Continue", cantoStyle);
			Color color9 = GUI.color;
			color9.a = 1f * guiAlpha;
			GUI.color = color9;
			GUI.Label(new Rect((float)Screen.width / 2f + guiScale * 270f, (float)Screen.height / 2f + guiScale * 90f, guiScale * 100f, guiScale * 150f), "Exit", cantoStyle);
			// The pointer steps 58 scaled pixels per row from 15 above centre, while the rows are
			// 60 apart.
			GUI.Label(new Rect((float)Screen.width / 2f + guiScale * 220f, (float)Screen.height / 2f - guiScale * 15f + cursorPos.x * guiScale * 58f, guiScale * 50f, guiScale * 50f), pointerButton);
			cantoStyle2.fontSize = (int)(guiScale * 30f);
			// Credits use fixed alphas of 0.8 and 1, ignoring guiAlpha.
			Color color11 = GUI.color;
			color11.a = 0.8f;
			GUI.color = color11;
			GUI.Label(new Rect((float)Screen.width / 2f + guiScale * 224.5f, (float)Screen.height - guiScale * 109.5f, guiScale * 500f, guiScale * 200f), "Created by Alex Example\nPorting by Sam Sample\nMusic by Jordan Demo", cantoStyle2);
			cantoStyle.fontSize = (int)(guiScale * 30f);
			Color color13 = GUI.color;
			color13.a = 1;
			GUI.color = color13;
			GUI.Label(new Rect((float)Screen.width / 2f + guiScale * 223f, (float)Screen.height - guiScale * 110f, guiScale * 500f, guiScale * 200f), "Created by Alex Example\nPorting by Sam Sample\nMusic by Jordan Demo", cantoStyle);
		}
		// Loading appears only on the Continue path while bossPhase is 0 and after the first fade.
		if (loadProgress == 2 && cursorPos.x == 1f && ((scrBossSpawn)GameObject.Find("PrinceBoss").GetComponent(typeof(scrBossSpawn))).bossPhase == 0 && camerafaded)
		{
			GUI.Label(new Rect(-10f, (float)Screen.height - guiScale * 75f, (float)Screen.width + 10f, guiScale * 60f), GUIContent.none, cantoBG);
			cantoStyle2.fontSize = (int)(guiScale * 40f);
			GUI.Label(new Rect((float)Screen.width / 2f - guiScale * 63f, (float)Screen.height - guiScale * 68f, guiScale * 100f, guiScale * 30f), "Loading", cantoStyle2);
			cantoStyle.fontSize = (int)(guiScale * 40f);
			GUI.Label(new Rect((float)Screen.width / 2f - guiScale * 65f, (float)Screen.height - guiScale * 70f, guiScale * 100f, guiScale * 30f), "Loading", cantoStyle);
			if (!RuntimeServices.EqualityOperator(async, null))
			{
				// Below half progress the bar is tripled: progress 0.3 gives 720 scaled pixels,
				// 0.6 gives 480, and at exactly 0.5 neither branch draws.
				if (!(async.progress >= 0.5f))
				{
					GUI.Label(new Rect((float)Screen.width / 2f - guiScale * 380f, (float)Screen.height - guiScale * 24f, 800f * guiScale * async.progress * 3f, guiScale * 3f), GUIContent.none, cantoBG2);
				}
				if (!(async.progress <= 0.5f))
				{
					GUI.Label(new Rect((float)Screen.width / 2f - guiScale * 380f, (float)Screen.height - guiScale * 24f, 800f * guiScale * async.progress, guiScale * 3f), GUIContent.none, cantoBG2);
				}
			}
		}
	}

	public virtual void Main()
	{
	}
}
