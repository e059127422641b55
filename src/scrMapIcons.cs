/*
 * Saves and restores the discovered state of up to 30 map icons. CheckIcons reads each slot's
 * scrMapIcon.hasChecked into a 30-entry array, and DoIcons writes such an array back. An array
 * taken from CheckIcons and later passed to DoIcons therefore marks the same icons as discovered
 * again. Slot N always pairs with array index N-1, and both methods skip empty or destroyed slots.
 */
using UnityEngine;

[System.Serializable]
public class scrMapIcons : MonoBehaviour  {
	/// <summary>
	/// Each assigned slot must hold an object carrying a scrMapIcon component. Both methods cast
	/// GetComponent's result and read or write hasChecked on it without a null check.
	/// </summary>
	public GameObject iconObj1;
	public GameObject iconObj2;
	public GameObject iconObj3;
	public GameObject iconObj4;
	public GameObject iconObj5;
	public GameObject iconObj6;
	public GameObject iconObj7;
	public GameObject iconObj8;
	public GameObject iconObj9;
	public GameObject iconObj10;
	public GameObject iconObj11;
	public GameObject iconObj12;
	public GameObject iconObj13;
	public GameObject iconObj14;
	public GameObject iconObj15;
	public GameObject iconObj16;
	public GameObject iconObj17;
	public GameObject iconObj18;
	public GameObject iconObj19;
	public GameObject iconObj20;
	public GameObject iconObj21;
	public GameObject iconObj22;
	public GameObject iconObj23;
	public GameObject iconObj24;
	public GameObject iconObj25;
	public GameObject iconObj26;
	public GameObject iconObj27;
	public GameObject iconObj28;
	public GameObject iconObj29;
	public GameObject iconObj30;
	/// <summary>
	/// Returns the discovered flags in slot order; the result always has 30 entries however many
	/// slots are filled.
	/// </summary>
	public virtual bool[] CheckIcons () {
		// Entries start false, so a slot that is unassigned, or whose icon has destroyed itself,
		// reports undiscovered.
		bool[] iconArray = new bool[30];
		// The bool cast is Unity's existence test, which is false for both a missing reference and
		// a destroyed object.
		if ((bool)iconObj1) {
			iconArray[0] = ((scrMapIcon)iconObj1.GetComponent(typeof(scrMapIcon))).hasChecked;
		}
		if ((bool)iconObj2) {
			iconArray[1] = ((scrMapIcon)iconObj2.GetComponent(typeof(scrMapIcon))).hasChecked;
		}
		if ((bool)iconObj3) {
			iconArray[2] = ((scrMapIcon)iconObj3.GetComponent(typeof(scrMapIcon))).hasChecked;
		}
		if ((bool)iconObj4) {
			iconArray[3] = ((scrMapIcon)iconObj4.GetComponent(typeof(scrMapIcon))).hasChecked;
		}
		if ((bool)iconObj5) {
			iconArray[4] = ((scrMapIcon)iconObj5.GetComponent(typeof(scrMapIcon))).hasChecked;
		}
		if ((bool)iconObj6) {
			iconArray[5] = ((scrMapIcon)iconObj6.GetComponent(typeof(scrMapIcon))).hasChecked;
		}
		if ((bool)iconObj7) {
			iconArray[6] = ((scrMapIcon)iconObj7.GetComponent(typeof(scrMapIcon))).hasChecked;
		}
		if ((bool)iconObj8) {
			iconArray[7] = ((scrMapIcon)iconObj8.GetComponent(typeof(scrMapIcon))).hasChecked;
		}
		if ((bool)iconObj9) {
			iconArray[8] = ((scrMapIcon)iconObj9.GetComponent(typeof(scrMapIcon))).hasChecked;
		}
		if ((bool)iconObj10) {
			iconArray[9] = ((scrMapIcon)iconObj10.GetComponent(typeof(scrMapIcon))).hasChecked;
		}
		if ((bool)iconObj11) {
			iconArray[10] = ((scrMapIcon)iconObj11.GetComponent(typeof(scrMapIcon))).hasChecked;
		}
		if ((bool)iconObj12) {
			iconArray[11] = ((scrMapIcon)iconObj12.GetComponent(typeof(scrMapIcon))).hasChecked;
		}
		if ((bool)iconObj13) {
			iconArray[12] = ((scrMapIcon)iconObj13.GetComponent(typeof(scrMapIcon))).hasChecked;
		}
		if ((bool)iconObj14) {
			iconArray[13] = ((scrMapIcon)iconObj14.GetComponent(typeof(scrMapIcon))).hasChecked;
		}
		if ((bool)iconObj15) {
			iconArray[14] = ((scrMapIcon)iconObj15.GetComponent(typeof(scrMapIcon))).hasChecked;
		}
		if ((bool)iconObj16) {
			iconArray[15] = ((scrMapIcon)iconObj16.GetComponent(typeof(scrMapIcon))).hasChecked;
		}
		if ((bool)iconObj17) {
			iconArray[16] = ((scrMapIcon)iconObj17.GetComponent(typeof(scrMapIcon))).hasChecked;
		}
		if ((bool)iconObj18) {
			iconArray[17] = ((scrMapIcon)iconObj18.GetComponent(typeof(scrMapIcon))).hasChecked;
		}
		if ((bool)iconObj19) {
			iconArray[18] = ((scrMapIcon)iconObj19.GetComponent(typeof(scrMapIcon))).hasChecked;
		}
		if ((bool)iconObj20) {
			iconArray[19] = ((scrMapIcon)iconObj20.GetComponent(typeof(scrMapIcon))).hasChecked;
		}
		if ((bool)iconObj21) {
			iconArray[20] = ((scrMapIcon)iconObj21.GetComponent(typeof(scrMapIcon))).hasChecked;
		}
		if ((bool)iconObj22) {
			iconArray[21] = ((scrMapIcon)iconObj22.GetComponent(typeof(scrMapIcon))).hasChecked;
		}
		if ((bool)iconObj23) {
			iconArray[22] = ((scrMapIcon)iconObj23.GetComponent(typeof(scrMapIcon))).hasChecked;
		}
		if ((bool)iconObj24) {
			iconArray[23] = ((scrMapIcon)iconObj24.GetComponent(typeof(scrMapIcon))).hasChecked;
		}
		if ((bool)iconObj25) {
			iconArray[24] = ((scrMapIcon)iconObj25.GetComponent(typeof(scrMapIcon))).hasChecked;
		}
		if ((bool)iconObj26) {
			iconArray[25] = ((scrMapIcon)iconObj26.GetComponent(typeof(scrMapIcon))).hasChecked;
		}
		if ((bool)iconObj27) {
			iconArray[26] = ((scrMapIcon)iconObj27.GetComponent(typeof(scrMapIcon))).hasChecked;
		}
		if ((bool)iconObj28) {
			iconArray[27] = ((scrMapIcon)iconObj28.GetComponent(typeof(scrMapIcon))).hasChecked;
		}
		if ((bool)iconObj29) {
			iconArray[28] = ((scrMapIcon)iconObj29.GetComponent(typeof(scrMapIcon))).hasChecked;
		}
		if ((bool)iconObj30) {
			iconArray[29] = ((scrMapIcon)iconObj30.GetComponent(typeof(scrMapIcon))).hasChecked;
		}
		// Example: if only slots 1 and 3 are filled and only icon 3 was discovered, the array is
		// true at index 2 and false everywhere else.
		return iconArray;
	}
	/// <summary>
	/// Restores discovered flags from an array laid out as CheckIcons returns it; the entry for an
	/// empty or destroyed slot is ignored.
	/// </summary>
	public virtual void DoIcons (bool[] iconArray) {
	// An empty array leaves every icon unchanged. A non-empty one must reach index N-1 for every
	// filled slot N, since entries are read without bounds checks. A full 30-entry array always
	// satisfies this.
	if (iconArray.Length <= 0) {
		return;
	}
	// Writing false marks an icon undiscovered again, so its next approach within checkDist counts
	// as a new discovery.
	if ((bool)iconObj1) {
		((scrMapIcon)iconObj1.GetComponent(typeof(scrMapIcon))).hasChecked = iconArray[0];
	}
	if ((bool)iconObj2) {
		((scrMapIcon)iconObj2.GetComponent(typeof(scrMapIcon))).hasChecked = iconArray[1];
	}
	if ((bool)iconObj3) {
		((scrMapIcon)iconObj3.GetComponent(typeof(scrMapIcon))).hasChecked = iconArray[2];
	}
	if ((bool)iconObj4) {
		((scrMapIcon)iconObj4.GetComponent(typeof(scrMapIcon))).hasChecked = iconArray[3];
	}
	if ((bool)iconObj5) {
		((scrMapIcon)iconObj5.GetComponent(typeof(scrMapIcon))).hasChecked = iconArray[4];
	}
	if ((bool)iconObj6) {
		((scrMapIcon)iconObj6.GetComponent(typeof(scrMapIcon))).hasChecked = iconArray[5];
	}
	if ((bool)iconObj7) {
		((scrMapIcon)iconObj7.GetComponent(typeof(scrMapIcon))).hasChecked = iconArray[6];
	}
	if ((bool)iconObj8) {
		((scrMapIcon)iconObj8.GetComponent(typeof(scrMapIcon))).hasChecked = iconArray[7];
	}
	if ((bool)iconObj9) {
		((scrMapIcon)iconObj9.GetComponent(typeof(scrMapIcon))).hasChecked = iconArray[8];
	}
	if ((bool)iconObj10) {
		((scrMapIcon)iconObj10.GetComponent(typeof(scrMapIcon))).hasChecked = iconArray[9];
	}
	if ((bool)iconObj11) {
		((scrMapIcon)iconObj11.GetComponent(typeof(scrMapIcon))).hasChecked = iconArray[10];
	}
	if ((bool)iconObj12) {
		((scrMapIcon)iconObj12.GetComponent(typeof(scrMapIcon))).hasChecked = iconArray[11];
	}
	if ((bool)iconObj13) {
		((scrMapIcon)iconObj13.GetComponent(typeof(scrMapIcon))).hasChecked = iconArray[12];
	}
	if ((bool)iconObj14) {
		((scrMapIcon)iconObj14.GetComponent(typeof(scrMapIcon))).hasChecked = iconArray[13];
	}
	if ((bool)iconObj15) {
		((scrMapIcon)iconObj15.GetComponent(typeof(scrMapIcon))).hasChecked = iconArray[14];
	}
	if ((bool)iconObj16) {
		((scrMapIcon)iconObj16.GetComponent(typeof(scrMapIcon))).hasChecked = iconArray[15];
	}
	if ((bool)iconObj17) {
		((scrMapIcon)iconObj17.GetComponent(typeof(scrMapIcon))).hasChecked = iconArray[16];
	}
	if ((bool)iconObj18) {
		((scrMapIcon)iconObj18.GetComponent(typeof(scrMapIcon))).hasChecked = iconArray[17];
	}
	if ((bool)iconObj19) {
		((scrMapIcon)iconObj19.GetComponent(typeof(scrMapIcon))).hasChecked = iconArray[18];
	}
	if ((bool)iconObj20) {
		((scrMapIcon)iconObj20.GetComponent(typeof(scrMapIcon))).hasChecked = iconArray[19];
	}
	if ((bool)iconObj21) {
		((scrMapIcon)iconObj21.GetComponent(typeof(scrMapIcon))).hasChecked = iconArray[20];
	}
	if ((bool)iconObj22) {
		((scrMapIcon)iconObj22.GetComponent(typeof(scrMapIcon))).hasChecked = iconArray[21];
	}
	if ((bool)iconObj23) {
		((scrMapIcon)iconObj23.GetComponent(typeof(scrMapIcon))).hasChecked = iconArray[22];
	}
	if ((bool)iconObj24) {
		((scrMapIcon)iconObj24.GetComponent(typeof(scrMapIcon))).hasChecked = iconArray[23];
	}
	if ((bool)iconObj25) {
		((scrMapIcon)iconObj25.GetComponent(typeof(scrMapIcon))).hasChecked = iconArray[24];
	}
	if ((bool)iconObj26) {
		((scrMapIcon)iconObj26.GetComponent(typeof(scrMapIcon))).hasChecked = iconArray[25];
	}
	if ((bool)iconObj27) {
		((scrMapIcon)iconObj27.GetComponent(typeof(scrMapIcon))).hasChecked = iconArray[26];
	}
	if ((bool)iconObj28) {
		((scrMapIcon)iconObj28.GetComponent(typeof(scrMapIcon))).hasChecked = iconArray[27];
	}
	if ((bool)iconObj29) {
		((scrMapIcon)iconObj29.GetComponent(typeof(scrMapIcon))).hasChecked = iconArray[28];
	}
	if ((bool)iconObj30) {
		((scrMapIcon)iconObj30.GetComponent(typeof(scrMapIcon))).hasChecked = iconArray[29];
	}
	}
}
