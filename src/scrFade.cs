using UnityEngine;

public class scrFade : MonoBehaviour {
	public Texture2D fadeOutTexture;
	public Texture2D fadeOutTexture2;
	public Texture2D fadeOutTextureToUse;
	public float fadeSpeed = 0.3f;
	public int drawDepth = -1000;
	
	public float alpha;	// the texture's alpha value between 0 and 1
	public int fadeDir;	// the direction to fade: in = -1 or out = 1
	
	// Use this for initialization
	public void Start () {
		fadeOutTextureToUse = fadeOutTexture;
	}
	// OnGUI is called for rendering and handling GUI events
	public void OnGUI () {
		// fade out/in the alpha value using a direction, a speed and a Time.deltaTime to convert the operation to units/seconds
		alpha += fadeDir * fadeSpeed * Time.deltaTime;
		// force (clamp) the number between 0 and 1 because GUI.color uses alpha values between 0 and 1
		alpha = Mathf.Clamp01(alpha);
		
		// set color of next graphic to new color: with the alpha variable as the 4th (alpha) parameter in a new Color object
		GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
		// make sure that all future GUI is drawn at the specified depth
		GUI.depth = drawDepth;
		// draw the blank texture to cover the entire screen
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fadeOutTextureToUse);
	}
	
	// sets fadeDir to -1, making the scene fade in
	public void fadeIn () {
		// Starting just inside the range makes the change visible from the first frame; fadeIn
		// from 0.99 at speed 0.3 reaches 0 in about 3.3 seconds.
		alpha = 0.99f;
		fadeDir = -1;
	}
	// sets fadeDir to 1, making the scene fade out
	public void fadeOut () {
		// Clamping stops alpha at 1, where the screen stays fully covered until fadeIn is called.
		alpha = 0.01f;
		fadeDir = 1;
	}
}
