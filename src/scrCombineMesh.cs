[System.Serializable]
public class scrCombineMesh : UnityEngine.MonoBehaviour {
    public virtual void Start() {
        UnityEngine.Transform currentP = ((UnityEngine.Transform)(this.transform.parent));
        this.transform.parent = null;
        this.transform.position = UnityEngine.Vector3.zero;
        this.transform.rotation = UnityEngine.Quaternion.identity;
        UnityEngine.Component[] filters = (this.GetComponentsInChildren(typeof(UnityEngine.MeshFilter)));
        // GetComponentsInChildren also returns this object's own filter. The array is one slot
        // smaller than the filters found, and filters without a sharedMesh are skipped without
        // using a slot.
        UnityEngine.CombineInstance[] combine = new UnityEngine.CombineInstance[((filters).Length - 1)];
        int count = 0;
        for (int i = 0; i < (filters).Length; i++) {
            if (UnityScript.Lang.UnityRuntimeServices.GetProperty(filters[i], "sharedMesh") == null) {
                continue;
            }
            combine[count].mesh = ((UnityEngine.Mesh)(UnityScript.Lang.UnityRuntimeServices.GetProperty(filters[i], "sharedMesh")));
            combine[count++].transform = filters[i].transform.localToWorldMatrix;
            UnityEngine.MonoBehaviour.Destroy(filters[i].gameObject);
        }
        ((UnityEngine.MeshFilter)(this.GetComponent(typeof(UnityEngine.MeshFilter)))).mesh = new UnityEngine.Mesh();
        ((UnityEngine.MeshFilter)(this.GetComponent(typeof(UnityEngine.MeshFilter)))).mesh.CombineMeshes(combine);
        // The combined mesh gets a single material, taken from the second filter found.
        this.renderer.material = filters[1].renderer.sharedMaterial;
        this.transform.parent = currentP;
        this.transform.localPosition = UnityEngine.Vector3.zero;
        this.transform.localEulerAngles = UnityEngine.Vector3.zero;
        if (this.transform.parent.position != UnityEngine.Vector3.zero) {
            this.transform.localScale = new UnityEngine.Vector3(0.5f, 0.5f, 0.5f);
        }
    }

    public virtual void Main() {
    }
}
