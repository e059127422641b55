/*
 * Tracks two groups of three scene objects as Vector3 flags, where -1 means missing or to be
 * destroyed and 0 means present. CheckActive1 and CheckActive2 report which objects still exist;
 * SetActive1 and SetActive2 destroy the flagged ones. When updatePhase is (5,0,0), Update keeps
 * eventObj1 and eventObj2 linked and SetActive2 also grants weapons to the player.
 */
using UnityEngine;

public class scrEventController : MonoBehaviour {
	// -1 = destroy
	public Vector3 eventVector1;
	public Vector3 eventVector2;
	public Vector3 eventVector3;
	
	public GameObject eventObj1;
	public GameObject eventObj2;
	public GameObject eventObj3;
	
	public GameObject eventObj4;
	public GameObject eventObj5;
	public GameObject eventObj6;
	
	public Vector3 updatePhase;
	
	// Update is called once per frame
	public void Update () {
		if(updatePhase.x == 5) {
			if(updatePhase.y == 0) {
				// If either of the first pair is gone, the other is destroyed too, so they
				// disappear together.
				if(!eventObj1) {
					Destroy(eventObj2);
				}
				else if(!eventObj2) {
					Destroy(eventObj1);
				}
			}
		}
	}
	
	public Vector3 CheckActive1(){
		if(eventObj1 == null)
			eventVector1.x = -1;
		else
			eventVector1.x = 0;
		if(eventObj2 == null)
			eventVector1.y = -1;
		else
			eventVector1.y = 0;
		if(eventObj3 == null)
			eventVector1.z = -1;
		else
			eventVector1.z = 0;
		
		return eventVector1;
	}
	
	public Vector3 CheckActive2(){
		if(eventObj4 == null)
			eventVector2.x = -1;
		else
			eventVector2.x = 0;
		if(eventObj5 == null)
			eventVector2.y = -1;
		else
			eventVector2.y = 0;
		if(eventObj6 == null)
			eventVector2.z = -1;
		else
			eventVector2.z = 0;
		
		return eventVector2;
	}
	
	public void SetActive1(Vector3 setActive1){
		if(setActive1.x == -1)
			Destroy(eventObj1);
		if(setActive1.y == -1)
			Destroy(eventObj2);
		if(setActive1.z == -1)
			Destroy(eventObj3);
	}
	public void SetActive2(Vector3 setActive2){
		if(updatePhase == new Vector3(5,0,0)) {
			// eventObj4 maps to haveWeapon.x, eventObj5 to haveWeapon.z and eventObj6 to
			// haveWeapon.y.
			if(setActive2.x == -1) {
				Destroy(eventObj4);
				GameObject.FindWithTag("Player").GetComponent<scrCrusader>().haveWeapon.x = 1;
			}
			if(setActive2.y == -1) {
				Destroy(eventObj5);
				GameObject.FindWithTag("Player").GetComponent<scrCrusader>().haveWeapon.z = 1;
			}
			if(setActive2.z == -1) {
				Destroy(eventObj6);
				GameObject.FindWithTag("Player").GetComponent<scrCrusader>().haveWeapon.y = 1;
			}
			// Once any weapon is held, a diffMod of -1 is raised to 1; other diffMod values are
			// left unchanged.
			if(GameObject.FindWithTag("Player").GetComponent<scrCrusader>().haveWeapon != Vector3.zero &&
			   GameObject.Find("GameController").GetComponent<scrGameController>().diffMod == -1) {
				GameObject.Find("GameController").GetComponent<scrGameController>().diffMod = 1;
			}
		}
	}
}
