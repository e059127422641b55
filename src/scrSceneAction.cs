/*
 * Holds five scene object slots and a timer; Start adds the five timer fields of sceneObj1's
 * scrCutsceneEvent into sceneTimer, and Update calls DoScene every frame while sceneActive is set.
 */
using UnityEngine;


[System.Serializable]
public class scrSceneAction : MonoBehaviour {
	
	public int cutsceneID;
	public float sceneTimer;
	public bool sceneActive;
	public GameObject sceneObj1;
	public GameObject sceneObj2;
	public GameObject sceneObj3;
	public GameObject sceneObj4;
	public GameObject sceneObj5;
	
public void  Start (){
	// Only sceneObj1 contributes, and its timers add to any value already set, e.g. 2 plus timers
	// 1, 1, 0, 0, 0 gives 4.
	if(sceneObj1) {
		sceneTimer += ((scrCutsceneEvent)sceneObj1.GetComponent(typeof(scrCutsceneEvent))).sceneTimer1;
		sceneTimer += ((scrCutsceneEvent)sceneObj1.GetComponent(typeof(scrCutsceneEvent))).sceneTimer2;
		sceneTimer += ((scrCutsceneEvent)sceneObj1.GetComponent(typeof(scrCutsceneEvent))).sceneTimer3;
		sceneTimer += ((scrCutsceneEvent)sceneObj1.GetComponent(typeof(scrCutsceneEvent))).sceneTimer4;
		sceneTimer += ((scrCutsceneEvent)sceneObj1.GetComponent(typeof(scrCutsceneEvent))).sceneTimer5;
	}
}



// Update is called once per frame
public void  Update (){
	if(sceneActive) DoScene();
}

public void  DoScene (){
}
}
