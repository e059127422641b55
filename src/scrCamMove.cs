[System.Serializable]
public class scrCamMove : UnityEngine.MonoBehaviour {
    public float x;
    public float y;
    public float xSpeed;
    public float ySpeed;

    public virtual void LateUpdate() {
        // Speeds scale by 30 so values are per frame at 30 frames per second.
        if (UnityEngine.Input.GetKey("up")) {
            transform.Translate((new UnityEngine.Vector3(0, 0 , ySpeed)) * (UnityEngine.Time.deltaTime) * 30);
        }
        if (UnityEngine.Input.GetKey("down")) {
            transform.Translate((new UnityEngine.Vector3(0, 0 , -ySpeed)) * (UnityEngine.Time.deltaTime) * 30);
        }
    }

    public virtual void Main() {
    }
}
