/*
 * Fades a prop's first two materials in while the player is within 1 unit and out otherwise. For
 * propType 1 it also faces the player and moves to keep some distance from them near where it
 * started.
 */
using UnityEngine;

[System.Serializable]
public class scrGhostProp : MonoBehaviour {
	public GameObject playerChar;
	public int propType;
	public Vector3 moveDir;
	public Vector3 playerPos;
	public Vector3 targetPos;
	public Vector3 startPos;

	public virtual void Start () {
		// Places the first facing target a tenth of a unit ahead, so the first LookAt keeps the
		// starting direction.
		targetPos = transform.position + (transform.rotation * new Vector3(0, 0, 0.1f));
		startPos = transform.position;
	}
	public virtual void LateUpdate () {
		if (playerChar == null)
			playerChar = GameObject.FindWithTag("Player");
		playerPos = playerChar.transform.position;
		playerPos.y = transform.position.y;
		//Alpha Fade logic
		if (Vector3.Distance(transform.position, playerChar.transform.position) <= 1) {
			// Alpha rises by 0.6 per second (0.02 × 30) until it reaches 0.5. Only material 0's
			// alpha is tested, and material 1 changes along with it.
			if (renderer.materials[0].color.a < 0.5f) {
				Color tempCol;
				float tempAlpha;
				tempAlpha = renderer.materials[0].color.a + (0.02f * Time.deltaTime * 30);
				tempCol = renderer.materials[0].color;
				tempCol.a = tempAlpha;
				renderer.materials[0].color = tempCol;

				tempAlpha = renderer.materials[1].color.a + (0.02f * Time.deltaTime * 30);
				tempCol = renderer.materials[1].color;
				tempCol.a = tempAlpha;
				renderer.materials[1].color = tempCol;
			}
		} else {
			if (renderer.materials[0].color.a > 0) {
				Color tempCol;
				float tempAlpha;
				tempAlpha = renderer.materials[0].color.a - (0.02f * Time.deltaTime * 30);
				tempCol = renderer.materials[0].color;
				tempCol.a = tempAlpha;
				renderer.materials[0].color = tempCol;

				tempAlpha = renderer.materials[1].color.a - (0.02f * Time.deltaTime * 30);
				tempCol = renderer.materials[1].color;
				tempCol.a = tempAlpha;
				renderer.materials[1].color = tempCol;
			}
		}
		if (propType == 1) {
			moveDir.x = 0;
			moveDir.y = 0;
			// Within 2.5 units of its start, the prop backs away if the player is closer than 1.1
			// and creeps forward between 1.3 and 1.8. In the 1.1–1.3 band it keeps its last speed.
			// Beyond 2.5 units it eases to a stop.
			if (Vector3.Distance(transform.position, startPos) < 2.5f) {
				if (Vector3.Distance(transform.position, playerPos) < 1.1f)
					moveDir.z = Mathf.Lerp(moveDir.z, -1, Time.deltaTime * 3);
				else if (Vector3.Distance(transform.position, playerPos) > 1.3f && Vector3.Distance(transform.position, playerPos) < 1.8f)
					moveDir.z = Mathf.Lerp(moveDir.z, 0.5f, Time.deltaTime * 2);
			} else
				moveDir.z = Mathf.Lerp(moveDir.z, 0, Time.deltaTime * 3);

			targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime * 3);
			targetPos.y = transform.position.y;
			transform.LookAt(targetPos);
			transform.Translate( moveDir * 0.01f * Time.deltaTime * 30 );
		}
	}
}
