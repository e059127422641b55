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

	// The sky is a plane on its own layer, coloured from bottomColor at its foot to topColor at its
	// top, drawn behind the scene by a camera that sees only that layer.
	public virtual void Start () {
		gradientCamObj = new GameObject("GradientCamera");
		gradientCam = (Camera)gradientCamObj.AddComponent(typeof(Camera));
		gradientCam.depth = camera.depth - 1;
		gradientCam.cullingMask = 1 << gradientLayer;
		gradientCam.orthographic = true;
		gradientCam.orthographicSize = 1;
		camera.cullingMask &= ~(1 << gradientLayer);
		camera.clearFlags = CameraClearFlags.Depth;

		Mesh mesh = new Mesh();
		mesh.vertices = new Vector3[] {new Vector3(-2, -1, 0), new Vector3(2, -1, 0), new Vector3(-2, 1, 0), new Vector3(2, 1, 0)};
		mesh.triangles = new int[] {0, 2, 1, 2, 3, 1};
		gradientPlane = new GameObject("GradientPlane");
		gradientPlane.layer = gradientLayer;
		gradientPlane.transform.parent = gradientCamObj.transform;
		gradientPlane.transform.localPosition = new Vector3(0, 0, 1);
		((MeshFilter)gradientPlane.AddComponent(typeof(MeshFilter))).mesh = mesh;
		mat = new Material(Shader.Find("Particles/Alpha Blended"));
		((MeshRenderer)gradientPlane.AddComponent(typeof(MeshRenderer))).material = mat;
		SetGradient();
	}

	public virtual void SetGradient() {
		((MeshFilter)gradientPlane.GetComponent(typeof(MeshFilter))).mesh.colors = new Color[] {bottomColor, bottomColor, topColor, topColor};
	}
}
