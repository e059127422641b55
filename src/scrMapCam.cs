/*
 * Each frame, eases the attached camera toward one of two framings chosen by camType, which a
 * mouse click or AButton press flips between 0 and 1.
 */
using UnityEngine;

[System.Serializable]
public class scrMapCam : MonoBehaviour {

	public float camType;
	public GameObject playerObj;
	
	public GameObject mapObj;
	public GameObject mapCenterObj;

	public virtual void Start() {
		camera.transparencySortMode = TransparencySortMode.Orthographic;
	}

	public virtual void Update() {
		if (Input.GetMouseButtonDown(0)) camType = 1 - camType;
		if (Input.GetButtonDown("AButton")) camType = 1 - camType;
		
		// マップ全体
		if (camType == 0 && mapCenterObj) {
			// The two offsets sum to (0,0,300), so the target is a third of mapCenterObj's
			// position pulled back 300 on z; each Lerp closes 30% of the gap per frame.
			var camPosition = mapCenterObj.transform.position / 3 - new Vector3(-15,4,292) - new Vector3(15,-4,8);
			transform.position = Vector3.Lerp(transform.position, camPosition+new Vector3(-9,7,9), 0.3f);
			camera.orthographicSize = Mathf.Lerp (camera.orthographicSize, 3.75f, 0.3f);
		}
		
		// マップピンポイント
		if (camType == 1) {
			transform.position = Vector3.Lerp(transform.position, mapObj.transform.position + new Vector3(-12, 8, 5), 0.3f);
			camera.orthographicSize = Mathf.Lerp(camera.orthographicSize, 14, 0.3f);
		}
	}
	
	public virtual void Main() {}
}
