using UnityEngine;

[System.Serializable]
public class scrGradientCamera : MonoBehaviour {

    public Color topColor = Color.blue;
    public Color bottomColor = Color.white;
    public int gradientLayer = 7;
    private GameObject gradientCamObj;
    private Camera gradientCam;
    private Material mat;
    private GameObject gradientPlane;

	public virtual void Start () {
	}

	public virtual void SetGradient() {
	}
}
