[System.Serializable]
public class scrBeastController : UnityEngine.MonoBehaviour {
    public float huntProb = 0;
    public float targetHunt = 0;
    public float currentHunt = 0;
    public float defaultHunt;
    public float huntCeil;
    public float huntFloor = 0;
    public float huntSpeed;
    public float lightMod = 0.0f;
    public int isOutside = 0;
    public float gammaMod;
    public UnityEngine.GameObject gameController;

    public virtual void Start() {
        gammaMod = ((scrGameController)(gameController.GetComponent(typeof(scrGameController)))).gammaMod;
    }

    public virtual void Update() {
        if (!(targetHunt >= defaultHunt)) {
            // Multiplying deltaTime by 30 expresses each speed as a step per frame at 30 frames
            // per second.
            targetHunt += ((huntSpeed * UnityEngine.Time.deltaTime) * 30);
        }
        if (!(targetHunt <= defaultHunt)) {
            targetHunt -= ((huntSpeed * UnityEngine.Time.deltaTime) * 30);
        }
        targetHunt = UnityEngine.Mathf.Clamp(targetHunt, huntFloor, huntCeil);
        if (!(currentHunt >= targetHunt)) {
            // currentHunt follows the target at a fixed 2 per 30 fps frame, which is 60 per
            // second.
            currentHunt += ((2 * UnityEngine.Time.deltaTime) * 30);
        }
        if (!(currentHunt <= targetHunt)) {
            currentHunt -= ((2 * UnityEngine.Time.deltaTime) * 30);
        }
        currentHunt = UnityEngine.Mathf.Clamp(currentHunt, huntFloor, huntCeil);
        huntProb = currentHunt / 3;
        // gammaMod is re-read only while the time scale is zero; otherwise the value read in Start
        // stays in use.
        if (UnityEngine.Time.timeScale == 0) {
            gammaMod = ((scrGameController)(gameController.GetComponent(typeof(scrGameController)))).gammaMod;
        }
        if (isOutside == 0) {
            // Indoors the light factor works out to (100 - currentHunt) / 50. A currentHunt of 0
            // gives twice the base colour, 50 gives the base colour and 100 gives black.
            lightMod = -((currentHunt - 100));
            lightMod = (lightMod / 50) - 1;
            UnityEngine.RenderSettings.ambientLight = gammaMod * ((1 + lightMod) * (new UnityEngine.Color(0.015f, 0.015f, 0.03f)));
        } else {
            UnityEngine.RenderSettings.ambientLight = gammaMod * (new UnityEngine.Color(0.02f, 0.02f, 0.04f));
        }
    }

    public virtual void UpdateHunt(float updateHunt) {
        targetHunt += updateHunt;
    }

    public virtual void Main() {
    }
}
