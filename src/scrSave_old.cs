/*
 * Shows a two-choice "Save?" prompt while isReading is set, pausing the game through
 * scrGameController and letting mouse hover, stick or keys pick No or Yes. StartRead opens the
 * prompt and StopRead closes it and unpauses. Confirming on Yes first calls DoSave, which writes
 * the pose, power modifier, time zone, scene, map and option state to PlayerPrefs through
 * scrPlayerPrefs. DoLoad reads the same keys back into the same named scene objects, so the two
 * methods must stay matched key by key. Update only handles input, and OnGUI recomputes guiScale
 * and draws the prompt.
 */
using UnityEngine;


[System.Serializable]
public class scrSave_old : MonoBehaviour {

public bool isReading;
public GameObject playerChar;

public Vector3 playerPos;

public GUIStyle cantoStyle;
public GUIStyle cantoBG;
/// <summary>
/// Set in OnGUI as screen height over 720, so Update uses the value from the last GUI pass; at 1080
/// pixels tall it is 1.5.
/// </summary>
public float guiScale;

/// <summary>
/// 0 selects No and 1 selects Yes; Update clamps it to that range every frame.
/// </summary>
public int cursorPos;

/// <summary>
/// Latches after a stick push so one push moves the cursor one step; it clears only when all four
/// axes return within 0.2 of centre.
/// </summary>
public bool controllerCheck;

public AudioClip sfx_bell1;
public AudioClip sfx_clock1;
public AudioClip sfx_menu1;

public Rect myRect;



// Update is called once per frame
public void  Update (){

	// Until a Player-tagged object is found, the whole frame is skipped, including the K reset
	// check below.
	if(playerChar==null) {
		playerChar = GameObject.FindWithTag("Player");
		return;
	}
	if (isReading) {
		// The cursor is freed and pause state 3 is written on every frame the prompt is open, not
		// only when it opens.
		Screen.showCursor = true;
		Screen.lockCursor = false;
		((scrGameController)GameObject.Find("GameController").GetComponent(typeof(scrGameController))).gamePaused = 3;
		
		// Hit box for Yes, 100 scaled pixels right of centre. Mouse y is flipped because Input
		// counts from the bottom and Rect from the top, and the sound plays only when hover
		// changes the selection.
		myRect = new Rect(Screen.width/2 + guiScale*100, Screen.height - guiScale*75, guiScale*100, guiScale*50);
		if (myRect.Contains(new Vector2 (Input.mousePosition.x, Screen.height - Input.mousePosition.y))
		&& cursorPos != 1) {
			cursorPos = 1;
			audio.PlayOneShot (sfx_menu1, 0.7f);
		}
		// Hit box for No, 200 scaled pixels left of centre.
		myRect = new Rect(Screen.width/2 - guiScale*200, Screen.height - guiScale*75, guiScale*100, guiScale*50);
		if (myRect.Contains(new Vector2 (Input.mousePosition.x, Screen.height - Input.mousePosition.y))
		&& cursorPos != 0) {
			cursorPos = 0;
			audio.PlayOneShot (sfx_menu1, 0.7f);
		}
	
		//Fight Menu Input
		if(Input.GetAxis("Horizontal")>0.5f && !controllerCheck
		|| Input.GetAxis("Horizontal2")>0.5f && !controllerCheck)
		{
			// The sound plays only when the step really moves the cursor; the increment can
			// overshoot, e.g. 1 becomes 2, and the clamp below brings it back to 1.
			if (cursorPos<1) audio.PlayOneShot (sfx_menu1, 0.7f);
			cursorPos++;
			controllerCheck = true;
		}
		if(Input.GetAxis("Horizontal")<-0.5f && !controllerCheck
		|| Input.GetAxis("Horizontal2")<-0.5f && !controllerCheck)
		{
			if (cursorPos>0) audio.PlayOneShot (sfx_menu1, 0.7f);
			cursorPos--;
			controllerCheck = true;
		}
		cursorPos = Mathf.Clamp(cursorPos, 0, 1);

		if(Mathf.Abs(Input.GetAxis("Vertical2"))<0.2f
		&& Mathf.Abs(Input.GetAxis("Horizontal2"))<0.2f
		&& Mathf.Abs(Input.GetAxis("Horizontal"))<0.2f
		&& Mathf.Abs(Input.GetAxis("Vertical"))<0.2f) 
		{
			controllerCheck=false;
		}


		// Any confirm closes the prompt and clears the player's lock-on target, but only Yes
		// saves; a mouse click counts wherever it lands.
		if(Input.GetKeyDown("return")||Input.GetKeyDown("enter")||Input.GetMouseButtonDown(0)
		||Input.GetButtonDown("AButton")) {
			if (cursorPos==1) 
			{
				audio.PlayOneShot (sfx_bell1, 0.5f);
				DoSave();
			}
			StopRead();
			((scrCrusader)playerChar.GetComponent(typeof(scrCrusader))).lockonTarget=null;
		}
	}
	// K reloads the current level; holding left shift also sets SaveData to 0, which DoLoad treats
	// as no save.
	if (Input.GetKeyDown("k"))
		ResetSave();
}

public void  ResetSave (){
		if(Input.GetKey("left shift")) PlayerPrefs.SetInt("SaveData", 0);
		Application.LoadLevel(Application.loadedLevel);
}

public void  DoSave (){
	GameObject caveSceneController;
	// SaveData 2 marks a full save; DoLoad returns early on 0 or 1.
	PlayerPrefs.SetInt("SaveData", 2);
	
	// The stored pose comes from this object's transform, not the player's: 0.1 up and 0.5 forward
	// along its facing, turned 180 degrees about Y so the loaded player faces away from it.
	scrPlayerPrefs.SetVector3("PlayerPos", transform.position + transform.rotation * new Vector3(0, 0.1f, 0.5f));
	scrPlayerPrefs.SetQuaternion("PlayerRot", transform.rotation * Quaternion.Euler(0, 180, 0));
	
	PlayerPrefs.SetFloat("PowMod", ((scrCrusader)playerChar.GetComponent(typeof(scrCrusader))).powMod);


	
	
	caveSceneController = GameObject.Find("TimeController"); 
	// timeZone is packed into x of a Vector2 with y fixed at 0; DoLoad reads back only x.
	scrPlayerPrefs.SetVector2("Timezone", new Vector2(((scrTimeController)caveSceneController.GetComponent(typeof(scrTimeController))).timeZone, 0));
	
	caveSceneController = GameObject.Find("SceneControllerA"); 
	// Each of the six scene controllers saves its CheckScene result under its own key; these
	// object names and keys must match the ones DoLoad uses.
	scrPlayerPrefs.SetVector3Array("SceneObjA", ((scrSceneController)caveSceneController.GetComponent(typeof(scrSceneController))).CheckScene());
	
	caveSceneController = GameObject.Find("SceneControllerB"); 
	scrPlayerPrefs.SetVector3Array("SceneObjB", ((scrSceneController)caveSceneController.GetComponent(typeof(scrSceneController))).CheckScene());
	
	caveSceneController = GameObject.Find("SceneControllerC"); 
	scrPlayerPrefs.SetVector3Array("SceneObjC", ((scrSceneController)caveSceneController.GetComponent(typeof(scrSceneController))).CheckScene());
	
	caveSceneController = GameObject.Find("SceneControllerD"); 
	scrPlayerPrefs.SetVector3Array("SceneObjD", ((scrSceneController)caveSceneController.GetComponent(typeof(scrSceneController))).CheckScene());
	
	caveSceneController = GameObject.Find("SceneControllerE"); 
	scrPlayerPrefs.SetVector3Array("SceneObjE", ((scrSceneController)caveSceneController.GetComponent(typeof(scrSceneController))).CheckScene());

	caveSceneController = GameObject.Find("SceneControllerF"); 
	scrPlayerPrefs.SetVector3Array("SceneObjF", ((scrSceneController)caveSceneController.GetComponent(typeof(scrSceneController))).CheckScene());
	
	caveSceneController = GameObject.Find("MapController");
	// Both map arrays come from components on the one MapController object.
	scrPlayerPrefs.SetBoolArray("Maps",((scrMap)caveSceneController.GetComponent(typeof(scrMap))).CheckMap());
	scrPlayerPrefs.SetBoolArray("MapIcons",((scrMapIcons)caveSceneController.GetComponent(typeof(scrMapIcons))).CheckIcons());
	
	caveSceneController = GameObject.Find("GameController");
	scrPlayerPrefs.SetFloatArray("Options",((scrGameController)caveSceneController.GetComponent(typeof(scrGameController))).GetOptions());
}

public void  DoLoad (){
	GameObject caveSceneController;
	if (PlayerPrefs.GetInt("SaveData")==0)
		return;
	if (PlayerPrefs.GetInt("SaveData")==1)
		return;
	playerChar = GameObject.FindWithTag("Player");
	playerChar.transform.position = scrPlayerPrefs.GetVector3("PlayerPos");
	playerChar.transform.rotation = scrPlayerPrefs.GetQuaternion("PlayerRot");
	// A stored PowMod of 0, which is also what GetFloat returns for a missing key, keeps the
	// player's current powMod.
	if (PlayerPrefs.GetFloat("PowMod")!=0)
		((scrCrusader)playerChar.GetComponent(typeof(scrCrusader))).powMod = PlayerPrefs.GetFloat("PowMod");
	
	caveSceneController = GameObject.Find("TimeController"); 
	((scrTimeController)caveSceneController.GetComponent(typeof(scrTimeController))).timeZone = scrPlayerPrefs.GetVector2("Timezone").x;
	
	caveSceneController = GameObject.Find("SceneControllerA"); 
	((scrSceneController)caveSceneController.GetComponent(typeof(scrSceneController))).DoScene (scrPlayerPrefs.GetVector3Array("SceneObjA"));
	
	caveSceneController = GameObject.Find("SceneControllerB"); 
	((scrSceneController)caveSceneController.GetComponent(typeof(scrSceneController))).DoScene (scrPlayerPrefs.GetVector3Array("SceneObjB"));
	
	caveSceneController = GameObject.Find("SceneControllerC"); 
	((scrSceneController)caveSceneController.GetComponent(typeof(scrSceneController))).DoScene (scrPlayerPrefs.GetVector3Array("SceneObjC"));
	
	caveSceneController = GameObject.Find("SceneControllerD"); 
	((scrSceneController)caveSceneController.GetComponent(typeof(scrSceneController))).DoScene (scrPlayerPrefs.GetVector3Array("SceneObjD"));
	
	caveSceneController = GameObject.Find("SceneControllerE"); 
	((scrSceneController)caveSceneController.GetComponent(typeof(scrSceneController))).DoScene (scrPlayerPrefs.GetVector3Array("SceneObjE"));
	
	caveSceneController = GameObject.Find("SceneControllerF"); 
	((scrSceneController)caveSceneController.GetComponent(typeof(scrSceneController))).DoScene (scrPlayerPrefs.GetVector3Array("SceneObjF"));

	caveSceneController = GameObject.Find("MapController");
	((scrMap)caveSceneController.GetComponent(typeof(scrMap))).DoMap(scrPlayerPrefs.GetBoolArray("Maps"));
	((scrMapIcons)caveSceneController.GetComponent(typeof(scrMapIcons))).DoIcons(scrPlayerPrefs.GetBoolArray("MapIcons"));

	caveSceneController = GameObject.Find("GameController");
	((scrGameController)caveSceneController.GetComponent(typeof(scrGameController))).SetOptions(scrPlayerPrefs.GetFloatArray("Options"));
}

public void  StartRead (){
	isReading = true;
	// Each opening starts with the cursor on No.
	cursorPos = 0;
}

public void  StopRead (){
	isReading = false;
	((scrGameController)GameObject.Find("GameController").GetComponent(typeof(scrGameController))).gamePaused = 0;
}

public void  OnGUI (){
	guiScale = Screen.height*1.0f/720;
	
	if(isReading) {
		cantoStyle.fontSize= (int)(guiScale*30);
		
		// Full-width background strip, extended 10 pixels past the left edge.
		GUI.Label(new Rect(-10, Screen.height - guiScale*75,Screen.width + 10, guiScale*50), (string)null, cantoBG);
		
		// The dash sits 20 scaled pixels left of an option; cursorPos 1 shifts it 350 scaled
		// pixels, from -220 beside No to 130 beside Yes at 150.
		GUI.Label(new Rect(Screen.width/2 - guiScale*220 + cursorPos*guiScale*350, Screen.height - guiScale*65, guiScale*100, guiScale*30), "-",cantoStyle);
		GUI.Label(new Rect(Screen.width/2 - guiScale*200, Screen.height - guiScale*65, guiScale*100, guiScale*30), "No",cantoStyle);
		GUI.Label(new Rect(Screen.width/2 + guiScale*150, Screen.height - guiScale*65, guiScale*100, guiScale*30), "Yes",cantoStyle);
		// The shared style is enlarged for the title after the options are drawn; the assignment
		// at the top of this block sets it back to 30 on the next pass.
		cantoStyle.fontSize = (int)(guiScale*40);
		GUI.Label(new Rect(Screen.width/2 - guiScale*50, Screen.height - guiScale*75, guiScale*100, guiScale*30), "Save?",cantoStyle);
	}
}
}
