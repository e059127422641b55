/*
 * Runs a mini-boss encounter picked by bossType. A player entering this trigger while bossPhase is
 * 0 calls SpawnBoss, which sets bossPhase to -2. Each OnGUI pass then wakes the boss objects once
 * that type's gate clears and moves to phase 1. While in phase 1 it sums the bosses' hit points
 * and draws a fading trailing bar, a current bar and a name label. When every boss object is
 * destroyed it removes sceneObj1 and sets bossPhase to -1, so the trigger cannot start the fight
 * again.
 */
using UnityEngine;
[System.Serializable]
public class scrMiniBoss : MonoBehaviour
{
	/// <summary>
	/// Selects the encounter branch; only values 1 to 6 are handled, and any other value leaves
	/// SpawnBoss and OnGUI doing nothing.
	/// </summary>
	public int bossType;
	/// <summary>
	/// Values assigned here: 0 waiting for the player, -2 spawned and waiting to wake, 1 fighting
	/// with the health bar shown, -1 finished.
	/// </summary>
	public int bossPhase;
	/// <summary>
	/// Used only by type 5, counting down 6 units per second (0.2*30). Starting from 1000, for
	/// example, rider 2 can wake after about 41.7 s, at 750.
	/// </summary>
	public float attackTimer;
	/// <summary>
	/// Sets the beast's rage threshold 1000-beastType*100; beastType 3 switches beastMode to 2 once
	/// hit points reach 700 or less.
	/// </summary>
	public int beastType;
	public GameObject bossPrefab;
	/// <summary>
	/// Destroyed objects compare as false in Unity, so the checks below treat a dead boss as
	/// absent.
	/// </summary>
	public GameObject bossObj;
	public GameObject bossObj2;
	public GameObject bossObj3;
	public GameObject bossObj4;
	public GameObject bossObj5;
	/// <summary>
	/// Shown when the boss wakes and destroyed when the fight ends.
	/// </summary>
	public GameObject sceneObj1;
	/// <summary>
	/// Types 4 and 5 need a scrCutsceneEvent here and wait for its sceneActive to be false; type 6
	/// sets it back to true afterwards.
	/// </summary>
	public GameObject sceneObj2;
	/// <summary>
	/// Blocks waking for types 2 and 3 until it is gone, is faded and sunk for type 4, and is
	/// destroyed for types 5 and 6.
	/// </summary>
	public GameObject sceneObj3;
	public GUIStyle cantoStyle;
	public GUIStyle cantoBG;
	public float guiScale;
	/// <summary>
	/// Fade multiplier for the bars and label, eased toward 1 while the boss lives and toward 0
	/// once the combined hit points reach zero.
	/// </summary>
	public float guiAlpha;
	/// <summary>
	/// prevHP is the trailing bar value, currentHP the last hit points seen and newHP the value
	/// read this pass.
	/// </summary>
	public float prevHP;
	public float currentHP;
	public float newHP;
	public float prevHP2;
	public float currentHP2;
	public float newHP2;
	/// <summary>
	/// Needs an object named TimeController that carries scrTimeController. Otherwise GetComponent
	/// is called on null and throws.
	/// </summary>
	public virtual void Start ()
	{
		if (bossType == 5 && GameObject.Find("TimeController").GetComponent<scrTimeController>().timeZone == 5)
			Destroy (sceneObj3);
	}
	/// <summary>
	/// Waking is deferred to the next OnGUI pass, which reads bossPhase -2.
	/// </summary>
	public virtual void SpawnBoss ()
	{
		if (bossType == 1) bossPhase = -2;
		if (bossType == 2) bossPhase = -2;
		if (bossType == 3) bossPhase = -2;
		if (bossType == 4) bossPhase = -2;
		if (bossType == 5) bossPhase = -2;
		if (bossType == 6) bossPhase = -2;
	}
	/// <summary>
	/// Called on every GUI pass while the boss object still exists with no hit points left, so the
	/// volume shrinks geometrically. After 10 calls it is 1/1.03^10, about 0.744 of where it
	/// started.
	/// </summary>
	public virtual void KillBoss ()
	{
		audio.volume = audio.volume/1.03f;
	}
	/// <summary>
	/// Changes only the alpha of GUI.color, which carries over to every later GUI call in the same
	/// pass.
	/// </summary>
	void SetGuiAlpha (float alpha)
	{
		Color guiColor = GUI.color;
		guiColor.a = alpha;
		GUI.color = guiColor;
	}
	public virtual void OnGUI ()
	{
		// Scales relative to a 720-pixel-high screen, times 1.2; at 1080 pixels guiScale is 1.8
		// and the font size is 43.
		guiScale = Screen.height*1.0f/720;
		guiScale = 1.2f*guiScale;
		cantoStyle.fontSize = (int)(guiScale*24);
		//Awake Boss when close to player
		if (bossPhase == -2)
		{
			// Every wake branch sets bossPhase to 1, so waking happens once even though OnGUI runs
			// several times per frame.
			if (bossType == 1)
			{
				bossObj.GetComponent<scrOgre>().WakeUp();
				audio.Play();
				sceneObj1.active = true;
				bossPhase = 1;
			}
			if (bossType == 2)
			{
				// Priests wake together once sceneObj3 is gone or any one of them has left
				// attackPhase -2. The return skips the bar for this pass.
				if (!sceneObj3)
				{
					bossObj.GetComponent<scrPriest>().WakeUp();
					bossObj2.GetComponent<scrPriest>().WakeUp();
					bossObj3.GetComponent<scrPriest>().WakeUp();
					audio.Play();
					bossPhase = 1;
					sceneObj1.active = true;
					return;
				}
				else if (bossObj.GetComponent<scrPriest>().attackPhase != -2 || bossObj2.GetComponent<scrPriest>().attackPhase != -2 || bossObj3.GetComponent<scrPriest>().attackPhase != -2)
				{
					bossObj.GetComponent<scrPriest>().WakeUp();
					bossObj2.GetComponent<scrPriest>().WakeUp();
					bossObj3.GetComponent<scrPriest>().WakeUp();
					audio.Play();
					bossPhase = 1;
					sceneObj1.active = true;
					return;
				}
			}
			// With sceneObj3 still present the ogres stay at phase -2 and are checked again next
			// pass.
			if (bossType == 3 && !sceneObj3)
			{
				bossObj.GetComponent<scrOgre>().WakeUp();
				bossObj2.GetComponent<scrOgre>().WakeUp();
				bossObj3.GetComponent<scrOgre>().WakeUp();
				audio.Play();
				bossPhase = 1;
				sceneObj1.active = true;
			}
			if (bossType == 4 && sceneObj2.GetComponent<scrCutsceneEvent>().sceneActive == false)
			{
				bossPhase = 1;
				audio.Play();
				sceneObj1.active = true;
				bossObj.GetComponent<scrGuardianSpider>().WakeUp();
			}
			if (bossType == 5 && sceneObj2.GetComponent<scrCutsceneEvent>().sceneActive == false)
			{
				bossPhase = 1;
				audio.Play();
				sceneObj1.active = true;
				bossObj.GetComponent<scrRiderMini>().WakeUp();
			}
			// Wakes without a gate and sets beastMode to 1.
			if (bossType == 6)
			{
				bossPhase = 1;
				sceneObj1.active = true;
				if (sceneObj3)
					Destroy (sceneObj3);
				bossObj.GetComponent<scrBeast>().WakeUp();
				GameObject.Find("TimeController").GetComponent<scrTimeController>().beastMode = 1;
			}
		}
                //If boss is awake, display the boss HP bar
		if (bossPhase == 1 && Time.deltaTime > 0)
		{
                        // With Time.deltaTime at 0, as when time is paused, no bar is drawn and no
                        // bar, timer or fade state advances.
                        int i;
			//Baron	
			if (bossType == 1)
			{
				if (bossObj)
				{
					// prevHP eases toward currentHP, and when hit points change it jumps to the
					// old currentHP. For example, at 100 to 80 prevHP becomes 100; with deltaTime
					// 0.02 the next pass gives 99.2, so the faint bar shrinks toward 80.
					newHP = bossObj.GetComponent<scrOgre>().hitPoints;
					prevHP = Mathf.Lerp (prevHP, currentHP, Time.deltaTime*2);
					if (currentHP != newHP)
					{
						prevHP = currentHP;
						currentHP = newHP;
					}
					if (newHP > 0)
					{
						SetGuiAlpha(0.2f*guiAlpha);
						// 4 pixels per hit point at scale 1, from a left edge 500 scaled pixels
						// left of centre, so 250 hit points span 1000.
						GUI.Label(new Rect(Screen.width/2-guiScale*500,Screen.height-guiScale*40,4*prevHP*guiScale,guiScale*5),"",cantoBG);
					}
					if (newHP > 0)
					{
						SetGuiAlpha(1*guiAlpha);
						GUI.Label(new Rect(Screen.width/2-guiScale*500,Screen.height-guiScale*40,4*currentHP*guiScale,guiScale*5),"",cantoBG);
					}
	
					if (newHP <= 0)
					{
						guiAlpha = Mathf.Lerp (guiAlpha, 0, Time.deltaTime);
						float newAlphaa = GUI.color.a*guiAlpha;
						SetGuiAlpha(newAlphaa);
					}
					else
					{
						// GUI.color alpha was just set to guiAlpha, so the label is drawn at
						// guiAlpha squared, roughly.
						guiAlpha = Mathf.Lerp (guiAlpha, 1, Time.deltaTime*2);
						float newAlphaaa = GUI.color.a*guiAlpha;
						SetGuiAlpha(newAlphaaa);
					}
					GUI.Label(new Rect(Screen.width/2-guiScale*140,Screen.height-guiScale*75,guiScale*800,guiScale*30),"Baronet Adramalech of The 1st Trench",cantoStyle);
					if (newHP <= 0)
						KillBoss();
				}
				// Ends the fight once the boss object is destroyed; bossPhase -1 stops every
				// branch here from running again.
				if (!bossObj)
				{
					Destroy (sceneObj1);
					bossPhase = -1;
				}
			}
			//Priest	
			if (bossType == 2)
			{
				// One bar for all three priests, summing whichever are still present; the fight
				// ends only when all three are destroyed.
				if (bossObj || bossObj2 || bossObj3)
				{
					newHP = 0;
					if (bossObj) newHP += bossObj.GetComponent<scrPriest>().hitPoints;
					if (bossObj2) newHP += bossObj2.GetComponent<scrPriest>().hitPoints;
					if (bossObj3) newHP += bossObj3.GetComponent<scrPriest>().hitPoints;
					prevHP = Mathf.Lerp (prevHP, currentHP, Time.deltaTime*2);
					if (currentHP != newHP)
					{
						prevHP = currentHP;
						currentHP = newHP;
					}
					if (newHP > 0)
					{
						SetGuiAlpha(0.2f*guiAlpha);
						GUI.Label(new Rect(Screen.width/2-guiScale*450,Screen.height-guiScale*40,3*prevHP*guiScale,guiScale*5),"",cantoBG);
					}
					if (newHP > 0)
					{
						SetGuiAlpha(1*guiAlpha);
						GUI.Label(new Rect(Screen.width/2-guiScale*450,Screen.height-guiScale*40,3*currentHP*guiScale,guiScale*5),"",cantoBG);
					}
					if (newHP <= 0)
					{
						guiAlpha = Mathf.Lerp (guiAlpha, 0, Time.deltaTime);
						float newAlphaaaa = GUI.color.a*guiAlpha;
						SetGuiAlpha(newAlphaaaa);
					}
					else
					{
						guiAlpha = Mathf.Lerp (guiAlpha, 1, Time.deltaTime*2);
						float newAlphaaaaa = GUI.color.a*guiAlpha;
						SetGuiAlpha(newAlphaaaaa);
					}
					GUI.Label(new Rect(Screen.width/2-guiScale*120,Screen.height-guiScale*75,guiScale*800,guiScale*30),"Cardinal Leraje and His Bishops",cantoStyle);
					if (newHP <= 0)
						KillBoss();
				}
				if (!bossObj && !bossObj2 && !bossObj3)
				{
					Destroy (sceneObj1);
					bossPhase = -1;
				}
			}
			//Ogres
			if (bossType == 3)
			{
				// Same pooled bar as the priests, at 2.2 pixels per combined hit point.
				if (bossObj || bossObj2 || bossObj3)
				{
					newHP = 0;
					if (bossObj) newHP += bossObj.GetComponent<scrOgre>().hitPoints;
					if (bossObj2) newHP += bossObj2.GetComponent<scrOgre>().hitPoints;
					if (bossObj3) newHP += bossObj3.GetComponent<scrOgre>().hitPoints;
					prevHP = Mathf.Lerp (prevHP, currentHP, Time.deltaTime*2);
					if (currentHP != newHP)
					{
						prevHP = currentHP;
						currentHP = newHP;
					}
					if (newHP > 0)
					{
						SetGuiAlpha(0.2f*guiAlpha);
						GUI.Label(new Rect(Screen.width/2-guiScale*500,Screen.height-guiScale*40,2.2f*prevHP*guiScale,guiScale*5),"",cantoBG);
					}
					if (newHP > 0)
					{
						SetGuiAlpha(1*guiAlpha);
						GUI.Label(new Rect(Screen.width/2-guiScale*500,Screen.height-guiScale*40,2.2f*currentHP*guiScale,guiScale*5),"",cantoBG);
					}
					if (newHP <= 0)
					{
						guiAlpha = Mathf.Lerp (guiAlpha, 0, Time.deltaTime);
						float newAlphaAA = GUI.color.a*guiAlpha;
						SetGuiAlpha(newAlphaAA);
					}
					else
					{
						guiAlpha = Mathf.Lerp (guiAlpha, 1, Time.deltaTime*2);
						float newAlphaAAA = GUI.color.a*guiAlpha;
						SetGuiAlpha(newAlphaAAA);
					}
					GUI.Label(new Rect(Screen.width/2-guiScale*100,Screen.height-guiScale*75,guiScale*800,guiScale*30),"Buer, Morax and Ose",cantoStyle);
					if (newHP <= 0)
						KillBoss();
				}
				if (!bossObj && !bossObj2 && !bossObj3)
				{
					Destroy (sceneObj1);
					bossPhase = -1;
				}
			}
			//Guardian Spider
			if (bossType == 4)
			{
				if (bossObj)
				{
					newHP = bossObj.GetComponent<scrGuardianSpider>().hitPoints;
					prevHP = Mathf.Lerp (prevHP, currentHP, Time.deltaTime*2);
					if (currentHP != newHP)
					{
						prevHP = currentHP;
						currentHP = newHP;
					}
					if (newHP > 0)
					{
						SetGuiAlpha(0.2f*guiAlpha);
						GUI.Label(new Rect(Screen.width/2-guiScale*500,Screen.height-guiScale*40,prevHP*guiScale,guiScale*5),"",cantoBG);
					}
					if (newHP > 0)
					{
						SetGuiAlpha(1*guiAlpha);
						GUI.Label(new Rect(Screen.width/2-guiScale*500,Screen.height-guiScale*40,currentHP*guiScale,guiScale*5),"",cantoBG);
					}
					if (newHP <= 0)
					{
						guiAlpha = Mathf.Lerp (guiAlpha, 0, Time.deltaTime);
						float newAlphaAAAA = GUI.color.a*guiAlpha;
						SetGuiAlpha(newAlphaAAAA);
					}
					else
					{
						guiAlpha = Mathf.Lerp (guiAlpha, 1, Time.deltaTime*2);
						float newAlphaAAAAA = GUI.color.a*guiAlpha;
						SetGuiAlpha(newAlphaAAAAA);
					}
					GUI.Label(new Rect(Screen.width/2-guiScale*120,Screen.height-guiScale*75,guiScale*800,guiScale*30),"Mother Arachne and Her Brood",cantoStyle);
					if (newHP <= 0)
						KillBoss();
				}
				if (!bossObj)
				{
					Destroy (sceneObj1);
					bossPhase = -1;
				}
				//Fade web
				if (sceneObj3)
				{
					// Each pass, every transform under sceneObj3, its own included, whose
					// renderer's first material still has alpha above 0 fades by 0.03 per second
					// and sinks 0.15 units per second. Full opacity takes about 33 seconds to
					// clear.
					i = 0;
					while (i < sceneObj3.GetComponentsInChildren<Transform>().Length)
					{
						Transform webPart = sceneObj3.GetComponentsInChildren<Transform>()[i];
						if (webPart.renderer)
			     				if (webPart.renderer.materials[0].color.a > 0)
							{
								Color webColor = webPart.renderer.materials[0].color;
								webColor.a = webColor.a-0.003f*Time.deltaTime*10;
								webPart.renderer.materials[0].color = webColor;
								Vector3 webPosition = webPart.transform.position;
								webPosition.y = webPosition.y-0.015f*Time.deltaTime*10;
								webPart.transform.position = webPosition;
							}
						i++;
					}
				}
			}
			//Riders
			if (bossType == 5)
			{
				if (bossObj || bossObj2 || bossObj3 || bossObj4)
				{
					// Keeps ticking while any rider lives, staggering the wake-ups of riders 2, 3
					// and 4.
					attackTimer -= 0.2f*Time.deltaTime*30;
					newHP = 0;
					if (bossObj) newHP += bossObj.GetComponent<scrRiderMini>().hitPoints;
					if (bossObj2)
					{
						newHP += bossObj2.GetComponent<scrRiderMini>().hitPoints;
						// Wakes a rider only if it is still idle (attackPhase -1 and AIPhase 0),
						// so an active rider is not woken again.
						if (attackTimer <= 750 && bossObj2.GetComponent<scrRiderMini>().attackPhase == -1  && bossObj2.GetComponent<scrRiderMini>().AIPhase == 0)
							bossObj2.GetComponent<scrRiderMini>().WakeUp();
					}
					if (bossObj3)
					{
						newHP += bossObj3.GetComponent<scrRiderMini>().hitPoints;
						if (attackTimer <= 500 && bossObj3.GetComponent<scrRiderMini>().attackPhase == -1 && bossObj3.GetComponent<scrRiderMini>().AIPhase == 0)
							bossObj3.GetComponent<scrRiderMini>().WakeUp();
					}
					if (bossObj4)
					{
						newHP += bossObj4.GetComponent<scrRiderMini>().hitPoints;
						if (attackTimer <= 250 && bossObj4.GetComponent<scrRiderMini>().attackPhase == -1 && bossObj4.GetComponent<scrRiderMini>().AIPhase == 0)
							bossObj4.GetComponent<scrRiderMini>().WakeUp();
					}
					prevHP = Mathf.Lerp (prevHP, currentHP, Time.deltaTime*2);
					if (currentHP != newHP)
					{
						prevHP = currentHP;
						currentHP = newHP;
					}
					if (newHP > 0)
					{
						SetGuiAlpha(0.2f*guiAlpha);
						// Half a pixel per combined hit point across the four riders.
						GUI.Label(new Rect(Screen.width/2-guiScale*500,Screen.height-guiScale*40,0.5f*prevHP*guiScale,guiScale*5),"",cantoBG);
					}
					if (newHP > 0)
					{
						SetGuiAlpha(1*guiAlpha);
						GUI.Label(new Rect(Screen.width/2-guiScale*500,Screen.height-guiScale*40,0.5f*currentHP*guiScale,guiScale*5),"",cantoBG);
					}
					if (newHP <= 0)
					{
						guiAlpha = Mathf.Lerp (guiAlpha, 0, Time.deltaTime);
						float newAlphaAAAAAA = GUI.color.a*guiAlpha;
						SetGuiAlpha(newAlphaAAAAAA);
					}
					else
					{
						guiAlpha = Mathf.Lerp (guiAlpha, 1, Time.deltaTime*2);
						float newAlphaAAAAAAA = GUI.color.a*guiAlpha;
						SetGuiAlpha(newAlphaAAAAAAA);
					}
					GUI.Label(new Rect(Screen.width/2-guiScale*80,Screen.height-guiScale*75,guiScale*800,guiScale*30),"Four Knights",cantoStyle);
					if (newHP <= 0)
						KillBoss();
				}
				// bossObj5 is removed along with sceneObj1 when all four riders are gone.
				if (!bossObj && !bossObj2 && !bossObj3 && !bossObj4)
				{
					Destroy (sceneObj1);
					Destroy (bossObj5);
					bossPhase = -1;
				}
			}
			//Beast
			if (bossType == 6)
			{
				if (bossObj)
				{
					newHP = bossObj.GetComponent<scrBeast>().hitPoints;
					prevHP = Mathf.Lerp (prevHP, currentHP, Time.deltaTime*2);
					if (currentHP != newHP)
					{
						prevHP = currentHP;
						currentHP = newHP;
					}
					// Unlike the other types, these bars use fixed alphas of 0.2 and 1 rather than
					// guiAlpha.
					if (bossObj.GetComponent<scrBeast>().hitPoints > 0)
					{
						SetGuiAlpha(0.2f);
						GUI.Label(new Rect(Screen.width/2-guiScale*500,Screen.height-guiScale*40,prevHP*guiScale,guiScale*5),"",cantoBG);
					}
					if (bossObj.GetComponent<scrBeast>().hitPoints > 0)
					{
						SetGuiAlpha(1);
						GUI.Label(new Rect(Screen.width/2-guiScale*500,Screen.height-guiScale*40,currentHP*guiScale,guiScale*5),"",cantoBG);
					}
					if (newHP <= 0)
					{
						guiAlpha = Mathf.Lerp (guiAlpha, 0, Time.deltaTime);
						float newAlphaAAAAAAAA = GUI.color.a*guiAlpha;
						SetGuiAlpha(newAlphaAAAAAAAA);
						// The beast fades its own music toward silence here, instead of calling
						// KillBoss.
						audio.volume = Mathf.Lerp (audio.volume, 0, Time.deltaTime);
					}
					else
					{
						guiAlpha = Mathf.Lerp (guiAlpha, 1, Time.deltaTime*2);
						float newAlphaAAAAAAAAA = GUI.color.a*guiAlpha;
						SetGuiAlpha(newAlphaAAAAAAAAA);
					}
					GUI.Label(new Rect(Screen.width/2-guiScale*50,Screen.height-guiScale*75,guiScale*800,guiScale*30),"The Beast",cantoStyle);
					if (newHP <= 1000-beastType*100)
						GameObject.Find("TimeController").GetComponent<scrTimeController>().beastMode = 2;
				}
				else if (sceneObj1)
				{
					Destroy (sceneObj1);
					bossPhase = -1;
					GameObject.Find("TimeController").GetComponent<scrTimeController>().beastMode = 0;
					if (sceneObj2) sceneObj2.GetComponent<scrCutsceneEvent>().sceneActive = true;
				}
			}
		}
	}
	/// <summary>
	/// After the fight bossPhase is -1, so further entries by the player do nothing.
	/// </summary>
	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player" && bossPhase == 0)
			SpawnBoss();
	}
}
