/*
 * Runs the in-game pause and options menu and the map overlay, switching on the integer
 * gamePaused: 0 hides and locks the cursor, 1 shows the options menu, and 2 turns on the map
 * camera. Update reads keyboard, mouse and gamepad input to move a two-axis menu cursor and nudge
 * option values, then clamps them. OnGUI runs after Update in the same frame. It draws sliders and
 * toggles bound to those same fields, then pushes every value to the audio listener, the time
 * controller, the orbit camera, the player and the camera's rendering path. GetOptions and
 * SetOptions move the ten option values out and back in as one float array in a fixed order, so a
 * saved array can be reapplied. Four private booleans mirror the ±1 invert values, because the GUI
 * toggles edit the booleans and OnGUI rebuilds the floats from them.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class scrGameController : MonoBehaviour
{
	/// <summary>
	/// Counter appended to screenshot file names. It starts at zero for each instance and rises by
	/// one per capture, which keeps shots taken within the same minute apart.
	/// </summary>
	private int i;

	/// <summary>
	/// Latch for discrete menu moves. A stick, pad or key step sets it, and it is cleared only when
	/// every watched axis falls back under 0.2, so one push gives one step instead of one step per
	/// frame.
	/// </summary>
	private bool controllerCheck;

	/// <summary>
	/// Menu state compared as an exact integer by Update and OnGUI: 0 play, 1 options menu, 2 map;
	/// 3 has an empty branch. Resume in state 1 sets it back to 0.
	/// </summary>
	public int gamePaused;

	public GameObject mapCam;

	public GameObject playerChar;

	public GameObject timeController;

	public GameObject mainCam;

	public int gameProgress;

	public int loadProgress;

	public int gameLoaded;

	public bool isConsole;

	/// <summary>
	/// x is the menu row: 0 for the bottom Resume/Quit bar, and 1 to 8 for the option rows from
	/// Brightness to Shadows. y picks the column on row 0, with 0 for Resume and 1 for Quit. Update
	/// clamps both after reading input.
	/// </summary>
	public Vector2 cursorPos;

	/// <summary>
	/// Kept between 0.5 and 3, both by the clamp in Update and by the range of the OnGUI slider.
	/// </summary>
	public float gammaMod;

	/// <summary>
	/// Kept between 0 and 1 and written straight to AudioListener.volume.
	/// </summary>
	public float volumeMod;

	/// <summary>
	/// Becomes 0 or 1 once OnGUI rounds its slider; the orbit camera receives 1 minus this value.
	/// </summary>
	public float targetMod;

	/// <summary>
	/// The invert settings hold 1 or -1 as OnGUI sets them. The orbit camera receives Sign(-value),
	/// so 1 becomes -1 and -1 becomes 1, while 0 becomes 1 because Mathf.Sign treats zero as
	/// positive.
	/// </summary>
	public float invertMod1;

	public float invertMod2;

	public float invertModx1;

	public float invertModx2;

	public float camMod;

	/// <summary>
	/// Exactly 1 selects forward rendering on the main camera; any other value selects deferred
	/// lighting.
	/// </summary>
	public float camMod2;

	/// <summary>
	/// Copied to the player's scrCrusader, which gets it unchanged rather than complemented.
	/// </summary>
	public float controlMod;

	public float diffMod;

	/// <summary>
	/// GUI-side copies of the four invert floats, true exactly when the matching float equals 1.
	/// Start and SetOptions set them from the floats, and OnGUI does the reverse on every pass, so
	/// the booleans win while the menu is open.
	/// </summary>
	private bool invertMod1Toggle;

	private bool invertMod2Toggle;

	private bool invertMod1xToggle;

	private bool invertMod2xToggle;

	/// <summary>
	/// Shared style whose fontSize OnGUI rewrites before each group of labels. The size stays on
	/// the object, so a new label must set its size first.
	/// </summary>
	public GUIStyle cantoStyle;

	public GUIStyle cantoBG;

	public AsyncOperation nextScene;

	/// <summary>
	/// Screen height divided by 720, recomputed at the start of each OnGUI call. Update's hover
	/// rectangles use whatever value the last GUI pass left.
	/// </summary>
	public float guiScale;

	/// <summary>
	/// Extra vertical factor applied to option-row positions, hover-rectangle heights and row font
	/// sizes; x offsets and widths ignore it.
	/// </summary>
	public float scaleMod;

	/// <summary>
	/// Scratch rectangle reused for each hover test in Update.
	/// </summary>
	public Rect myRect = default(Rect);

	public AudioSource bgAudio;

	public AudioClip sfx_menu1;

	/// <summary>
	/// Icons drawn by OnGUI, indexed directly; element 5 doubles as the selection pointer in the
	/// options menu.
	/// </summary>
	public Texture2D[] buttonSet1 = new Texture2D[10];

	/// <summary>
	/// Caps the frame rate at 60, which also fixes how fast the per-frame option steps in Update
	/// move. It then hides the map camera and pushes the serialized invert and follow settings to
	/// the orbit camera. Last it syncs the toggle booleans, so the first OnGUI pass with the menu
	/// open does not overwrite those settings.
	/// </summary>
	public virtual void Start()
	{
		Application.targetFrameRate = 60;
		mapCam.active = false;
		mainCam.GetComponent<scrMouseOrbit>().invertMod1 = 1 * Mathf.Sign(invertMod1 * -1);
		mainCam.GetComponent<scrMouseOrbit>().invertMod2 = 1 * Mathf.Sign(invertMod2 * -1);
		mainCam.GetComponent<scrMouseOrbit>().invertModx1 = 1 * Mathf.Sign(invertModx1 * -1);
		mainCam.GetComponent<scrMouseOrbit>().invertModx2 = 1 * Mathf.Sign(invertModx2 * -1);
		// followCam is the complement: camMod 0 sends 1 and camMod 1 sends 0.
		mainCam.GetComponent<scrMouseOrbit>().followCam = 1 - camMod;
		// Any value other than exactly 1, including 0, counts as off, and OnGUI later turns off
		// into -1.
		if (invertMod1 == 1)
		{
			invertMod1Toggle = true;
		}
		else
		{
			invertMod1Toggle = false;
		}
		if (invertModx1 == 1)
		{
			invertMod1xToggle = true;
		}
		else
		{
			invertMod1xToggle = false;
		}
		if (invertMod2 == 1)
		{
			invertMod2Toggle = true;
		}
		else
		{
			invertMod2Toggle = false;
		}
		if (invertModx2 == 1)
		{
			invertMod2xToggle = true;
		}
		else
		{
			invertMod2xToggle = false;
		}
	}

	/// <summary>
	/// Packs the options in save order: 0 gamma, 1 volume, 2 target, 3 mouse Y invert, 4 controller
	/// Y invert, 5 follow, 6 rendering path, 7 control, 8 mouse X invert, 9 controller X invert.
	/// SetOptions reads the same positions, so the two methods must change together.
	/// </summary>
	public virtual float[] GetOptions ()
	{
		return new float[10] {gammaMod, volumeMod, targetMod, invertMod1, invertMod2, camMod, camMod2, controlMod, invertModx1, invertModx2};
	}

	/// <summary>
	/// Restores options from an array laid out the way GetOptions writes it. It applies them at
	/// once to the same components OnGUI updates while the menu is open. An empty array leaves
	/// everything unchanged. Values are not clamped here, because Update clamps only while the menu
	/// is open.
	/// </summary>
	public virtual void SetOptions (float[] optionsArray)
	{
		if (optionsArray.Length <= 0) return;
		gammaMod = optionsArray[0];
		volumeMod = optionsArray[1];
		targetMod = optionsArray[2];
		invertMod1 = optionsArray[3];
		invertMod2 = optionsArray[4];
		camMod = optionsArray[5];
		camMod2 = optionsArray[6];
		controlMod = optionsArray[7];
		invertModx1 = optionsArray[8];
		invertModx2 = optionsArray[9];

		AudioListener.volume = volumeMod;
		timeController.GetComponent<scrTimeController>().gammaMod = gammaMod;
		timeController.GetComponent<scrTimeController>().UpdateGamma();
		// The orbit camera gets the complement, so targetMod 1 sends 0.
		mainCam.GetComponent<scrMouseOrbit>().targetMod = 1 - targetMod;
		mainCam.GetComponent<scrMouseOrbit>().invertMod1 = 1 * Mathf.Sign(invertMod1 * -1);
		mainCam.GetComponent<scrMouseOrbit>().invertMod2 = 1 * Mathf.Sign(invertMod2 * -1);
		mainCam.GetComponent<scrMouseOrbit>().invertModx1 = 1 * Mathf.Sign(invertModx1 * -1);
		mainCam.GetComponent<scrMouseOrbit>().invertModx2 = 1 * Mathf.Sign(invertModx2 * -1);
		mainCam.GetComponent<scrMouseOrbit>().followCam = 1 - camMod;
		playerChar.GetComponent<scrCrusader>().controlMod = controlMod;
		if (camMod2 == 1)
		{
			mainCam.GetComponent<Camera>().renderingPath = RenderingPath.Forward;
		}
		else
		{
			mainCam.GetComponent<Camera>().renderingPath = RenderingPath.DeferredLighting;
		}
		// Resyncing the toggles matters: otherwise the next OnGUI pass with the menu open would
		// rebuild the invert floats from old booleans and undo the loaded values.
		if (invertMod1 == 1)
		{
			invertMod1Toggle = true;
		}
		else
		{
			invertMod1Toggle = false;
		}
		if (invertModx1 == 1)
		{
			invertMod1xToggle = true;
		}
		else
		{
			invertMod1xToggle = false;
		}
		if (invertMod2 == 1)
		{
			invertMod2Toggle = true;
		}
		else
		{
			invertMod2Toggle = false;
		}
		if (invertModx2 == 1)
		{
			invertMod2xToggle = true;
		}
		else
		{
			invertMod2xToggle = false;
		}
	}
	
	/// <summary>
	/// Does nothing until loadProgress exceeds 10. After that it handles screenshots in any state,
	/// menu input in state 1 and the map camera in state 2. Menu input only edits fields; the
	/// values reach other components when OnGUI draws the menu.
	/// </summary>
	public virtual void Update()
	{
		// During play the cursor is hidden and locked every frame; state 1 below shows and unlocks
		// it again.
		if (gamePaused == 0 && loadProgress > 10)
		{
			Screen.showCursor = false;
			Screen.lockCursor = true;
		}
		if (loadProgress > 10)
		{
			// N saves a screenshot named from month, day, hour and minute plus the counter. The hh
			// format is a 12-hour clock, so morning and evening shots share the same stamp.
			if (Input.GetKeyDown("n"))
			{
				Application.CaptureScreenshot((((((("Malebolgia_" + DateTime.Now.ToString("MM_dd_")) + DateTime.Now.ToString("hh_mm_")) + i) + ".png"))));
				i++;
			}
			if (gamePaused == 1)
			{
				Screen.showCursor = true;
				Screen.lockCursor = false;
				// Down on Vertical moves one row down the list (x + 1), wrapping from 8 to 0; up
				// wraps from 0 to 8. Each of the six move checks needs the latch clear and then
				// sets it, so only the first matching input in a frame moves the cursor.
				if (Input.GetAxisRaw("Vertical") < 0 && !controllerCheck)
				{
					audio.PlayOneShot(sfx_menu1, 0.7f);
					cursorPos.x = cursorPos.x + 1;
					controllerCheck = true;
					if (cursorPos.x == 9)
					{
						cursorPos.x = 0;
					}
				}
				if (Input.GetAxisRaw("Vertical") > 0 && !controllerCheck)
				{
					audio.PlayOneShot(sfx_menu1, 0.7f);
					cursorPos.x = cursorPos.x - 1;
					controllerCheck = true;
					if (cursorPos.x == -1)
					{
						cursorPos.x = 8;
					}
				}
				
				// Gamepad axes need half deflection to count, while the Vertical axis above counts
				// any non-zero raw value.
				var controller_threshold = 0.5f;

				if (Input.GetAxis("Vertical2") < -controller_threshold && !controllerCheck)
				{
					audio.PlayOneShot(sfx_menu1, 0.7f);
					cursorPos.x = cursorPos.x + 1;
					controllerCheck = true;
					if (cursorPos.x == 9)
					{
						cursorPos.x = 0;
					}
				}

				if (Input.GetAxis("Vertical2") > controller_threshold && !controllerCheck)
				{
					audio.PlayOneShot(sfx_menu1, 0.7f);
					cursorPos.x = cursorPos.x - 1;
					controllerCheck = true;
					if (cursorPos.x == -1)
					{
						cursorPos.x = 8;
					}
				}
				if (Input.GetAxis("Vertical2 Dpad") < -controller_threshold && !controllerCheck)
				{
					audio.PlayOneShot(sfx_menu1, 0.7f);
					cursorPos.x = cursorPos.x + 1;
					controllerCheck = true;
					if (cursorPos.x == 9)
					{
						cursorPos.x = 0;
					}
				}
				if (Input.GetAxis("Vertical2 Dpad") > controller_threshold && !controllerCheck)
				{
					audio.PlayOneShot(sfx_menu1, 0.7f);
					cursorPos.x = cursorPos.x - 1;
					controllerCheck = true;
					if (cursorPos.x == -1)
					{
						cursorPos.x = 8;
					}
				}
				// Hovering the mouse over an option row selects it. Rectangles start 200 right of
				// centre, are 400 wide and 60 tall, with row tops at 112 to 562. Mouse y is
				// flipped because Input.mousePosition counts from the bottom. At 720 high with
				// scaleMod 1, row 2 spans y 172 to 232. The != test plays the sound only on entry,
				// but a resting pointer pulls selection back each frame.
				myRect = new Rect(Screen.width / 2 + guiScale * 200, 112 * guiScale * scaleMod, guiScale * 400, guiScale * 60 * scaleMod);
				if (myRect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)) && cursorPos.x != 1)
				{
					cursorPos.x = 1;
					audio.PlayOneShot(sfx_menu1, 0.7f);
				}
				myRect = new Rect(Screen.width / 2 + guiScale * 200, 172 * guiScale * scaleMod, guiScale * 400, guiScale * 60 * scaleMod);
				if (myRect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)) && cursorPos.x != 2)
				{
					cursorPos.x = 2;
					audio.PlayOneShot(sfx_menu1, 0.7f);
				}
				myRect = new Rect(Screen.width / 2 + guiScale * 200, 242 * guiScale * scaleMod, guiScale * 400, guiScale * 60 * scaleMod);
				if (myRect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)) && cursorPos.x != 3)
				{
					cursorPos.x = 3;
					audio.PlayOneShot(sfx_menu1, 0.7f);
				}
				myRect = new Rect(Screen.width / 2 + guiScale * 200, 302 * guiScale * scaleMod, guiScale * 400, guiScale * 60 * scaleMod);
				if (myRect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)) && cursorPos.x != 4)
				{
					cursorPos.x = 4;
					audio.PlayOneShot(sfx_menu1, 0.7f);
				}
				myRect = new Rect(Screen.width / 2 + guiScale * 200, 372 * guiScale * scaleMod, guiScale * 400, guiScale * 60 * scaleMod);
				if (myRect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)) && cursorPos.x != 5)
				{
					cursorPos.x = 5;
					audio.PlayOneShot(sfx_menu1, 0.7f);
				}
				myRect = new Rect(Screen.width / 2 + guiScale * 200, 432 * guiScale * scaleMod, guiScale * 400, guiScale * 60 * scaleMod);
				if (myRect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)) && cursorPos.x != 6)
				{
					cursorPos.x = 6;
					audio.PlayOneShot(sfx_menu1, 0.7f);
				}
				myRect = new Rect(Screen.width / 2 + guiScale * 200, 502 * guiScale * scaleMod, guiScale * 400, guiScale * 60 * scaleMod);
				if (myRect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)) && cursorPos.x != 7)
				{
					cursorPos.x = 7;
					audio.PlayOneShot(sfx_menu1, 0.7f);
				}
				myRect = new Rect(Screen.width / 2 + guiScale * 200, 562 * guiScale * scaleMod, guiScale * 400, guiScale * 60 * scaleMod);
				if (myRect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)) && cursorPos.x != 8)
				{
					cursorPos.x = 8;
					audio.PlayOneShot(sfx_menu1, 0.7f);
				}
				// Bottom bar hit areas: Quit, right of centre, sets column 1 and Resume, left of
				// centre, sets column 0. Both also move the selection to row 0.
				myRect = new Rect(Screen.width / 2 + guiScale * 100, Screen.height - guiScale * 75, guiScale * 100, guiScale * 50);
				if (myRect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)) && (cursorPos.y != 1 || cursorPos.x != 0))
				{
					cursorPos.x = 0;
					cursorPos.y = 1;
					audio.PlayOneShot(sfx_menu1, 0.7f);
				}
				myRect = new Rect(Screen.width / 2 - guiScale * 200, Screen.height - guiScale * 75, guiScale * 100, guiScale * 50);
				if (myRect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)) && (cursorPos.y != 0 || cursorPos.x != 0))
				{
					cursorPos.x = 0;
					cursorPos.y = 0;
					audio.PlayOneShot(sfx_menu1, 0.7f);
				}
				// Holding right or left on the second stick or its d-pad axis changes the selected
				// row's value every frame, with no latch, and stick plus d-pad together apply two
				// steps. Binary settings jump by 1 and are clamped to 0..1 below, so holding right
				// gives 1 and holding left gives 0.
				if (cursorPos.x == 8)
				{
					if (Input.GetAxis("Horizontal2") > controller_threshold)
					{
						camMod2 += 1;
					}
					if (Input.GetAxis("Horizontal2") < -controller_threshold)
					{
						camMod2 -= 1;
					}
					if (Input.GetAxis("Horizontal2 Dpad") > controller_threshold)
					{
						camMod2 += 1;
					}
					if (Input.GetAxis("Horizontal2 Dpad") < -controller_threshold)
					{
						camMod2 -= 1;
					}
				}
				if (cursorPos.x == 7)
				{
					if (Input.GetAxis("Horizontal2") > controller_threshold)
					{
						controlMod += 1;
					}
					if (Input.GetAxis("Horizontal2") < -controller_threshold)
					{
						controlMod -= 1;
					}
					if (Input.GetAxis("Horizontal2 Dpad") > controller_threshold)
					{
						controlMod += 1;
					}
					if (Input.GetAxis("Horizontal2 Dpad") < -controller_threshold)
					{
						controlMod -= 1;
					}
				}
				if (cursorPos.x == 6)
				{
					if (Input.GetAxis("Horizontal2") > controller_threshold)
					{
						camMod += 1;
					}
					if (Input.GetAxis("Horizontal2") < -controller_threshold)
					{
						camMod -= 1;
					}
					if (Input.GetAxis("Horizontal2 Dpad") > controller_threshold)
					{
						camMod += 1;
					}
					if (Input.GetAxis("Horizontal2 Dpad") < -controller_threshold)
					{
						camMod -= 1;
					}
				}
				if (cursorPos.x == 5)
				{
					if (Input.GetAxis("Horizontal2") > controller_threshold)
					{
						targetMod += 1;
					}
					if (Input.GetAxis("Horizontal2") < -controller_threshold)
					{
						targetMod -= 1;
					}
					if (Input.GetAxis("Horizontal2 Dpad") > controller_threshold)
					{
						targetMod += 1;
					}
					if (Input.GetAxis("Horizontal2 Dpad") < -controller_threshold)
					{
						targetMod -= 1;
					}
				}
				// Invert rows use the latch: right flips the Y toggle and left flips the X toggle,
				// once per push.
				if (cursorPos.x == 4)
				{
					if (Input.GetAxis("Horizontal2") > controller_threshold && !controllerCheck)
					{
						invertMod2Toggle = !invertMod2Toggle;
						controllerCheck = true;
					}
					if (Input.GetAxis("Horizontal2") < -controller_threshold && !controllerCheck)
					{
						invertMod2xToggle = !invertMod2xToggle;
						controllerCheck = true;
					}
					if (Input.GetAxis("Horizontal2 Dpad") > controller_threshold && !controllerCheck)
					{
						invertMod2Toggle = !invertMod2Toggle;
						controllerCheck = true;
					}
					if (Input.GetAxis("Horizontal2 Dpad") < -controller_threshold && !controllerCheck)
					{
						invertMod2xToggle = !invertMod2xToggle;
						controllerCheck = true;
					}
				}
				if (cursorPos.x == 3)
				{
					if (Input.GetAxis("Horizontal2") > controller_threshold && !controllerCheck)
					{
						invertMod1Toggle = !invertMod1Toggle;
						controllerCheck = true;
					}
					if (Input.GetAxis("Horizontal2") < -controller_threshold && !controllerCheck)
					{
						invertMod1xToggle = !invertMod1xToggle;
						controllerCheck = true;
					}
					if (Input.GetAxis("Horizontal2 Dpad") > controller_threshold && !controllerCheck)
					{
						invertMod1Toggle = !invertMod1Toggle;
						controllerCheck = true;
					}
					if (Input.GetAxis("Horizontal2 Dpad") < -controller_threshold && !controllerCheck)
					{
						invertMod1xToggle = !invertMod1xToggle;
						controllerCheck = true;
					}
				}
				// Volume moves 0.01 per frame, about 0.6 per second at the 60 fps cap.
				if (cursorPos.x == 2)
				{
					if (Input.GetAxis("Horizontal2") > controller_threshold)
					{
						volumeMod += 0.01f;
					}
					if (Input.GetAxis("Horizontal2") < -controller_threshold)
					{
						volumeMod -= 0.01f;
					}
					if (Input.GetAxis("Horizontal2 Dpad") > controller_threshold)
					{
						volumeMod += 0.01f;
					}
					if (Input.GetAxis("Horizontal2 Dpad") < -controller_threshold)
					{
						volumeMod -= 0.01f;
					}
				}
				// Gamma moves 0.02 per frame, so crossing the whole 0.5 to 3 range takes 125
				// frames, about two seconds.
				if (cursorPos.x == 1)
				{
					if (Input.GetAxis("Horizontal2") > controller_threshold)
					{
						gammaMod += 0.02f;
					}
					if (Input.GetAxis("Horizontal2") < -controller_threshold)
					{
						gammaMod -= 0.02f;
					}
					if (Input.GetAxis("Horizontal2 Dpad") > controller_threshold)
					{
						gammaMod += 0.02f;
					}
					if (Input.GetAxis("Horizontal2 Dpad") < -controller_threshold)
					{
						gammaMod -= 0.02f;
					}
				}
				// On the bottom bar, right moves to Quit and left to Resume. The Horizontal axis
				// appears in two blocks each way, but the latch lets only the first matching block
				// act. The sound plays only when the column actually changes, and y may step
				// outside 0..1 here before the clamp below pulls it back.
				if (cursorPos.x == 0)
				{
					const string controller_horizontal_cx1 = "Horizontal2";
					const string controller_horizontal_dpad_cx1 = "Horizontal2 Dpad";

					if ((Input.GetAxisRaw("Horizontal") > 0.5f && !controllerCheck) 
						|| (Input.GetAxisRaw(controller_horizontal_cx1) > controller_threshold && !controllerCheck))
					{
						if (cursorPos.y < 1)
						{
							audio.PlayOneShot(sfx_menu1, 0.7f);
						}
						cursorPos.y = cursorPos.y + 1;
						controllerCheck = true;
					}
					
					if ((Input.GetAxisRaw("Horizontal") < -0.5f && !controllerCheck) 
						|| (Input.GetAxisRaw(controller_horizontal_cx1) < -controller_threshold && !controllerCheck))
					{
						if (cursorPos.y > 0)
						{
							audio.PlayOneShot(sfx_menu1, 0.7f);
						}
						cursorPos.y = cursorPos.y - 1;
						controllerCheck = true;
					}
					
					if ((Input.GetAxisRaw("Horizontal") > 0.5f && !controllerCheck) 
						|| (Input.GetAxisRaw(controller_horizontal_dpad_cx1) > controller_threshold && !controllerCheck))
					{
						if (cursorPos.y < 1)
						{
							audio.PlayOneShot(sfx_menu1, 0.7f);
						}
						cursorPos.y = cursorPos.y + 1;
						controllerCheck = true;
					}
					
					if ((Input.GetAxisRaw("Horizontal") < -0.5f && !controllerCheck) 
						|| (Input.GetAxisRaw(controller_horizontal_dpad_cx1) < -controller_threshold && !controllerCheck))
					{
						if (cursorPos.y > 0)
						{
							audio.PlayOneShot(sfx_menu1, 0.7f);
						}
						cursorPos.y = cursorPos.y - 1;
						controllerCheck = true;
					}
				}
				// These clamps run after all input and before OnGUI, keeping values in the ranges
				// the sliders expect.
				cursorPos.x = Mathf.Clamp(cursorPos.x, 0, 8);
				cursorPos.y = Mathf.Clamp(cursorPos.y, 0, 1);
				gammaMod = Mathf.Clamp(gammaMod, 0.5f, 3f);
				volumeMod = Mathf.Clamp(volumeMod, 0, 1);
				targetMod = Mathf.Clamp(targetMod, 0, 1);
				camMod = Mathf.Clamp(camMod, 0, 1);
				camMod2 = Mathf.Clamp(camMod2, 0, 1);
				controlMod = Mathf.Clamp(controlMod, 0, 1);
				
				// Release check for the latch: all six axes must be within 0.2 of rest. That is
				// tighter than the 0.5 press threshold, so a stick has to return almost to centre
				// before it can step again.
				if (Mathf.Abs(Input.GetAxis("Vertical2")) < 0.2f && Mathf.Abs(Input.GetAxis("Horizontal2")) < 0.2f 
					&& Mathf.Abs(Input.GetAxis("Vertical2 Dpad")) < 0.2f && Mathf.Abs(Input.GetAxis("Horizontal2 Dpad")) < 0.2f 
					&& Mathf.Abs(Input.GetAxisRaw("Vertical")) < 0.2f && Mathf.Abs(Input.GetAxis("Horizontal")) < 0.2f)
				{
					controllerCheck = false;
				}
				// Confirm with Return, Enter, left click or AButton; it acts only on the bottom
				// bar. A click anywhere confirms the current column, not only a click over a
				// button.
				if (Input.GetKeyDown("return") || Input.GetKeyDown("enter") || Input.GetMouseButtonDown(0) || Input.GetButtonDown("AButton"))
				{
					if (cursorPos.x == 0)
					{
						if (cursorPos.y == 1)
						{
							// Quit starts loading the scene named MalebolgiaIntro1 asynchronously.
							Application.LoadLevelAsync("MalebolgiaIntro1");
						}
						if (cursorPos.y == 0)
						{
							// Resume restores normal time, returns to the play state and clears
							// axis input, so a held confirm or stick does not carry into gameplay.
							Time.timeScale = 1;
							gamePaused = 0;
							Input.ResetInputAxes();
						}
					}
				}
			}
			// The map camera is switched on once when state 2 begins, and the map is told the
			// player's position at that moment. In every other state the camera is forced off each
			// frame.
			if (gamePaused == 2)
			{
				if (mapCam.active == false)
				{
					mapCam.active = true;
					GameObject.Find("MapController").GetComponent<scrMap>().UpdatePlayerPos();
				}
			}
			else
			{
				mapCam.active = false;
			}
			if (gamePaused == 3)
			{
			}
		}
	}

	/// <summary>
	/// Draws the options menu in state 1 and the map help panel in state 2. In state 1 it also owns
	/// the option values. Sliders and toggles read and write the fields, invert floats are rebuilt
	/// from the toggles, and every setting is pushed to other components on each call, which Unity
	/// can make several times per frame.
	/// </summary>
	public virtual void OnGUI()
	{
		// The layout is authored for a height of 720: at 1080 this gives 1.5, so every offset and
		// size grows by half. The 1f forces float division.
		guiScale = Screen.height * 1f / 720;
		if (gamePaused == 1)
		{
			GUI.Label(new Rect(Screen.width / 2 + guiScale * 175, -10, 440 * guiScale, Screen.height + 10), GUIContent.none, cantoBG);
			// Font sizes are cast to int, so at guiScale 1.5 the title size is 90.
			cantoStyle.fontSize = (int)(guiScale * 60);
			GUI.Label(new Rect(Screen.width / 2 + guiScale * 300, 30 * guiScale * scaleMod, guiScale * 100, guiScale * 30), "Options", cantoStyle);
			cantoStyle.fontSize = (int)((guiScale * 30) * scaleMod);
			GUI.Label(new Rect(Screen.width / 2 + guiScale * 250, 110 * guiScale * scaleMod, guiScale * 100, guiScale * 30), "Brightness", cantoStyle);
			GUI.Label(new Rect(Screen.width / 2 + guiScale * 250, 170 * guiScale * scaleMod, guiScale * 100, guiScale * 30), "Volume", cantoStyle);
			GUI.Label(new Rect(Screen.width / 2 + guiScale * 250, 240 * guiScale * scaleMod, guiScale * 100, guiScale * 30), "Camera Axis Mouse", cantoStyle);
			GUI.Label(new Rect(Screen.width / 2 + guiScale * 250, 300 * guiScale * scaleMod, guiScale * 100, guiScale * 30), "Camera Axis Controller", cantoStyle);
			GUI.Label(new Rect(Screen.width / 2 + guiScale * 250, 370 * guiScale * scaleMod, guiScale * 100, guiScale * 30), "Target Reticule", cantoStyle);
			GUI.Label(new Rect(Screen.width / 2 + guiScale * 250, 430 * guiScale * scaleMod, guiScale * 100, guiScale * 30), "Camera Auto-Follow", cantoStyle);
			GUI.Label(new Rect(Screen.width / 2 + guiScale * 250, 490 * guiScale * scaleMod, guiScale * 100, guiScale * 30), "Minimal Controls", cantoStyle);
			GUI.Label(new Rect(Screen.width / 2 + guiScale * 250, 550 * guiScale * scaleMod, guiScale * 100, guiScale * 30), "Shadows", cantoStyle);
			// Pointer icon drawn at x 205 beside the selected row, at the same tops as the row
			// labels, 110 to 550 times scaleMod.
			if (cursorPos.x == 1)
			{
				GUI.Label(new Rect(Screen.width / 2 + guiScale * 205, guiScale * 110 * scaleMod, guiScale * 50, guiScale * 50), buttonSet1[5]);
			}
			if (cursorPos.x == 2)
			{
				GUI.Label(new Rect(Screen.width / 2 + guiScale * 205, guiScale * 170 * scaleMod, guiScale * 50, guiScale * 50), buttonSet1[5]);
			}
			if (cursorPos.x == 3)
			{
				GUI.Label(new Rect(Screen.width / 2 + guiScale * 205, guiScale * 240 * scaleMod, guiScale * 50, guiScale * 50), buttonSet1[5]);
			}
			if (cursorPos.x == 4)
			{
				GUI.Label(new Rect(Screen.width / 2 + guiScale * 205, guiScale * 300 * scaleMod, guiScale * 50, guiScale * 50), buttonSet1[5]);
			}
			if (cursorPos.x == 5)
			{
				GUI.Label(new Rect(Screen.width / 2 + guiScale * 205, guiScale * 370 * scaleMod, guiScale * 50, guiScale * 50), buttonSet1[5]);
			}
			if (cursorPos.x == 6)
			{
				GUI.Label(new Rect(Screen.width / 2 + guiScale * 205, guiScale * 430 * scaleMod, guiScale * 50, guiScale * 50), buttonSet1[5]);
			}
			if (cursorPos.x == 7)
			{
				GUI.Label(new Rect(Screen.width / 2 + guiScale * 205, guiScale * 490 * scaleMod, guiScale * 50, guiScale * 50), buttonSet1[5]);
			}
			if (cursorPos.x == 8)
			{
				GUI.Label(new Rect(Screen.width / 2 + guiScale * 205, guiScale * 550 * scaleMod, guiScale * 50, guiScale * 50), buttonSet1[5]);
			}
			cantoStyle.fontSize = (int)((guiScale * 18) * scaleMod);
			GUI.Label(new Rect(Screen.width / 2 + guiScale * 250, 275 * guiScale * scaleMod, guiScale * 100, guiScale * 30), "Invert X", cantoStyle);
			GUI.Label(new Rect(Screen.width / 2 + guiScale * 420, 275 * guiScale * scaleMod, guiScale * 100, guiScale * 30), "Invert Y", cantoStyle);
			GUI.Label(new Rect(Screen.width / 2 + guiScale * 250, 335 * guiScale * scaleMod, guiScale * 100, guiScale * 30), "Invert X", cantoStyle);
			GUI.Label(new Rect(Screen.width / 2 + guiScale * 420, 335 * guiScale * scaleMod, guiScale * 100, guiScale * 30), "Invert Y", cantoStyle);
			GUI.Label(new Rect(Screen.width / 2 + guiScale * 250, 400 * guiScale * scaleMod, guiScale * 100, guiScale * 30), "On", cantoStyle);
			GUI.Label(new Rect(Screen.width / 2 + guiScale * 500, 400 * guiScale * scaleMod, guiScale * 100, guiScale * 30), "Off", cantoStyle);
			GUI.Label(new Rect(Screen.width / 2 + guiScale * 250, 460 * guiScale * scaleMod, guiScale * 100, guiScale * 30), "On", cantoStyle);
			GUI.Label(new Rect(Screen.width / 2 + guiScale * 500, 460 * guiScale * scaleMod, guiScale * 100, guiScale * 30), "Off", cantoStyle);
			GUI.Label(new Rect(Screen.width / 2 + guiScale * 250, 520 * guiScale * scaleMod, guiScale * 100, guiScale * 30), "On", cantoStyle);
			GUI.Label(new Rect(Screen.width / 2 + guiScale * 500, 520 * guiScale * scaleMod, guiScale * 100, guiScale * 30), "Off", cantoStyle);
			GUI.Label(new Rect(Screen.width / 2 + guiScale * 250, 580 * guiScale * scaleMod, guiScale * 100, guiScale * 30), "On", cantoStyle);
			GUI.Label(new Rect(Screen.width / 2 + guiScale * 500, 580 * guiScale * scaleMod, guiScale * 100, guiScale * 30), "Off", cantoStyle);
			// The sliders take and return the fields, so values Update changed this frame appear
			// here and mouse drags write straight back.
			gammaMod = GUI.HorizontalSlider(new Rect(Screen.width / 2 + guiScale * 250, 150 * guiScale * scaleMod, guiScale * 300, guiScale * 30), gammaMod, 0.5f, 3);
			volumeMod = GUI.HorizontalSlider(new Rect(Screen.width / 2 + guiScale * 250, 210 * guiScale * scaleMod, guiScale * 300, guiScale * 30), volumeMod, 0, 1);
			// Toggles: X controls at 330 and Y controls at 500, for the mouse row at 275 and the
			// controller row at 335.
			invertMod1xToggle = GUI.Toggle(new Rect(Screen.width / 2 + guiScale * 330, 275 * guiScale * scaleMod, guiScale * 140, guiScale * 30), invertMod1xToggle, string.Empty);
			invertMod1Toggle = GUI.Toggle(new Rect(Screen.width / 2 + guiScale * 500, 275 * guiScale * scaleMod, guiScale * 140, guiScale * 30), invertMod1Toggle, string.Empty);
			invertMod2xToggle = GUI.Toggle(new Rect(Screen.width / 2 + guiScale * 330, 335 * guiScale * scaleMod, guiScale * 140, guiScale * 30), invertMod2xToggle, string.Empty);
			invertMod2Toggle = GUI.Toggle(new Rect(Screen.width / 2 + guiScale * 500, 335 * guiScale * scaleMod, guiScale * 140, guiScale * 30), invertMod2Toggle, string.Empty);
			// A true toggle becomes 1 and a false one -1; GetOptions saves these floats.
			if (invertMod1Toggle)
			{
				invertMod1 = 1;
			}
			else
			{
				invertMod1 = -1;
			}
			if (invertMod1xToggle)
			{
				invertModx1 = 1;
			}
			else
			{
				invertModx1 = -1;
			}
			if (invertMod2Toggle)
			{
				invertMod2 = 1;
			}
			else
			{
				invertMod2 = -1;
			}
			if (invertMod2xToggle)
			{
				invertModx2 = 1;
			}
			else
			{
				invertModx2 = -1;
			}
			// Rounding snaps the binary sliders to 0 or 1, so a drag to 0.7 stores 1. For target
			// and follow the camera gets 1 minus the value, so the left end of the slider, beside
			// the On label, sends 1.
			targetMod = Mathf.Round(GUI.HorizontalSlider(new Rect(Screen.width / 2 + guiScale * 330, 410 * guiScale * scaleMod, guiScale * 140, guiScale * 30), targetMod, 0, 1));
			camMod = Mathf.Round(GUI.HorizontalSlider(new Rect(Screen.width / 2 + guiScale * 330, 470 * guiScale * scaleMod, guiScale * 140, guiScale * 30), camMod, 0, 1));
			controlMod = Mathf.Round(GUI.HorizontalSlider(new Rect(Screen.width / 2 + guiScale * 330, 530 * guiScale * scaleMod, guiScale * 140, guiScale * 30), controlMod, 0, 1));
			camMod2 = Mathf.Round(GUI.HorizontalSlider(new Rect(Screen.width / 2 + guiScale * 330, 590 * guiScale * scaleMod, guiScale * 140, guiScale * 30), camMod2, 0, 1));
			// Pushed on every GUI call while the menu is open; SetOptions applies the same set.
			AudioListener.volume = volumeMod;
			timeController.GetComponent<scrTimeController>().gammaMod = gammaMod;
			timeController.GetComponent<scrTimeController>().UpdateGamma();
			mainCam.GetComponent<scrMouseOrbit>().targetMod = 1 - targetMod;
			mainCam.GetComponent<scrMouseOrbit>().invertMod1 = 1 * Mathf.Sign(invertMod1 * -1);
			mainCam.GetComponent<scrMouseOrbit>().invertMod2 = 1 * Mathf.Sign(invertMod2 * -1);
			mainCam.GetComponent<scrMouseOrbit>().invertModx1 = 1 * Mathf.Sign(invertModx1 * -1);
			mainCam.GetComponent<scrMouseOrbit>().invertModx2 = 1 * Mathf.Sign(invertModx2 * -1);
			mainCam.GetComponent<scrMouseOrbit>().followCam = 1 - camMod;
			playerChar.GetComponent<scrCrusader>().controlMod = controlMod;
			if (camMod2 == 1)
			{
				mainCam.GetComponent<Camera>().renderingPath = RenderingPath.Forward;
			}
			else
			{
				mainCam.GetComponent<Camera>().renderingPath = RenderingPath.DeferredLighting;
			}
			cantoStyle.fontSize = (int)(guiScale * 30);
			GUI.Label(new Rect(-10, Screen.height - guiScale * 75, Screen.width + 10, guiScale * 50), GUIContent.none, cantoBG);
			if (cursorPos.x == 0)
			{
				// Bottom pointer: column 0 places it 240 left of centre, just before Resume at
				// -200, and column 1 adds 300, putting it at +60 just before Quit at +100.
				GUI.Label(new Rect(Screen.width / 2 - guiScale * 240 + cursorPos.y * guiScale * 300, Screen.height - guiScale * 67, guiScale * 50, guiScale * 50), buttonSet1[5]);
			}
			GUI.Label(new Rect(Screen.width / 2 - guiScale * 200, Screen.height - guiScale * 65, guiScale * 100, guiScale * 30), "Resume", cantoStyle);
			GUI.Label(new Rect(Screen.width / 2 + guiScale * 100, Screen.height - guiScale * 65, guiScale * 100, guiScale * 30), "Quit", cantoStyle);
			cantoStyle.fontSize = (int)(guiScale * 40);
			GUI.Label(new Rect(Screen.width / 2 - guiScale * 50, Screen.height - guiScale * 75, guiScale * 100, guiScale * 30), "Pause", cantoStyle);
		}
		// The map state draws a bottom title bar and a help panel at the lower left. The help
		// strings are padded with spaces so the controller icons drawn after them sit in the gaps.
		if (gamePaused == 2)
		{
			GUI.Label(new Rect(-10, Screen.height - guiScale * 75, Screen.width + 10, guiScale * 50), GUIContent.none, cantoBG);
			cantoStyle.fontSize = (int)(guiScale * 40);
			GUI.Label(new Rect(Screen.width / 2 - guiScale * 50, Screen.height - guiScale * 75, guiScale * 100, guiScale * 30), "Map", cantoStyle);
			GUI.Label(new Rect(guiScale * 20, Screen.height - guiScale * 300, guiScale * 300, guiScale * 200), GUIContent.none, cantoBG);
			cantoStyle.fontSize = (int)(guiScale * 25);
			GUI.Label(new Rect(guiScale * 30, Screen.height - guiScale * 275, guiScale * 100, guiScale * 30), "                         - Change area", cantoStyle);
			GUI.Label(new Rect(guiScale * 30, Screen.height - guiScale * 205, guiScale * 100, guiScale * 30), "        or       - Zoom", cantoStyle);
			GUI.Label(new Rect(guiScale * 30, Screen.height - guiScale * 150, guiScale * 100, guiScale * 30), "        or       - Cycle floors", cantoStyle);
			GUI.Label(new Rect(guiScale * 30, Screen.height - guiScale * 295, guiScale * 60, guiScale * 40), buttonSet1[2]);
			GUI.Label(new Rect(guiScale * 50, Screen.height - guiScale * 295, guiScale * 60, guiScale * 40), buttonSet1[3]);
			GUI.Label(new Rect(guiScale * 25, Screen.height - guiScale * 260, guiScale * 60, guiScale * 40), buttonSet1[4]);
			GUI.Label(new Rect(guiScale * 55, Screen.height - guiScale * 260, guiScale * 60, guiScale * 40), buttonSet1[5]);
			GUI.Label(new Rect(guiScale * 95, Screen.height - guiScale * 295, guiScale * 60, guiScale * 40), buttonSet1[6]);
			GUI.Label(new Rect(guiScale * 125, Screen.height - guiScale * 295, guiScale * 60, guiScale * 40), buttonSet1[7]);
			GUI.Label(new Rect(guiScale * 95, Screen.height - guiScale * 260, guiScale * 60, guiScale * 40), buttonSet1[8]);
			GUI.Label(new Rect(guiScale * 125, Screen.height - guiScale * 260, guiScale * 60, guiScale * 40), buttonSet1[9]);
			GUI.Label(new Rect(guiScale * 30, Screen.height - guiScale * 210, guiScale * 60, guiScale * 40), buttonSet1[1]);
			GUI.Label(new Rect(guiScale * 90, Screen.height - guiScale * 210, guiScale * 60, guiScale * 40), buttonSet1[0]);
			GUI.Label(new Rect(guiScale * 30, Screen.height - guiScale * 155, guiScale * 60, guiScale * 40), buttonSet1[10]);
			GUI.Label(new Rect(guiScale * 90, Screen.height - guiScale * 155, guiScale * 60, guiScale * 40), buttonSet1[11]);
		}
	}
}
