/*
 * Shows one of 34 assigned text assets at a time in a scrollable reader. Update scrolls with w/s
 * or the Vertical2 axis and steps between texts with a/d or Horizontal2. CantoUpdate clamps the
 * index to 0..cantoLimit and maps it to its asset. OnGUI draws a background panel, an arrow at
 * each end that can still be stepped toward, and the selected text, all scaled to the screen
 * height.
 */
using UnityEngine;

[System.Serializable]
public class scrInferno : MonoBehaviour {
	public TextAsset canto1;
	public TextAsset canto2;
	public TextAsset canto3;
	public TextAsset canto4;
	public TextAsset canto5;
	public TextAsset canto6;
	public TextAsset canto7;
	public TextAsset canto8;
	public TextAsset canto9;
	public TextAsset canto10;
	public TextAsset canto11;
	public TextAsset canto12;
	public TextAsset canto13;
	public TextAsset canto14;
	public TextAsset canto15;
	public TextAsset canto16;
	public TextAsset canto17;
	public TextAsset canto18;
	public TextAsset canto19;
	public TextAsset canto20;
	public TextAsset canto21;
	public TextAsset canto22;
	public TextAsset canto23;
	public TextAsset canto24;
	public TextAsset canto25;
	public TextAsset canto26;
	public TextAsset canto27;
	public TextAsset canto28;
	public TextAsset canto29;
	public TextAsset canto30;
	public TextAsset canto31;
	public TextAsset canto32;
	public TextAsset canto33;
	public TextAsset canto34;
	public TextAsset selectedCanto;
	/// <summary>
	/// Set after one stick-driven step so that holding Horizontal2 changes only one text. It clears
	/// when the stick comes back within 0.2 of centre.
	/// </summary>
	bool controllerCheck;
	public Vector2 startPos;
	public int currentCanto;
	public int cantoLimit;
	public GUIStyle cantoStyle;
	public GUIStyle cantoBG;
	public float guiScale;

	public virtual void Start () {
		startPos.x = 40;
		startPos.y = 20;
		currentCanto = 0;
		// This is the highest index: 33 selects canto34, so indices 0–33 cover all 34 assets.
		cantoLimit = 33;
		CantoUpdate();
	}

	public virtual void CantoUpdate () {
		if(currentCanto < 0)
			currentCanto = 0;
		if(currentCanto > cantoLimit)
			currentCanto = cantoLimit;

		// Index n selects canto(n+1); for example, currentCanto 4 gives canto5.
		if (currentCanto == 0)
			selectedCanto = canto1;
		if (currentCanto == 1)
			selectedCanto = canto2;
		if (currentCanto == 2)
			selectedCanto = canto3;
		if (currentCanto == 3)
			selectedCanto = canto4;
		if (currentCanto == 4)
			selectedCanto = canto5;
		if (currentCanto == 5)
			selectedCanto = canto6;
		if (currentCanto == 6)
			selectedCanto = canto7;
		if (currentCanto == 7)
			selectedCanto = canto8;
		if (currentCanto == 8)
			selectedCanto = canto9;
		if (currentCanto == 9)
			selectedCanto = canto10;
		if (currentCanto == 10)
			selectedCanto = canto11;
		if (currentCanto == 11)
			selectedCanto = canto12;
		if (currentCanto == 12)
			selectedCanto = canto13;
		if (currentCanto == 13)
			selectedCanto = canto14;
		if (currentCanto == 14)
			selectedCanto = canto15;
		if (currentCanto == 15)
			selectedCanto = canto16;
		if (currentCanto == 16)
			selectedCanto = canto17;
		if (currentCanto == 17)
			selectedCanto = canto18;
		if (currentCanto == 18)
			selectedCanto = canto19;
		if (currentCanto == 19)
			selectedCanto = canto20;
		if (currentCanto == 20)
			selectedCanto = canto21;
		if (currentCanto == 21)
			selectedCanto = canto22;
		if (currentCanto == 22)
			selectedCanto = canto23;
		if (currentCanto == 23)
			selectedCanto = canto24;
		if (currentCanto == 24)
			selectedCanto = canto25;
		if (currentCanto == 25)
			selectedCanto = canto26;
		if (currentCanto == 26)
			selectedCanto = canto27;
		if (currentCanto == 27)
			selectedCanto = canto28;
		if (currentCanto == 28)
			selectedCanto = canto29;
		if (currentCanto == 29)
			selectedCanto = canto30;
		if (currentCanto == 30)
			selectedCanto = canto31;
		if (currentCanto == 31)
			selectedCanto = canto32;
		if (currentCanto == 32)
			selectedCanto = canto33;
		if (currentCanto == 33)
			selectedCanto = canto34;
	}

	public virtual void Update () {
		// Scrolls 60 units per second before GUI scaling. Pressing s lowers startPos.y, which
		// draws the text higher on screen.
		if (Input.GetKey("s") ||Input.GetAxis("Vertical2") < 0)
			startPos.y -= ((2f * Time.deltaTime) * 30);
		if (Input.GetKey("w") || Input.GetAxis("Vertical2") > 0)
			startPos.y += ((2f * Time.deltaTime) * 30);
		if (Input.GetKeyDown("a") || (Input.GetAxis("Horizontal2") < -0.3f  && !controllerCheck)) {
			currentCanto--;
			// Every change of text returns the scroll to the top.
			startPos.y = 20;
			CantoUpdate();
			controllerCheck = true;
		}
		if (Input.GetKeyDown("d") || (Input.GetAxis("Horizontal2") > 0.3f  && !controllerCheck)) {
			currentCanto++;
			startPos.y = 20;
			CantoUpdate();
			controllerCheck = true;
		}
		if (Mathf.Abs(Input.GetAxis("Horizontal2")) < 0.2f)
			controllerCheck = false;
		// Caps startPos.y at 20, so the text can't be pulled down past its top margin. There is no
		// cap in the other direction.
		if (startPos.y > 20)
			startPos.y = 20;
	}

	public virtual void OnGUI () {
		// Scales against a 720-pixel-tall layout; at 1080 pixels guiScale is 1.5, which makes the
		// font size 30.
		guiScale = Screen.height * 1f / 720;
		cantoStyle.fontSize = (int)(guiScale * 20);
		GUI.Label(new Rect(guiScale * 30, 0, (guiScale * 400), Screen.height), "", cantoBG);
		if (currentCanto > 0)
			GUI.Label(new Rect(guiScale * 45, (guiScale * 10), (guiScale * 55), (guiScale * 20)), "<", cantoStyle);
		if (currentCanto < cantoLimit)
			GUI.Label(new Rect(guiScale * 370, (guiScale * 10), (guiScale * 380), (guiScale * 20)), ">", cantoStyle);
		// The label's y plus its height always equals Screen.height, so however far the text
		// scrolls, the label ends at the bottom edge of the screen.
		GUI.Label(new Rect(guiScale * startPos.x, guiScale * startPos.y, Screen.width, Screen.height - (guiScale * startPos.y)), selectedCanto.text, cantoStyle);
	}
}
