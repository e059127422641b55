/*
 * Draws on-screen dialogue, tutorial panels and interaction prompts with Unity's immediate-mode
 * GUI. It picks the text from two inputs: ghostTalk, whose x switches the display on when positive
 * and whose y selects which set of lines to show, and talkProgress, the index of the current line
 * within that set. Update clears talkProgress and the fade whenever ghostTalk.x drops to zero or
 * below, MoreTalk steps to the next line and restarts the fade, and OnGUI redraws the current line
 * on every GUI event. Every size and rectangle is scaled from the screen height against a
 * 1080-pixel reference, and guiAlpha fades the drawing in from transparent. Nothing in this class
 * writes ghostTalk, so it is set from outside, through the inspector or other code.
 */
using UnityEngine;

[System.Serializable]
public class scrTextController : MonoBehaviour {

	private bool controllerCheck;
	/// <summary>
	/// Two values packed in one vector. Any positive x shows the GUI, and zero or below hides it
	/// and lets Update reset the conversation. y selects the branch in OnGUI by exact float
	/// equality, so it must hold exactly one of the whole numbers tested there, such as 101 or 257.
	/// Any other y draws nothing, although OnGUI still advances the fade and applies it to
	/// GUI.color.
	/// </summary>
	public Vector2 ghostTalk;
	/// <summary>
	/// Zero-based index of the line shown within the selected set. Only MoreTalk raises it and only
	/// Update zeroes it, and only while ghostTalk.x is zero or below. Nothing here keeps an upper
	/// bound, so each branch of OnGUI decides what a value past its last line shows.
	/// </summary>
	public int talkProgress;
	/// <summary>
	/// Style for all text. OnGUI overwrites its fontSize on every call while the display is active,
	/// so a font size set in the inspector is replaced by the scaled value.
	/// </summary>
	public GUIStyle cantoStyle;
	/// <summary>
	/// Drawn with empty text to paint the bars behind the lines, so only the style's background
	/// appears.
	/// </summary>
	public GUIStyle cantoBG;
	/// <summary>
	/// Recomputed at the start of every OnGUI call. Every offset and size in the layout is a value
	/// in reference pixels multiplied by this factor.
	/// </summary>
	public float guiScale;
	/// <summary>
	/// Fade factor that rises from 0 toward 1 and is multiplied into GUI.color.a. MoreTalk resets
	/// it to 0, and so does Update while the display is off, so each new line and each new
	/// conversation fades in from transparent.
	/// </summary>
	public float guiAlpha;
	/// <summary>
	/// Button-glyph textures drawn inside the prompts. OnGUI reads fixed indices from 0 up to 21,
	/// so all 22 slots must stay present. A shorter array assigned in the inspector makes those
	/// reads throw IndexOutOfRangeException. The prompts depend on the order of the images in this
	/// array, because each one names its glyphs by index.
	/// </summary>
	public Texture2D[] buttonSet1 = new Texture2D[22];
	
	public virtual void Update () {
		if (ghostTalk.x <= 0) {
			talkProgress = 0;
			guiAlpha = 0;
		}
	}
	
	/// <summary>
	/// Moves to the next line of the current set and zeroes guiAlpha so that line fades in fresh.
	/// It does not clamp. Calling it past a set's last line keeps raising talkProgress, and
	/// branches whose final test uses &gt;= keep showing that last line. For example, set 113 shows
	/// its line for index 6 when progress is 6, 7 or 20.
	/// </summary>
	public virtual void MoreTalk () {
		talkProgress++;
		guiAlpha = 0;
	}
	
	/// <summary>
	/// Unity calls this once per GUI event, usually more than once per frame (at least layout and
	/// repaint), so every step here, including the fade step, runs several times a frame. Each call
	/// fixes the scale, applies the fade to GUI.color, steps the fade, and then draws the bars,
	/// text and glyphs of the one branch that matches ghostTalk.y.
	/// </summary>
	public virtual void OnGUI () {
		// Base scale relative to a 1080-pixel-tall screen. The 1.0f forces float division; integer
		// division would yield 0 on any screen shorter than 1080. Example: a 720-pixel screen
		// gives 0.6667. When the display is off, guiScale keeps this undoubled value and nothing
		// uses it.
		guiScale = Screen.height*1.0f/1080;
			
			// While ghostTalk.x is zero or negative, the whole block is skipped: nothing is drawn,
			// GUI.color is left alone and guiAlpha does not advance.
			if (ghostTalk.x > 0) {
				// The doubled scale sets the font size, and guiScale is then re-derived from the
				// truncated integer size so that boxes grow in the same steps as the text. Example
				// on a 1000-pixel screen: 1000/1080 = 0.9259, doubled to 1.8519, font size
				// (int)44.44 = 44, so guiScale becomes 44/24 = 1.8333. On a 1080-pixel screen the
				// values are 1, then 2, font size 48, and guiScale 2.
				guiScale *= 2;
				cantoStyle.fontSize = ((int)(guiScale*24));
				guiScale = cantoStyle.fontSize*1.0f/24;
				// Multiplies the existing GUI alpha instead of replacing it, so any transparency
				// already in GUI.color is kept and scaled. GUI.color is a struct property, so it
				// is read into a local copy, changed and assigned back; changing the alpha
				// directly on the property would not compile.
				var fadedAlpha = GUI.color.a*guiAlpha;
				var guiColor = GUI.color;
				guiColor.a = fadedAlpha;
				GUI.color = guiColor;
				// Eases toward 1 exponentially: each call closes a Time.deltaTime fraction of the
				// remaining gap. With guiAlpha 0 and deltaTime 0.02, it becomes 0.02, then 0.0396,
				// then about 0.0588. Because this runs once per GUI event, the visible fade speed
				// depends on how many events a frame has. GUI.color was already set above, so the
				// new value shows from the next call.
				guiAlpha = Mathf.Lerp(guiAlpha, 1, Time.deltaTime);
			// Tutorial sets 101 to 104 share a two-band layout. A 30-high bar sits 150 reference
			// pixels above the bottom for the heading, and a 60-high bar sits 105 above for the
			// two-line body, whose label box is 90 high, taller than its bar. Each set has lines
			// only for talkProgress 0, 1 and 2, tested with ==, so from 3 on only the two empty
			// bars show.
			if (ghostTalk.y == 101) {
				// Bars start at x = -10 and are Screen.width+10 wide, so they run from just off
				// the left edge to the right edge. Their heights scale with guiScale, but their
				// widths always follow the screen.
				GUI.Label(new Rect(-10, Screen.height-guiScale*150, Screen.width+10, guiScale*30), "", cantoBG);
				GUI.Label(new Rect(-10, Screen.height-guiScale*105, Screen.width+10, guiScale*60), "", cantoBG);
				if (talkProgress == 0) {
					// Text x is the screen centre minus a per-string offset in reference pixels
					// times guiScale, and the label is always 800 reference pixels wide. Example
					// on a 1920×1080 screen with guiScale 2: x = 960 - 400 = 560, width 1600, y =
					// 1080 - 300 = 780, height 60.
					GUI.Label(new Rect(Screen.width/2-guiScale*200, Screen.height-guiScale*150, guiScale*800, guiScale*30), " - The Imperial Academy for Combat - (Ch.1)", cantoStyle);
					// The runs of spaces inside the parentheses are gaps kept in the text for the
					// two glyphs drawn next. The glyph offsets match this exact string and font,
					// so changing the text, the font or cantoStyle means moving the glyph
					// rectangles to match.
					GUI.Label(new Rect(Screen.width/2-guiScale*350, Screen.height-guiScale*105, guiScale*800, guiScale*90), "Focus on your target!  (           or            ) Keep him in sight and hold your distance.\nOnly fools with a death wish ignore the precious role of spacing and movement.", cantoStyle);
					// Glyph boxes are 60×40 reference pixels placed 110 above the bottom, 5 above
					// the top of the body text, so they sit across its first line. The second
					// glyph of each pair is placed 85 reference pixels to the right of the first,
					// a step that recurs in every prompt with glyphs. These texture labels use the
					// default label style, not cantoStyle.
					GUI.Label(new Rect(Screen.width/2-guiScale*130, Screen.height-guiScale*110, guiScale*60, guiScale*40), buttonSet1[9]);
					GUI.Label(new Rect(Screen.width/2-guiScale*45, Screen.height-guiScale*110, guiScale*60, guiScale*40), buttonSet1[15]);
				}
				if (talkProgress == 1) {
					GUI.Label(new Rect(Screen.width/2-guiScale*200, Screen.height-guiScale*150, guiScale*800, guiScale*30), " - The Imperial Academy for Combat - (Ch.2)", cantoStyle);
					GUI.Label(new Rect(Screen.width/2-guiScale*350, Screen.height-guiScale*105, guiScale*800, guiScale*90), "Slash at the opponent!  (           or            ) Draw blood from your foe and strike in \nshort succession. Yet be not impatient and beware the enemy's counter attack.", cantoStyle);
					GUI.Label(new Rect(Screen.width/2-guiScale*120, Screen.height-guiScale*110, guiScale*60, guiScale*40), buttonSet1[8]);
					GUI.Label(new Rect(Screen.width/2-guiScale*35, Screen.height-guiScale*110, guiScale*60, guiScale*40), buttonSet1[0]);
				}
				// The gap is further right in this first line, so the first glyph sits at -70 and
				// the second crosses the centre at +15 reference pixels, still 85 apart.
				if (talkProgress == 2) {
					GUI.Label(new Rect(Screen.width/2-guiScale*200, Screen.height-guiScale*150, guiScale*800, guiScale*30), " - The Imperial Academy for Combat - (Ch.3)", cantoStyle);
					GUI.Label(new Rect(Screen.width/2-guiScale*350, Screen.height-guiScale*105, guiScale*800, guiScale*90), "The final strike for victory!  (           or            ) This Heavy slash will severely\nwound any aggressor. But mind the exertion behind such a powerful blow.", cantoStyle);
					GUI.Label(new Rect(Screen.width/2-guiScale*70, Screen.height-guiScale*110, guiScale*60, guiScale*40), buttonSet1[17]);
					GUI.Label(new Rect(Screen.width/2+guiScale*15, Screen.height-guiScale*110, guiScale*60, guiScale*40), buttonSet1[3]);
				}
			} else if (ghostTalk.y == 102) {
				GUI.Label(new Rect(-10, Screen.height-guiScale*150, Screen.width+10, guiScale*30), "", cantoBG);
				GUI.Label(new Rect(-10, Screen.height-guiScale*105, Screen.width+10, guiScale*60), "", cantoBG);
				if (talkProgress == 0) {
					GUI.Label(new Rect(Screen.width/2-guiScale*200, Screen.height-guiScale*150, guiScale*800, guiScale*30), " - The Imperial Academy for Combat - (Ch.4)", cantoStyle);
					GUI.Label(new Rect(Screen.width/2-guiScale*350, Screen.height-guiScale*105, guiScale*800, guiScale*90), "Ready your weapon to Parry and deflect an enemy attack! (           or            )\nTime your defense right before the foe can hit you to turn the tide of battle.", cantoStyle);
					// The gaps fall at the end of the first line, so both glyphs sit right of
					// centre, at +205 and +290 reference pixels. On a 1920-wide screen with
					// guiScale 2, that is x = 1370 and 1540.
					GUI.Label(new Rect(Screen.width/2+guiScale*205, Screen.height-guiScale*110, guiScale*60, guiScale*40), buttonSet1[20]);
					GUI.Label(new Rect(Screen.width/2+guiScale*290, Screen.height-guiScale*110, guiScale*60, guiScale*40), buttonSet1[19]);
				}
				if (talkProgress == 1) {
					GUI.Label(new Rect(Screen.width/2-guiScale*200, Screen.height-guiScale*150, guiScale*800, guiScale*30), " - The Imperial Academy for Combat - (Ch.5)", cantoStyle);
					// This body uses a 310 offset instead of the 350 of the other tutorial lines,
					// so it starts further right; the glyphs at -5 and +80 are placed for that
					// start.
					GUI.Label(new Rect(Screen.width/2-guiScale*310, Screen.height-guiScale*105, guiScale*800, guiScale*90), "Have restraint and keep away! (           or            ) A quick Dash will let\nyou dodge that which cannot be parried. Learn to read your foe!", cantoStyle);
					GUI.Label(new Rect(Screen.width/2-guiScale*5, Screen.height-guiScale*110, guiScale*60, guiScale*40), buttonSet1[18]);
					GUI.Label(new Rect(Screen.width/2+guiScale*80, Screen.height-guiScale*110, guiScale*60, guiScale*40), buttonSet1[1]);
				}
				if (talkProgress == 2) {
					GUI.Label(new Rect(Screen.width/2-guiScale*200, Screen.height-guiScale*150, guiScale*800, guiScale*30), " - The Imperial Academy for Combat - (Ch.6)", cantoStyle);
					GUI.Label(new Rect(Screen.width/2-guiScale*330, Screen.height-guiScale*105, guiScale*800, guiScale*90), "An experienced warrior may prefer his quick step and well-timed strike. Tap\nforward or back with attack for the heavy slash and parry. (Minimal controls)", cantoStyle);
				}
			} else if (ghostTalk.y == 103) {
				GUI.Label(new Rect(-10, Screen.height-guiScale*150, Screen.width+10, guiScale*30), "", cantoBG);
				GUI.Label(new Rect(-10, Screen.height-guiScale*105, Screen.width+10, guiScale*60), "", cantoBG);
				if (talkProgress == 0) {
					GUI.Label(new Rect(Screen.width/2-guiScale*250, Screen.height-guiScale*150, guiScale*800, guiScale*30), " - The Imperial Academy for Combat - (Ch. 7)", cantoStyle);
					GUI.Label(new Rect(Screen.width/2-guiScale*330, Screen.height-guiScale*105, guiScale*800, guiScale*90), "The flame of the Torch is the essence of vitality. Light repels dark, as \nlife repels death. Recover your strength by spreading the candle's fire.", cantoStyle);
				}
				if (talkProgress == 1) {
					GUI.Label(new Rect(Screen.width/2-guiScale*250, Screen.height-guiScale*150, guiScale*800, guiScale*30), " - The Imperial Academy for Combat - (Ch. 8)", cantoStyle);
					GUI.Label(new Rect(Screen.width/2-guiScale*340, Screen.height-guiScale*105, guiScale*800, guiScale*90), "A torch does not only light your path, it can also be wielded against the\nnightly creatures. Strike at the shadows to make them Retreat!  (           or            )", cantoStyle);
					// The gaps in this body are on its second line, so the glyphs are placed 85
					// above the bottom instead of 110, which is lower on screen than the
					// first-line glyphs of other lines.
					GUI.Label(new Rect(Screen.width/2+guiScale*270, Screen.height-guiScale*85, guiScale*60, guiScale*40), buttonSet1[21]);
					GUI.Label(new Rect(Screen.width/2+guiScale*355, Screen.height-guiScale*85, guiScale*60, guiScale*40), buttonSet1[2]);
				}
				if (talkProgress == 2) {
					GUI.Label(new Rect(Screen.width/2-guiScale*250, Screen.height-guiScale*150, guiScale*800, guiScale*30), " - The Imperial Academy for Combat - (Ch. 9)", cantoStyle);
					GUI.Label(new Rect(Screen.width/2-guiScale*330, Screen.height-guiScale*105, guiScale*800, guiScale*90), "The souls of the fallen may grant you additional protection. Remember\nthose slain in battle and let the memory of their life Reinforce your own.", cantoStyle);
				}
			} else if (ghostTalk.y == 104) {
				GUI.Label(new Rect(-10, Screen.height-guiScale*150, Screen.width+10, guiScale*30), "", cantoBG);
				GUI.Label(new Rect(-10, Screen.height-guiScale*105, Screen.width+10, guiScale*60), "", cantoBG);
				if (talkProgress == 0) {
					GUI.Label(new Rect(Screen.width/2-guiScale*250, Screen.height-guiScale*150, guiScale*800, guiScale*30), " - The Imperial Academy for Combat - (addendum)", cantoStyle);
					GUI.Label(new Rect(Screen.width/2-guiScale*330, Screen.height-guiScale*105, guiScale*800, guiScale*90), "One more thing, dear reader, before setting out on a brave quest. Don't forget\nthat a Map is useful to even the most intrepid explorer.  (           or            )", cantoStyle);
					GUI.Label(new Rect(Screen.width/2+guiScale*205, Screen.height-guiScale*85, guiScale*60, guiScale*40), buttonSet1[14]);
					GUI.Label(new Rect(Screen.width/2+guiScale*290, Screen.height-guiScale*85, guiScale*60, guiScale*40), buttonSet1[12]);
				}
				if (talkProgress == 1) {
					GUI.Label(new Rect(Screen.width/2-guiScale*250, Screen.height-guiScale*150, guiScale*800, guiScale*30), " - The Imperial Academy for Combat - (addendum)", cantoStyle);
					GUI.Label(new Rect(Screen.width/2-guiScale*330, Screen.height-guiScale*105, guiScale*800, guiScale*90), "Explore your surroundings and keep track of your adventure. The ticking of\nof the clock is the constant of time. It is the Safeguard of your life's path.", cantoStyle);
				}
				if (talkProgress == 2) {
					GUI.Label(new Rect(Screen.width/2-guiScale*250, Screen.height-guiScale*150, guiScale*800, guiScale*30), " - The Imperial Academy for Combat - (addendum)", cantoStyle);
					GUI.Label(new Rect(Screen.width/2-guiScale*330, Screen.height-guiScale*105, guiScale*800, guiScale*90), "But carve out your own memories and have a moment's Pause.  (           or            )\nAdapt yourself to the challenges before you and, as ever, be prepared!", cantoStyle);
					GUI.Label(new Rect(Screen.width/2+guiScale*270, Screen.height-guiScale*110, guiScale*60, guiScale*40), buttonSet1[13]);
					GUI.Label(new Rect(Screen.width/2+guiScale*355, Screen.height-guiScale*110, guiScale*60, guiScale*40), buttonSet1[11]);
				}
			} else if (ghostTalk.y == 105) {
				GUI.Label(new Rect(-10, Screen.height-guiScale*75, Screen.width+10, guiScale*30), "", cantoBG);
				// Example at guiScale 2 on 1920×1080: the text starts at 960 - 180 = 780 and y =
				// 930, and the two glyphs start at x 1010 and 1180, each 120×80 pixels.
				GUI.Label(new Rect(Screen.width/2-guiScale*90, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Read book  (           or            )", cantoStyle);
				GUI.Label(new Rect(Screen.width/2+guiScale*25, Screen.height-guiScale*80, guiScale*60, guiScale*40), buttonSet1[9]);
				GUI.Label(new Rect(Screen.width/2+guiScale*110, Screen.height-guiScale*80, guiScale*60, guiScale*40), buttonSet1[15]);
			} else if (ghostTalk.y == 106) {
				// Looks up the object tagged Player and its scrCrusader component on every call,
				// and leaves OnGUI without drawing this prompt while that component's attackPhase
				// equals 6. The return skips only the drawing: GUI.color has already been faded
				// and guiAlpha already stepped for this call. The lookup runs once per GUI event,
				// so several times per frame while this set is active.
				if ((((scrCrusader)GameObject.FindWithTag("Player").GetComponent(typeof(scrCrusader)))).attackPhase == 6) { return;}
				GUI.Label(new Rect(-10, Screen.height-guiScale*75, Screen.width+10, guiScale*30), "", cantoBG);
				// Same layout as the set 105 prompt, with the same glyph pair (9 and 15), shifted
				// for the longer text: text at -120 and glyphs at +30 and +115.
				GUI.Label(new Rect(Screen.width/2-guiScale*120, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Save progress  (           or            )", cantoStyle);
				GUI.Label(new Rect(Screen.width/2+guiScale*30, Screen.height-guiScale*80, guiScale*60, guiScale*40), buttonSet1[9]);
				GUI.Label(new Rect(Screen.width/2+guiScale*115, Screen.height-guiScale*80, guiScale*60, guiScale*40), buttonSet1[15]);
			} else if (ghostTalk.y == 107) {
				GUI.Label(new Rect(-10, Screen.height-guiScale*75, Screen.width+10, guiScale*30), "", cantoBG);
				GUI.Label(new Rect(Screen.width/2-guiScale*120, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Pick up Key  (           or            )", cantoStyle);
				GUI.Label(new Rect(Screen.width/2+guiScale*15, Screen.height-guiScale*80, guiScale*60, guiScale*40), buttonSet1[8]);
				GUI.Label(new Rect(Screen.width/2+guiScale*100, Screen.height-guiScale*80, guiScale*60, guiScale*40), buttonSet1[0]);
			} else if (ghostTalk.y == 108) {
				// Same Player lookup and attackPhase test as set 106, hiding this prompt while
				// attackPhase is 6.
				if ((((scrCrusader)GameObject.FindWithTag("Player").GetComponent(typeof(scrCrusader)))).attackPhase == 6) { return;}
				GUI.Label(new Rect(-10, Screen.height-guiScale*75, Screen.width+10, guiScale*30), "", cantoBG);
				GUI.Label(new Rect(Screen.width/2-guiScale*120, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Talk to Sir Eligor  (           or            )", cantoStyle);
				GUI.Label(new Rect(Screen.width/2+guiScale*65, Screen.height-guiScale*80, guiScale*60, guiScale*40), buttonSet1[9]);
				GUI.Label(new Rect(Screen.width/2+guiScale*150, Screen.height-guiScale*80, guiScale*60, guiScale*40), buttonSet1[15]);
			} else if (ghostTalk.y == 109) {
				GUI.Label(new Rect(-10, Screen.height-guiScale*75, Screen.width+10, guiScale*30), "", cantoBG);
				GUI.Label(new Rect(Screen.width/2-guiScale*120, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Burn corpse (           or            )", cantoStyle);
				GUI.Label(new Rect(Screen.width/2+guiScale*10, Screen.height-guiScale*80, guiScale*60, guiScale*40), buttonSet1[21]);
				GUI.Label(new Rect(Screen.width/2+guiScale*95, Screen.height-guiScale*80, guiScale*60, guiScale*40), buttonSet1[2]);
			} else if (ghostTalk.y == 110) {
				// A statement with no glyphs, drawn the same way at any talkProgress.
				GUI.Label(new Rect(-10, Screen.height-guiScale*75, Screen.width+10, guiScale*30), "", cantoBG);
				GUI.Label(new Rect(Screen.width/2-guiScale*200, Screen.height-guiScale*75, guiScale*800, guiScale*30), "The Prince's chambers... I should not trespass here.", cantoStyle);
			} else if (ghostTalk.y == 111) {
				GUI.Label(new Rect(-10, Screen.height-guiScale*75, Screen.width+10, guiScale*30), "", cantoBG);
				// The ifs have no else, but for any talkProgress at most one condition holds, so
				// their order does not change which line is drawn.
				if (talkProgress == 0) GUI.Label(new Rect(Screen.width/2-guiScale*10, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Sir!", cantoStyle);
				if (talkProgress == 1) GUI.Label(new Rect(Screen.width/2-guiScale*125, Screen.height-guiScale*75, guiScale*800, guiScale*30), "You... You're here as well now.", cantoStyle);
				if (talkProgress == 2) GUI.Label(new Rect(Screen.width/2-guiScale*100, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Ah, how long has it been?", cantoStyle);
				if (talkProgress == 3) GUI.Label(new Rect(Screen.width/2-guiScale*100, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Don't tell me, my Lord.", cantoStyle);
				if (talkProgress == 4) GUI.Label(new Rect(Screen.width/2-guiScale*100, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Be on your guard, Sir...", cantoStyle);
				if (talkProgress == 5) GUI.Label(new Rect(Screen.width/2-guiScale*200, Screen.height-guiScale*75, guiScale*800, guiScale*30), "I saw some foul beast wander off with a key.", cantoStyle);
				if (talkProgress >= 6) GUI.Label(new Rect(Screen.width/2-guiScale*150, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Those ogres think they rule here.", cantoStyle);
			} else if (ghostTalk.y == 112) {
				GUI.Label(new Rect(-10, Screen.height-guiScale*75, Screen.width+10, guiScale*30), "", cantoBG);
				if (talkProgress == 0) GUI.Label(new Rect(Screen.width/2-guiScale*75, Screen.height-guiScale*75, guiScale*800, guiScale*30), "...Me, dead?", cantoStyle);
				if (talkProgress == 1) GUI.Label(new Rect(Screen.width/2-guiScale*75, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Hah, long ago!", cantoStyle);
				if (talkProgress == 2) GUI.Label(new Rect(Screen.width/2-guiScale*250, Screen.height-guiScale*75, guiScale*800, guiScale*30), "But no one really dies here. This is not life, after all.", cantoStyle);
				if (talkProgress == 3) GUI.Label(new Rect(Screen.width/2-guiScale*200, Screen.height-guiScale*75, guiScale*800, guiScale*30), "The leader of that revolt is locked up tight.", cantoStyle);
				if (talkProgress == 4) GUI.Label(new Rect(Screen.width/2-guiScale*140, Screen.height-guiScale*75, guiScale*800, guiScale*30), "You want to speak with him?", cantoStyle);
				if (talkProgress == 5) GUI.Label(new Rect(Screen.width/2-guiScale*150, Screen.height-guiScale*75, guiScale*800, guiScale*30), "But, Sir... The Pact forbids it...", cantoStyle);
				if (talkProgress == 6) GUI.Label(new Rect(Screen.width/2-guiScale*275, Screen.height-guiScale*75, guiScale*800, guiScale*30), "I had our key, but that Judas stole it. Together with my head!", cantoStyle);
				if (talkProgress == 7) GUI.Label(new Rect(Screen.width/2-guiScale*250, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Cardinal Leraje must hold his, but he is in ceremony.", cantoStyle);
				if (talkProgress == 8) GUI.Label(new Rect(Screen.width/2-guiScale*300, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Those glutton ogres have one too, probably to lock up their pantry.", cantoStyle);
				if (talkProgress >= 9) GUI.Label(new Rect(Screen.width/2-guiScale*260, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Plead with them, if they're not too busy dining on ghouls.", cantoStyle);
			} else if (ghostTalk.y == 113) {
				GUI.Label(new Rect(-10, Screen.height-guiScale*75, Screen.width+10, guiScale*30), "", cantoBG);
				if (talkProgress == 0) GUI.Label(new Rect(Screen.width/2-guiScale*200, Screen.height-guiScale*75, guiScale*800, guiScale*30), "My Lord, I managed to bargain for your life.", cantoStyle);
				if (talkProgress == 1) GUI.Label(new Rect(Screen.width/2-guiScale*50, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Retreat!", cantoStyle);
				if (talkProgress == 2) GUI.Label(new Rect(Screen.width/2-guiScale*100, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Go in exile on the ice lake.", cantoStyle);
				if (talkProgress == 3) GUI.Label(new Rect(Screen.width/2-guiScale*100, Screen.height-guiScale*75, guiScale*800, guiScale*30), "...That's what I told them.", cantoStyle);
				if (talkProgress == 4) GUI.Label(new Rect(Screen.width/2-guiScale*125, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Forgive me for having shamed you.", cantoStyle);
				if (talkProgress == 5) GUI.Label(new Rect(Screen.width/2-guiScale*100, Screen.height-guiScale*75, guiScale*800, guiScale*30), "But I trust in you, Sir.", cantoStyle);
				if (talkProgress >= 6) GUI.Label(new Rect(Screen.width/2-guiScale*250, Screen.height-guiScale*75, guiScale*800, guiScale*30), "I know you can cut him. My sword is at your command.", cantoStyle);
			} else if (ghostTalk.y == 121) {
				GUI.Label(new Rect(-10, Screen.height-guiScale*75, Screen.width+10, guiScale*30), "", cantoBG);
				if (talkProgress == 0) GUI.Label(new Rect(Screen.width/2-guiScale*150, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Welcome, my dear Leopold.", cantoStyle);
				if (talkProgress == 1) GUI.Label(new Rect(Screen.width/2-guiScale*250, Screen.height-guiScale*75, guiScale*800, guiScale*30), "It's been some time since we've spoken like this...", cantoStyle);
				if (talkProgress == 2) GUI.Label(new Rect(Screen.width/2-guiScale*75, Screen.height-guiScale*75, guiScale*800, guiScale*30), "The palace?", cantoStyle);
				if (talkProgress == 3) GUI.Label(new Rect(Screen.width/2-guiScale*300, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Yes, it has become so cold and dark during your absence.", cantoStyle);
				if (talkProgress == 4) GUI.Label(new Rect(Screen.width/2-guiScale*200, Screen.height-guiScale*75, guiScale*800, guiScale*30), "The throne is vacant, in need of a ruler.", cantoStyle);
				if (talkProgress >= 5) GUI.Label(new Rect(Screen.width/2-guiScale*200, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Before that Prisoner has his way...", cantoStyle);
			} else if (ghostTalk.y == 122) {
				GUI.Label(new Rect(-10, Screen.height-guiScale*75, Screen.width+10, guiScale*30), "", cantoBG);
				if (talkProgress == 0) GUI.Label(new Rect(Screen.width/2-guiScale*200, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Are you still wandering without aim, Leopold?", cantoStyle);
				if (talkProgress == 1) GUI.Label(new Rect(Screen.width/2-guiScale*150, Screen.height-guiScale*75, guiScale*800, guiScale*30), "There's demons conspiring against us. ", cantoStyle);
				if (talkProgress == 2) GUI.Label(new Rect(Screen.width/2-guiScale*100, Screen.height-guiScale*75, guiScale*800, guiScale*30), "But you've the right to rule. ", cantoStyle);
				if (talkProgress == 3) GUI.Label(new Rect(Screen.width/2-guiScale*225, Screen.height-guiScale*75, guiScale*800, guiScale*30), "You, Lion of the Battlefield, have earned that much.", cantoStyle);
				if (talkProgress == 4) GUI.Label(new Rect(Screen.width/2-guiScale*200, Screen.height-guiScale*75, guiScale*800, guiScale*30), "What? You guilt over our past arrangement?", cantoStyle);
				if (talkProgress >= 5) GUI.Label(new Rect(Screen.width/2-guiScale*100, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Ahh, you old melancholic.", cantoStyle);
			} else if (ghostTalk.y == 123) {
				GUI.Label(new Rect(-10, Screen.height-guiScale*75, Screen.width+10, guiScale*30), "", cantoBG);
				if (talkProgress == 0) GUI.Label(new Rect(Screen.width/2-guiScale*250, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Good, you're wielding that halberd with confidence again.", cantoStyle);
				if (talkProgress == 1) GUI.Label(new Rect(Screen.width/2-guiScale*150, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Those horned fiends will soon fear you.", cantoStyle);
				if (talkProgress == 2) GUI.Label(new Rect(Screen.width/2-guiScale*250, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Don't listen to that Prisoner... He cannot save you.", cantoStyle);
				if (talkProgress == 3) GUI.Label(new Rect(Screen.width/2-guiScale*300, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Though perhaps you'd best go cut off his head and crush the rebellion.", cantoStyle);
				if (talkProgress == 4) GUI.Label(new Rect(Screen.width/2-guiScale*100, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Oh, and have you noticed? ", cantoStyle);
				if (talkProgress == 5) GUI.Label(new Rect(Screen.width/2-guiScale*350, Screen.height-guiScale*75, guiScale*800, guiScale*30), "A ceremony is underway down there in the Senate, some pitiful congregation.", cantoStyle);
				if (talkProgress >= 6) GUI.Label(new Rect(Screen.width/2-guiScale*250, Screen.height-guiScale*75, guiScale*800, guiScale*30), "And the blizzard has subsided. Care for a walk in the courtyard?", cantoStyle);
			} else if (ghostTalk.y == 124) {
				GUI.Label(new Rect(-10, Screen.height-guiScale*75, Screen.width+10, guiScale*30), "", cantoBG);
				if (talkProgress == 0) GUI.Label(new Rect(Screen.width/2-guiScale*200, Screen.height-guiScale*75, guiScale*800, guiScale*30), "It's taken you long enough to get here, Leopold.", cantoStyle);
				if (talkProgress == 1) GUI.Label(new Rect(Screen.width/2-guiScale*150, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Finally ready to take back what is yours?", cantoStyle);
				if (talkProgress == 2) GUI.Label(new Rect(Screen.width/2-guiScale*150, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Slay that rebel and cut down his lies.", cantoStyle);
				if (talkProgress == 3) GUI.Label(new Rect(Screen.width/2-guiScale*250, Screen.height-guiScale*75, guiScale*800, guiScale*30), "The blood is on our hands, it is far, far too late for remorse.", cantoStyle);
				if (talkProgress == 4) GUI.Label(new Rect(Screen.width/2-guiScale*200, Screen.height-guiScale*75, guiScale*800, guiScale*30), "The past is behind us, and its reward lies before you.", cantoStyle);
				if (talkProgress == 5) GUI.Label(new Rect(Screen.width/2-guiScale*65, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Archduke of Hell...", cantoStyle);
				if (talkProgress >= 6) GUI.Label(new Rect(Screen.width/2-guiScale*200, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Accept it, Leopold, accept it with pride and honour.", cantoStyle);
			} else if (ghostTalk.y == 125) {
				GUI.Label(new Rect(-10, Screen.height-guiScale*75, Screen.width+10, guiScale*30), "", cantoBG);
				GUI.Label(new Rect(-10, Screen.height-guiScale*75, Screen.width+10, guiScale*30), "", cantoBG);
				GUI.Label(new Rect(-10, Screen.height-guiScale*75, Screen.width+10, guiScale*30), "", cantoBG);
				if (talkProgress == 0) GUI.Label(new Rect(Screen.width/2-guiScale*25, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Leopold...", cantoStyle);
				if (talkProgress == 1) GUI.Label(new Rect(Screen.width/2-guiScale*175, Screen.height-guiScale*75, guiScale*800, guiScale*30), "I envy your resolve and pity your ambition.", cantoStyle);
				if (talkProgress == 2) GUI.Label(new Rect(Screen.width/2-guiScale*125, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Palace Malebolgia up in flames...", cantoStyle);
				if (talkProgress == 3) GUI.Label(new Rect(Screen.width/2-guiScale*225, Screen.height-guiScale*75, guiScale*800, guiScale*30), "But we will be born again, and face death once more.", cantoStyle);
				if (talkProgress == 4) GUI.Label(new Rect(Screen.width/2-guiScale*200, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Demons remain demons, angels remain angels...", cantoStyle);
				if (talkProgress == 5) GUI.Label(new Rect(Screen.width/2-guiScale*125, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Your loved ones, your children...", cantoStyle);
				if (talkProgress == 6) GUI.Label(new Rect(Screen.width/2-guiScale*200, Screen.height-guiScale*75, guiScale*800, guiScale*30), "I never knew such joy, only jealousy and regret.", cantoStyle);
				if (talkProgress == 7) GUI.Label(new Rect(Screen.width/2-guiScale*225, Screen.height-guiScale*75, guiScale*800, guiScale*30), "We have damned ourselves with our lies and our pride.", cantoStyle);
				if (talkProgress == 8) GUI.Label(new Rect(Screen.width/2-guiScale*175, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Our sins, frozen in the cold wasteland...", cantoStyle);
				if (talkProgress >= 9) GUI.Label(new Rect(Screen.width/2-guiScale*125, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Farewell, wandering Lion.", cantoStyle);
			} else if (ghostTalk.y == 131) {
				GUI.Label(new Rect(-10, Screen.height-guiScale*75, Screen.width+10, guiScale*30), "", cantoBG);
				if (talkProgress == 0) GUI.Label(new Rect(Screen.width/2-guiScale*200, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Have you too, come here, to this necropol?", cantoStyle);
				if (talkProgress == 1) GUI.Label(new Rect(Screen.width/2-guiScale*200, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Oh, don't be frightened by my visage.", cantoStyle);
				if (talkProgress == 2) GUI.Label(new Rect(Screen.width/2-guiScale*150, Screen.height-guiScale*75, guiScale*800, guiScale*30), "I wear my mask of flesh no longer.", cantoStyle);
				if (talkProgress == 3) GUI.Label(new Rect(Screen.width/2-guiScale*150, Screen.height-guiScale*75, guiScale*800, guiScale*30), "I belong here ...as do you, Sir.", cantoStyle);
				if (talkProgress >= 4) GUI.Label(new Rect(Screen.width/2-guiScale*150, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Heed my advice, Lord Leopold.", cantoStyle);
			} else if (ghostTalk.y == 132) {
				GUI.Label(new Rect(-10, Screen.height-guiScale*75, Screen.width+10, guiScale*30), "", cantoBG);
				if (talkProgress == 0) GUI.Label(new Rect(Screen.width/2-guiScale*125, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Have you spoken to Lord Abaddon?", cantoStyle);
				if (talkProgress == 1) GUI.Label(new Rect(Screen.width/2-guiScale*150, Screen.height-guiScale*75, guiScale*800, guiScale*30), "He knows how to escape this lethargy.", cantoStyle);
				if (talkProgress == 2) GUI.Label(new Rect(Screen.width/2-guiScale*150, Screen.height-guiScale*75, guiScale*800, guiScale*30), "We need rebellion, we need madness.", cantoStyle);
				if (talkProgress == 3) GUI.Label(new Rect(Screen.width/2-guiScale*75, Screen.height-guiScale*75, guiScale*800, guiScale*30), "On and on and on...", cantoStyle);
				if (talkProgress == 4) GUI.Label(new Rect(Screen.width/2-guiScale*125, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Only then can the circle be broken.", cantoStyle);
				if (talkProgress == 5) GUI.Label(new Rect(Screen.width/2-guiScale*175, Screen.height-guiScale*75, guiScale*800, guiScale*30), "And that is what you wish, do you not, Sir?", cantoStyle);
				if (talkProgress >= 6) GUI.Label(new Rect(Screen.width/2-guiScale*200, Screen.height-guiScale*75, guiScale*800, guiScale*30), "It is time to rekindle the battle's flame once more!", cantoStyle);
			} else if (ghostTalk.y == 133) {
				GUI.Label(new Rect(-10, Screen.height-guiScale*75, Screen.width+10, guiScale*30), "", cantoBG);
				if (talkProgress == 0) GUI.Label(new Rect(Screen.width/2-guiScale*25, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Hah!", cantoStyle);
				if (talkProgress == 1) GUI.Label(new Rect(Screen.width/2-guiScale*100, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Nothing ever passes here!", cantoStyle);
				if (talkProgress == 2) GUI.Label(new Rect(Screen.width/2-guiScale*75, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Yes, I aided Abaddon.", cantoStyle);
				if (talkProgress == 3) GUI.Label(new Rect(Screen.width/2-guiScale*300, Screen.height-guiScale*75, guiScale*800, guiScale*30), "But it grew dull without the clashing of swords and spilling of blood.", cantoStyle);
				if (talkProgress == 4) GUI.Label(new Rect(Screen.width/2-guiScale*200, Screen.height-guiScale*75, guiScale*800, guiScale*30), "You, that red fiend or that jealous whore...", cantoStyle);
				if (talkProgress == 5) GUI.Label(new Rect(Screen.width/2-guiScale*175, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Murder and betrayal is in our nature.", cantoStyle);
				if (talkProgress == 6) GUI.Label(new Rect(Screen.width/2-guiScale*75, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Why else are we here?", cantoStyle);
				if (talkProgress == 7) GUI.Label(new Rect(Screen.width/2-guiScale*100, Screen.height-guiScale*75, guiScale*800, guiScale*30), "There is no escape, Leopold!", cantoStyle);
				if (talkProgress >= 8) GUI.Label(new Rect(Screen.width/2-guiScale*150, Screen.height-guiScale*75, guiScale*800, guiScale*30), "We are demons, life above is an illusion!", cantoStyle);
			} else if (ghostTalk.y == 141) {
				GUI.Label(new Rect(-10, Screen.height-guiScale*75, Screen.width+10, guiScale*30), "", cantoBG);
				if (talkProgress == 0) GUI.Label(new Rect(Screen.width/2-guiScale*150, Screen.height-guiScale*75, guiScale*800, guiScale*30), "What a chilling blizzard.", cantoStyle);
				if (talkProgress == 1) GUI.Label(new Rect(Screen.width/2-guiScale*200, Screen.height-guiScale*75, guiScale*800, guiScale*30), "But we'd best not venture out there, Leo.", cantoStyle);
				if (talkProgress == 2) GUI.Label(new Rect(Screen.width/2-guiScale*200, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Ah, do you remember our old sparring bouts?", cantoStyle);
				if (talkProgress == 3) GUI.Label(new Rect(Screen.width/2-guiScale*250, Screen.height-guiScale*75, guiScale*800, guiScale*30), "You did well ascending the ranks the way you did.", cantoStyle);
				if (talkProgress == 4) GUI.Label(new Rect(Screen.width/2-guiScale*225, Screen.height-guiScale*75, guiScale*800, guiScale*30), "I imagine the late Princess had a hand in that...", cantoStyle);
				if (talkProgress >= 5) GUI.Label(new Rect(Screen.width/2-guiScale*175, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Hahaha, forgive this fool's nostalgia.", cantoStyle);
			} else if (ghostTalk.y == 142) {
				GUI.Label(new Rect(-10, Screen.height-guiScale*75, Screen.width+10, guiScale*30), "", cantoBG);
				if (talkProgress == 0) GUI.Label(new Rect(Screen.width/2-guiScale*200, Screen.height-guiScale*75, guiScale*800, guiScale*30), "You seek counsel from that scarlet demon?", cantoStyle);
				if (talkProgress == 1) GUI.Label(new Rect(Screen.width/2-guiScale*100, Screen.height-guiScale*75, guiScale*800, guiScale*30), "...Obey the Pact, Leo.", cantoStyle);
				if (talkProgress == 2) GUI.Label(new Rect(Screen.width/2-guiScale*175, Screen.height-guiScale*75, guiScale*800, guiScale*30), "We locked him away with good reason.", cantoStyle);
				if (talkProgress >= 3) GUI.Label(new Rect(Screen.width/2-guiScale*150, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Be cautious, his words are venom.", cantoStyle);
			} else if (ghostTalk.y == 143) {
				GUI.Label(new Rect(-10, Screen.height-guiScale*75, Screen.width+10, guiScale*30), "", cantoBG);
				if (talkProgress == 0) GUI.Label(new Rect(Screen.width/2-guiScale*200, Screen.height-guiScale*75, guiScale*800, guiScale*30), "So you've finally arrived here, Sir Leopold.", cantoStyle);
				if (talkProgress == 1) GUI.Label(new Rect(Screen.width/2-guiScale*100, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Palace Malebolgia...", cantoStyle);
				if (talkProgress == 2) GUI.Label(new Rect(Screen.width/2-guiScale*250, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Our Princess is playing music in the Upper Chambers.", cantoStyle);
				if (talkProgress >= 3) GUI.Label(new Rect(Screen.width/2-guiScale*150, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Your visit will certainly delight Her.", cantoStyle);
			} else if (ghostTalk.y == 151) {
				GUI.Label(new Rect(-10, Screen.height-guiScale*75, Screen.width+10, guiScale*30), "", cantoBG);
				if (talkProgress == 0) GUI.Label(new Rect(Screen.width/2-guiScale*75, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Hail Abaddon!", cantoStyle);
				if (talkProgress == 1) GUI.Label(new Rect(Screen.width/2-guiScale*175, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Our Lord knows how to set you free...", cantoStyle);
				if (talkProgress == 2) GUI.Label(new Rect(Screen.width/2-guiScale*100, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Help us, discard the past.", cantoStyle);
				if (talkProgress >= 3) GUI.Label(new Rect(Screen.width/2-guiScale*225, Screen.height-guiScale*75, guiScale*800, guiScale*30), "The Malebranche must gather in the Senate!", cantoStyle);
			} else if (ghostTalk.y == 152) {
				GUI.Label(new Rect(-10, Screen.height-guiScale*75, Screen.width+10, guiScale*30), "", cantoBG);
				if (talkProgress == 0) GUI.Label(new Rect(Screen.width/2-guiScale*75, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Hail Abaddon!", cantoStyle);
				if (talkProgress == 1) GUI.Label(new Rect(Screen.width/2-guiScale*175, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Did that brute try to block your path?", cantoStyle);
				if (talkProgress == 2) GUI.Label(new Rect(Screen.width/2-guiScale*150, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Attacking you in his confused rage.", cantoStyle);
				if (talkProgress == 3) GUI.Label(new Rect(Screen.width/2-guiScale*150, Screen.height-guiScale*75, guiScale*800, guiScale*30), "He fears you will come to reason...", cantoStyle);
				if (talkProgress >= 4) GUI.Label(new Rect(Screen.width/2-guiScale*225, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Free our Lord and he will end your desperation.", cantoStyle);
			} else if (ghostTalk.y == 153) {
				GUI.Label(new Rect(-10, Screen.height-guiScale*75, Screen.width+10, guiScale*30), "", cantoBG);
				if (talkProgress == 0) GUI.Label(new Rect(Screen.width/2-guiScale*75, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Hail Abaddon!", cantoStyle);
				if (talkProgress == 1) GUI.Label(new Rect(Screen.width/2-guiScale*100, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Ahead lies the Throne.", cantoStyle);
				if (talkProgress == 2) GUI.Label(new Rect(Screen.width/2-guiScale*200, Screen.height-guiScale*75, guiScale*800, guiScale*30), "It belongs to the Lord of this palace", cantoStyle);
				if (talkProgress == 3) GUI.Label(new Rect(Screen.width/2-guiScale*75, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Aid us, Leopold.", cantoStyle);
				if (talkProgress == 4) GUI.Label(new Rect(Screen.width/2-guiScale*225, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Free our Lord and He will grant you sanctuary.", cantoStyle);
				if (talkProgress == 5) GUI.Label(new Rect(Screen.width/2-guiScale*200, Screen.height-guiScale*75, guiScale*800, guiScale*30), "The Pact was built on lies and deceit...", cantoStyle);
				if (talkProgress == 6) GUI.Label(new Rect(Screen.width/2-guiScale*200, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Adramalech, greedy and insatiable ogre.", cantoStyle);
				if (talkProgress == 7) GUI.Label(new Rect(Screen.width/2-guiScale*200, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Blood cardinal Leraje, a damned ritualist.", cantoStyle);
				if (talkProgress == 8) GUI.Label(new Rect(Screen.width/2-guiScale*75, Screen.height-guiScale*75, guiScale*800, guiScale*30), "And your own...", cantoStyle);
				if (talkProgress >= 9) GUI.Label(new Rect(Screen.width/2-guiScale*175, Screen.height-guiScale*75, guiScale*800, guiScale*30), "The keys to salvation beckon you!", cantoStyle);
			} else if (ghostTalk.y == 154) {
				GUI.Label(new Rect(-10, Screen.height-guiScale*75, Screen.width+10, guiScale*30), "", cantoBG);
				if (talkProgress == 0) GUI.Label(new Rect(Screen.width/2-guiScale*75, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Hail Abaddon!", cantoStyle);
				if (talkProgress == 1) GUI.Label(new Rect(Screen.width/2-guiScale*175, Screen.height-guiScale*75, guiScale*800, guiScale*30), "The Malebranche rules once more!", cantoStyle);
				if (talkProgress == 2) GUI.Label(new Rect(Screen.width/2-guiScale*150, Screen.height-guiScale*75, guiScale*800, guiScale*30), "The Pact is in shatters...", cantoStyle);
				if (talkProgress >= 3) GUI.Label(new Rect(Screen.width/2-guiScale*225, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Prince Abaddon has taken His rightful place.", cantoStyle);
			} else if (ghostTalk.y == 161) {
				GUI.Label(new Rect(-10, Screen.height-guiScale*75, Screen.width+10, guiScale*30), "", cantoBG);
				if (talkProgress == 0) GUI.Label(new Rect(Screen.width/2-guiScale*75, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Leopold... Leopold!", cantoStyle);
				if (talkProgress == 1) GUI.Label(new Rect(Screen.width/2-guiScale*75, Screen.height-guiScale*75, guiScale*800, guiScale*30), "It is I, Abaddon!", cantoStyle);
				if (talkProgress == 2) GUI.Label(new Rect(Screen.width/2-guiScale*250, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Years may have passed, in your purgatory you call life...", cantoStyle);
				if (talkProgress == 3) GUI.Label(new Rect(Screen.width/2-guiScale*325, Screen.height-guiScale*75, guiScale*800, guiScale*30), "But you belong here, Leopold, among the damned, the traitors and murderers.", cantoStyle);
				if (talkProgress == 4) GUI.Label(new Rect(Screen.width/2-guiScale*250, Screen.height-guiScale*75, guiScale*800, guiScale*30), "...That is what they will whisper into your desperate ear.", cantoStyle);
				if (talkProgress == 5) GUI.Label(new Rect(Screen.width/2-guiScale*325, Screen.height-guiScale*75, guiScale*800, guiScale*30), "I know how you can escape, how you can reunite with those you left behind...", cantoStyle);
				if (talkProgress >= 6) GUI.Label(new Rect(Screen.width/2-guiScale*275, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Don't trust those beasts and false saints who starve me here.", cantoStyle);
			} else if (ghostTalk.y == 162) {
				GUI.Label(new Rect(-10, Screen.height-guiScale*75, Screen.width+10, guiScale*30), "", cantoBG);
				if (talkProgress == 0) GUI.Label(new Rect(Screen.width/2-guiScale*100, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Release me... Leopold!", cantoStyle);
				if (talkProgress == 1) GUI.Label(new Rect(Screen.width/2-guiScale*150, Screen.height-guiScale*75, guiScale*800, guiScale*30), "They were the true conspirators.", cantoStyle);
				if (talkProgress == 2) GUI.Label(new Rect(Screen.width/2-guiScale*225, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Leraje, Andramalech, and that villainous whore...", cantoStyle);
				if (talkProgress == 3) GUI.Label(new Rect(Screen.width/2-guiScale*175, Screen.height-guiScale*75, guiScale*800, guiScale*30), "They imprisoned me because I knew.", cantoStyle);
				if (talkProgress == 4) GUI.Label(new Rect(Screen.width/2-guiScale*375, Screen.height-guiScale*75, guiScale*800, guiScale*30), "I knew the hidden rites, the forgotten powers to not lose your soul within the torrent.", cantoStyle);
				if (talkProgress >= 5) GUI.Label(new Rect(Screen.width/2-guiScale*175, Screen.height-guiScale*75, guiScale*800, guiScale*30), "The strength to resist the Beast...", cantoStyle);
			} else if (ghostTalk.y == 163) {
				GUI.Label(new Rect(-10, Screen.height-guiScale*75, Screen.width+10, guiScale*30), "", cantoBG);
				if (talkProgress == 1) GUI.Label(new Rect(Screen.width/2-guiScale*100, Screen.height-guiScale*75, guiScale*800, guiScale*30), "I implore you, Leopold.", cantoStyle);
				if (talkProgress == 0) GUI.Label(new Rect(Screen.width/2-guiScale*150, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Gather the keys to this lost cell.", cantoStyle);
				if (talkProgress == 2) GUI.Label(new Rect(Screen.width/2-guiScale*175, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Or would you rather stay here forever?", cantoStyle);
				if (talkProgress >= 3) GUI.Label(new Rect(Screen.width/2-guiScale*125, Screen.height-guiScale*75, guiScale*800, guiScale*30), "A plaything of the Beast...", cantoStyle);
			} else if (ghostTalk.y == 164) {
				GUI.Label(new Rect(-10, Screen.height-guiScale*75, Screen.width+10, guiScale*30), "", cantoBG);
				if (talkProgress == 0) GUI.Label(new Rect(Screen.width/2-guiScale*100, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Thank you... Leopold.", cantoStyle);
				if (talkProgress == 1) GUI.Label(new Rect(Screen.width/2-guiScale*250, Screen.height-guiScale*75, guiScale*800, guiScale*30), "The strength to resist the Beast, to escape, to be free...", cantoStyle);
				if (talkProgress == 2) GUI.Label(new Rect(Screen.width/2-guiScale*200, Screen.height-guiScale*75, guiScale*800, guiScale*30), "The only way is to lose oneself, to lose your soul.", cantoStyle);
				if (talkProgress == 3) GUI.Label(new Rect(Screen.width/2-guiScale*150, Screen.height-guiScale*75, guiScale*800, guiScale*30), "To be forgotten in the storm...", cantoStyle);
				if (talkProgress >= 4) GUI.Label(new Rect(Screen.width/2-guiScale*150, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Let me guide you into the void!", cantoStyle);
			} else if (ghostTalk.y == 165) {
				GUI.Label(new Rect(-10, Screen.height-guiScale*75, Screen.width+10, guiScale*30), "", cantoBG);
				if (talkProgress == 0) GUI.Label(new Rect(Screen.width/2-guiScale*25, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Hah...", cantoStyle);
				if (talkProgress == 1) GUI.Label(new Rect(Screen.width/2-guiScale*250, Screen.height-guiScale*75, guiScale*800, guiScale*30), "We are all demons, destined to betray and slaughter.", cantoStyle);
				if (talkProgress == 2) GUI.Label(new Rect(Screen.width/2-guiScale*175, Screen.height-guiScale*75, guiScale*800, guiScale*30), "I have forgotten who I was in life...", cantoStyle);
				if (talkProgress == 3) GUI.Label(new Rect(Screen.width/2-guiScale*75, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Soon, you will too.", cantoStyle);
				if (talkProgress == 4) GUI.Label(new Rect(Screen.width/2-guiScale*275, Screen.height-guiScale*75, guiScale*800, guiScale*30), "You may burn down Palace Malebolgia, but nothing changes.", cantoStyle);
				if (talkProgress == 5) GUI.Label(new Rect(Screen.width/2-guiScale*175, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Time flows, but regret never dies.", cantoStyle);
				if (talkProgress >= 6) GUI.Label(new Rect(Screen.width/2-guiScale*300, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Go find that whore of yours... Perhaps her music will soothe you.", cantoStyle);
			} else if (ghostTalk.y == 171) {
				GUI.Label(new Rect(-10, Screen.height-guiScale*75, Screen.width+10, guiScale*30), "", cantoBG);
				if (talkProgress == 0) GUI.Label(new Rect(Screen.width/2-guiScale*75, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Garumph...", cantoStyle);
				if (talkProgress == 1) GUI.Label(new Rect(Screen.width/2-guiScale*150, Screen.height-guiScale*75, guiScale*800, guiScale*30), "What seek you now, brute?", cantoStyle);
				if (talkProgress == 2) GUI.Label(new Rect(Screen.width/2-guiScale*175, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Abaddon? That ghoul is locked away.", cantoStyle);
				if (talkProgress == 3) GUI.Label(new Rect(Screen.width/2-guiScale*100, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Brothers hold key...", cantoStyle);
				if (talkProgress == 4) GUI.Label(new Rect(Screen.width/2-guiScale*175, Screen.height-guiScale*75, guiScale*800, guiScale*30), "We eat and drink... We break no Pact.", cantoStyle);
				if (talkProgress == 5) GUI.Label(new Rect(Screen.width/2-guiScale*275, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Ogre, Man and Clergy. We hold true against those scarlet fiends!", cantoStyle);
				if (talkProgress >= 6) GUI.Label(new Rect(Screen.width/2-guiScale*200, Screen.height-guiScale*75, guiScale*800, guiScale*30), "It is that skull-face you need worry for...", cantoStyle);
			} else if (ghostTalk.y == 172) {
				GUI.Label(new Rect(-10, Screen.height-guiScale*75, Screen.width+10, guiScale*30), "", cantoBG);
				if (talkProgress == 0) GUI.Label(new Rect(Screen.width/2-guiScale*75, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Greedy fool!", cantoStyle);
				if (talkProgress == 1) GUI.Label(new Rect(Screen.width/2-guiScale*125, Screen.height-guiScale*75, guiScale*800, guiScale*30), "You let Prisoner escape...", cantoStyle);
				if (talkProgress == 2) GUI.Label(new Rect(Screen.width/2-guiScale*225, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Red-wings now celebrating, palace in chaos!", cantoStyle);
				if (talkProgress == 3) GUI.Label(new Rect(Screen.width/2-guiScale*175, Screen.height-guiScale*75, guiScale*800, guiScale*30), "And for what? Why you struggle?", cantoStyle);
				if (talkProgress >= 4) GUI.Label(new Rect(Screen.width/2-guiScale*200, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Restore the Pact and knock them down.", cantoStyle);
			} else if (ghostTalk.y == 173) {
				GUI.Label(new Rect(-10, Screen.height-guiScale*75, Screen.width+10, guiScale*30), "", cantoBG);
				// The >= 0 test shows this one line at every non-negative progress, so in this set
				// MoreTalk only restarts the fade.
				if (talkProgress >= 0) GUI.Label(new Rect(Screen.width/2-guiScale*90, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Grrr... Harrr....", cantoStyle);
			} else if (ghostTalk.y == 181) {
				GUI.Label(new Rect(-10, Screen.height-guiScale*75, Screen.width+10, guiScale*30), "", cantoBG);
				if (talkProgress == 0) GUI.Label(new Rect(Screen.width/2-guiScale*15, Screen.height-guiScale*75, guiScale*800, guiScale*30), "You!", cantoStyle);
				if (talkProgress == 1) GUI.Label(new Rect(Screen.width/2-guiScale*175, Screen.height-guiScale*75, guiScale*800, guiScale*30), "We are not hostile... Aid us, lost wanderer!", cantoStyle);
				if (talkProgress >= 2) GUI.Label(new Rect(Screen.width/2-guiScale*200, Screen.height-guiScale*75, guiScale*800, guiScale*30), "We, Bifrons... Before she feeds us to her spawn...", cantoStyle);
			} else if (ghostTalk.y == 182) {
				GUI.Label(new Rect(-10, Screen.height-guiScale*75, Screen.width+10, guiScale*30), "", cantoBG);
				if (talkProgress == 0) GUI.Label(new Rect(Screen.width/2-guiScale*150, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Welcome... Young Leopold...", cantoStyle);
				if (talkProgress == 1) GUI.Label(new Rect(Screen.width/2-guiScale*175, Screen.height-guiScale*75, guiScale*800, guiScale*30), "We, Vassago... admire your perseverance.", cantoStyle);
				if (talkProgress == 2) GUI.Label(new Rect(Screen.width/2-guiScale*200, Screen.height-guiScale*75, guiScale*800, guiScale*30), "These statues... Once sculpted to our image...", cantoStyle);
				if (talkProgress == 3) GUI.Label(new Rect(Screen.width/2-guiScale*175, Screen.height-guiScale*75, guiScale*800, guiScale*30), "We remember not who we once were... ", cantoStyle);
				if (talkProgress == 4) GUI.Label(new Rect(Screen.width/2-guiScale*150, Screen.height-guiScale*75, guiScale*800, guiScale*30), "But this Palace... This tomb...", cantoStyle);
				if (talkProgress >= 5) GUI.Label(new Rect(Screen.width/2-guiScale*175, Screen.height-guiScale*75, guiScale*800, guiScale*30), "The testament to our eternal... damnation.", cantoStyle);
			} else if (ghostTalk.y == 183) {
				GUI.Label(new Rect(-10, Screen.height-guiScale*75, Screen.width+10, guiScale*30), "", cantoBG);
				if (talkProgress == 0) GUI.Label(new Rect(Screen.width/2-guiScale*175, Screen.height-guiScale*75, guiScale*800, guiScale*30), "The red-wings... Those butchers...", cantoStyle);
				if (talkProgress == 1) GUI.Label(new Rect(Screen.width/2-guiScale*175, Screen.height-guiScale*75, guiScale*800, guiScale*30), "We, Vassago, we do not approve...", cantoStyle);
				if (talkProgress == 2) GUI.Label(new Rect(Screen.width/2-guiScale*150, Screen.height-guiScale*75, guiScale*800, guiScale*30), "You fool, falling for his lies...", cantoStyle);
				if (talkProgress == 3) GUI.Label(new Rect(Screen.width/2-guiScale*200, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Crushed his chains... Now crush his skull!", cantoStyle);
				if (talkProgress == 4) GUI.Label(new Rect(Screen.width/2-guiScale*225, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Follow the forgotten path... Deep down below.", cantoStyle);
				if (talkProgress >= 5) GUI.Label(new Rect(Screen.width/2-guiScale*100, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Restore the Pact...", cantoStyle);
			} else if (ghostTalk.y == 191) {
				GUI.Label(new Rect(-10, Screen.height-guiScale*75, Screen.width+10, guiScale*30), "", cantoBG);
				if (talkProgress == 0) GUI.Label(new Rect(Screen.width/2-guiScale*125, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Greetings, warrior soul.", cantoStyle);
				if (talkProgress == 1) GUI.Label(new Rect(Screen.width/2-guiScale*125, Screen.height-guiScale*75, guiScale*800, guiScale*30), "I am Archbishop Gaap.", cantoStyle);
				if (talkProgress == 2) GUI.Label(new Rect(Screen.width/2-guiScale*275, Screen.height-guiScale*75, guiScale*800, guiScale*30), "The Archives are hidden below... Like an unwanted memory.", cantoStyle);
				if (talkProgress == 3) GUI.Label(new Rect(Screen.width/2-guiScale*150, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Do you remember the Pact?", cantoStyle);
				if (talkProgress == 4) GUI.Label(new Rect(Screen.width/2-guiScale*175, Screen.height-guiScale*75, guiScale*800, guiScale*30), "To quell that demon's rebellion...", cantoStyle);
				if (talkProgress >= 5) GUI.Label(new Rect(Screen.width/2-guiScale*275, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Our emissary, Cardinal Leraje must be in the Senate right now.", cantoStyle);
			} else if (ghostTalk.y == 192) {
				GUI.Label(new Rect(-10, Screen.height-guiScale*75, Screen.width+10, guiScale*30), "", cantoBG);
				if (talkProgress == 0) GUI.Label(new Rect(Screen.width/2-guiScale*225, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Long past, we agreed to contain those villains.", cantoStyle);
				if (talkProgress == 1) GUI.Label(new Rect(Screen.width/2-guiScale*225, Screen.height-guiScale*75, guiScale*800, guiScale*30), "They are harbingers of chaos and destruction.", cantoStyle);
				if (talkProgress == 2) GUI.Label(new Rect(Screen.width/2-guiScale*275, Screen.height-guiScale*75, guiScale*800, guiScale*30), "You desperate fool, thinking Abaddon could help you...", cantoStyle);
				if (talkProgress == 3) GUI.Label(new Rect(Screen.width/2-guiScale*150, Screen.height-guiScale*75, guiScale*800, guiScale*30), "The Beast cannot be tamed.", cantoStyle);
				if (talkProgress >= 4) GUI.Label(new Rect(Screen.width/2-guiScale*125, Screen.height-guiScale*75, guiScale*800, guiScale*30), "You cannot kill the past.", cantoStyle);
			} else if (ghostTalk.y == 201) {
				// Sets 201 to 215 are fixed single lines that ignore talkProgress; calling
				// MoreTalk on them only restarts the fade. Each uses its own offset for its text
				// length, from 10 for the shortest to 340 for the longest.
				GUI.Label(new Rect(-10, Screen.height-guiScale*75, Screen.width+10, guiScale*30), "", cantoBG);
				GUI.Label(new Rect(Screen.width/2-guiScale*200, Screen.height-guiScale*75, guiScale*800, guiScale*30), "I must burn Palace Malebolgia down to cinders...", cantoStyle);
			} else if (ghostTalk.y == 202) {
				GUI.Label(new Rect(-10, Screen.height-guiScale*75, Screen.width+10, guiScale*30), "", cantoBG);
				GUI.Label(new Rect(Screen.width/2-guiScale*10, Screen.height-guiScale*75, guiScale*800, guiScale*30), "...", cantoStyle);
			} else if (ghostTalk.y == 203) {
				GUI.Label(new Rect(-10, Screen.height-guiScale*75, Screen.width+10, guiScale*30), "", cantoBG);
				GUI.Label(new Rect(Screen.width/2-guiScale*180, Screen.height-guiScale*75, guiScale*800, guiScale*30), "General Amduscias - First of the Ogres", cantoStyle);
			} else if (ghostTalk.y == 204) {
				GUI.Label(new Rect(-10, Screen.height-guiScale*75, Screen.width+10, guiScale*30), "", cantoBG);
				GUI.Label(new Rect(Screen.width/2-guiScale*220, Screen.height-guiScale*75, guiScale*800, guiScale*30), "The traditional battle armour of the Ogre clan", cantoStyle);
			} else if (ghostTalk.y == 205) {
				GUI.Label(new Rect(-10, Screen.height-guiScale*75, Screen.width+10, guiScale*30), "", cantoBG);
				GUI.Label(new Rect(Screen.width/2-guiScale*180, Screen.height-guiScale*75, guiScale*800, guiScale*30), "The royal carriage, trapped in the snow", cantoStyle);
			} else if (ghostTalk.y == 206) {
				GUI.Label(new Rect(-10, Screen.height-guiScale*75, Screen.width+10, guiScale*30), "", cantoBG);
				GUI.Label(new Rect(Screen.width/2-guiScale*140, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Scarmiglione - Demon Prince", cantoStyle);
			} else if (ghostTalk.y == 207) {
				GUI.Label(new Rect(-10, Screen.height-guiScale*75, Screen.width+10, guiScale*30), "", cantoBG);
				GUI.Label(new Rect(Screen.width/2-guiScale*140, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Barbariccia - Demon Princess", cantoStyle);
			} else if (ghostTalk.y == 208) {
				GUI.Label(new Rect(-10, Screen.height-guiScale*75, Screen.width+10, guiScale*30), "", cantoBG);
				GUI.Label(new Rect(Screen.width/2-guiScale*140, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Cagnazzo - Demon Prince", cantoStyle);
			} else if (ghostTalk.y == 209) {
				GUI.Label(new Rect(-10, Screen.height-guiScale*75, Screen.width+10, guiScale*30), "", cantoBG);
				GUI.Label(new Rect(Screen.width/2-guiScale*140, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Rubicante - Demon Prince", cantoStyle);
			} else if (ghostTalk.y == 210) {
				GUI.Label(new Rect(-10, Screen.height-guiScale*75, Screen.width+10, guiScale*30), "", cantoBG);
				GUI.Label(new Rect(Screen.width/2-guiScale*140, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Antaeus - Fallen Giant", cantoStyle);
			} else if (ghostTalk.y == 211) {
				GUI.Label(new Rect(-10, Screen.height-guiScale*75, Screen.width+10, guiScale*30), "", cantoBG);
				GUI.Label(new Rect(Screen.width/2-guiScale*100, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Palace Malebolgia", cantoStyle);
			} else if (ghostTalk.y == 212) {
				GUI.Label(new Rect(-10, Screen.height-guiScale*75, Screen.width+10, guiScale*30), "", cantoBG);
				// Longest fixed line, offset 340, which at guiScale 2 starts 680 pixels left of
				// centre on a 1920-wide screen, at x = 280.
				GUI.Label(new Rect(Screen.width/2-guiScale*340, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Sir Balore, Sir Dullahan, Sir Eligor, Princess Marie-Elizabeth... And me.", cantoStyle);
			} else if (ghostTalk.y == 213) {
				GUI.Label(new Rect(-10, Screen.height-guiScale*75, Screen.width+10, guiScale*30), "", cantoBG);
				GUI.Label(new Rect(Screen.width/2-guiScale*300, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Dullahan and Balore, your skilled blades served me well in battle.", cantoStyle);
			} else if (ghostTalk.y == 214) {
				GUI.Label(new Rect(-10, Screen.height-guiScale*75, Screen.width+10, guiScale*30), "", cantoBG);
				GUI.Label(new Rect(Screen.width/2-guiScale*280, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Eligor, even your noble soul has been trapped in this abyss.", cantoStyle);
			} else if (ghostTalk.y == 215) {
				GUI.Label(new Rect(-10, Screen.height-guiScale*75, Screen.width+10, guiScale*30), "", cantoBG);
				GUI.Label(new Rect(Screen.width/2-guiScale*260, Screen.height-guiScale*75, guiScale*800, guiScale*30), "Princess, beautiful yet cursed, as Dido before you.", cantoStyle);
			} else if (ghostTalk.y == 251) {
				// Sets 251 to 257 use the same fixed-line layout. A y outside every tested value
				// falls past the last else-if and draws nothing, while the fade above still runs.
				GUI.Label(new Rect(-10, Screen.height-guiScale*75, Screen.width+10, guiScale*30), "", cantoBG);
				GUI.Label(new Rect(Screen.width/2-guiScale*150, Screen.height-guiScale*75, guiScale*800, guiScale*30), "To the glory of the Archduke!", cantoStyle);
			} else if (ghostTalk.y == 252) {
				GUI.Label(new Rect(-10, Screen.height-guiScale*75, Screen.width+10, guiScale*30), "", cantoBG);
				GUI.Label(new Rect(Screen.width/2-guiScale*175, Screen.height-guiScale*75, guiScale*800, guiScale*30), "To the tradition of our forefathers!", cantoStyle);
			} else if (ghostTalk.y == 253) {
				GUI.Label(new Rect(-10, Screen.height-guiScale*75, Screen.width+10, guiScale*30), "", cantoBG);
				GUI.Label(new Rect(Screen.width/2-guiScale*160, Screen.height-guiScale*75, guiScale*800, guiScale*30), "To the blood-soaked battlefield!", cantoStyle);
			} else if (ghostTalk.y == 254) {
				GUI.Label(new Rect(-10, Screen.height-guiScale*75, Screen.width+10, guiScale*30), "", cantoBG);
				GUI.Label(new Rect(Screen.width/2-guiScale*160, Screen.height-guiScale*75, guiScale*800, guiScale*30), "To the honour of our heritage!", cantoStyle);
			} else if (ghostTalk.y == 255) {
				GUI.Label(new Rect(-10, Screen.height-guiScale*75, Screen.width+10, guiScale*30), "", cantoBG);
				GUI.Label(new Rect(Screen.width/2-guiScale*150, Screen.height-guiScale*75, guiScale*800, guiScale*30), "To the martyrdom of demons!", cantoStyle);
			} else if (ghostTalk.y == 256) {
				GUI.Label(new Rect(-10, Screen.height-guiScale*75, Screen.width+10, guiScale*30), "", cantoBG);
				GUI.Label(new Rect(Screen.width/2-guiScale*150, Screen.height-guiScale*75, guiScale*800, guiScale*30), "To the damnation of our souls!", cantoStyle);
			} else if (ghostTalk.y == 257) {
				GUI.Label(new Rect(-10, Screen.height-guiScale*75, Screen.width+10, guiScale*30), "", cantoBG);
				GUI.Label(new Rect(Screen.width/2-guiScale*130, Screen.height-guiScale*75, guiScale*800, guiScale*30), "To the fury of brutal war!", cantoStyle);
			}
				}
		}
	
	public virtual void Main () {
	}
}
