/// <summary>
/// Drives two kinds of animal, chosen by animalType. With type 0 the component is a spawner: three
/// seconds after start it gathers every object tagged dove, keeps nine of them picked at random,
/// swaps those for dovePrefab copies parented to itself and destroys the rest. With type 1 the
/// object is a single dove. It loops its idle clip until the player comes within 0.6 units, then
/// turns around, flutters off and removes itself once it is 6 units away. Update moves the dove and
/// then calls Animate, which picks the clip from AIPhase.
/// </summary>
[System.Serializable]
public class scrAnimal : UnityEngine.MonoBehaviour {
    public int animalType = 0;
    public int AIPhase = 0;
    public UnityEngine.GameObject playerChar;
    public UnityEngine.GameObject dovePrefab;
    /// <summary>
    /// Holds the tagged doves still left to choose from; each pick is removed, so no dove is chosen
    /// twice.
    /// </summary>
    UnityScript.Lang.Array doveList1 = new UnityScript.Lang.Array();
    UnityScript.Lang.Array doveList2 = new UnityScript.Lang.Array();

    public virtual void Start() {
        SetAnimation();
        StartCoroutine(FindDove());
    }

    public virtual void SetAnimation() {
        // Only the dove variant has Idle and Fly clips. Both loop so CrossFade can keep them
        // running, and Fly plays at triple speed.
        if (animalType == 1) {
            UnityEngine.WrapMode wrapMode_0 = UnityEngine.WrapMode.Loop;
            this.animation["Idle"].wrapMode = wrapMode_0;
            UnityEngine.WrapMode wrapMode_1 = UnityEngine.WrapMode.Loop;
            this.animation["Fly"].wrapMode = wrapMode_1;
            this.animation["Fly"].speed = 3;
        }
    }

    public virtual System.Collections.IEnumerator FindDove() {
        if (animalType == 0) {
            // The tag search runs three seconds after Start, so only doves present by then are
            // gathered.
            yield return new UnityEngine.WaitForSeconds(3);
            foreach (UnityEngine.GameObject temp in UnityEngine.GameObject.FindGameObjectsWithTag("dove")) {
                doveList1.Push(temp);
            }
            int doveCount = 0;
            int tempRand = 0;
            UnityEngine.GameObject temp2 = null;
            // Exactly nine doves are kept, so the loop expects at least nine tagged objects. Range
            // with int bounds excludes the upper bound, so each index is valid for the shrinking
            // list.
            while (doveCount < 9) {
                tempRand = UnityEngine.Random.Range(0, doveList1.length);
                temp2 = ((UnityEngine.GameObject)(doveList1[tempRand]));
                doveList2.Push(temp2);
                doveList1.RemoveAt(tempRand);
                UnityEngine.Debug.Log(doveList1.length);
                doveCount++;
            }
            // Each chosen dove is replaced by a prefab copy at its position and rotation. The copy
            // is parented here, so it moves and is destroyed with this object.
            foreach (UnityEngine.GameObject temp3 in doveList2) {
                UnityEngine.GameObject temp = ((UnityEngine.GameObject)(UnityEngine.MonoBehaviour.Instantiate(dovePrefab, temp3.transform.position, temp3.transform.rotation)));
                temp.transform.parent = this.transform;
                UnityEngine.MonoBehaviour.Destroy(temp3);
            }
            foreach (UnityEngine.GameObject temp4 in doveList1) {
                UnityEngine.MonoBehaviour.Destroy(temp4);
            }
            doveList1.Clear();
            doveList2.Clear();
        }
    }

    public virtual void Update() {
        if (animalType == 1) {
            if (AIPhase == 0) {
                // The player is looked up by tag on first need and then cached.
                if (this.playerChar == null) {
                    this.playerChar = UnityEngine.GameObject.FindWithTag("Player");
                }
                if (UnityEngine.Vector3.Distance(transform.position, playerChar.transform.position) < 0.6) {
                    AIPhase = 1;
                    // Turning 180 degrees points the dove away from the player, because the flight
                    // Translate below moves along local axes.
                    transform.Rotate(UnityEngine.Vector3.up, (float)(180));
                }
            }
            if (AIPhase == 1) {
                if (this.playerChar == null) {
                    this.playerChar = UnityEngine.GameObject.FindWithTag("Player");
                }
                // Each second the dove moves about 0.3 forward and 0.1 up in its own space. Every
                // frame adds up to 0.2 of random sideways and vertical jitter, and deltaTime keeps
                // the motion independent of frame rate.
                transform.Translate((new UnityEngine.Vector3(0 + UnityEngine.Random.Range(-0.2f, 0.2f), 0.1f + UnityEngine.Random.Range(-0.2f, 0.2f), 0.3f)) * (UnityEngine.Time.deltaTime));
                if (UnityEngine.Vector3.Distance(transform.position, playerChar.transform.position) > 6) {
                    UnityEngine.MonoBehaviour.Destroy(this.gameObject);
                }
            }
            Animate();
        }
    }

    public virtual void Animate() {
        if (animalType == 1) {
            if (AIPhase == 0) {
                this.animation.CrossFade("Idle");
            }
            if (AIPhase == 1) {
                this.animation.CrossFade("Fly");
            }
        }
    }

    public virtual void Main() {
    }
}
