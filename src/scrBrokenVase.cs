[System.Serializable]
public class scrBrokenVase : UnityEngine.MonoBehaviour {
    public int attackPhase = 0;
    public UnityEngine.GameObject dustStrike;
    public UnityEngine.GameObject spiders;
    public UnityEngine.GameObject brokenVase;
    public UnityEngine.GameObject wholeVase;

    public virtual void Update() {
        AIRoutine();
    }

    public virtual void AIRoutine() {
        if (attackPhase == -1) {
            int loopCount = 0;
            foreach (UnityEngine.Renderer temp in brokenVase.transform.GetComponentsInChildren(typeof(UnityEngine.Renderer))) {
                loopCount = 0;
                for (; loopCount < temp.materials.Length; loopCount++) {
                    // Alpha drops by 0.03 per 30 fps frame, about 0.9 per second, so a fully
                    // opaque shard vanishes in roughly 1.1 seconds. The first material to reach
                    // zero destroys the object and ends the pass.
                    float temp2 = temp.materials[loopCount].color.a - ((0.03f * UnityEngine.Time.deltaTime) * 30);
                    UnityEngine.Color temp3 = temp.materials[loopCount].color;
                    temp3.a = temp2;
                    temp.materials[loopCount].color = temp3;
                    if (!(temp.materials[loopCount].color.a > 0)) {
                        UnityEngine.MonoBehaviour.Destroy(this.gameObject);
                        return;
                    }
                }
                float temp5 = temp.transform.position.y - ((0.013f * UnityEngine.Time.deltaTime) * 30);
                UnityEngine.Vector3 temp6 = temp.transform.position;
                temp6.y = temp5;
                temp.transform.position = temp6;
                // Besides sinking, each shard is pushed outward from the vase centre by a tenth of
                // its current offset per 30 fps frame, so shards farther out drift faster.
                temp.transform.position = temp.transform.position + ((temp.transform.position - transform.position) * 0.1f) * (UnityEngine.Time.deltaTime) * 30;
            }
        }
    }

    public virtual void Break() {
        attackPhase = -1;
        UnityEngine.GameObject temp = ((UnityEngine.GameObject)(UnityEngine.MonoBehaviour.Instantiate(dustStrike, this.transform.position - new UnityEngine.Vector3(0, 0.1f, 0), this.transform.rotation)));
        UnityEngine.MonoBehaviour.Destroy(wholeVase);
        brokenVase.active = true;
        audio.Play();
        if (((bool)(spiders))) {
            spiders.active = true;
            // Reparenting the spiders to the vase's parent keeps them alive when this object is
            // later destroyed.
            spiders.transform.parent = transform.parent;
        }
    }

    public virtual void Main() {
    }
}
