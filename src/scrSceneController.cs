/*
 * Captures and restores a Vector3 scene state for up to nine linked objects. CheckScene reads the
 * currentScene of the scrSceneEvent component on each assigned object into an array, logging every
 * slot. DoScene pushes an array's entries back through UpdateScene on the matching objects. Fields
 * sceneObj1 to sceneObj9 map to indexes 0 to 8 in both methods, so an array from CheckScene can be
 * passed straight to DoScene.
 */
using UnityEngine;
using System;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public class scrSceneController : MonoBehaviour
{
	/// <summary>
	/// Each assigned object must carry a scrSceneEvent component, or the cast result is null and
	/// reading or calling on it throws.
	/// </summary>
	public GameObject sceneObj1;
	public GameObject sceneObj2;
	public GameObject sceneObj3;
	public GameObject sceneObj4;
	public GameObject sceneObj5;
	public GameObject sceneObj6;
	public GameObject sceneObj7;
	public GameObject sceneObj8;
	public GameObject sceneObj9;
	public virtual Vector3[] CheckScene () {
		// The array has ten slots but only indexes 0 to 8 are filled, so index 9 stays
		// Vector3.zero and DoScene never reads it.
		Vector3[] scenes = new Vector3[10];
		// Unity's bool conversion on a GameObject is false for both null and destroyed objects.
		if (sceneObj1)
		{
			scenes[0] = ((scrSceneEvent)sceneObj1.GetComponent (typeof(scrSceneEvent))).currentScene;
		}
		else
		{
			// Zero marks an empty slot, so a real currentScene of (0,0,0) is also treated as empty
			// and not restored by DoScene.
			scenes[0] = Vector3.zero;
		}
		Debug.Log(scenes[0]);
		if (sceneObj2)
		{
			scenes[1] = ((scrSceneEvent)sceneObj2.GetComponent (typeof(scrSceneEvent))).currentScene;
		}
		else
		{
			scenes[1] = Vector3.zero;
		}
		Debug.Log(scenes[1]);
		if (sceneObj3)
		{
			scenes[2] = ((scrSceneEvent)sceneObj3.GetComponent (typeof(scrSceneEvent))).currentScene;
		}
		else
		{
			scenes[2] = Vector3.zero;
		}
		Debug.Log(scenes[2]);
		if (sceneObj4)
		{
			scenes[3] = ((scrSceneEvent)sceneObj4.GetComponent (typeof(scrSceneEvent))).currentScene;
		}
		else
		{
			scenes[3] = Vector3.zero;
		}
		Debug.Log(scenes[3]);
		if (sceneObj5)
		{
			scenes[4] = ((scrSceneEvent)sceneObj5.GetComponent (typeof(scrSceneEvent))).currentScene;
		}
		else
		{
			scenes[4] = Vector3.zero;
		}
		Debug.Log(scenes[4]);
		if (sceneObj6)
		{
			scenes[5] = ((scrSceneEvent)sceneObj6.GetComponent (typeof(scrSceneEvent))).currentScene;
		}
		else
		{
			scenes[5] = Vector3.zero;
		}
		Debug.Log(scenes[5]);
		if (sceneObj7)
		{
			scenes[6] = ((scrSceneEvent)sceneObj7.GetComponent (typeof(scrSceneEvent))).currentScene;
		}
		else
		{
			scenes[6] = Vector3.zero;
		}
		Debug.Log(scenes[6]);
		if (sceneObj8)
		{
			scenes[7] = ((scrSceneEvent)sceneObj8.GetComponent (typeof(scrSceneEvent))).currentScene;
		}
		else
		{
			scenes[7] = Vector3.zero;
		}
		Debug.Log(scenes[7]);
		if (sceneObj9)
		{
			scenes[8] = ((scrSceneEvent)sceneObj9.GetComponent (typeof(scrSceneEvent))).currentScene;
		}
		else
		{
			scenes[8] = Vector3.zero;
		}
		Debug.Log(scenes[8]);
		return scenes;
	}

	public virtual void DoScene (Vector3[] sceneArray) {
		// Only an empty array returns early; indexing starts at 0 and reaches as far as the
		// highest assigned object.
		if (Extensions.get_length(sceneArray) <= 0) return;
		// For example, if sceneObj2 was unassigned when CheckScene ran, index 1 holds zero and
		// that object is skipped here.
		if (sceneObj1 && sceneArray[0] != Vector3.zero) ((scrSceneEvent)sceneObj1.GetComponent (typeof(scrSceneEvent))).UpdateScene (sceneArray[0]);
		if (sceneObj2 && sceneArray[1] != Vector3.zero) ((scrSceneEvent)sceneObj2.GetComponent (typeof(scrSceneEvent))).UpdateScene (sceneArray[1]);
		if (sceneObj3 && sceneArray[2] != Vector3.zero) ((scrSceneEvent)sceneObj3.GetComponent (typeof(scrSceneEvent))).UpdateScene (sceneArray[2]);
		if (sceneObj4 && sceneArray[3] != Vector3.zero) ((scrSceneEvent)sceneObj4.GetComponent (typeof(scrSceneEvent))).UpdateScene (sceneArray[3]);
		if (sceneObj5 && sceneArray[4] != Vector3.zero) ((scrSceneEvent)sceneObj5.GetComponent (typeof(scrSceneEvent))).UpdateScene (sceneArray[4]);
		if (sceneObj6 && sceneArray[5] != Vector3.zero) ((scrSceneEvent)sceneObj6.GetComponent (typeof(scrSceneEvent))).UpdateScene (sceneArray[5]);
		if (sceneObj7 && sceneArray[6] != Vector3.zero) ((scrSceneEvent)sceneObj7.GetComponent (typeof(scrSceneEvent))).UpdateScene (sceneArray[6]);
		if (sceneObj8 && sceneArray[7] != Vector3.zero) ((scrSceneEvent)sceneObj8.GetComponent (typeof(scrSceneEvent))).UpdateScene (sceneArray[7]);
		if (sceneObj9 && sceneArray[8] != Vector3.zero) ((scrSceneEvent)sceneObj9.GetComponent (typeof(scrSceneEvent))).UpdateScene (sceneArray[8]);
	}

	public virtual void Main () {
	}
}
