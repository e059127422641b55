/*
 * Drives a scene camera and draws cutscene text over it. LateUpdate reads camType to pick one of
 * three camera behaviours: aim at camTarget, drift along moveDir while aiming, or aim and then
 * step in the camera's own axes. OnGUI reads sceneTalk: x switches drawing on, and y picks one
 * caption, chapter title, skip prompt or credit card. The class never writes camType, moveDir or
 * sceneTalk, so they are driven from outside. guiScale is rebuilt on every OnGUI call from the
 * screen height, so every rectangle is measured in units of a 1080-pixel-tall screen.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class scrSceneCam : MonoBehaviour
{
	/// <summary>
	/// Optional in every mode: each use is guarded by a null check, so with no target the camera
	/// only moves and keeps its current rotation.
	/// </summary>
	public Transform camTarget;

	/// <summary>
	/// Scaled by Time.deltaTime * 30, so it is distance per frame at 30 fps. Example: 0.1 at 60 fps
	/// gives 0.1 * (1/60) * 30 = 0.05 per frame, which is 3 units per second at any frame rate.
	/// </summary>
	public float moveSpeed;

	/// <summary>
	/// Not normalized, so its length also scales the speed. It is applied in world axes in mode 1
	/// and in the camera's local axes in mode 2.
	/// </summary>
	public Vector3 moveDir;

	/// <summary>
	/// Written only in mode 2 and only while camTarget is set. Otherwise it keeps its last value
	/// and is not read that frame.
	/// </summary>
	public Vector3 orbitPoint;

	/// <summary>
	/// Only 0, 1 and 2 are handled. Any other value leaves the camera untouched.
	/// </summary>
	public int camType;

	/// <summary>
	/// x must be above zero for anything to draw. y is matched exactly against the ids in OnGUI,
	/// and an unmatched y draws nothing.
	/// </summary>
	public Vector2 sceneTalk;

	/// <summary>
	/// OnGUI overwrites fontSize on every call, so any size set on this style in the inspector does
	/// not last.
	/// </summary>
	public GUIStyle cantoStyle;

	/// <summary>
	/// Background for the caption band near the bottom of the screen. It is drawn as an empty
	/// label, so only the style's background shows.
	/// </summary>
	public GUIStyle cantoBG;

	/// <summary>
	/// Background for the 3-unit-tall rule drawn under chapter titles.
	/// </summary>
	public GUIStyle cantoBG2;

	/// <summary>
	/// Public, but recomputed at the start of every OnGUI call, so outside writes have no lasting
	/// effect.
	/// </summary>
	public float guiScale;

	/// <summary>
	/// The skip prompt reads indices 0 and 1, so the array needs at least two entries.
	/// </summary>
	public Texture2D[] buttonSet1;

	/// <summary>
	/// LateUpdate runs after all Update calls, so a target that moved this frame is aimed at in its
	/// new position.
	/// </summary>
	public virtual void LateUpdate()
	{
		if (camType == 0 && camTarget)
		{
			transform.LookAt(camTarget);
		}
		if (camType == 1)
		{
			// Moves in world axes before aiming, so the camera's rotation has no effect on the
			// direction of travel.
			transform.position = transform.position + moveDir * moveSpeed * Time.deltaTime * 30;
			if (camTarget)
			{
				transform.LookAt(camTarget);
			}
		}
		if (camType == 2)
		{
			if (camTarget)
			{
				// Aims first and translates afterwards. A sideways moveDir such as (1,0,0) then
				// steps across the view each frame and is re-aimed on the next, which carries the
				// camera around the target.
				orbitPoint = camTarget.position;
				transform.LookAt(orbitPoint);
			}
			// Transform.Translate defaults to Space.Self, so moveDir is read in the camera's own
			// axes after this frame's LookAt.
			transform.Translate(moveDir * moveSpeed * Time.deltaTime * 30);
		}
	}

	/// <summary>
	/// Unity can call OnGUI several times per frame, once per GUI event. All sizing is redone on
	/// each call, so nothing accumulates.
	/// </summary>
	public virtual void OnGUI()
	{
		// Ratio of the current height to 1080. Example: a 720-pixel-tall screen gives 0.6667.
		guiScale = Screen.height * 1.0f / 1080;
		// Returns before any font change, so cantoStyle keeps whatever size the last drawing call
		// gave it.
		if (sceneTalk.x <= 0)
		{
			return;
		}
		// Doubles the scale. A 1080-pixel-tall screen therefore uses 2, and every unit below is
		// two pixels there.
		guiScale = 2 * guiScale;
		cantoStyle.fontSize = (int) (guiScale * 24);
		// Derives guiScale again from the whole-number font size so the boxes match the text that
		// will actually render. Example: at 800 pixels tall, 800/1080*2 = 1.4815, so fontSize =
		// (int)35.56 = 35, and guiScale becomes 35/24 = 1.4583.
		guiScale = cantoStyle.fontSize * 1.0f / 24;
		// Compared with exact float equality, so sceneTalk.y must be set to these whole values
		// exactly.
		float id = sceneTalk.y;
		if (id == -10.0f)
		{
			// Skip prompt anchored to the bottom-right corner. The runs of spaces in the text
			// leave room for the two button icons drawn next at offsets 210 and 125 from the right
			// edge.
			GUI.Label(new Rect(Screen.width - guiScale * 205, Screen.height - guiScale * 30, guiScale * 250, guiScale * 30), "          or           to Skip", cantoStyle);
			GUI.Label(new Rect(Screen.width - guiScale * 210, Screen.height - guiScale * 35, guiScale * 60, guiScale * 40), buttonSet1[0]);
			GUI.Label(new Rect(Screen.width - guiScale * 125, Screen.height - guiScale * 35, guiScale * 60, guiScale * 40), buttonSet1[1]);
		}
		else if (id == -1.0f)
		{
			// Chapter title cards switch to a 60-unit font and sit just above the vertical centre.
			// Each title has its own left offset.
			cantoStyle.fontSize = (int) (guiScale * 60);
			GUI.Label(new Rect(Screen.width / 2 - guiScale * 245, Screen.height / 2 - guiScale * 60, guiScale * 800, guiScale * 30), "First Canto - Caligo", cantoStyle);
			// Draws an underline 10 units below the centre, 3 units tall, using cantoBG2 with no
			// text. Its width differs per title.
			GUI.Label(new Rect(Screen.width / 2 - guiScale * 235, Screen.height / 2 + guiScale * 10, guiScale * 470, guiScale * 3), ((string) null), cantoBG2);
		}
		else if (id == -2.0f)
		{
			cantoStyle.fontSize = (int) (guiScale * 60);
			GUI.Label(new Rect(Screen.width / 2 - guiScale * 235, Screen.height / 2 - guiScale * 60, guiScale * 800, guiScale * 30), "Second Canto - Nix", cantoStyle);
			// Screen.width / 2 is integer division done before the float cast, just as in the
			// uncast cases, so an odd width drops half a pixel.
			GUI.Label(new Rect((float) (Screen.width / 2) - guiScale * 235, (float) (Screen.height / 2) + guiScale * 10, guiScale * 470, guiScale * 3), ((string) null), cantoBG2);
		}
		else if (id == -3.0f)
		{
			cantoStyle.fontSize = (int) (guiScale * 60);
			GUI.Label(new Rect(Screen.width / 2 - guiScale * 270, Screen.height / 2 - guiScale * 60, guiScale * 800, guiScale * 30), "Third Canto - Tenebrae", cantoStyle);
			GUI.Label(new Rect(Screen.width / 2 - guiScale * 270, Screen.height / 2 + guiScale * 10, guiScale * 540, guiScale * 3), ((string) null), cantoBG2);
		}
		else if (id == -4.0f)
		{
			cantoStyle.fontSize = (int) (guiScale * 60);
			GUI.Label(new Rect(Screen.width / 2 - guiScale * 310, Screen.height / 2 - guiScale * 60, guiScale * 800, guiScale * 30), "Fourth Canto - Tempestas", cantoStyle);
			GUI.Label(new Rect(Screen.width / 2 - guiScale * 300, Screen.height / 2 + guiScale * 10, guiScale * 600, guiScale * 3), ((string) null), cantoBG2);
		}
		else if (id == -5.0f)
		{
			cantoStyle.fontSize = (int) (guiScale * 60);
			// Uses the same layout as the other title cards. Only the left offset and the
			// underline width (500 units) differ.
			GUI.Label(new Rect(Screen.width / 2 - guiScale * 260, Screen.height / 2 - guiScale * 60, guiScale * 800, guiScale * 30), "Final Canto - Inferno", cantoStyle);
			GUI.Label(new Rect(Screen.width / 2 - guiScale * 250, Screen.height / 2 + guiScale * 10, guiScale * 500, guiScale * 3), ((string) null), cantoBG2);
		}
		else if (id == -6.0f)
		{
			cantoStyle.fontSize = (int) (guiScale * 60);
			// A short title, so the offset and the 180-unit underline are small.
			GUI.Label(new Rect(Screen.width / 2 - guiScale * 100, Screen.height / 2 - guiScale * 60, guiScale * 800, guiScale * 30), "Epilogue", cantoStyle);
			GUI.Label(new Rect(Screen.width / 2 - guiScale * 90, Screen.height / 2 + guiScale * 10, guiScale * 180, guiScale * 3), ((string) null), cantoBG2);
		}
		else if (id == -7.0f)
		{
			cantoStyle.fontSize = (int) (guiScale * 60);
			// Follows the same title layout with a 240-unit underline.
			GUI.Label(new Rect(Screen.width / 2 - guiScale * 130, Screen.height / 2 - guiScale * 60, guiScale * 800, guiScale * 30), "Malebolgia", cantoStyle);
			GUI.Label(new Rect(Screen.width / 2 - guiScale * 120, Screen.height / 2 + guiScale * 10, guiScale * 240, guiScale * 3), ((string) null), cantoBG2);
		}
		else if (id == 1.0f)
		{
		}
		else if (id == 2.0f)
		{
		}
		else if (id == 5.0f)
		{
			// Caption layout: the band starts at x = -10 and is Screen.width + 10 wide, so it ends
			// exactly at the right edge. It sits 75 units above the bottom and is 30 units tall.
			// The text is drawn after it, on top, at the same height.
			GUI.Label(new Rect(-10, Screen.height - guiScale * 75, Screen.width + 10, guiScale * 30), ((string) null), cantoBG);
			GUI.Label(new Rect(Screen.width / 2 - guiScale * 150, Screen.height - guiScale * 75, guiScale * 800, guiScale * 30), "End of Demo - Thank you for playing!", cantoStyle);
		}
		else if (id == 10.0f)
		{
			GUI.Label(new Rect(-10, Screen.height - guiScale * 75, Screen.width + 10, guiScale * 30), ((string) null), cantoBG);
			// Captions keep the 48-pixel-at-1080 font from the start of OnGUI. Only the left
			// offset changes per line of text.
			GUI.Label(new Rect(Screen.width / 2 - guiScale * 300, (float) (Screen.height) - guiScale * 75, guiScale * 800, guiScale * 30), "As life's candle burned out, I awoke in a dark yet familiar palace.", cantoStyle);
		}
		else if (id == 11.0f)
		{
			GUI.Label(new Rect(-10, Screen.height - guiScale * 75, Screen.width + 10, guiScale * 30), ((string) null), cantoBG);
			GUI.Label(new Rect(Screen.width / 2 - guiScale * 300, (float) (Screen.height) - guiScale * 75, guiScale * 800, guiScale * 30), "With a torch as Virgil and sharp steel in hand, I would seek my escape.", cantoStyle);
		}
		else if (id == 12.0f)
		{
			GUI.Label(new Rect(-10, Screen.height - guiScale * 75, Screen.width + 10, guiScale * 30), ((string) null), cantoBG);
			GUI.Label(new Rect(Screen.width / 2 - guiScale * 300, (float) (Screen.height) - guiScale * 75, guiScale * 800, guiScale * 30), "Yet nothing could guard me from what prowled in those shadows.", cantoStyle);
		}
		else if (id == 20.0f)
		{
			GUI.Label(new Rect(-10, Screen.height - guiScale * 75, Screen.width + 10, guiScale * 30), ((string) null), cantoBG);
			GUI.Label(new Rect(-10, Screen.height - guiScale * 75, Screen.width + 10, guiScale * 30), ((string) null), cantoBG);
			// Draws the band twice before the text, as cases 21, 22 and 70 to 72 also do.
			GUI.Label(new Rect(Screen.width / 2 - guiScale * 250, (float) (Screen.height) - guiScale * 75, guiScale * 800, guiScale * 30), "She called upon me to slay Him. Him and His mistress.", cantoStyle);
		}
		else if (id == 21.0f)
		{
			GUI.Label(new Rect(-10, Screen.height - guiScale * 75, Screen.width + 10, guiScale * 30), ((string) null), cantoBG);
			GUI.Label(new Rect(-10, Screen.height - guiScale * 75, Screen.width + 10, guiScale * 30), ((string) null), cantoBG);
			GUI.Label(new Rect(Screen.width / 2 - guiScale * 300, (float) (Screen.height) - guiScale * 75, guiScale * 800, guiScale * 30), "The Prince's death caused disorder, instability and eventually... war.", cantoStyle);
		}
		else if (id == 22.0f)
		{
			GUI.Label(new Rect(-10, Screen.height - guiScale * 75, Screen.width + 10, guiScale * 30), ((string) null), cantoBG);
			GUI.Label(new Rect(-10, Screen.height - guiScale * 75, Screen.width + 10, guiScale * 30), ((string) null), cantoBG);
			GUI.Label(new Rect(Screen.width / 2 - guiScale * 300, (float) (Screen.height) - guiScale * 75, guiScale * 800, guiScale * 30), "The perfect opportunity for a young soldier, supported by Her guilt.", cantoStyle);
		}
		else if (id == 30.0f)
		{
			GUI.Label(new Rect(-10, Screen.height - guiScale * 75, Screen.width + 10, guiScale * 30), ((string) null), cantoBG);
			GUI.Label(new Rect(Screen.width / 2 - guiScale * 250, (float) (Screen.height) - guiScale * 75, guiScale * 800, guiScale * 30), "We planned our hunts and strategized our massacres.", cantoStyle);
		}
		else if (id == 31.0f)
		{
			GUI.Label(new Rect(-10, Screen.height - guiScale * 75, Screen.width + 10, guiScale * 30), ((string) null), cantoBG);
			// Shorter text, so the left offset is 150 units instead of 300.
			GUI.Label(new Rect(Screen.width / 2 - guiScale * 150, (float) (Screen.height) - guiScale * 75, guiScale * 800, guiScale * 30), "Me, Sir Dullahan and Sir Balore.", cantoStyle);
		}
		else if (id == 32.0f)
		{
			GUI.Label(new Rect(-10, Screen.height - guiScale * 75, Screen.width + 10, guiScale * 30), ((string) null), cantoBG);
			// One of the widest offsets (350), paired with one of the longest captions.
			GUI.Label(new Rect(Screen.width / 2 - guiScale * 350, Screen.height - guiScale * 75, guiScale * 800, guiScale * 30), "The Lion, the Bear and the Vulture... Ravenous demons laughing at our prey.", cantoStyle);
		}
		else if (id == 40.0f)
		{
			GUI.Label(new Rect(-10, Screen.height - guiScale * 75, Screen.width + 10, guiScale * 30), ((string) null), cantoBG);
			GUI.Label(new Rect(Screen.width / 2 - guiScale * 200, Screen.height - guiScale * 75, guiScale * 800, guiScale * 30), "I had entered a world of nobility due to Her.", cantoStyle);
		}
		else if (id == 41.0f)
		{
			GUI.Label(new Rect(-10, Screen.height - guiScale * 75, Screen.width + 10, guiScale * 30), ((string) null), cantoBG);
			GUI.Label(new Rect(Screen.width / 2 - guiScale * 300, Screen.height - guiScale * 75, guiScale * 800, guiScale * 30), "Me, once a peasant sentry at the Archduke's winter retreat.", cantoStyle);
		}
		else if (id == 42.0f)
		{
			GUI.Label(new Rect(-10, Screen.height - guiScale * 75, Screen.width + 10, guiScale * 30), ((string) null), cantoBG);
			GUI.Label(new Rect(Screen.width / 2 - guiScale * 300, Screen.height - guiScale * 75, guiScale * 800, guiScale * 30), "I had dealt with the Devil, exchanged my soul for wealth and power.", cantoStyle);
		}
		else if (id == 50.0f)
		{
			GUI.Label(new Rect(-10, Screen.height - guiScale * 75, Screen.width + 10, guiScale * 30), ((string) null), cantoBG);
			GUI.Label(new Rect(Screen.width / 2 - guiScale * 250, Screen.height - guiScale * 75, guiScale * 800, guiScale * 30), "My old Captain, Sir Eligor, had monitored my ambitions.", cantoStyle);
		}
		else if (id == 51.0f)
		{
			GUI.Label(new Rect(-10, Screen.height - guiScale * 75, Screen.width + 10, guiScale * 30), ((string) null), cantoBG);
			GUI.Label(new Rect(Screen.width / 2 - guiScale * 250, (float) (Screen.height) - guiScale * 75, guiScale * 800, guiScale * 30), "He knew of my Faustian contract. He knew I was a fraud.", cantoStyle);
		}
		else if (id == 52.0f)
		{
			GUI.Label(new Rect(-10, Screen.height - guiScale * 75, Screen.width + 10, guiScale * 30), ((string) null), cantoBG);
			// The shortest caption, so its offset is only 50 units.
			GUI.Label(new Rect(Screen.width / 2 - guiScale * 50, Screen.height - guiScale * 75, guiScale * 800, guiScale * 30), "I feared him.", cantoStyle);
		}
		else if (id == 60.0f)
		{
			GUI.Label(new Rect(-10, Screen.height - guiScale * 75, Screen.width + 10, guiScale * 30), ((string) null), cantoBG);
			GUI.Label(new Rect(Screen.width / 2 - guiScale * 300, Screen.height - guiScale * 75, guiScale * 800, guiScale * 30), "As I soared higher and higher, she fell deeper into darkness.", cantoStyle);
		}
		else if (id == 61.0f)
		{
			GUI.Label(new Rect(-10, Screen.height - guiScale * 75, Screen.width + 10, guiScale * 30), ((string) null), cantoBG);
			// Shares the widest offset (350) with the other long captions.
			GUI.Label(new Rect(Screen.width / 2 - guiScale * 350, Screen.height - guiScale * 75, guiScale * 800, guiScale * 30), "Whether for guilt or lingering jealousy, I do not know. The flames stole my answer.", cantoStyle);
		}
		else if (id == 62.0f)
		{
			GUI.Label(new Rect(-10, Screen.height - guiScale * 75, Screen.width + 10, guiScale * 30), ((string) null), cantoBG);
			GUI.Label(new Rect(Screen.width / 2 - guiScale * 250, Screen.height - guiScale * 75, guiScale * 800, guiScale * 30), "Some time later... I learned that she was with child.", cantoStyle);
		}
		else if (id == 70.0f)
		{
			GUI.Label(new Rect(-10, Screen.height - guiScale * 75, Screen.width + 10, guiScale * 30), ((string) null), cantoBG);
			GUI.Label(new Rect(-10, Screen.height - guiScale * 75, Screen.width + 10, guiScale * 30), ((string) null), cantoBG);
			GUI.Label(new Rect(Screen.width / 2 - guiScale * 250, (float) (Screen.height) - guiScale * 75, guiScale * 800, guiScale * 30), "I have fought and I have struggled and I have died.", cantoStyle);
		}
		else if (id == 71.0f)
		{
			GUI.Label(new Rect(-10, Screen.height - guiScale * 75, Screen.width + 10, guiScale * 30), ((string) null), cantoBG);
			GUI.Label(new Rect(-10, Screen.height - guiScale * 75, Screen.width + 10, guiScale * 30), ((string) null), cantoBG);
			GUI.Label(new Rect(Screen.width / 2 - guiScale * 350, (float) (Screen.height) - guiScale * 75, guiScale * 800, guiScale * 30), "I am not among those I loved in life, but among demons and monsters.", cantoStyle);
		}
		else if (id == 72.0f)
		{
			GUI.Label(new Rect(-10, Screen.height - guiScale * 75, Screen.width + 10, guiScale * 30), ((string) null), cantoBG);
			GUI.Label(new Rect(-10, Screen.height - guiScale * 75, Screen.width + 10, guiScale * 30), ((string) null), cantoBG);
			GUI.Label(new Rect(Screen.width / 2 - guiScale * 100, (float) (Screen.height) - guiScale * 75, guiScale * 800, guiScale * 30), "I am where I belong.", cantoStyle);
		}
		else if (id == 110.0f)
		{
			GUI.Label(new Rect(-10, Screen.height - guiScale * 75, Screen.width + 10, guiScale * 30), ((string) null), cantoBG);
			// Cases 110 to 151 reuse the same caption band and layout as the narration lines.
			GUI.Label(new Rect(Screen.width / 2 - guiScale * 300, (float) (Screen.height) - guiScale * 75, guiScale * 800, guiScale * 30), "That vile beast, taunting me... Hah! It only sharpens my blade.", cantoStyle);
		}
		else if (id == 111.0f)
		{
			GUI.Label(new Rect(-10, Screen.height - guiScale * 75, Screen.width + 10, guiScale * 30), ((string) null), cantoBG);
			GUI.Label(new Rect(Screen.width / 2 - guiScale * 250, Screen.height - guiScale * 75, guiScale * 800, guiScale * 30), "I will escape from this dreadful nightmare, I swear it!", cantoStyle);
		}
		else if (id == 120.0f)
		{
			GUI.Label(new Rect(-10, Screen.height - guiScale * 75, Screen.width + 10, guiScale * 30), ((string) null), cantoBG);
			GUI.Label(new Rect(Screen.width / 2 - guiScale * 300, (float) (Screen.height) - guiScale * 75, guiScale * 800, guiScale * 30), "It still lives, trapped in this damned palace, together with me.", cantoStyle);
		}
		else if (id == 121.0f)
		{
			GUI.Label(new Rect(-10, Screen.height - guiScale * 75, Screen.width + 10, guiScale * 30), ((string) null), cantoBG);
			GUI.Label(new Rect(Screen.width / 2 - guiScale * 250, Screen.height - guiScale * 75, guiScale * 800, guiScale * 30), "I must slay that monstrosity... I must hunt it down.", cantoStyle);
		}
		else if (id == 130.0f)
		{
			GUI.Label(new Rect(-10, Screen.height - guiScale * 75, Screen.width + 10, guiScale * 30), ((string) null), cantoBG);
			GUI.Label(new Rect(Screen.width / 2 - guiScale * 325, Screen.height - guiScale * 75, guiScale * 800, guiScale * 30), "Escaped again! Damned creature, taunting me from the shadows...", cantoStyle);
		}
		else if (id == 131.0f)
		{
			GUI.Label(new Rect(-10, Screen.height - guiScale * 75, Screen.width + 10, guiScale * 30), ((string) null), cantoBG);
			GUI.Label(new Rect(Screen.width / 2 - guiScale * 350, Screen.height - guiScale * 75, guiScale * 800, guiScale * 30), "Next time... Next time I will cut its wings and it will give me freedom!", cantoStyle);
		}
		else if (id == 150.0f)
		{
			GUI.Label(new Rect(-10, Screen.height - guiScale * 75, Screen.width + 10, guiScale * 30), ((string) null), cantoBG);
			// The offset is again chosen to fit the length of this line.
			GUI.Label(new Rect(Screen.width / 2 - guiScale * 300, Screen.height - guiScale * 75, guiScale * 800, guiScale * 30), "Palace Malebolgia... I cannot accept it, I do not belong here.", cantoStyle);
		}
		else if (id == 151.0f)
		{
			GUI.Label(new Rect(-10, Screen.height - guiScale * 75, Screen.width + 10, guiScale * 30), ((string) null), cantoBG);
			GUI.Label(new Rect(Screen.width / 2 - guiScale * 250, Screen.height - guiScale * 75, guiScale * 800, guiScale * 30), "Nothing remains, no more hope... Only the Wasteland.", cantoStyle);
		}
		else if (id == 200.0f)
		{
			// Credit cards use a 40-unit font with no band or underline, placed near the vertical
			// centre.
			cantoStyle.fontSize = (int) (guiScale * 40);
			GUI.Label(new Rect(Screen.width / 2 - guiScale * 320, Screen.height / 2 - guiScale * 40, guiScale * 800, guiScale * 30), "Designed and Created by Tomas Verhoek", cantoStyle);
		}
		else if (id == 201.0f)
		{
			cantoStyle.fontSize = (int) (guiScale * 40);
			GUI.Label(new Rect(Screen.width / 2 - guiScale * 260, Screen.height / 2 - guiScale * 100, guiScale * 800, guiScale * 30), "Music by Daniel Ross Hartley", cantoStyle);
			// The second credit line is placed at the exact integer centre, 100 units below the
			// first.
			GUI.Label(new Rect(Screen.width / 2 - guiScale * 340, (float) (Screen.height / 2), guiScale * 800, guiScale * 30), "Additional development by Owen Castell", cantoStyle);
		}
		else if (id == 202.0f)
		{
			cantoStyle.fontSize = (int) (guiScale * 40);
			GUI.Label(new Rect(Screen.width / 2 - guiScale * 340, Screen.height / 2 - guiScale * 40, guiScale * 800, guiScale * 30), "Additional Sound Effects from Freesound.org", cantoStyle);
		}
		else if (id == 203.0f)
		{
			cantoStyle.fontSize = (int) (guiScale * 40);
			GUI.Label(new Rect(Screen.width / 2 - guiScale * 150, Screen.height / 2 - guiScale * 60, guiScale * 800, guiScale * 30), "Special Thanks to:", cantoStyle);
			// The font size changes partway through the card. Labels drawn after this line use the
			// 30-unit size, while the heading above keeps 40.
			cantoStyle.fontSize = (int) (guiScale * 30);
			GUI.Label(new Rect(Screen.width / 2 - guiScale * 145, Screen.height / 2 + guiScale * 10, guiScale * 800, guiScale * 30), "My Friends and Family", cantoStyle);
			// Each name line has its own left offset and sits 35 units below the one before it.
			GUI.Label(new Rect(Screen.width / 2 - guiScale * 70, Screen.height / 2 + guiScale * 45, guiScale * 800, guiScale * 30), "Eleonora", cantoStyle);
			GUI.Label(new Rect(Screen.width / 2 - guiScale * 220, Screen.height / 2 + guiScale * 80, guiScale * 800, guiScale * 30), "And the indie game developer community", cantoStyle);
		}
		else if (id == 204.0f)
		{
			// Returns to the 60-unit title size for the closing card.
			cantoStyle.fontSize = (int) (guiScale * 60);
			GUI.Label(new Rect(Screen.width / 2 - guiScale * 280, Screen.height / 2 - guiScale * 60, guiScale * 800, guiScale * 30), "Thank You For Playing", cantoStyle);
		}
	}

	/// <summary>
	/// Empty, so calling it has no effect.
	/// </summary>
	public virtual void Main()
	{
	}

	public scrSceneCam() : base()
	{
		// Creates two empty slots so indices 0 and 1 exist before any textures are assigned. Unity
		// serialization replaces this array with the inspector values when the component loads.
		buttonSet1 = new[] {default(Texture2D), default(Texture2D)};
	}
}
