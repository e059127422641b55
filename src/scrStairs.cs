/*
 * Moves the object tagged Player onto otherBlock, slightly above and behind it, turned to face the
 * opposite way.
 */
using UnityEngine;

[System.Serializable]
public class scrStairs : MonoBehaviour {
    public GameObject playerChar;
    public GameObject otherBlock;

    public void DoStairs() {
        playerChar = GameObject.FindWithTag("Player");
        Vector3 targetPos = otherBlock.transform.position;
        // The offset is in the block's local frame: 0.3 up and 0.1 back along its forward axis.
        targetPos += otherBlock.transform.rotation * new Vector3(0, 0.3f, -0.1f);
        playerChar.transform.position = targetPos;
        playerChar.transform.rotation = Quaternion.Euler(0, 180, 0) * otherBlock.transform.rotation;
    }
}
