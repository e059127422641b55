[System.Serializable]
public class scrCutsceneEvent : UnityEngine.MonoBehaviour {
    public bool sceneActive = false;
    public bool doScene = false;
    public int sceneID = 0;
    public bool quickStart = false;
    public float sceneTimer1;
    public float sceneTimer2;
    public float sceneTimer3;
    public float sceneTimer4;
    public float sceneTimer5;
    public int skipThreshold = 0;
    public UnityEngine.GameObject sceneObj1;
    public UnityEngine.GameObject sceneObj2;
    public UnityEngine.GameObject sceneObj3;
    public UnityEngine.GameObject sceneObj4;
    public UnityEngine.GameObject sceneObj5;
    public UnityEngine.GameObject sceneObjA;
    public UnityEngine.GameObject sceneObjB;
    public UnityEngine.GameObject sceneObjC;
    public UnityEngine.GameObject playerChar;
    public UnityEngine.GameObject mainCamera;
    public UnityEngine.GameObject timeController;
    /// <summary>
    /// Set before the first wait in SpecialScene, so the door sequence runs only once even though
    /// its coroutine is restarted on every active frame.
    /// </summary>
    private bool doorsOpened = false;

    public virtual System.Collections.IEnumerator Start() {
        // A negative timer marks a stage that has not started, and DoCutscene flips it back to
        // positive when that stage begins. A timer set to 0 stays 0, so its stage is passed over
        // without a fade.
        sceneTimer1 = -sceneTimer1;
        sceneTimer2 = -sceneTimer2;
        sceneTimer3 = -sceneTimer3;
        sceneTimer4 = -sceneTimer4;
        sceneTimer5 = -sceneTimer5;
        if (sceneID == 1) {
            // For sceneID 1 the cutscene starts on its own after 0.02 seconds when the stored
            // SaveData value is below 2. quickStart then makes FadeEvent skip its wait.
            yield return new UnityEngine.WaitForSeconds(0.02f);
            if (UnityEngine.PlayerPrefs.GetInt("SaveData") < 2) {
                sceneActive = true;
                quickStart = true;
            }
        }
    }

    public virtual void Update() {
        // The player and camera are found on first need, and found again whenever the player
        // reference is null.
        if (playerChar == null) {
            playerChar = UnityEngine.GameObject.FindWithTag("Player");
            mainCamera = UnityEngine.GameObject.Find("Main Camera");
        }
        if (doScene) {
            if (sceneActive) {
                DoCutscene();
            }
        }
        if (sceneActive) {
            // A new SpecialScene coroutine is started on every frame the scene is active.
            StartCoroutine(SpecialScene());
        }
    }

    public virtual void DoCutscene() {
        // Skipping works only once stage 1 has started and its timer is below skipThreshold. For
        // example, with sceneTimer1 at 90 and skipThreshold 60, Escape or Start works after 30
        // frames at 30 fps; with skipThreshold 0 it never works. Zeroing all timers makes the
        // chain fall straight through to the closing fade.
        if (!(sceneTimer1 < 0)) {
            if (!(sceneTimer1 >= skipThreshold)) {
                if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Escape) || UnityEngine.Input.GetButtonDown("Start")) {
                    sceneTimer1 = 0;
                    sceneTimer2 = 0;
                    sceneTimer3 = 0;
                    sceneTimer4 = 0;
                    sceneTimer5 = 0;
                }
            }
        }
        // Only one branch runs per frame, walking the stages in order. A negative timer starts its
        // stage's fade, a positive one counts down by 30 per second, and zero falls through to the
        // next stage. The countdown runs while FadeEvent is still waiting, so the fade time is
        // part of each stage's length.
        if (!(sceneTimer1 >= 0)) {
            sceneTimer1 = -sceneTimer1;
            StartCoroutine(FadeEvent(1, true, 0.3f));
        } else if (!(sceneTimer1 <= 0)) {
            sceneTimer1 -= ((1 * UnityEngine.Time.deltaTime) * 30);
            // Clamping at zero keeps the timer from going negative, which would start the stage
            // again.
            if (!(sceneTimer1 > 0)) {
                sceneTimer1 = 0;
            }
        } else if (!(sceneTimer2 >= 0)) {
            sceneTimer2 = -sceneTimer2;
            StartCoroutine(FadeEvent(2, true, 0.6f));
        } else if (!(sceneTimer2 <= 0)) {
            sceneTimer2 -= ((1 * UnityEngine.Time.deltaTime) * 30);
            if (!(sceneTimer2 > 0)) {
                sceneTimer2 = 0;
            }
        } else if (!(sceneTimer3 >= 0)) {
            sceneTimer3 = -sceneTimer3;
            StartCoroutine(FadeEvent(3, true, 0.6f));
        } else if (!(sceneTimer3 <= 0)) {
            sceneTimer3 -= ((1 * UnityEngine.Time.deltaTime) * 30);
            if (!(sceneTimer3 > 0)) {
                sceneTimer3 = 0;
            }
        } else if (!(sceneTimer4 >= 0)) {
            sceneTimer4 = -sceneTimer4;
            StartCoroutine(FadeEvent(4, true, 0.6f));
        } else if (!(sceneTimer4 <= 0)) {
            sceneTimer4 -= ((1 * UnityEngine.Time.deltaTime) * 30);
            if (!(sceneTimer4 > 0)) {
                sceneTimer4 = 0;
            }
        } else if (!(sceneTimer5 >= 0)) {
            sceneTimer5 = -sceneTimer5;
            StartCoroutine(FadeEvent(5, true, 0.3f));
        } else if (!(sceneTimer5 <= 0)) {
            sceneTimer5 -= ((1 * UnityEngine.Time.deltaTime) * 30);
            if (!(sceneTimer5 > 0)) {
                sceneTimer5 = 0;
            }
        } else {
            // With every timer at zero the closing fade with stage 0 runs once, because doScene is
            // cleared in the same frame.
            StartCoroutine(FadeEvent(0, true, 0.3f));
            doScene = false;
        }
    }

    public virtual System.Collections.IEnumerator SpecialScene() {
        // The game controller is looked up by name on each run; the sceneID 3 and 4 branches use
        // it.
        UnityEngine.GameObject scrGameControllerObj = ((UnityEngine.GameObject)(UnityEngine.GameObject.Find("GameController")));
        if (sceneID == 0 && !doorsOpened) {
            // On each frame until sceneObj1 is active, the three door animations are held frozen
            // at their first frame.
            sceneObjA.animation["OpenDoor"].speed = 0;
            sceneObjB.animation["OpenDoor"].speed = 0;
            sceneObjC.animation["OpenDoor"].speed = 0;
            sceneObjA.animation["OpenDoor"].time = 0;
            sceneObjB.animation["OpenDoor"].time = 0;
            sceneObjC.animation["OpenDoor"].time = 0;
            if (sceneObj1 != null && sceneObj1.active == true) {
                doorsOpened = true;
                // After a one-second pause the doors play for five seconds, the second door at 1.5
                // times speed, and then freeze where they stopped.
                yield return new UnityEngine.WaitForSeconds(1);
                sceneObjA.animation["OpenDoor"].speed = 1;
                sceneObjB.animation["OpenDoor"].speed = 1.5f;
                sceneObjC.animation["OpenDoor"].speed = 1;
                yield return new UnityEngine.WaitForSeconds(5);
                sceneObjA.animation["OpenDoor"].speed = 0;
                sceneObjB.animation["OpenDoor"].speed = 0;
                sceneObjC.animation["OpenDoor"].speed = 0;
            }
        }
        if (sceneID == 3) {
            // Once stage 1's object is showing and the player is left of x = 2, the controller's
            // gamePaused is set to 5. The player's AttackMe is started on whichever of the two
            // player scripts isConsole selects. This repeats on every active frame while the
            // condition holds.
            if (sceneObj1 != null && sceneObj1.active == true && playerChar.transform.position.x < 2) {
                ((scrGameController)(scrGameControllerObj.GetComponent(typeof(scrGameController)))).gamePaused = 5;
                if (((scrGameController)(scrGameControllerObj.GetComponent(typeof(scrGameController)))).isConsole == false) {
                    StartCoroutine(((scrCrusader)(playerChar.GetComponent(typeof(scrCrusader)))).AttackMe());
                }
                if (((scrGameController)(scrGameControllerObj.GetComponent(typeof(scrGameController)))).isConsole == true) {
                    StartCoroutine(((scrCrusaderAlt)(playerChar.GetComponent(typeof(scrCrusaderAlt)))).AttackMe());
                }
            }
        }
        if (sceneID == 4) {
            if (UnityEngine.GameObject.Find("angryMonk") && UnityEngine.GameObject.Find("time6"))
            {
                UnityEngine.Vector3 temp = (playerChar.transform.position - UnityEngine.GameObject.Find("angryMonk").transform.position);
                // The monk turns toward the player only around the vertical axis, because the look
                // direction has its y set to 0. A slerp factor of deltaTime times 6 eases it round
                // over several frames.
                UnityEngine.GameObject.Find("angryMonk").transform.rotation = UnityEngine.Quaternion.Slerp(UnityEngine.GameObject.Find("angryMonk").transform.rotation, UnityEngine.Quaternion.LookRotation(new UnityEngine.Vector3(temp.x, 0, temp.z)), ((UnityEngine.Time.deltaTime * 6)));

                if (((scrGameController)(scrGameControllerObj.GetComponent(typeof(scrGameController)))).isConsole == false)
                {
                    StartCoroutine(((scrCrusader)(playerChar.GetComponent(typeof(scrCrusader)))).AttackMe());
                }
                if (((scrGameController)(scrGameControllerObj.GetComponent(typeof(scrGameController)))).isConsole == true)
                {
                    StartCoroutine(((scrCrusaderAlt)(playerChar.GetComponent(typeof(scrCrusaderAlt)))).AttackMe());
                }
                
            }
        }
    }

    public virtual System.Collections.IEnumerator FadeEvent(int sceneInt, bool doFade, float fadeSpeed) {
        // The fade-out, putting the player to sleep and clearing the controller's gamePaused all
        // happen before the wait. The wait lasts 2 * 0.3 / fadeSpeed seconds: 2 seconds at 0.3 and
        // 1 second at 0.6.
        if (doFade) {
            ((scrFade)(mainCamera.GetComponent(typeof(scrFade)))).fadeSpeed = fadeSpeed;
            ((scrFade)(mainCamera.GetComponent(typeof(scrFade)))).fadeOut();
            if (((bool)(((scrCrusader)(playerChar.GetComponent(typeof(scrCrusader))))))) {
                ((scrCrusader)(playerChar.GetComponent(typeof(scrCrusader)))).FallAsleep();
            }
            if (((bool)(((scrCrusaderAlt)(playerChar.GetComponent(typeof(scrCrusaderAlt))))))) {
                ((scrCrusaderAlt)(playerChar.GetComponent(typeof(scrCrusaderAlt)))).FallAsleep();
            }
            if (((bool)(UnityEngine.GameObject.Find("GameController"))))
            {
                ((scrGameController)(UnityEngine.GameObject.Find("GameController").GetComponent(typeof(scrGameController)))).gamePaused = 0;
            }
            if (!quickStart) {
                yield return new UnityEngine.WaitForSeconds(2 * (0.3f / fadeSpeed));
            }
            // The main camera stays off while a stage is showing; only stage 0 turns it back on.
            mainCamera.camera.enabled = false;
        }
        // Unity objects convert to false when null or destroyed, so missing stage objects are
        // skipped. Every stage object is hidden before the requested one is shown.
        if (((bool)(sceneObj1))) {
            sceneObj1.active = false;
        }
        if (((bool)(sceneObj2))) {
            sceneObj2.active = false;
        }
        if (((bool)(sceneObj3))) {
            sceneObj3.active = false;
        }
        if (((bool)(sceneObj4))) {
            sceneObj4.active = false;
        }
        if (((bool)(sceneObj5))) {
            sceneObj5.active = false;
        }
        if (sceneInt == 1 && ((bool)(sceneObj1))) {
            sceneObj1.active = true;
        }
        if (sceneInt == 2 && ((bool)(sceneObj2))) {
            sceneObj2.active = true;
        }
        if (sceneInt == 3 && ((bool)(sceneObj3))) {
            sceneObj3.active = true;
        }
        if (sceneInt == 4 && ((bool)(sceneObj4))) {
            sceneObj4.active = true;
        }
        if (sceneInt == 5 && ((bool)(sceneObj5))) {
            sceneObj5.active = true;
        }
        // Stage 0 ends the cutscene. It resets the attack and AI state on whichever player script
        // is present, re-enables the camera, clears sceneActive and runs SpecialScene once more.
        // With sceneID 7 the scrCrusader reset and its camera re-enable are skipped.
        if (sceneInt == 0) {
            if (((bool)(((scrCrusader)(playerChar.GetComponent(typeof(scrCrusader)))))) && sceneID != 7) {
                ((scrCrusader)(playerChar.GetComponent(typeof(scrCrusader)))).attackPhase = 0;
                ((scrCrusader)(playerChar.GetComponent(typeof(scrCrusader)))).AIPhase = 0;
                ((scrCrusader)(playerChar.GetComponent(typeof(scrCrusader)))).attackTimer = 0;
                ((scrCrusader)(playerChar.GetComponent(typeof(scrCrusader)))).gamePaused = false;
                mainCamera.camera.enabled = true;
            }
            if (((bool)(((scrCrusaderAlt)(playerChar.GetComponent(typeof(scrCrusaderAlt))))))) {
                ((scrCrusaderAlt)(playerChar.GetComponent(typeof(scrCrusaderAlt)))).attackPhase = 0;
                ((scrCrusaderAlt)(playerChar.GetComponent(typeof(scrCrusaderAlt)))).AIPhase = 0;
                ((scrCrusaderAlt)(playerChar.GetComponent(typeof(scrCrusaderAlt)))).attackTimer = 0;
                ((scrCrusaderAlt)(playerChar.GetComponent(typeof(scrCrusaderAlt)))).gamePaused = false;
                mainCamera.camera.enabled = true;
            }
            sceneActive = false;
            StartCoroutine(SpecialScene());
        }
        // The fade back in runs last, after the stage objects have been switched.
        if (doFade) {
            ((scrFade)(mainCamera.GetComponent(typeof(scrFade)))).fadeSpeed = fadeSpeed;
            ((scrFade)(mainCamera.GetComponent(typeof(scrFade)))).fadeIn();
        }
    }

    public virtual void Main() {
    }
}
