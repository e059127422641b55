/*
 * Streams five palace mesh scenes into the running level, in an order chosen by where the player
 * stands. Update waits until the player is within 0.2 units of a fixed point, then picks one of
 * five order tables from the nearest matching save position. It sets loadPhase to 0 and starts the
 * chain. NewLoad and the LoadPalacePart coroutine then call each other, loading one part per phase
 * until phase 4 is done. The shared state is loadPhase, meshOrder, the async handles and meshDone.
 */
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using UnityEngine;
using System;
using UnityScript.Lang;

[Serializable]
public class scrMeshLoad : MonoBehaviour
{
	public AsyncOperation async1;
	public AsyncOperation async2;
	public AsyncOperation async3;
	public AsyncOperation async4;
	public AsyncOperation async5;

	/// <summary>
	/// Each flag is set when its part finishes loading: part 1 sets index 0, and so on up to part 5
	/// at index 4.
	/// </summary>
	public bool[] meshDone = new bool[5];

	public int meshOrder;
	public int loadPhase;
	
	/// <summary>
	/// Each table lists the part numbers, 1 to 5, to load at phases 0 to 4. Any other value loads
	/// nothing, but its phase is still used up.
	/// </summary>
	public int[] meshOrder1 = new int[5];
	public int[] meshOrder2 = new int[5];
	public int[] meshOrder3 = new int[5];
	public int[] meshOrder4 = new int[5];
	public int[] meshOrder5 = new int[5];

	public Vector3[] savePos = new Vector3[10];

	public virtual void Start ()
	{
	}

	public virtual void Update ()
	{
		// The search only runs while nothing has been chosen. Later checks overwrite earlier ones,
		// so if the player is near both savePos[0] and savePos[9], meshOrder ends as 5.
		if (loadPhase == -1 && meshOrder == 0) {
			Transform player = GameObject.FindWithTag("Player").transform;
			if (Vector3.Distance(player.position,new Vector3(-12.5f,0.8f,-21.5f)) < 0.2f) {
				if (Vector3.Distance(player.position,savePos[0]) < 5) meshOrder = 1;
				if (Vector3.Distance(player.position,savePos[1]) < 3) meshOrder = 1;
				if (Vector3.Distance(player.position,savePos[2]) < 3) meshOrder = 2;
				if (Vector3.Distance(player.position,savePos[3]) < 3) meshOrder = 2;
				if (Vector3.Distance(player.position,savePos[4]) < 3) meshOrder = 3;
				if (Vector3.Distance(player.position,savePos[5]) < 3) meshOrder = 3;
				if (Vector3.Distance(player.position,savePos[6]) < 3) meshOrder = 3;
				if (Vector3.Distance(player.position,savePos[7]) < 3) meshOrder = 4;
				if (Vector3.Distance(player.position,savePos[8]) < 3) meshOrder = 4;
				if (Vector3.Distance(player.position,savePos[9]) < 3) meshOrder = 5;
			}		
		}
		
		// Moves loadPhase from -1 to 0, so this block and the search above run only once.
		if (loadPhase == -1 && meshOrder != 0) {
			loadPhase = loadPhase + 1;
			NewLoad();
		}	
		
	}
	
	public virtual void NewLoad()
	{
		// Ends the chain after phase 4, so exactly five parts are attempted.
		if (loadPhase > 4) return;
		if (meshOrder == 1) StartCoroutine(LoadPalacePart(meshOrder1[loadPhase]));
		if (meshOrder == 2) StartCoroutine(LoadPalacePart(meshOrder2[loadPhase]));
		if (meshOrder == 3) StartCoroutine(LoadPalacePart(meshOrder3[loadPhase]));
		if (meshOrder == 4) StartCoroutine(LoadPalacePart(meshOrder4[loadPhase]));
		if (meshOrder == 5) StartCoroutine(LoadPalacePart(meshOrder5[loadPhase]));
	}
	
	public virtual IEnumerator LoadPalacePart(int meshPart)
	{
		if (meshPart == 1) {
			async1 = Application.LoadLevelAdditiveAsync("MalebolgiaPalaceMeshExt");
			yield return async1;
			meshDone[0] = true;
		}
		
		if (meshPart == 2) {
			async2 = Application.LoadLevelAdditiveAsync("MalebolgiaPalaceMeshIntA");
			yield return async2;
			meshDone[1] = true;
		}
	
		if (meshPart == 3) {
			async3 = Application.LoadLevelAdditiveAsync("MalebolgiaPalaceMeshIntB");
			yield return async3;
			meshDone[2] = true;
		}

		if (meshPart == 4) {
			async4 = Application.LoadLevelAdditiveAsync("MalebolgiaPalaceMeshIntD");
			yield return async4;
			meshDone[3] = true;
		}		
		
		if (meshPart == 5) {
			async5 = Application.LoadLevelAdditiveAsync("MalebolgiaPalaceMeshCeil");
			yield return async5;
			meshDone[4] = true;
		}
		
		// Advances only after the awaited load completes. For example, if meshOrder2 is {3,1,...},
		// phase 0 loads IntB and sets meshDone[2], then phase 1 loads Ext.
		loadPhase = loadPhase + 1;
		NewLoad();
	}
	
	/// <summary>
	/// Unity holds a load at about 0.9 progress while scene activation is off, so passing 0.8 means
	/// the load is waiting to activate.
	/// </summary>
	public virtual void UpdateLoad()
	{
        // If the background load is ready
        if (async2 != null && async2.progress > 0.8f)
        {
            // When the load is ready, make the scene activate
            async2.allowSceneActivation = true;
		}
		
		if (async3 != null && async3.progress > 0.8f)
        {
            async3.allowSceneActivation = true;
		}
		
		if (async4 != null && async4.progress > 0.8f)
        {
            async4.allowSceneActivation = true;
		}		
	}

	public virtual void Main() { }
}
