[System.Serializable]
public class scrClockFace : UnityEngine.MonoBehaviour {
    public UnityEngine.GameObject clockTime1;
    public UnityEngine.GameObject clockTime2;
    public UnityEngine.GameObject clockTime3;
    public UnityEngine.GameObject clockTime4;
    public UnityEngine.GameObject clockTime5;
    public UnityEngine.GameObject timeController;
    public float timeZone;

    public virtual void LateUpdate() {
        UpdateClock();
    }

    public virtual void UpdateClock() {
        // All faces are hidden first, so at most one is visible after the checks.
        clockTime1.active = false;
        clockTime2.active = false;
        clockTime3.active = false;
        clockTime4.active = false;
        clockTime5.active = false;
        // The clock reads timeZone from the scrTimeController on every LateUpdate, so it follows
        // changes immediately.
        timeZone = ((scrTimeController)(timeController.GetComponent(typeof(scrTimeController)))).timeZone;
        if (timeZone == 1) {
            clockTime1.active = true;
        }
        if (timeZone == 2) {
            clockTime2.active = true;
        }
        if (timeZone == 3) {
            clockTime3.active = true;
        }
        if (timeZone == 4) {
            clockTime4.active = true;
        }
        // Values of 5 and above share the fifth face. Values below 1, or between whole numbers
        // such as 1.5, leave every face hidden.
        if (timeZone >= 5) {
            clockTime5.active = true;
        }
    }

    public virtual void Main() {
    }
}
