/*
 * Shows one map icon only after the player has come within checkDist of iconObj, and only while
 * the time controller's time zone matches this icon's. A timeZone of -1 matches every zone. While
 * the map is open, the icon also follows the map mesh's transparency.
 */
using UnityEngine;

[System.Serializable]
public class scrMapIcon : MonoBehaviour  {
	public GameObject iconObj;
	public Renderer rendObj;
	public GameObject playerChar;
	public GameObject timeController;
	public GameObject mapObj;
	public GameObject mapMesh;
	public float checkDist;
	public int timeZone;
	public bool hasChecked;
	/// <summary>
	/// Starts hidden, so nothing shows before LateUpdate has checked discovery and time zone.
	/// </summary>
	public virtual void Start () {
		rendObj.enabled = false;
	}
	public virtual void LateUpdate () {
		bool discovered = true;
		if (playerChar == null) {
			playerChar = GameObject.FindWithTag("Player");
		}
		// A mismatch hides the icon and skips everything below, including the distance check, so
		// the icon cannot be discovered from another zone.
		if (((scrTimeController)timeController.GetComponent(typeof(scrTimeController))).timeZone != this.timeZone && !(Equals(this.timeZone,-1))) {
			rendObj.enabled = false;
		}
		else if (!(bool)iconObj) {
			Destroy(base.gameObject);
		}
		else {
			if (Equals(this.hasChecked,discovered)) {
				rendObj.enabled = true;
			}
			// Discovery happens once. After hasChecked is set, this test stays false unless
			// hasChecked is reset from outside.
			if (Vector3.Distance(iconObj.transform.position,playerChar.transform.position) < this.checkDist && !(bool)this.hasChecked) {
				this.hasChecked = true;
				rendObj.enabled = true;
			}

			if (Equals(this.hasChecked,discovered) && Equals(mapObj.active,true)) {
				// Follows the map's fade with a fixed offset: a map mesh alpha of 0.5 gives the
				// icon 0.7.
				float alpha = mapMesh.renderer.materials[0].color.a + 0.2f;
				Color color = rendObj.materials[0].color;
				color.a = alpha;
				rendObj.materials[0].color = color;
			}
		}
	}
}
