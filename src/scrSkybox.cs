/*
 * Spins the object about its local Y axis and rocks it back and forth on X, both driven by time.
 */
using UnityEngine;

[System.Serializable]
public class scrSkybox : MonoBehaviour {
    public float rotSpeed;

    public void FixedUpdate() {
        transform.localEulerAngles = new Vector3(
            transform.localEulerAngles.x,
            transform.localEulerAngles.y + Time.deltaTime * rotSpeed,
            transform.localEulerAngles.z
        );
        // X swings from -15 to 15 and back, 30 seconds each way, replacing the X written above.
        transform.localEulerAngles = new Vector3(
            (-15 + Mathf.PingPong(Time.time, 30)),
            transform.localEulerAngles.y,
            transform.localEulerAngles.z
        );
    }
}
