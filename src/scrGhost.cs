/*
 * Turns a ghost toward the player during a conversation and advances the dialogue on a left click
 * or the A button. StartRead and StopRead set isReading, reset the turn timer and send a 1 or 0
 * flag with ghostID to the TextController's ghostTalk. MoreTalk advances the text until
 * talkProgress reaches talkLim, then ends the talk and clears the player's lock-on.
 */
using UnityEngine;

[System.Serializable]
public class scrGhost : MonoBehaviour {
	public bool isReading;
	public int ghostID;
	public GameObject playerChar;
	public Vector3 playerPos;
	public float attackTimer;
	public GameObject textObj;
	public int talkProgress = 0;
	public int talkLim;
	
	public AudioClip talkVFX1;
	public AudioClip talkVFX2;
	public AudioClip talkVFX3;

	public virtual void Start () {
		textObj = GameObject.Find("TextController");
	}
	
	public virtual void Update () {
		if (playerChar == null)
			playerChar = GameObject.FindWithTag("Player");
		else{
			if (isReading == true){
				playerPos = playerChar.transform.position;
				// Brings the target down to the ghost's own height so it turns only about the
				// vertical axis.
				playerPos.y = transform.position.y;
				if (attackTimer < 10)
					attackTimer += (0.1f * Time.deltaTime * 30);
				transform.LookAt( Vector3.Lerp(transform.position + (transform.rotation * new Vector3(0, 0, 5)), playerPos, attackTimer));
				if (Input.GetMouseButtonDown(0))
					MoreTalk();
				if (Input.GetButtonDown("AButton"))
					MoreTalk();
			} else {
				talkProgress = 0;
			}
		}
	}

	public virtual void OnDestroy () {
		if (isReading == true)
			StopRead();
	}

	public virtual void MoreTalk() {
		if (talkProgress < talkLim) {
			talkProgress++;
			textObj.GetComponent<scrTextController>().MoreTalk();
		} else {
			StopRead();
			playerChar.GetComponent<scrCrusader>().lockonTarget = null;
		}
	}

	//Condenses the core lines we use to start and stop reading
	public virtual void StartRead(){
		isReading = true;
		attackTimer = 0;
		textObj.GetComponent<scrTextController>().ghostTalk = new Vector2(1, ghostID);
	}
	public virtual void StopRead() {
		isReading = false;
		attackTimer = 0;
		textObj.GetComponent<scrTextController>().ghostTalk = new Vector2(0, ghostID);
	}
}
