using UnityEngine;
using System.Collections;

[System.Serializable]
public class scrSceneEvent : MonoBehaviour
{
    public Vector3 currentScene;
    public float sceneTimer; //Used to record the amount of time since the scene began.

	//Each of these objects is optional, and can be used to reference objects that can be used for an individual scene.
	public GameObject playerChar;
	public GameObject mainCamera;
	public GameObject timeController;
    public GameObject sceneObj1;
    public GameObject sceneObj2;
    public GameObject sceneObj3;
    public GameObject sceneObj4;
    public GameObject sceneObj5;
    public GameObject sceneObj6;
	
	public virtual void LateUpdate () {
		if (playerChar == null) //Identify objects if they have not been already.
		{
			playerChar = GameObject.FindWithTag("Player");
			mainCamera = GameObject.Find("Main Camera");
			timeController = GameObject.Find("TimeController");
		}
		
		DoScene();
	}
	
	/// <summary>
	/// Runs every frame from LateUpdate. currentScene packs the room in x, the scene within it in y
	/// and the phase in z, and the float fields are compared against whole numbers. Phase checks
	/// inside a scene run top to bottom in one pass. If both tracked objects are already gone, z
	/// can go from 0 to 2 in a single frame, so reordering the blocks changes how many phases one
	/// frame can advance.
	/// </summary>
	public virtual void DoScene () { //A large record of all possible scenes is contained in this section. Remember to call UpdateScene.
	var talkActive = true;
		if (currentScene.x == 1)
		{
			if (currentScene.y == 1) 
			{ //Chest Memory Armor Pickup
				// sceneObj1 must still exist here, because its hit points are read directly.
				// Reaching zero hit points moves to phase 1 in the same frame.
				if (currentScene.z == 0 && sceneObj1.GetComponent<scrOgre>().hitPoints <= 0) //Memory Armor spawns by Ogre being slain.
				{
					sceneObj2.transform.parent = transform; //Reset the Armor's parent to this object; otherwise the Armor travels with the Ogre, who is already removed.
					// The height 6.91 is applied as a local position relative to this object,
					// after the re-parent above. Setting it before the re-parent would place the
					// Armor relative to the Ogre.
					float chestY = 6.91f;
					Vector3 chestPos = sceneObj2.transform.localPosition;
					chestPos.y = chestY;
					sceneObj2.transform.localPosition = chestPos;
					sceneObj2.transform.localEulerAngles = new Vector3(270, 30, 0);
					sceneObj2.tag = "item";
					(sceneObj2.transform.Find("itemCue").GetComponent<scrItemCue>() as scrItemCue).cueRadius = 1f; //Lower Item Cue display limit, just to keep the area from being too crowded.
					currentScene.z = 1;
				}
				// A Unity object that has been destroyed tests as false, so !sceneObj2 means the
				// Armor has left the scene.
				if (currentScene.z == 1 && !sceneObj2) //When Armor is picked up...
				{
					currentScene.z = 2;
				}
				if (currentScene.z == 2)
				{
					if (!sceneObj3) //Freebooter death triggers the Timeswitch.
					{
						// StartCoroutine runs FadeEvent synchronously up to its first yield.
						// FadeEvent therefore still sees z == 2 and matches (1, 1, 2). Moving the
						// z assignment above this call would stop the cutscene from starting.
						StartCoroutine(FadeEvent(true));
						currentScene.z = 3;
						Destroy(sceneObj4); //Song drones are removed, a specific song is played through the following code.
					}
					else
					{ //Freebooter Song region
						// The song is only restarted while sceneObj4 is active, so an inactive
						// drone stays silent.
						if (sceneObj4.active == talkActive && !sceneObj4.audio.isPlaying) //Keeps the song playing always.
						{
							sceneObj4.audio.Play();
						}
					}
				}
				else if (currentScene.z != 3 && sceneObj4 && !sceneObj4.audio.isPlaying) //Keeps the song playing always.
				{
					sceneObj4.audio.Play();
				}
			} 
			
			if (currentScene.y == 2) 
			{ //Masheen Sword Pickup
				if (currentScene.z == 0 && !sceneObj1)
				{
					Destroy(sceneObj2);
					currentScene.z = 1;
				}
			}
			
			if (currentScene.y == 3) 
			{ //Masheen Bow Pickup
				if (currentScene.z == 0 && !sceneObj1)
				{
					currentScene.z = 1;
				}
			}
			
			if (currentScene.y == 4) 
			{ //Cool Key
				if (currentScene.z == 0 && !sceneObj1) //The following phases are activated in the order they are listed.
				{
					currentScene.z = 1;
				}
				if (currentScene.z == 1 && !sceneObj2)
				{
					currentScene.z = 2;
				}
			} 
			
			if (currentScene.y == 5) 
			{ //Usurper Battle, Timeswitch
				if (currentScene.z == 0 && !sceneObj1) //Completion of the Key Part
				{
					Destroy(sceneObj4); //Music, mostly
					currentScene.z = 1;
				}
				// Phase 2 is reached only when the Ghost's talkProgress equals talkLim exactly,
				// not when it exceeds it.
				if (currentScene.z == 1 && (sceneObj3.GetComponent<scrGhost>() as scrGhost).talkProgress == (sceneObj3.GetComponent<scrGhost>() as scrGhost).talkLim) //After Reading
				{
					(sceneObj2.GetComponent<scrUsurperNPC>() as scrUsurperNPC).attackTimer = 0; //This is a bit of a branch-off jump, so the Usurper doesn't wait when she hears.
					currentScene.z = 2; //The static variable is reset to 0 in scrUsurperNPC after the coroutine closes.
				}
				// Both conditions must hold in the same frame: attack phase 1 with its timer run
				// out.
				if (currentScene.z == 2 && (sceneObj2.GetComponent<scrUsurperNPC>() as scrUsurperNPC).attackPhase == 1 && (sceneObj2.GetComponent<scrUsurperNPC>() as scrUsurperNPC).attackTimer <= 0) //Once activated, the two check this status to see when they can close the scene.
				{
					// As in room 1, FadeEvent is entered while z is still 2, which is what its (1,
					// 5, 2) checks rely on.
					StartCoroutine(FadeEvent(true));
					currentScene.z = 3;
				}
			} 
			
			if (currentScene.y == 6) 
			{ //Missile Part
				if (currentScene.z == 0 && !sceneObj1)
				{
					currentScene.z = 1;
				}
				if (currentScene.z == 1 && !sceneObj2)
				{
					currentScene.z = 2;
				}
			} 
			
			if (currentScene.y == 7) 
			{ //Chest Backpack Inventory Pickup
				if (currentScene.z == 0 && !sceneObj1)
				{
					currentScene.z = 1;
				}
			} 
			
			if (currentScene.y == 8) 
			{ //Car Passenger Riding
				// A bossPhase of -1 is what this scene treats as the fight being over. sceneObj1
				// must still exist for this read.
				if (currentScene.z == 0 && (sceneObj1.GetComponent<scrMiniBoss>() as scrMiniBoss).bossPhase == -1)
				{
					currentScene.z = 1;
				}
			} 
			
			if (currentScene.y == 9) 
			{ //Nature Room Fade Transition
				if (currentScene.z == 0 && !sceneObj1)
				{
					// FadeEvent sees (1, 9, 0) at entry, before z becomes 1, and that state starts
					// its cutscene.
					StartCoroutine(FadeEvent(true)); //Make way to the Dog's Nose
					currentScene.z = 1;
				}
			}
		}
		
		if (currentScene.x == 2) 
		{
			if (currentScene.y == 1) 
			{ //Power Part Fade Transition
				if (currentScene.z == 0 && !sceneObj1)
				{
					currentScene.z = 1;
				}
				if (currentScene.z == 1 && !sceneObj2)
				{
					currentScene.z = 2;
				}
			} 
			
			if (currentScene.y == 2) 
			{ //Missile Swingaling
				if (currentScene.z == 0 && !sceneObj1)
				{
					Destroy(sceneObj2);
					// Entered with the state (2, 2, 0), which FadeEvent matches to start
					// sceneObj5's cutscene.
					StartCoroutine(FadeEvent(true));
					currentScene.z = 1;
				}
			} 
			
			if (currentScene.y == 3) 
			{ //Charm Part
				if (currentScene.z == 0 && !sceneObj1)
				{
					Destroy(sceneObj2);
					currentScene.z = 1;
				}
			}
			
			if (currentScene.y == 4) 
			{ //Glove Part
				if (currentScene.z == 0 && !sceneObj1)
				{
					currentScene.z = 1;
				}
				if (currentScene.z == 1 && !sceneObj2)
				{
					currentScene.z = 2;
				}
			}
			
			if (currentScene.y == 5) 
			{ //Liberator Battle
				if (currentScene.z == 0 && (sceneObj1.GetComponent<scrMiniBoss>() as scrMiniBoss).bossPhase == -1)
				{
					currentScene.z = 1;
				}
			} 
			
			if (currentScene.y == 6) 
			{ //Nicotine Part
				if (currentScene.z == 0 && !sceneObj1)
				{
					Destroy(sceneObj2);
					currentScene.z = 1;
				}
			} 
			
			if (currentScene.y == 7) 
			{ //Nicotiana Battle
				if (currentScene.z == 0 && !sceneObj1)
				{
					// Entered with the state (2, 7, 0), which FadeEvent matches.
					StartCoroutine(FadeEvent(true)); //Once Nicotiana is beaten, conditions are met for leaving.
					currentScene.z = 1;
				}
			} 
		}
		
		if (currentScene.x == 3) 
		{
			if (currentScene.y == 1) 
			{ //Liberty Pickup
				if (currentScene.z == 0 && !sceneObj1)
				{
					Destroy(sceneObj2);
					currentScene.z = 1;
				}
			}
			
			if (currentScene.y == 2) 
			{ //Mace Part
				if (currentScene.z == 0 && !sceneObj1)
				{
					currentScene.z = 1;
				}
			}
			
			if (currentScene.y == 3) 
			{ //Music Part
				if (currentScene.z == 0 && !sceneObj1)
				{
					currentScene.z = 1;
				}
				if (currentScene.z == 1 && !sceneObj2)
				{
					currentScene.z = 2;
				}
			}
		}
		
		if (currentScene.x == 4) 
		{
			if (currentScene.y == 1) 
			{ //Usurper Wall Break Cut Top Part
				if (currentScene.z == 0 && !sceneObj1)
				{
					currentScene.z = 1;
				}
			}
			
			if (currentScene.y == 2) 
			{ //Usurper Wall Break Cut Back Part
				if (currentScene.z == 0 && !sceneObj1)
				{
					currentScene.z = 1;
				}
			}
			
			if (currentScene.y == 3) 
			{ //Usurper Wall Break Cut Front Part
				if (currentScene.z == 0 && !sceneObj1)
				{
					currentScene.z = 1;
				}
			}
			
			if (currentScene.y == 4) 
			{ //Dog's Nose Pickup
				if (currentScene.z == 0 && (sceneObj1.GetComponent<scrMiniBoss>() as scrMiniBoss).bossPhase == -1)
				{
					currentScene.z = 1;
				}
			}
			
			if (currentScene.y == 5) 
			{ //Nature Combat
				if (currentScene.z == 0 && !sceneObj1)
				{
					currentScene.z = 1;
				}
				if (currentScene.z == 1 && !sceneObj2)
				{
					currentScene.z = 2;
				}
			}
			
			if (currentScene.y == 6) 
			{ //Ether Part
				if (currentScene.z == 0 && !sceneObj1)
				{
					currentScene.z = 1;
				}
			}
			
			if (currentScene.y == 7) 
			{ //Nature Freebooter Song
				if (currentScene.z == 0 && !sceneObj1)
				{
					Destroy(sceneObj2);
					currentScene.z= 1;
				}
			}
			
			if (currentScene.y == 8) 
			{ //Nature Ichor Part
				if (currentScene.z == 0 && !sceneObj1)
				{
					Destroy(sceneObj2);
					currentScene.z = 1;
				}
			}
		}
		
		if (currentScene.x == 5) 
		{
			if (currentScene.y == 1) 
			{ //Alpha Physical Trap Shooter
				if (currentScene.z == 0 && (sceneObj1.GetComponent<scrMiniBoss>() as scrMiniBoss).bossPhase == -1)
				{
					currentScene.z = 1;
					Destroy(sceneObj2);
					sceneObj4.active = true; //Makes a bridge appear for the player to cross.
				}
			}
			
			if (currentScene.y == 2) 
			{ //Alpha Machine Guardian
				if (currentScene.z == 0 && !sceneObj1)
				{
					currentScene.z = 1;
				}
				// The player has to stand within 0.8 units of this fixed world point for the fade
				// to start. Phase 1 waits indefinitely until that happens.
				if (currentScene.z == 1 && Vector3.Distance(playerChar.transform.position, new Vector3(-38, -5, -27)) < 0.8f) //At the once it's killed...lead the player away.
				{
					// false is passed for timeInc. In room 5 FadeEvent moves the player to a fixed
					// spot chosen by currentScene.y.
					StartCoroutine(FadeEvent(false)); //Checking the distance here, since getting out the exit is kind of difficult due to briars.
					currentScene.z = 2;
				}
			} 
			
			if (currentScene.y == 3) 
			{ //Alpha Return to Power Spot
				// This skips phase 1 and goes straight to 2. It only fires while the time
				// controller's timeZone is exactly 5.
				if (currentScene.z == 0 && (timeController.GetComponent<scrTimeController>() as scrTimeController).timeZone == 5 && Vector3.Distance(playerChar.transform.position, new Vector3(8, 1, -27)) < 0.8f) //Does the job of setting the Alpha forms of the player back in order.
				{
					StartCoroutine(FadeEvent(false));
					currentScene.z = 2;
				}
			} 
			
			if (currentScene.y == 4) 
			{ //Alpha String Part
				if (currentScene.z == 0 && (sceneObj1.GetComponent<scrMiniBoss>() as scrMiniBoss).bossPhase == -1)
				{
					currentScene.z = 1;
				}
				if (currentScene.z == 1 && Vector3.Distance(playerChar.transform.position, new Vector3(0, 7, -25)) < 0.8f) //This is to lead the player back when too far away.
				{
					StartCoroutine(FadeEvent(false));
					currentScene.z = 2;
				}
			} 
			
			if (currentScene.y == 5) 
			{ //Alpha Boss
				if (currentScene.z == 0 && !sceneObj1)
				{
					currentScene.z = 1;
				}
				
				if (currentScene.z == 1)
				{
					// Either of two mirrored points, one on each floor, within 0.8 units starts
					// the return.
					if (Vector3.Distance(playerChar.transform.position, new Vector3(10, -5, -15)) < 0.8f ||
					Vector3.Distance(playerChar.transform.position, new Vector3(-10, -5, -15)) < 0.8f) 
					{ //Once the spot next to the arena is reached on either floor, return to the player spot on the higher level.
						StartCoroutine(FadeEvent(false));
						currentScene.z = 2;
					}
				}
			} 
		}
		
		if (currentScene.x == 6) 
		{
			if (currentScene.y == 1) 
			{ //Beta Timey Setup
				if (currentScene.z == 0 && !sceneObj1)
				{
					// These objects start disabled in the hierarchy and are switched on here.
					sceneObj2.active = true; //The "altered" version of many objects are replaced with their correct versions. They are pre-disabled in the hierarchy at first.
					sceneObj4.active = true;//sceneObj5 is used only to preset any alteration of the Big Chest, notably its arrangement. Other things get called from scrBrokenWall.
					// sceneObj5 is optional here, so it is checked before use.
					if (sceneObj5) //We do this because sceneObjX keeps track of phases too.
					{
						sceneObj5.active = false;
					}
					currentScene.z = 1;
				}
				if (currentScene.z == 1 && !sceneObj3)
				{
					currentScene.z = 2;
				}
			}
			
			if (currentScene.y == 2) 	
			{ //Wall on the Power Part Wall
				if (currentScene.z == 0 && !sceneObj1)
				{
					currentScene.z = 1;
				}
			}
			if (currentScene.y == 3) 	
			{ //Wall on the Charm Part Wall
				// These two wall scenes watch sceneObj2, while the other walls watch sceneObj1.
				if (currentScene.z == 0 && !sceneObj2)
				{
					currentScene.z = 1;
				}
			}
			if (currentScene.y == 4) 	
			{ //Wall on the Glove Part Wall
				if (currentScene.z == 0 && !sceneObj2) 
				{
					currentScene.z = 1;
				}
			}
			if (currentScene.y == 5) 
			{ //Nicotine Part Wall
				if (currentScene.z == 0 && !sceneObj1)
				{
					currentScene.z = 1;
				}
			} 
			if (currentScene.y == 6) 
			{ //Ether Cutscene of Terror
				if (currentScene.z == 0 && !sceneObj1)
				{
					// FadeEvent is entered with (6, 6, 0) and starts sceneObj5's cutscene.
					RenderSettings.fogEndDistance = 9f;
					(GameObject.Find("TimeController").GetComponent<scrTimeController>() as scrTimeController).beastMode = 2;
					StartCoroutine(FadeEvent(true));
					currentScene.z = 1;
				}
			}
		}
	}
	
	/// <summary>
	/// Sets the phase directly, for example when a saved phase is restored, and then redoes that
	/// phase's results on the freshly loaded objects. DoScene's per-frame checks are skipped. Each
	/// phase block repeats the effects of every earlier phase it depends on, so a jump straight to
	/// z == 2 or 3 still removes everything the skipped phases would have removed.
	/// </summary>
	public virtual void UpdateScene(Vector3 newScene) { //Covers stuff that happens after a scene has finished.
		currentScene = newScene;
		
		if (currentScene.x == 1)
		{
			if (currentScene.y == 1) 
			{ //Chest Memory Armor Pickup
				if (currentScene.z == 1)
				{ //The phase z == 0 is covered in DoScene, and it makes sense.
					sceneObj2.transform.parent = transform; //Reset the Armor's parent to this object; otherwise the Armor travels with the Ogre, who is already removed.
					float chestY = 6.91f;
					Vector3 chestPos = sceneObj2.transform.localPosition;
					chestPos.y = chestY;
					sceneObj2.transform.localPosition = chestPos;
					sceneObj2.transform.localEulerAngles = new Vector3(270, 30, 0);
					sceneObj2.tag = "item";
					(sceneObj2.transform.Find("itemCue").GetComponent<scrItemCue>() as scrItemCue).cueRadius = 1f; //Lower Item Cue display limit, just to keep the area from being too crowded.
					
					Destroy(sceneObj1); //Remove the Freebooter so that the Ogre can't be summoned again.
					Destroy(sceneObj5); //Remove the initiator too.
				} 
				
				if (currentScene.z == 2) 
				{
					// The key child is handed to the player before its parent is destroyed. The
					// check skips the hand-off when the object is already gone.
					if (sceneObj2) (GameObject.FindWithTag("Player").GetComponent<scrCrusader>() as scrCrusader).AddKey(sceneObj2.transform.Find("aKey").gameObject);
					Destroy(sceneObj2);
					Destroy(sceneObj1);
					Destroy(sceneObj5);
				} 
				
				if (currentScene.z == 3)
				{
					// The drone object is switched off here rather than destroyed like the rest.
					sceneObj4.active = false;
					Destroy(sceneObj3);
					Destroy(sceneObj2);
					Destroy(sceneObj1);
					Destroy(sceneObj5);
				}
			} 
			
			if (currentScene.y == 2) 
			{ //Masheen Sword Pickup
				if (currentScene.z == 1)
				{
					Destroy(sceneObj1);
					Destroy(sceneObj2);
				}
			} 
			
			if (currentScene.y == 3) 
			{ //Masheen Bow Pickup
				if (currentScene.z == 1)
				{
					Destroy(sceneObj1);
				}
			} 
			
			if (currentScene.y == 4) 
			{ //Cool Key
				if (currentScene.z == 1)
				{
					// In phase 1 the key holder still exists and its key is taken first. In phase
					// 2 only the removal is repeated.
					if (sceneObj1) (GameObject.FindWithTag("Player").GetComponent<scrCrusader>() as scrCrusader).AddKey(sceneObj1.transform.Find("aKey").gameObject);
					Destroy(sceneObj1); //Reducing down the object, but also allowing it to participate in the next phase.
				}
				if (currentScene.z == 2)
				{
					Destroy(sceneObj1);
				}
			} 
			
			if (currentScene.y == 5) 
			{ //Usurper Battle, Timeswitch
				if (currentScene.z == 1) //After all waiting periods and the Usurper grab.
				{
					Destroy(sceneObj1); //Remove the Talker.
					Destroy(sceneObj4); //And the music again, just in case.
				}
				// Every phase after 1 takes this branch, including phase 3, which DoScene sets
				// after the Timeswitch fade.
				if (currentScene.z > 1) //After the Timeswitch.
				{
					Destroy(sceneObj1); //Abruptly remove the old songstresses.
					Destroy(sceneObj4);
					// The Nuzzler is switched off rather than destroyed, so it must exist when
					// this runs.
					sceneObj2.active = false; //Toggle off the Nuzzler.
				}
			} 
			
			if (currentScene.y == 6) 
			{ //Missile Part
				if (currentScene.z == 1)
				{
					if (sceneObj1) (GameObject.FindWithTag("Player").GetComponent<scrCrusader>() as scrCrusader).AddKey(sceneObj1.transform.Find("aKey").gameObject);
					Destroy(sceneObj1); //Remove key-holding Kranium, who directly gives us Missile.
				}
				if (currentScene.z == 2)
				{
					Destroy(sceneObj1); //Remove key-holding Kranium.
					Destroy(sceneObj2); //Remove bulldozer Kranium.
				}
			} 
			
			if (currentScene.y == 7) 
			{ //Chest Backpack Inventory Pickup
				if (currentScene.z == 1)
				{
					Destroy(sceneObj1);
				}
			} 
			
			if (currentScene.y == 8) 
			{ //Car Passenger Riding
				if (currentScene.z == 1)
				{
					Destroy(sceneObj1);
				}
			} 
		}
		
		if (currentScene.x == 2) 
		{
			if (currentScene.y == 1) 
			{ //Power Part Fade Transition
				if (currentScene.z == 1)
				{
					if (sceneObj1) (GameObject.FindWithTag("Player").GetComponent<scrCrusader>() as scrCrusader).AddKey(sceneObj1.transform.Find("aKey").gameObject);
					Destroy(sceneObj1);
				}
				if (currentScene.z == 2)
				{
					Destroy(sceneObj1);
					Destroy(sceneObj2);
				}
			} 
			
			if (currentScene.y == 2) 
			{ //Missile Swingaling
				if (currentScene.z == 1)
				{
					Destroy(sceneObj1);
					Destroy(sceneObj2);
				}
			} 
			
			if (currentScene.y == 3) 
			{ //Charm Part
				if (currentScene.z == 1)
				{
					Destroy(sceneObj1);
					Destroy(sceneObj2);
				}
			}
			
			if (currentScene.y == 4) 
			{ //Glove Part
				if (currentScene.z == 1)
				{
					if (sceneObj1) (GameObject.FindWithTag("Player").GetComponent<scrCrusader>() as scrCrusader).AddKey(sceneObj1.transform.Find("aKey").gameObject);
					Destroy(sceneObj1);
				}
				if (currentScene.z == 2) 
				{
					Destroy(sceneObj1);
				}
			}
			
			if (currentScene.y == 5) 
			{ //Liberator Battle
				if (currentScene.z == 1) //Creatures gone when done.
				{
					Destroy(sceneObj1);
				}
			} 
			
			if (currentScene.y == 6) 
			{ //Nicotine Part
				if (currentScene.z == 1) //Destroy Nicotiana when done.
				{
					Destroy(sceneObj1);
					Destroy(sceneObj2);
				}
			} 
		}
		
		if (currentScene.x == 3) 
		{
			if (currentScene.y == 1) 
			{ //Liberty Pickup
				if (currentScene.z == 1)
				{
					Destroy(sceneObj1);
					Destroy(sceneObj2);
				}
			}
			
			if (currentScene.y == 2) 
			{ //Mace Part
				if (currentScene.z == 1)
				{
					Destroy(sceneObj1);
				}
			}
			
			if (currentScene.y == 3) 
			{ //Music Part
				if (currentScene.z == 1)
				{
					if (sceneObj1) (GameObject.FindWithTag("Player").GetComponent<scrCrusader>() as scrCrusader).AddKey(sceneObj1.transform.Find("aKey").gameObject);
					Destroy(sceneObj1);
				}
				if (currentScene.z == 2) 
				{
					Destroy(sceneObj1);
				}
			}
		}
		
		if (currentScene.x == 4) 
		{
			if (currentScene.y == 1) 
			{ //Usurper Wall Break Cut Top Part
				// The wall is reached through sceneObj1's parent, so sceneObj1 must still exist
				// and have a parent carrying scrBrokenWall.
				if (currentScene.z == 1 && sceneObj1)
				{
					(sceneObj1.transform.parent.GetComponent<scrBrokenWall>() as scrBrokenWall).DestroyWall();
				}
			}
			
			if (currentScene.y == 2) 
			{ //Usurper Wall Break Cut Back Part
				if (currentScene.z == 1 && sceneObj1)
				{
					(sceneObj1.transform.parent.GetComponent<scrBrokenWall>() as scrBrokenWall).DestroyWall();
					Destroy(sceneObj2); //Destroy the Usurper.
				}
			}
			
			if (currentScene.y == 3) 
			{ //Usurper Wall Break Cut Front Part
				if (currentScene.z == 1 && sceneObj1)
				{
					(sceneObj1.transform.parent.GetComponent<scrBrokenWall>() as scrBrokenWall).DestroyWall();
				}
			}
			
			if (currentScene.y == 4) 
			{ //Dog's Nose Pickup
				if (currentScene.z == 1)
				{
					Destroy(sceneObj1);
				}
			}
			
			if (currentScene.y == 5) 
			{ //Nature Combat
				if (currentScene.z == 1)
				{
					if (sceneObj1) (GameObject.FindWithTag("Player").GetComponent<scrCrusader>() as scrCrusader).AddKey(sceneObj1.transform.Find("aKey").gameObject);
					Destroy(sceneObj1);
				}
				if (currentScene.z == 2)
				{
					Destroy(sceneObj1); //Destroy Nature.
					Destroy(sceneObj2); //Destroy Rosalin.
				}
			}
			
			if (currentScene.y == 6) 
			{ //Ether Part
				if (currentScene.z == 1)
				{
					Destroy(sceneObj1);
				}
			}
			
			if (currentScene.y == 7) 
			{ //Nature Freebooter Song
				if (currentScene.z == 1)
				{
					Destroy(sceneObj1);
					Destroy(sceneObj2);
				}
			}
			
			if (currentScene.y == 8) 
			{ //Nature Ichor Part
				if (currentScene.z == 1) 
				{
					Destroy(sceneObj1);
					Destroy(sceneObj2); //Yo, dude, Ichor is beast too.
				}
			}
		}
		
		if (currentScene.x == 5) 
		{
			if (currentScene.y == 1) 
			{ //Alpha Physical Trap Shooter
				if (currentScene.z == 1) 
				{
					Destroy(sceneObj1);
					Destroy(sceneObj2);
					Destroy(sceneObj3);
					// Matches DoScene so that a restored phase also shows the bridge.
					sceneObj4.active = true; //Makes a bridge appear for the player to cross.
				}
			}
			
			if (currentScene.y == 2) 
			{ //Alpha Machine Guardian
				if (currentScene.z == 1) 
				{
					if (sceneObj1) (GameObject.FindWithTag("Player").GetComponent<scrCrusader>() as scrCrusader).AddKey(sceneObj1.transform.Find("aKey").gameObject);
					Destroy(sceneObj1);
				}
			} 
			
			if (currentScene.y == 4) 
			{ //Alpha String Part
				if (currentScene.z == 1) 
				{
					Destroy(sceneObj1);
					Destroy(sceneObj2);
					Destroy(sceneObj3);
				}
			} 
			
			if (currentScene.y == 5) 
			{ //Alpha Boss
				if (currentScene.z == 1) 
				{
					Destroy(sceneObj1); //Destroy ALEPH
				}
			} 
		}
		
		if (currentScene.x == 6) 
		{
			if (currentScene.y == 1) 
			{ //Beta Timey Setup
				if (currentScene.z == 1)
				{
					// Restores the phase 1 activation and removes sceneObj5 instead of disabling
					// it.
					sceneObj2.active = true;
					sceneObj4.active = true;
					Destroy(sceneObj5);
				}
				
				if (currentScene.z == 2)
				{
					sceneObj2.active = true;
					sceneObj4.active = true;
					Destroy(sceneObj5);
				}
			}
			
			if (currentScene.y == 2) 	
			{ //Wall on the Power Part Wall
				if (currentScene.z == 1)
				{
					Destroy(sceneObj1);
				}
			}
			
			if (currentScene.y == 3) 	
			{ //Wall on the Charm Part Wall
				if (currentScene.z == 1)
				{
					Destroy(sceneObj1);
				}
			}
			
			if (currentScene.y == 4) 	
			{ //Wall on the Glove Part Wall
				if (currentScene.z == 1)
				{
					Destroy(sceneObj1);
				}
			}
			
			if (currentScene.y == 5) 
			{ //Nicotine Part Wall
				if (currentScene.z == 1)
				{
					Destroy(sceneObj1);
				}
			} 
		}
	}
	
	/// <summary>
	/// The scene checks below run before the first yield, while DoScene still holds the phase it
	/// had before advancing. For example, a call made in phase 2 of room 1 scene 5 matches (1, 5,
	/// 2), even though z is 3 by the time the wait ends.
	/// </summary>
	public virtual IEnumerator FadeEvent(bool timeInc) { //Performs a fade animation.
		/*Depending on the scene, there can also be specific effects to enact, such as...
		disabling objects, changing more than one color, playing a sound, and resetting colors.*/
		if (currentScene == new Vector3(1, 1, 2)) (sceneObj6.GetComponent<scrCutsceneEvent>() as scrCutsceneEvent).sceneActive = true;
		if (currentScene == new Vector3(2, 2, 0)) (sceneObj5.GetComponent<scrCutsceneEvent>() as scrCutsceneEvent).sceneActive = true;
		if (currentScene == new Vector3(1, 5, 2)) (sceneObj5.GetComponent<scrCutsceneEvent>() as scrCutsceneEvent).sceneActive = true;
		if (currentScene == new Vector3(2, 7, 0)) (sceneObj5.GetComponent<scrCutsceneEvent>() as scrCutsceneEvent).sceneActive = true;
		if (currentScene == new Vector3(1, 9, 0)) (sceneObj5.GetComponent<scrCutsceneEvent>() as scrCutsceneEvent).sceneActive = true;
		if (currentScene == new Vector3(6, 6, 0)) (sceneObj5.GetComponent<scrCutsceneEvent>() as scrCutsceneEvent).sceneActive = true;
		// Waits 2 seconds, for the Usurper's grab, before detaching the player from any parent and
		// removing sceneObj2. Detaching first keeps the player from being destroyed along with
		// sceneObj2 if the player is its child.
		if (currentScene == new Vector3(1, 5, 2))
		{
			yield return new WaitForSeconds(2); //For Usurper's grab.
			(sceneObj3.GetComponent<scrGhost>() as scrGhost).StopRead(); //Force Ghost out of Read phase (in case she keeps reading a repeating Memory).
			playerChar.transform.parent = null;
			Destroy(sceneObj2);
		}
		if (currentScene.x == 5) 
		{
			// WaitForSeconds counts scaled time. At timeScale 0.5, the 1.2 second wait below lasts
			// about 2.4 real seconds.
			Time.timeScale = 0.5f; //To emphasize what's happening.
			(mainCamera.GetComponent<scrFade>() as scrFade).fadeSpeed = 0.6f;
			(mainCamera.GetComponent<scrFade>() as scrFade).fadeOut();
			(playerChar.GetComponent<scrCrusader>() as scrCrusader).FallAsleep(); //Suffices for telling all summoned Kraniums to despawn.
			(GameObject.Find("GameController").GetComponent<scrGameController>() as scrGameController).gamePaused = 0; //For background music, etc.
			yield return new WaitForSeconds(1.2f);
			// The time scale must be restored here. Otherwise the slowdown would outlast the fade.
			Time.timeScale = 1;
			(mainCamera.GetComponent<scrFade>() as scrFade).fadeIn(); 
			(playerChar.GetComponent<scrCrusader>() as scrCrusader).attackPhase = 0;
			(playerChar.GetComponent<scrCrusader>() as scrCrusader).AIPhase = 0; //Just in case.
			(playerChar.GetComponent<scrCrusader>() as scrCrusader).attackTimer = 0; //Just in case.
			(playerChar.GetComponent<scrCrusader>() as scrCrusader).gamePaused = false;
			// Each Alpha scene has its own return point. A y value with no block leaves the player
			// where they are, and the fade still plays.
			if (currentScene.y == 1)
			{
				playerChar.transform.position = new Vector3(-21 ,-11.2f ,-49.5f);
				playerChar.transform.localEulerAngles = Vector3.zero;
			}
			if (currentScene.y == 2)
			{
				playerChar.transform.position = new Vector3(36, -5.2f, -21);
				playerChar.transform.localEulerAngles = Vector3.zero;
			}
			if (currentScene.y == 3)
			{
				playerChar.transform.position = new Vector3(6, 6.8f, -24);
				playerChar.transform.localEulerAngles = Vector3.zero;
			}
			if (currentScene.y == 4)
			{
				playerChar.transform.position = new Vector3(-13, 0.8f, -21);
				playerChar.transform.localEulerAngles = Vector3.zero;
			}
			if (currentScene.y == 5)
			{
				playerChar.transform.position = new Vector3(24, -11.2f, 21);
				playerChar.transform.localEulerAngles = Vector3.zero;
			}
		}
		if (timeInc) DoTimeInc();
	}
	
	/// <summary>
	/// Moves the time controller to its next time zone and plays its sound.
	/// </summary>
	public virtual void DoTimeInc() {
		(timeController.GetComponent<scrTimeController>() as scrTimeController).timeZone++; //Increment time zone.
		timeController.audio.Play();
	}
}
