/*
 * Marks one map area as visited when the player's capsule enters its trigger, shows its interior
 * map object, and reports the area to the scrMap on the object named MapController. The first
 * entry sets mapID and may call EnterArea; every entry makes this area the selected one. UpdateMap
 * sets the visited flag from outside.
 */
using UnityEngine;

[System.Serializable]
public class scrMapTrigger : MonoBehaviour  {
	public GameObject mapObjExt;
	public GameObject mapObjInt;
	public int mapLow;
	public int mapHigh;
	public bool isInside;
	public bool hasChecked;
	public Vector2 mapID;
	public GameObject mapN;
	public GameObject mapE;
	public GameObject mapW;
	public GameObject mapS;
	public GameObject mapU;
	public GameObject mapD;
	public virtual void Start () {
		// The interior map stays hidden for areas not yet visited.
		mapObjInt.active = hasChecked;
	}
	public virtual void UpdateMap (bool @checked) {
		hasChecked = @checked;
		mapObjInt.active = hasChecked;
	}
	public virtual void OnTriggerEnter ( Collider other) {
		
		// Only the player's CapsuleCollider counts, matched by exact type, so other colliders on
		// the player do not trigger it.
		if (Equals(other.tag,"Player") && Equals(other.GetType(),typeof(CapsuleCollider))) {
			// Only the first visit reports the area; later entries go straight to selecting it.
			if (!(bool)hasChecked) {
				((scrMap)GameObject.Find("MapController").GetComponent(typeof(scrMap))).mapID = mapID;			
				// Area (1,3) calls EnterArea only when the saved "SaveData" value is 2; every
				// other area always calls it.
				if (!(Equals(mapID,new Vector2(1,3)))) {
					((scrMap)GameObject.Find("MapController").GetComponent(typeof(scrMap))).EnterArea();
				}	
				if (Equals(mapID,new Vector2(1,3)) && Equals(PlayerPrefs.GetInt("SaveData"),2)) {
					((scrMap)GameObject.Find("MapController").GetComponent(typeof(scrMap))).EnterArea();
				}
			}
			isInside = true;
			mapObjInt.active = true;
			hasChecked = true;
			((scrMap)GameObject.Find("MapController").GetComponent(typeof(scrMap))).mapSelected = mapID;
			((scrMap)GameObject.Find("MapController").GetComponent(typeof(scrMap))).mapSelectedObj = this.gameObject;
			
		}
	}
	public virtual void OnTriggerExit ( Collider other) {
		// isInside is cleared on exit but hasChecked stays set, so the area remains visited.
		if (Equals(other.tag,"Player") && Equals(other.GetType(),typeof(CapsuleCollider))) {
			isInside = false;
		}
	}
}
