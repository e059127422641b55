/*
 * Holds five map item objects and reports or applies which of them still exist. CheckActive turns
 * the five fields into a five-element flag array. SetActive takes such an array: for each item
 * flagged false that still exists, it fades scene objects paired with the item's named children to
 * 0.7 alpha, then destroys the item. A flag array from CheckActive can thus be saved and passed
 * back to SetActive to remove the same items again.
 */
using UnityEngine; using System.Collections;

[System.Serializable]
public class scrMapController : MonoBehaviour {
	
	public GameObject mapItem1;
	
	public GameObject mapItem2;
	
	public GameObject mapItem3;
	
	public GameObject mapItem4;
	
	public GameObject mapItem5;
	
	/// <summary>
	/// A field counts as present when Unity's object test passes, so an unassigned or destroyed
	/// item reads as false; index n-1 corresponds to mapItemn.
	/// </summary>
	public virtual bool[] CheckActive() {
		var active = new bool[5];
		if (this.mapItem1) {
			active[0] = true;
		} else {
			active[0] = false;
		}
		if (this.mapItem2) {
			active[1] = true;
		} else {
			active[1] = false;
		}
		if (this.mapItem3) {
			active[2] = true;
		} else {
			active[2] = false;
		}
		if (this.mapItem4) {
			active[3] = true;
		} else {
			active[3] = false;
		}
		if (this.mapItem5) {
			active[4] = true;
		} else {
			active[4] = false;
		}
		return active;
	}
	
	/// <summary>
	/// setActive needs at least five entries, read at indexes 0 to 4 for mapItem1 to mapItem5; an
	/// item is handled only when its flag is false and the item still exists, so items already gone
	/// are skipped.
	/// </summary>
	public virtual void SetActive(bool[] setActive) {
		if (!setActive[0] && this.mapItem1) {
			// Each child name pairs with a scene object of the same suffix, found by a global name
			// lookup that must succeed before its renderer is read.
			if (this.mapItem1.transform.Find("itemMapA1_1")) {
				var alpha = 0.7f;
				var mat = GameObject.Find("mapA1_1").renderer.material;
				var color = mat.color;
				// Only alpha changes, keeping r, g and b; reading renderer.material gives this
				// renderer its own material instance, so other objects sharing the material keep
				// their alpha.
				GameObject.Find("mapA1_1").renderer.material.color = color = mat.color = new Color(color.r, color.g, color.b, alpha);
			}
			if (this.mapItem1.transform.Find("itemMapB1_1")) {
				var alpha = 0.7f;
				var mat = GameObject.Find("mapB1_1").renderer.material;
				var color = mat.color;
				GameObject.Find("mapB1_1").renderer.material.color = color = mat.color = new Color(color.r, color.g, color.b, alpha);
			}
			if (this.mapItem1.transform.Find("itemMapC1_1")) {
				var alpha = 0.7f;
				var mat = GameObject.Find("mapC1_1").renderer.material;
				var color = mat.color;
				GameObject.Find("mapC1_1").renderer.material.color = color = mat.color = new Color(color.r, color.g, color.b, alpha);
			}
			// Unity's Destroy takes effect after the current frame's update, so the field still
			// tests as present until then.
			Destroy(this.mapItem1);
		}
		if (!setActive[1] && this.mapItem2) {
			if (this.mapItem2.transform.Find("itemMapA1_2")) {
				var alpha = 0.7f;
				var mat = GameObject.Find("mapA1_2").renderer.material;
				var color = mat.color;
				GameObject.Find("mapA1_2").renderer.material.color = color = mat.color = new Color(color.r, color.g, color.b, alpha);
			}
			if (this.mapItem2.transform.Find("itemMapB1_2")) {
				var alpha = 0.7f;
				var mat = GameObject.Find("mapB1_2").renderer.material;
				var color = mat.color;
				GameObject.Find("mapB1_2").renderer.material.color = color = mat.color = new Color(color.r, color.g, color.b, alpha);
			}
			if (this.mapItem2.transform.Find("itemMapC1_2")) {
				var alpha = 0.7f;
				var mat = GameObject.Find("mapC1_2").renderer.material;
				var color = mat.color;
				GameObject.Find("mapC1_2").renderer.material.color = color = mat.color = new Color(color.r, color.g, color.b, alpha);
			}
			Destroy(this.mapItem2);
		}
		if (!setActive[2] && this.mapItem3) {
			if (this.mapItem3.transform.Find("itemMapA1_3")) {
				var alpha = 0.7f;
				var mat = GameObject.Find("mapA1_3").renderer.material;
				var color = mat.color;
				GameObject.Find("mapA1_3").renderer.material.color = color = mat.color = new Color(color.r, color.g, color.b, alpha);
			}
			if (this.mapItem3.transform.Find("itemMapB1_3")) {
				var alpha = 0.7f;
				var mat = GameObject.Find("mapB1_3").renderer.material;
				var color = mat.color;
				GameObject.Find("mapB1_3").renderer.material.color = color = mat.color = new Color(color.r, color.g, color.b, alpha);
			}
			if (this.mapItem3.transform.Find("itemMapC1_3")) {
				var alpha = 0.7f;
				var mat = GameObject.Find("mapC1_3").renderer.material;
				var color = mat.color;
				GameObject.Find("mapC1_3").renderer.material.color = color = mat.color = new Color(color.r, color.g, color.b, alpha);
			}
			Destroy(this.mapItem3);
		}
		if (!setActive[3] && this.mapItem4) {
			// mapItem4 has only a B child to check, and mapItem5 has none, so it is simply
			// destroyed.
			if (this.mapItem4.transform.Find("itemMapB1_4")) {
				var alpha = 0.7f;
				var mat = GameObject.Find("mapB1_4").renderer.material;
				var color = mat.color;
				GameObject.Find("mapB1_4").renderer.material.color = color = mat.color = new Color(color.r, color.g, color.b, alpha);
			}
			Destroy(this.mapItem4);
		}
		if (!setActive[4] && this.mapItem5) {
			Destroy(this.mapItem5);
		}
	}
	
	public virtual void Main() {}
}
