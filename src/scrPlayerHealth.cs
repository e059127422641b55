/*
 * Draws the player's health and soul bars with immediate-mode GUI when guiHealthType is 1, reading
 * torchHealth, soulHealth and powMod from playerChar's scrCrusader. Each bar is drawn twice: a
 * faint trail at the previous value that eases toward the new one, and a solid bar at the current
 * value. Any change restarts guiTimer, which fades the bars in; once it runs out they fade away.
 * Bar size scales with screen height and powMod.
 */
using UnityEngine;

[System.Serializable]
public class scrPlayerHealth : MonoBehaviour
{
	// Player object to reference from
	public GameObject playerChar;
	public Vector3 playerPos;
	
	// General interfaces
	public int guiHealthType = 0; // set from external world to enable/disable this hud element
	 public GUIStyle cantoStyle;
	public GUIStyle cantoBG;
	public GUIStyle cantoBG2;
	public float guiScale = 0;
	public float guiTimer = 0; // makes HP bar vanish after a while
	public float guiAlphaMod = 0;
	
	public float prevHP = 0;
	public float currentHP;
	public float newHP;
	
	public float prevSoulHP = 0;
	public float currentSoulHP;
	public float newSoulHP;
	
	public float powMod;
	public float newPodMod;
	public float targetPowMod;
	
	public virtual void  Update ()
	{
	}
	
	public virtual void  OnGUI ()
	{
		// GUI scaling first
		guiScale = ((float) Screen.height)*1.0f/720;
		guiScale *= 1.2f;
		
		cantoStyle.fontSize = (int) (guiScale*24);
		
		// Player's health icon
		if (guiHealthType == 1 && playerChar)
		{
			float newPowMod = ((scrCrusader) playerChar.GetComponent(typeof(scrCrusader))).powMod;
			if (targetPowMod != newPowMod)
			{
				targetPowMod = newPowMod;
				// The countdown falls 45 units per second, so a powMod change keeps the bars up
				// for about 3.3 seconds; health changes set 100, about 2.2 seconds.
				guiTimer = 150;
			}
			
			powMod = Mathf.Lerp(powMod, targetPowMod, Time.deltaTime*1.5f);
			
			// Refresh player health amount
			newHP = ((scrCrusader) playerChar.GetComponent(typeof(scrCrusader))).torchHealth*300;
			if (newHP < 10)
				newHP = 0; // Prevent one pixel of displayed health
			
			prevHP = Mathf.Lerp(prevHP, currentHP, Time.deltaTime*2);
			if (currentHP != newHP)
			{
				// On a change the trail restarts at the old value: 300 to 240 leaves a faint strip
				// from 240 to 300 that then shrinks.
				prevHP = currentHP;
				currentHP = newHP;
				
				guiTimer = 100;
			}
			
			currentHP = Mathf.Clamp(currentHP, 0, 300);
			prevHP = Mathf.Clamp(prevHP, 0, 300);
			newHP = Mathf.Clamp(newHP, 0, 300);
			
			// == == == == == == == == ==
			
			// Refresh player soul health amount
			newSoulHP = ((scrCrusader) playerChar.GetComponent(typeof(scrCrusader))).soulHealth*300;
			if (newSoulHP < 10)
				newSoulHP = 0; // Prevent one pixel of displayed health
			
			prevSoulHP = Mathf.Lerp(prevSoulHP, currentSoulHP, Time.deltaTime*2);
			if (currentSoulHP != newSoulHP)
			{
				prevSoulHP = currentSoulHP;
				currentSoulHP = newSoulHP;
				
				guiTimer = 100;
			}
			
			currentSoulHP = Mathf.Clamp(currentSoulHP, 0, 300);
			prevSoulHP = Mathf.Clamp(prevSoulHP, 0, 300);
			newSoulHP = Mathf.Clamp(newSoulHP, 0, 300);
			
			// == == == == == == == == ==
			
			// Background & Foreground
			if (guiTimer <= 0)
				guiAlphaMod = Mathf.Lerp(guiAlphaMod, 0.0f, Time.deltaTime*1);
			else
				guiAlphaMod = Mathf.Lerp(guiAlphaMod, 1.0f, Time.deltaTime*5);
			
			// A faint 0.2-alpha pass draws the trail, then full alpha draws the current value over
			// it. The left edge sits half a full bar left of centre, so a full bar is centred.
			float tempCol = 0.2f*guiAlphaMod;
			Color tempColV = GUI.color;
			tempColV.a = tempCol;
			GUI.color = tempColV;
			// Health display
			GUI.Label(new Rect(Screen.width/2 - guiScale*300*powMod*0.9f, guiScale*40, 2*prevHP*guiScale*powMod*0.9f, guiScale*5), (string) null, cantoBG);
			
			tempCol = 1*guiAlphaMod;
			Color tempColV2 = GUI.color;
			tempColV2.a = tempCol;
			GUI.color = tempColV2;
			// Health display
			GUI.Label(new Rect(Screen.width/2 - guiScale*300*powMod*0.9f, guiScale*40, 2*currentHP*guiScale*powMod*0.9f, guiScale*5), (string) null, cantoBG);
			
			// Blue Soul Bar
			tempCol = 0.2f*guiAlphaMod;
			Color tempColV3 = GUI.color;
			tempColV3.a = tempCol;
			GUI.color = tempColV3;
			// Soul health display
			GUI.Label(new Rect(Screen.width/2 - guiScale*300*powMod*0.9f, guiScale*34, 2*prevSoulHP*guiScale*powMod*0.9f, guiScale*3), (string) null, cantoBG2);
			
			tempCol = 1*guiAlphaMod;
			Color tempColV4 = GUI.color;
			tempColV4.a = tempCol;
			GUI.color = tempColV4;
			// Soul health display
			GUI.Label(new Rect(Screen.width/2 - guiScale*300*powMod*0.9f, guiScale*34, 2*currentSoulHP*guiScale*powMod*0.9f, guiScale*3), (string) null, cantoBG2);
			
			// Every frame, GUI timer counts down
			if (guiTimer > 0)
				guiTimer -= 1.5f*Time.deltaTime*30;
		}
	}
	
	public virtual void  Main ()
	{
	}
}
