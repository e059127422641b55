/*
 * Runs one boss encounter as a small state machine on bossPhase, and bossType chooses the boss.
 * When a Player-tagged collider enters while bossPhase is 0, SpawnBoss starts. For most types it
 * starts an intro cutscene and sets bossPhase to -2. OnGUI then polls each call: once the intro's
 * end condition holds, it wakes the boss, plays this object's AudioSource, enables sceneObj1 and
 * sets bossPhase to 1. In phase 1 it reads the boss component's hitPoints, draws a lagging bar, a
 * current bar and a name, and fades the name and music once hit points reach zero. Type 4 alone
 * ends in phase -1, where this object is destroyed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using UnityEngine;
using UnityScript;
using UnityScript.Lang;

/// <summary>
/// Needs a collider that raises OnTriggerEnter and an AudioSource for the music. Each branch casts
/// a GetComponent result directly. If the named component is not on the referenced object, the cast
/// gives null and the next member access throws.
/// </summary>
[Serializable]
public class scrBossSpawn : MonoBehaviour
{
    /// <summary>
    /// Selects the branch in SpawnBoss and OnGUI. SpawnBoss handles 1 through 10, while OnGUI has
    /// branches only for 1 through 8 and 10, so type 9 never gets a health bar from this component.
    /// </summary>
    public int bossType;
    /// <summary>
    /// Encounter state: 0 waits for the player trigger, -2 waits for the intro to finish, 1 shows
    /// the health bars, and -1 (type 4 only) lowers the music until both bosses are gone.
    /// </summary>
    public int bossPhase;
    public GameObject bossPrefab;
    /// <summary>
    /// Main boss. Its component's hitPoints are read on each GUI call. The Unity null test on it,
    /// which is false once the object is destroyed, gates each bar.
    /// </summary>
    public GameObject bossObj;
    /// <summary>
    /// Second boss or second form, used by types 1, 2, 4 and 10. Type 1 enables it when bossObj
    /// reaches zero, types 2 and 10 draw it with the blue style, and type 4 wakes it once bossObj
    /// is at 150 hit points or below.
    /// </summary>
    public GameObject bossObj2;
    /// <summary>
    /// Enabled when the fight begins, in OnGUI for types 1–8 and 10 and in SpawnBoss for types 7
    /// and 9. It is destroyed when type 4 or type 8 ends.
    /// </summary>
    public GameObject sceneObj1;
    /// <summary>
    /// Holds the intro scrCutsceneEvent for types 1–5 and 10. Type 7 reads scrGhost from it, type 9
    /// enables it, and type 8 destroys it when the boss dies.
    /// </summary>
    public GameObject sceneObj2;
    /// <summary>
    /// Holds the intro scrCutsceneEvent for types 6 and 8. For type 7 it carries the scrPrincess,
    /// and the boss appears only once this object is gone.
    /// </summary>
    public GameObject sceneObj3;
    public GameObject playerChar;
    public Vector3 playerPos;
    /// <summary>
    /// Name label style. OnGUI rewrites its fontSize on every call, so any size set on the asset is
    /// replaced by the screen-scaled one.
    /// </summary>
    public GUIStyle cantoStyle;
    /// <summary>
    /// Style for both bars. The lagging bar is drawn with it at 0.2 alpha and the current bar at
    /// full alpha over it.
    /// </summary>
    public GUIStyle cantoBG;
    /// <summary>
    /// Replaces cantoBG for the second form's bars in types 2 and 10, so those bars can be told
    /// apart from the first form's.
    /// </summary>
    public GUIStyle cantoBGBlue;
    /// <summary>
    /// Recomputed from the screen height at the start of every OnGUI call. Every rect position,
    /// width and height below is multiplied by it.
    /// </summary>
    public float guiScale;
    /// <summary>
    /// Fade factor for the name label's alpha. It eases toward 1 while the boss lives and toward 0
    /// after it dies.
    /// </summary>
    public float guiAlpha;
    /// <summary>
    /// Same fade as guiAlpha for the second type 4 boss, kept apart so each name fades on its own.
    /// </summary>
    public float guiAlpha2;
    /// <summary>
    /// Width source for the faint bar. It eases toward currentHP, so recent damage shows as a
    /// shrinking ghost segment behind the solid bar.
    /// </summary>
    public float prevHP;
    /// <summary>
    /// Last hit points seen. It is compared with newHP to detect a change, and it sets the solid
    /// bar's width.
    /// </summary>
    public float currentHP;
    /// <summary>
    /// Hit points read in the current call. Being a field, it keeps its last reading when the
    /// reading branch is skipped, and the type 4 second-bar and end tests read that kept value
    /// after bossObj is gone.
    /// </summary>
    public float newHP;
    /// <summary>
    /// Second set of trail values. Only the type 4 second boss uses them, so its bar animates apart
    /// from the first.
    /// </summary>
    public float prevHP2;
    public float currentHP2;
    public float newHP2;

    /// <summary>
    /// Coroutine started by OnTriggerEnter, with one branch per bossType. Every branch that sets
    /// bossPhase to -2 does so before any wait, so the component leaves phase 0 at once and
    /// re-entering the trigger during the waits starts no second copy.
    /// </summary>
    public virtual IEnumerator SpawnBoss()
    {
        // Type 1 only starts the intro. OnGUI wakes the boss, plays the music and enables
        // sceneObj1 once sceneActive turns false.
        if (bossType == 1)
        {
            ((scrCutsceneEvent) sceneObj2.GetComponent(typeof(scrCutsceneEvent))).sceneActive = true;
            bossPhase = -2;
        }
        // Type 2 starts the intro and, after a delay, marks the boss for OnGUI's intro-end check.
        if (bossType == 2)
        {
            ((scrCutsceneEvent) sceneObj2.GetComponent(typeof(scrCutsceneEvent))).sceneActive = true;
            bossPhase = -2;
            // After four seconds the scrHunter's attackPhase becomes -5. When the intro ends,
            // OnGUI sets attackTimer to 3 only while attackPhase still reads -5.
            yield return new WaitForSeconds((float) 4);
            ((scrHunter) bossObj.GetComponent(typeof(scrHunter))).attackPhase = -5;
        }
        // Types 3, 5 and 10 follow the same pattern as type 1; what differs between them happens
        // in OnGUI when the intro ends.
        if (bossType == 3)
        {
            ((scrCutsceneEvent) sceneObj2.GetComponent(typeof(scrCutsceneEvent))).sceneActive = true;
            bossPhase = -2;
        }
        // Type 4 has two WakeUp calls: this one with true after a delay, and OnGUI's with false
        // when the intro ends.
        if (bossType == 4)
        {
            ((scrCutsceneEvent) sceneObj2.GetComponent(typeof(scrCutsceneEvent))).sceneActive = true;
            bossPhase = -2;
            // The six-second wait runs while the intro plays. WakeUp(true) is started only after
            // it.
            yield return new WaitForSeconds((float) 6);
            // StartCoroutine_Auto hosts WakeUp on this component, so the coroutine stops if this
            // object is destroyed or disabled, as happens at the end of type 4.
            StartCoroutine_Auto(((scrWyvernKing) bossObj.GetComponent(typeof(scrWyvernKing))).WakeUp(true));
        }
        if (bossType == 5)
        {
            ((scrCutsceneEvent) sceneObj2.GetComponent(typeof(scrCutsceneEvent))).sceneActive = true;
            bossPhase = -2;
        }
        // Types 6 and 8 take their intro from sceneObj3 rather than sceneObj2. OnGUI checks the
        // same object for them.
        if (bossType == 6)
        {
            ((scrCutsceneEvent) sceneObj3.GetComponent(typeof(scrCutsceneEvent))).sceneActive = true;
            bossPhase = -2;
        }
        // Type 7 has no intro flag. It enables sceneObj1 directly, and OnGUI waits on scrGhost and
        // on sceneObj3 instead.
        if (bossType == 7)
        {
            sceneObj1.active = true;
            bossPhase = -2;
        }
        // Type 8 follows the type 4 pattern with scrGiant: an intro on sceneObj3, then
        // WakeUp(true) after six seconds.
        if (bossType == 8)
        {
            ((scrCutsceneEvent) sceneObj3.GetComponent(typeof(scrCutsceneEvent))).sceneActive = true;
            bossPhase = -2;
            yield return new WaitForSeconds((float) 6);
            StartCoroutine_Auto(((scrGiant) bossObj.GetComponent(typeof(scrGiant))).WakeUp(true));
        }
        // Type 9 starts the fight at once: the scrOgre's AI and attack phases go to 0, the music
        // plays and both scene objects are enabled. bossPhase stays 0, so each later player entry
        // runs this branch again.
        if (bossType == 9)
        {
            ((scrOgre) bossObj.GetComponent(typeof(scrOgre))).AIPhase = 0;
            ((scrOgre) bossObj.GetComponent(typeof(scrOgre))).attackPhase = 0;
            GetComponent<AudioSource> ().Play();
            sceneObj1.active = true;
            sceneObj2.active = true;
        }
        if (bossType == 10)
        {
            ((scrCutsceneEvent) sceneObj2.GetComponent(typeof(scrCutsceneEvent))).sceneActive = true;
            bossPhase = -2;
        }
    }

    /// <summary>
    /// Divides the music volume by 1.03 per call, so from 1.0 ten calls leave about 0.744. The
    /// volume approaches 0 but never reaches it. OnGUI can run more than once per frame, so the
    /// fade speed depends on the number of GUI events, not on elapsed time.
    /// </summary>
    public virtual void KillBoss()
    {
        GetComponent<AudioSource> ().volume = GetComponent<AudioSource> ().volume / 1.03f;
    }

    /// <summary>
    /// Serves as the encounter's per-frame update as well as its drawing: each call checks phase
    /// transitions, reads hit points and redraws. Unity can call it several times per frame, once
    /// per GUI event, so every Lerp, KillBoss and state change below runs once per event.
    /// </summary>
    public virtual void OnGUI()
    {
        // Scale against a 720-pixel reference height, then enlarged by 1.2. At 1080 pixels this
        // gives 1.5 × 1.2 = 1.8, and the font size becomes (int)(1.8 × 24) = 43.
        guiScale = Screen.height * 1f / 720;
        guiScale = 1.2f * guiScale;
        cantoStyle.fontSize = (int) (guiScale * 24);
        // Type 4 end state: the volume keeps dropping on every call. A UnityEngine.Object tests
        // false once destroyed, so the objects are removed only after both bosses have been
        // destroyed by other code, not merely when they reach zero hit points.
        if (bossPhase == -1 && bossType == 4)
        {
            KillBoss();
            if (!bossObj && !bossObj2)
            {
                UnityEngine.Object.Destroy(sceneObj1);
                // Destroying this GameObject ends the encounter for good, since no OnGUI call
                // follows. Any WakeUp coroutines it hosted stop too.
                UnityEngine.Object.Destroy(gameObject);
            }
        }
        // Intro phase. Each type waits for its own end condition, then starts the fight and sets
        // bossPhase to 1 in the same call, so each block runs only once.
        if (bossPhase == -2)
        {
            // Type 1 fight start: the scrRiderCaptain's AI and attack phases reset to 0, sceneObj1
            // is enabled and the music begins.
            if (bossType == 1 && !((scrCutsceneEvent) sceneObj2.GetComponent(typeof(scrCutsceneEvent))).sceneActive)
            {
                ((scrRiderCaptain) bossObj.GetComponent(typeof(scrRiderCaptain))).AIPhase = 0;
                ((scrRiderCaptain) bossObj.GetComponent(typeof(scrRiderCaptain))).attackPhase = 0;
                sceneObj1.active = true;
                GetComponent<AudioSource> ().Play();
                bossPhase = 1;
            }
            if (bossType == 2 && !((scrCutsceneEvent) sceneObj2.GetComponent(typeof(scrCutsceneEvent))).sceneActive)
            {
                bossPhase = 1;
                // Sets attackTimer only if SpawnBoss's four-second step has already set
                // attackPhase to -5 and nothing has changed it since.
                if (((scrHunter) bossObj.GetComponent(typeof(scrHunter))).attackPhase == -5) ((scrHunter) bossObj.GetComponent(typeof(scrHunter))).attackTimer = 3;
                GetComponent<AudioSource> ().Play();
                sceneObj1.active = true;
            }
            if (bossType == 3 && !((scrCutsceneEvent) sceneObj2.GetComponent(typeof(scrCutsceneEvent))).sceneActive)
            {
                bossPhase = 1;
                // A scrGhoul still at attackPhase -1 is released to 0. Any other value is left as
                // it is.
                if (((scrGhoul) bossObj.GetComponent(typeof(scrGhoul))).attackPhase == -1) ((scrGhoul) bossObj.GetComponent(typeof(scrGhoul))).attackPhase = 0;
                GetComponent<AudioSource> ().Play();
                sceneObj1.active = true;
            }
            if (bossType == 4 && !((scrCutsceneEvent) sceneObj2.GetComponent(typeof(scrCutsceneEvent))).sceneActive)
            {
                // WakeUp(false) is started when the intro ends, separate from the WakeUp(true)
                // that SpawnBoss starts after its six-second wait.
                StartCoroutine_Auto(((scrWyvernKing) bossObj.GetComponent(typeof(scrWyvernKing))).WakeUp(false));
                bossPhase = 1;
                GetComponent<AudioSource> ().Play();
                sceneObj1.active = true;
            }
            // Type 5 fight start resets the scrKing's AI and attack phases to 0 before the music
            // starts.
            if (bossType == 5 && !((scrCutsceneEvent) sceneObj2.GetComponent(typeof(scrCutsceneEvent))).sceneActive)
            {
                ((scrKing) bossObj.GetComponent(typeof(scrKing))).AIPhase = 0;
                ((scrKing) bossObj.GetComponent(typeof(scrKing))).attackPhase = 0;
                bossPhase = 1;
                GetComponent<AudioSource> ().Play();
                sceneObj1.active = true;
            }
            if (bossType == 6 && !((scrCutsceneEvent) sceneObj3.GetComponent(typeof(scrCutsceneEvent))).sceneActive)
            {
                ((scrPrincess) bossObj.GetComponent(typeof(scrPrincess))).AIPhase = 0;
                ((scrPrincess) bossObj.GetComponent(typeof(scrPrincess))).attackPhase = 0;
                // The boss root and its Spine1 bone are retagged to enemy only here, at fight
                // start. Transform.Find returns null if that path is missing, so the hierarchy
                // must contain Armature/Master/Spine1.
                bossObj.tag = "enemy";
                bossObj.transform.Find("Armature/Master/Spine1").gameObject.tag = "enemy";
                GetComponent<AudioSource> ().Play();
                bossPhase = 1;
                sceneObj1.active = true;
            }
            // Type 7 waits for sceneObj3 to be gone rather than for a cutscene flag. Its checks
            // run on every call in this phase.
            if (bossType == 7)
            {
                // While sceneObj2 exists and its scrGhost's talkProgress has reached talkLim,
                // every call sets sceneObj3's scrPrincess to attackPhase -10. It also sets
                // beastMode 3 on the scrTimeController of the GameObject named TimeController,
                // which must exist.
                if (sceneObj2 && ((scrGhost) sceneObj2.GetComponent(typeof(scrGhost))).talkProgress >= ((scrGhost) sceneObj2.GetComponent(typeof(scrGhost))).talkLim)
                {
                    ((scrPrincess) sceneObj3.GetComponent(typeof(scrPrincess))).attackPhase = -10;
                    ((scrTimeController) GameObject.Find ("TimeController").GetComponent (typeof(scrTimeController))).beastMode = 3;
                }
                // The fight starts only after other code has destroyed sceneObj3. The boss is then
                // enabled and placed next to the player.
                if (!sceneObj3)
                {
                    bossObj.active = true;
                    // The offset is in the player's local frame: rotation × (-2, 0.3, 5) puts the
                    // boss 5 units ahead, 2 to the left and 0.3 up. An object tagged Player must
                    // exist.
                    bossObj.transform.position = GameObject.FindWithTag ("Player").transform.position + GameObject.FindWithTag ("Player").transform.rotation * new Vector3 (-2, 0.3f, 5);
                    // Aims at the player's x and z at the boss's own height, so the boss turns
                    // only about the vertical axis.
                    bossObj.transform.LookAt (new Vector3 (GameObject.FindWithTag ("Player").transform.position.x, bossObj.transform.position.y, GameObject.FindWithTag ("Player").transform.position.z));
                    GetComponent<AudioSource> ().Play();
                    bossPhase = 1;
                    sceneObj1.active = true;
                }
            }
            // Type 8 starts WakeUp(false), then resets the scrGiant's AI and attack phases to 0,
            // mirroring type 4's second wake.
            if (bossType == 8 && !((scrCutsceneEvent) sceneObj3.GetComponent(typeof(scrCutsceneEvent))).sceneActive)
            {
                StartCoroutine_Auto(((scrGiant) bossObj.GetComponent(typeof(scrGiant))).WakeUp(false));
                ((scrGiant) bossObj.GetComponent(typeof(scrGiant))).AIPhase = 0;
                ((scrGiant) bossObj.GetComponent(typeof(scrGiant))).attackPhase = 0;
                sceneObj1.active = true;
                bossPhase = 1;
                GetComponent<AudioSource> ().Play();
            }
            // Type 10 fight start resets the scrUsurper's AI and attack phases to 0 and adjusts
            // its pose.
            if (bossType == 10 && !((scrCutsceneEvent) sceneObj2.GetComponent(typeof(scrCutsceneEvent))).sceneActive)
            {
                ((scrUsurper) bossObj.GetComponent(typeof(scrUsurper))).AIPhase = 0;
                ((scrUsurper) bossObj.GetComponent(typeof(scrUsurper))).attackPhase = 0;
                // One-time world-space shift of 1.7 down and 1.5 along z. It is safe from repeats
                // only because bossPhase leaves -2 in this same block. The rendObj2 local pose is
                // set alongside it.
                bossObj.transform.position = bossObj.transform.position + new Vector3 (0, -1.7f, 1.5f);
                ((scrUsurper) bossObj.GetComponent(typeof(scrUsurper))).rendObj2.transform.localEulerAngles = new Vector3 (5, 0, 12);
                ((scrUsurper) bossObj.GetComponent(typeof(scrUsurper))).rendObj2.transform.localPosition = new Vector3 (-0.055f, 0.15f, 0.005f);
                GetComponent<AudioSource> ().Play();
                bossPhase = 1;
                sceneObj1.active = true;
            }
        }
        // Bars are drawn only in phase 1 and while time moves. With Time.timeScale at 0, deltaTime
        // is 0, so the whole block, including the HP easing and fades, is skipped and the bars
        // vanish while paused.
        if (bossPhase == 1 && !(Time.deltaTime <= 0))
        {
            // The else below binds to the inner if, so both branches stay limited to type 1. The
            // first branch tracks bossObj until bossObj2 is enabled, and the second then tracks
            // bossObj2.
            if (bossType == 1)   if (bossObj && !bossObj2.active)
            {
                newHP = ((scrRiderCaptain) bossObj.GetComponent(typeof(scrRiderCaptain))).hitPoints;
                // Mathf.Lerp eases prevHP toward currentHP by dt × 2 per call. Example: when
                // currentHP is 100 and a hit leaves 80, the check below sets prevHP to 100 and
                // currentHP to 80. With dt 0.016, the next call gives 100 + (80 − 100) × 0.032 =
                // 99.36.
                prevHP = Mathf.Lerp(prevHP, currentHP, Time.deltaTime * 2);
                // On the call where hit points change, the Lerp result above is overwritten by
                // this snap, so the ghost segment starts from the value before the hit.
                if (currentHP != newHP)
                {
                    prevHP = currentHP;
                    currentHP = newHP;
                }
                // Both bars are skipped once hitPoints is 0 or below. The faint one at 0.2 alpha
                // shows the lagging value, and the solid one is drawn over it, so only the recent
                // damage remains faint.
                if (!(((scrRiderCaptain) bossObj.GetComponent(typeof(scrRiderCaptain))).hitPoints <= 0))
                {
                    Color guiColor = GUI.color;
                    guiColor.a = 0.2f;
                    GUI.color = guiColor;
                    // Late-bound call of GUI.Label with the rect, null content and the bar style,
                    // so only the style is drawn. The width is one scaled unit per hit point,
                    // starting 500 units left of centre: at guiScale 1.8, 300 hit points give 540
                    // pixels.
                    UnityRuntimeServices.Invoke(typeof(GUI), "Label", new object[] {((Rect)(new Rect(Screen.width / 2 - guiScale * 500, Screen.height - guiScale * 40, prevHP * guiScale, guiScale * 5))), null, cantoBG}, typeof(MonoBehaviour));
                }
                if (!(((scrRiderCaptain) bossObj.GetComponent(typeof(scrRiderCaptain))).hitPoints <= 0))
                {
                    Color guiColor = GUI.color;
                    guiColor.a = 1;
                    GUI.color = guiColor;
                    UnityRuntimeServices.Invoke(typeof(GUI), "Label", new object[] {((Rect)(new Rect(Screen.width / 2 - guiScale * 500, Screen.height - guiScale * 40, currentHP * guiScale, guiScale * 5))), null, cantoBG}, typeof(MonoBehaviour));
                }
                if (!(newHP > 0))
                {
                    // At zero hit points the second form is enabled 0.4 above the first, with the
                    // same rotation, and the else-if branch tracks it from the next call. The HP
                    // fields carry over, so its first reading snaps the trail from the first
                    // form's final value.
                    bossObj2.active = true;
                    bossObj2.transform.position = bossObj.transform.position + new Vector3 (0, 0.4f, 0);
                    bossObj2.transform.rotation = bossObj.transform.rotation;
                }
                else
                {
                    // While the boss lives, its name fades in by 4% of the remaining gap per call
                    // at dt 0.02: from 0, guiAlpha becomes 0.04, then 0.0784.
                    guiAlpha = Mathf.Lerp(guiAlpha, 1, Time.deltaTime * 2);
                    Color guiColor = GUI.color;
                    // The label alpha is the current GUI.color alpha times guiAlpha. While alive,
                    // that starts from the full alpha left by the solid bar.
                    guiColor.a = GUI.color.a * guiAlpha;
                    GUI.color = guiColor;
                }
                // Name label, 120 scaled units left of centre and above the bars. It is drawn
                // whether the boss is alive or not, so it can fade out.
                GUI.Label(new Rect(Screen.width / 2 - guiScale * 120, Screen.height - guiScale * 75, guiScale * 800, guiScale * 30), "Duke Eligor of The 1st Trench", cantoStyle);
            }
            else if (bossObj2)
            {
                // Second form of type 1, read from scrRiderSolo. It uses the same bar layout and
                // HP fields as the first form.
                newHP = ((scrRiderSolo) bossObj2.GetComponent(typeof(scrRiderSolo))).hitPoints;
                prevHP = Mathf.Lerp(prevHP, currentHP, Time.deltaTime * 2);
                if (currentHP != newHP)
                {
                    prevHP = currentHP;
                    currentHP = newHP;
                }
                if (!(((scrRiderSolo) bossObj2.GetComponent(typeof(scrRiderSolo))).hitPoints <= 0))
                {
                    Color guiColor = GUI.color;
                    guiColor.a = 0.2f;
                    GUI.color = guiColor;
                    UnityRuntimeServices.Invoke(typeof(GUI), "Label", new object[] {((Rect)(new Rect(Screen.width / 2 - guiScale * 500, Screen.height - guiScale * 40, prevHP * guiScale, guiScale * 5))), null, cantoBG}, typeof(MonoBehaviour));
                }
                if (!(((scrRiderSolo) bossObj2.GetComponent(typeof(scrRiderSolo))).hitPoints <= 0))
                {
                    Color guiColor = GUI.color;
                    guiColor.a = 1;
                    GUI.color = guiColor;
                    UnityRuntimeServices.Invoke(typeof(GUI), "Label", new object[] {((Rect)(new Rect(Screen.width / 2 - guiScale * 500, Screen.height - guiScale * 40, currentHP * guiScale, guiScale * 5))), null, cantoBG}, typeof(MonoBehaviour));
                }
                // After the second form is defeated, its name fades out and the music volume eases
                // toward 0.
                if (!(newHP > 0))
                {
                    guiAlpha = Mathf.Lerp(guiAlpha, 0, Time.deltaTime);
                    Color guiColor = GUI.color;
                    guiColor.a = GUI.color.a * guiAlpha;
                    GUI.color = guiColor;
                    // The volume moves toward 0 by deltaTime per call: from 1.0 with dt 0.02 it
                    // goes to 0.98, then 0.9604, and never quite reaches 0.
                    GetComponent<AudioSource> ().volume = Mathf.Lerp(GetComponent<AudioSource> ().volume, 0, Time.deltaTime);
                }
                else
                {
                    guiAlpha = Mathf.Lerp(guiAlpha, 1, Time.deltaTime * 2);
                    Color guiColor = GUI.color;
                    guiColor.a = GUI.color.a * guiAlpha;
                    GUI.color = guiColor;
                }
                GUI.Label(new Rect(Screen.width / 2 - guiScale * 120, Screen.height - guiScale * 75, guiScale * 800, guiScale * 30), "Duke Eligor of The 6th Trench", cantoStyle);
            }
            // Both type 2 blocks can run in one call and share prevHP, currentHP, newHP and
            // guiAlpha, so when both objects exist the second block writes over the first one's
            // values.
            if (bossType == 2)
            {
                if (bossObj)
                {
                    newHP = ((scrHunter) bossObj.GetComponent(typeof(scrHunter))).hitPoints;
                    prevHP = Mathf.Lerp(prevHP, currentHP, Time.deltaTime * 2);
                    if (currentHP != newHP)
                    {
                        prevHP = currentHP;
                        currentHP = newHP;
                    }
                    if (!(((scrHunter) bossObj.GetComponent(typeof(scrHunter))).hitPoints <= 0))
                    {
                        Color guiColor = GUI.color;
                        guiColor.a = 0.2f;
                        GUI.color = guiColor;
                        // Triple width with a 450-unit left offset: 300 hit points give 900 scaled
                        // units, ending 450 right of centre, balanced about the middle.
                        UnityRuntimeServices.Invoke(typeof(GUI), "Label", new object[] {((Rect)(new Rect(Screen.width / 2 - guiScale * 450, Screen.height - guiScale * 40, 3 * prevHP * guiScale, guiScale * 5))), null, cantoBG}, typeof(MonoBehaviour));
                    }
                    if (!(((scrHunter) bossObj.GetComponent(typeof(scrHunter))).hitPoints <= 0))
                    {
                        Color guiColor = GUI.color;
                        guiColor.a = 1;
                        GUI.color = guiColor;
                        UnityRuntimeServices.Invoke(typeof(GUI), "Label", new object[] {((Rect)(new Rect(Screen.width / 2 - guiScale * 450, Screen.height - guiScale * 40, 3 * currentHP * guiScale, guiScale * 5))), null, cantoBG}, typeof(MonoBehaviour));
                    }
                    if (!(newHP > 0))
                    {
                        guiAlpha = Mathf.Lerp(guiAlpha, 0, Time.deltaTime);
                        Color guiColor = GUI.color;
                        guiColor.a = GUI.color.a * guiAlpha;
                        GUI.color = guiColor;
                        GetComponent<AudioSource> ().volume = Mathf.Lerp(GetComponent<AudioSource> ().volume, 0, Time.deltaTime);
                    }
                    else
                    {
                        guiAlpha = Mathf.Lerp(guiAlpha, 1, Time.deltaTime * 2);
                        Color guiColor = GUI.color;
                        guiColor.a = GUI.color.a * guiAlpha;
                        GUI.color = guiColor;
                    }
                    GUI.Label(new Rect(Screen.width / 2 - guiScale * 120, Screen.height - guiScale * 75, guiScale * 800, guiScale * 30), "Viscount Balore of The 5th Trench", cantoStyle);
                }
                // Second form of type 2. Its trail eases at dt × 5, faster than the first form's
                // dt × 2, and it draws with the blue style.
                if (bossObj2)
                {
                    newHP = ((scrHunterInf) bossObj2.GetComponent(typeof(scrHunterInf))).hitPoints;
                    prevHP = Mathf.Lerp(prevHP, currentHP, Time.deltaTime * 5);
                    if (currentHP != newHP)
                    {
                        prevHP = currentHP;
                        currentHP = newHP;
                    }
                    if (!(((scrHunterInf) bossObj2.GetComponent(typeof(scrHunterInf))).hitPoints <= 0))
                    {
                        Color guiColor = GUI.color;
                        guiColor.a = 0.2f;
                        GUI.color = guiColor;
                        UnityRuntimeServices.Invoke(typeof(GUI), "Label", new object[] {((Rect)(new Rect(Screen.width / 2 - guiScale * 450, Screen.height - guiScale * 40, 3 * prevHP * guiScale, guiScale * 5))), null, cantoBGBlue}, typeof(MonoBehaviour));
                    }
                    if (!(((scrHunterInf) bossObj2.GetComponent(typeof(scrHunterInf))).hitPoints <= 0))
                    {
                        Color guiColor = GUI.color;
                        guiColor.a = 1;
                        GUI.color = guiColor;
                        UnityRuntimeServices.Invoke(typeof(GUI), "Label", new object[] {((Rect)(new Rect(Screen.width / 2 - guiScale * 450, Screen.height - guiScale * 40, 3 * currentHP * guiScale, guiScale * 5))), null, cantoBGBlue}, typeof(MonoBehaviour));
                    }
                    if (!(newHP > 0))
                    {
                        guiAlpha = Mathf.Lerp(guiAlpha, 0, Time.deltaTime);
                        Color guiColor = GUI.color;
                        guiColor.a = GUI.color.a * guiAlpha;
                        GUI.color = guiColor;
                        GetComponent<AudioSource> ().volume = Mathf.Lerp(GetComponent<AudioSource> ().volume, 0, Time.deltaTime);
                    }
                    else
                    {
                        guiAlpha = Mathf.Lerp(guiAlpha, 1, Time.deltaTime * 2);
                        Color guiColor = GUI.color;
                        guiColor.a = GUI.color.a * guiAlpha;
                        GUI.color = guiColor;
                    }
                    GUI.Label(new Rect(Screen.width / 2 - guiScale * 100, Screen.height - guiScale * 75, guiScale * 800, guiScale * 30), "Hellfire Demon Balore", cantoStyle);
                }
            }
            // Type 3 uses the same triple-width bar as type 2. Its name depends on a saved
            // preference.
            if (bossType == 3 && bossObj)
            {
                newHP = ((scrGhoul) bossObj.GetComponent(typeof(scrGhoul))).hitPoints;
                prevHP = Mathf.Lerp(prevHP, currentHP, Time.deltaTime * 2);
                if (currentHP != newHP)
                {
                    prevHP = currentHP;
                    currentHP = newHP;
                }
                if (!(((scrGhoul) bossObj.GetComponent(typeof(scrGhoul))).hitPoints <= 0))
                {
                    Color guiColor = GUI.color;
                    guiColor.a = 0.2f;
                    GUI.color = guiColor;
                    UnityRuntimeServices.Invoke(typeof(GUI), "Label", new object[] {((Rect)(new Rect(Screen.width / 2 - guiScale * 450, Screen.height - guiScale * 40, 3 * prevHP * guiScale, guiScale * 5))), null, cantoBG}, typeof(MonoBehaviour));
                }
                if (!(((scrGhoul) bossObj.GetComponent(typeof(scrGhoul))).hitPoints <= 0))
                {
                    Color guiColor = GUI.color;
                    guiColor.a = 1;
                    GUI.color = guiColor;
                    UnityRuntimeServices.Invoke(typeof(GUI), "Label", new object[] {((Rect)(new Rect(Screen.width / 2 - guiScale * 450, Screen.height - guiScale * 40, 3 * currentHP * guiScale, guiScale * 5))), null, cantoBG}, typeof(MonoBehaviour));
                }
                if (!(newHP > 0))
                {
                    guiAlpha = Mathf.Lerp(guiAlpha, 0, Time.deltaTime);
                    Color guiColor = GUI.color;
                    guiColor.a = GUI.color.a * guiAlpha;
                    GUI.color = guiColor;
                    GetComponent<AudioSource> ().volume = Mathf.Lerp(GetComponent<AudioSource> ().volume, 0, Time.deltaTime);
                }
                else
                {
                    guiAlpha = Mathf.Lerp(guiAlpha, 1, Time.deltaTime * 2);
                    Color guiColor = GUI.color;
                    guiColor.a = GUI.color.a * guiAlpha;
                    GUI.color = guiColor;
                }
                // The name depends on the BeatGame preference: 0 shows ???, 1 shows the full
                // title, and any other value shows no name. GetInt also returns 0 when the key is
                // absent.
                if (PlayerPrefs.GetInt("BeatGame") == 0)   GUI.Label(new Rect(Screen.width / 2 - guiScale * 10, Screen.height - guiScale * 75, guiScale * 800, guiScale * 30), "???", cantoStyle);
                if (PlayerPrefs.GetInt("BeatGame") == 1)   GUI.Label(new Rect(Screen.width / 2 - guiScale * 100, Screen.height - guiScale * 75, guiScale * 800, guiScale * 30), "Archduke Leopold of The 8th Trench", cantoStyle);
            }
            // Type 4 tracks two bosses, each with its own bar, its own HP fields and its own fade.
            if (bossType == 4)
            {
                if (bossObj)
                {
                    newHP = ((scrWyvernKing) bossObj.GetComponent(typeof(scrWyvernKing))).hitPoints;
                    prevHP = Mathf.Lerp(prevHP, currentHP, Time.deltaTime * 2);
                    if (currentHP != newHP)
                    {
                        prevHP = currentHP;
                        currentHP = newHP;
                    }
                    if (!(((scrWyvernKing) bossObj.GetComponent(typeof(scrWyvernKing))).hitPoints <= 0))
                    {
                        Color guiColor = GUI.color;
                        guiColor.a = 0.2f;
                        GUI.color = guiColor;
                        UnityRuntimeServices.Invoke(typeof(GUI), "Label", new object[] {((Rect)(new Rect(Screen.width / 2 - guiScale * 450, Screen.height - guiScale * 40, 3 * prevHP * guiScale, guiScale * 5))), null, cantoBG}, typeof(MonoBehaviour));
                    }
                    if (!(((scrWyvernKing) bossObj.GetComponent(typeof(scrWyvernKing))).hitPoints <= 0))
                    {
                        Color guiColor = GUI.color;
                        guiColor.a = 1;
                        GUI.color = guiColor;
                        UnityRuntimeServices.Invoke(typeof(GUI), "Label", new object[] {((Rect)(new Rect(Screen.width / 2 - guiScale * 450, Screen.height - guiScale * 40, 3 * currentHP * guiScale, guiScale * 5))), null, cantoBG}, typeof(MonoBehaviour));
                    }
                    if (!(newHP > 0))
                    {
                        guiAlpha = Mathf.Lerp(guiAlpha, 0, Time.deltaTime);
                        Color guiColor = GUI.color;
                        guiColor.a = GUI.color.a * guiAlpha;
                        GUI.color = guiColor;
                    }
                    else
                    {
                        guiAlpha = Mathf.Lerp(guiAlpha, 1, Time.deltaTime * 2);
                        Color guiColor = GUI.color;
                        guiColor.a = GUI.color.a * guiAlpha;
                        GUI.color = guiColor;
                    }
                    GUI.Label(new Rect(Screen.width / 2 - guiScale * 120, Screen.height - guiScale * 75, guiScale * 800, guiScale * 30), "Count Stolas of The 3rd Trench", cantoStyle);
                    // Once the first boss is at 150 or below, the second is woken. This call
                    // repeats on every GUI event for as long as bossObj2 keeps the tag Untagged.
                    if (!(newHP > 150) && bossObj2 && bossObj2.tag == "Untagged")   StartCoroutine_Auto(((scrWyvernKing) bossObj2.GetComponent(typeof(scrWyvernKing))).WakeUp(false));
                }
                // The second bar appears when newHP is 150 or below. After bossObj is destroyed
                // the block above is skipped and newHP keeps its last reading, so this bar stays
                // up.
                if (bossObj2 && !(newHP > 150))
                {
                    newHP2 = ((scrWyvernKing) bossObj2.GetComponent(typeof(scrWyvernKing))).hitPoints;
                    prevHP2 = Mathf.Lerp(prevHP2, currentHP2, Time.deltaTime * 2);
                    if (currentHP2 != newHP2)
                    {
                        prevHP2 = currentHP2;
                        currentHP2 = newHP2;
                    }
                    if (!(((scrWyvernKing) bossObj2.GetComponent(typeof(scrWyvernKing))).hitPoints <= 0))
                    {
                        Color guiColor = GUI.color;
                        guiColor.a = 0.2f;
                        GUI.color = guiColor;
                        // The second bar sits 50 scaled units above the first, at height minus 90,
                        // with its name at minus 125.
                        UnityRuntimeServices.Invoke(typeof(GUI), "Label", new object[] {((Rect)(new Rect(Screen.width / 2 - guiScale * 450, Screen.height - guiScale * 90, 3 * prevHP2 * guiScale, guiScale * 5))), null, cantoBG}, typeof(MonoBehaviour));
                    }
                    if (!(((scrWyvernKing) bossObj2.GetComponent(typeof(scrWyvernKing))).hitPoints <= 0))
                    {
                        Color guiColor = GUI.color;
                        guiColor.a = 1;
                        GUI.color = guiColor;
                        UnityRuntimeServices.Invoke(typeof(GUI), "Label", new object[] {((Rect)(new Rect(Screen.width / 2 - guiScale * 450, Screen.height - guiScale * 90, 3 * currentHP2 * guiScale, guiScale * 5))), null, cantoBG}, typeof(MonoBehaviour));
                    }
                    if (!(newHP2 > 0))
                    {
                        guiAlpha2 = Mathf.Lerp(guiAlpha2, 0, Time.deltaTime);
                        Color guiColor = GUI.color;
                        guiColor.a = GUI.color.a * guiAlpha2;
                        GUI.color = guiColor;
                    }
                    else
                    {
                        guiAlpha2 = Mathf.Lerp(guiAlpha2, 1, Time.deltaTime * 2);
                        Color guiColor = GUI.color;
                        guiColor.a = GUI.color.a * guiAlpha2;
                        GUI.color = guiColor;
                    }
                    GUI.Label(new Rect(Screen.width / 2 - guiScale * 120, Screen.height - guiScale * 125, guiScale * 800, guiScale * 30), "Count Malphas of The 4th Trench", cantoStyle);
                }
                // Type 4 ends when both readings are 0 or below. Until the second boss is first
                // read, newHP2 holds its initial field value. Setting bossPhase to -1 hands
                // control to the end-state block at the top of OnGUI.
                if (!(newHP2 > 0) && !(newHP > 0))
                {
                    KillBoss();
                    bossPhase = -1;
                    GetComponent<AudioSource> ().volume = Mathf.Lerp(GetComponent<AudioSource> ().volume, 0, Time.deltaTime);
                }
            }
            // Type 5 uses the single-width bar with a 500-unit offset, the same layout as type 1.
            if (bossType == 5 && bossObj)
            {
                newHP = ((scrKing) bossObj.GetComponent(typeof(scrKing))).hitPoints;
                prevHP = Mathf.Lerp(prevHP, currentHP, Time.deltaTime * 2);
                if (currentHP != newHP)
                {
                    prevHP = currentHP;
                    currentHP = newHP;
                }
                if (!(((scrKing) bossObj.GetComponent(typeof(scrKing))).hitPoints <= 0))
                {
                    Color guiColor = GUI.color;
                    guiColor.a = 0.2f;
                    GUI.color = guiColor;
                    UnityRuntimeServices.Invoke(typeof(GUI), "Label", new object[] {((Rect)(new Rect(Screen.width / 2 - guiScale * 500, Screen.height - guiScale * 40, prevHP * guiScale, guiScale * 5))), null, cantoBG}, typeof(MonoBehaviour));
                }
                if (!(((scrKing) bossObj.GetComponent(typeof(scrKing))).hitPoints <= 0))
                {
                    Color guiColor = GUI.color;
                    guiColor.a = 1;
                    GUI.color = guiColor;
                    UnityRuntimeServices.Invoke(typeof(GUI), "Label", new object[] {((Rect)(new Rect(Screen.width / 2 - guiScale * 500, Screen.height - guiScale * 40, currentHP * guiScale, guiScale * 5))), null, cantoBG}, typeof(MonoBehaviour));
                }
                if (!(newHP > 0))
                {
                    guiAlpha = Mathf.Lerp(guiAlpha, 0, Time.deltaTime);
                    Color guiColor = GUI.color;
                    guiColor.a = GUI.color.a * guiAlpha;
                    GUI.color = guiColor;
                    GetComponent<AudioSource> ().volume = Mathf.Lerp(GetComponent<AudioSource> ().volume, 0, Time.deltaTime);
                }
                else
                {
                    guiAlpha = Mathf.Lerp(guiAlpha, 1, Time.deltaTime * 2);
                    Color guiColor = GUI.color;
                    guiColor.a = GUI.color.a * guiAlpha;
                    GUI.color = guiColor;
                }
                GUI.Label(new Rect(Screen.width / 2 - guiScale * 120, Screen.height - guiScale * 75, guiScale * 800, guiScale * 30), "Baron Dullahan of The 2nd Trench", cantoStyle);
            }
            // Type 6 has the same layout as type 5, reading scrPrincess. Its name is offset 60
            // units left of centre.
            if (bossType == 6 && bossObj)
            {
                newHP = ((scrPrincess) bossObj.GetComponent(typeof(scrPrincess))).hitPoints;
                prevHP = Mathf.Lerp(prevHP, currentHP, Time.deltaTime * 2);
                if (currentHP != newHP)
                {
                    prevHP = currentHP;
                    currentHP = newHP;
                }
                if (!(((scrPrincess) bossObj.GetComponent(typeof(scrPrincess))).hitPoints <= 0))
                {
                    Color guiColor = GUI.color;
                    guiColor.a = 0.2f;
                    GUI.color = guiColor;
                    UnityRuntimeServices.Invoke(typeof(GUI), "Label", new object[] {((Rect)(new Rect(Screen.width / 2 - guiScale * 500, Screen.height - guiScale * 40, prevHP * guiScale, guiScale * 5))), null, cantoBG}, typeof(MonoBehaviour));
                }
                if (!(((scrPrincess) bossObj.GetComponent(typeof(scrPrincess))).hitPoints <= 0))
                {
                    Color guiColor = GUI.color;
                    guiColor.a = 1;
                    GUI.color = guiColor;
                    UnityRuntimeServices.Invoke(typeof(GUI), "Label", new object[] {((Rect)(new Rect(Screen.width / 2 - guiScale * 500, Screen.height - guiScale * 40, currentHP * guiScale, guiScale * 5))), null, cantoBG}, typeof(MonoBehaviour));
                }
                if (!(newHP > 0))
                {
                    guiAlpha = Mathf.Lerp(guiAlpha, 0, Time.deltaTime);
                    Color guiColor = GUI.color;
                    guiColor.a = GUI.color.a * guiAlpha;
                    GUI.color = guiColor;
                    GetComponent<AudioSource> ().volume = Mathf.Lerp(GetComponent<AudioSource> ().volume, 0, Time.deltaTime);
                }
                else
                {
                    guiAlpha = Mathf.Lerp(guiAlpha, 1, Time.deltaTime * 2);
                    Color guiColor = GUI.color;
                    guiColor.a = GUI.color.a * guiAlpha;
                    GUI.color = guiColor;
                }
                GUI.Label(new Rect(Screen.width / 2 - guiScale * 60, Screen.height - guiScale * 75, guiScale * 800, guiScale * 30), "Princess Marie-Elizabeth", cantoStyle);
            }
            // Type 7 has the same layout, reading scrBeast on the boss that OnGUI placed next to
            // the player.
            if (bossType == 7 && bossObj)
            {
                newHP = ((scrBeast) bossObj.GetComponent(typeof(scrBeast))).hitPoints;
                prevHP = Mathf.Lerp(prevHP, currentHP, Time.deltaTime * 2);
                if (currentHP != newHP)
                {
                    prevHP = currentHP;
                    currentHP = newHP;
                }
                if (!(((scrBeast) bossObj.GetComponent(typeof(scrBeast))).hitPoints <= 0))
                {
                    Color guiColor = GUI.color;
                    guiColor.a = 0.2f;
                    GUI.color = guiColor;
                    UnityRuntimeServices.Invoke(typeof(GUI), "Label", new object[] {((Rect)(new Rect(Screen.width / 2 - guiScale * 500, Screen.height - guiScale * 40, prevHP * guiScale, guiScale * 5))), null, cantoBG}, typeof(MonoBehaviour));
                }
                if (!(((scrBeast) bossObj.GetComponent(typeof(scrBeast))).hitPoints <= 0))
                {
                    Color guiColor = GUI.color;
                    guiColor.a = 1;
                    GUI.color = guiColor;
                    UnityRuntimeServices.Invoke(typeof(GUI), "Label", new object[] {((Rect)(new Rect(Screen.width / 2 - guiScale * 500, Screen.height - guiScale * 40, currentHP * guiScale, guiScale * 5))), null, cantoBG}, typeof(MonoBehaviour));
                }
                if (!(newHP > 0))
                {
                    guiAlpha = Mathf.Lerp(guiAlpha, 0, Time.deltaTime);
                    Color guiColor = GUI.color;
                    guiColor.a = GUI.color.a * guiAlpha;
                    GUI.color = guiColor;
                    GetComponent<AudioSource> ().volume = Mathf.Lerp(GetComponent<AudioSource> ().volume, 0, Time.deltaTime);
                }
                else
                {
                    guiAlpha = Mathf.Lerp(guiAlpha, 1, Time.deltaTime * 2);
                    Color guiColor = GUI.color;
                    guiColor.a = GUI.color.a * guiAlpha;
                    GUI.color = guiColor;
                }
                GUI.Label(new Rect(Screen.width / 2 - guiScale * 50, Screen.height - guiScale * 75, guiScale * 800, guiScale * 30), "The Beast", cantoStyle);
            }
            // Type 8 has the same layout, reading scrGiant, and adds its own end step below.
            if (bossType == 8 && bossObj)
            {
                newHP = ((scrGiant) bossObj.GetComponent(typeof(scrGiant))).hitPoints;
                prevHP = Mathf.Lerp(prevHP, currentHP, Time.deltaTime * 2);
                if (currentHP != newHP)
                {
                    prevHP = currentHP;
                    currentHP = newHP;
                }
                if (!(((scrGiant) bossObj.GetComponent(typeof(scrGiant))).hitPoints <= 0))
                {
                    Color guiColor = GUI.color;
                    guiColor.a = 0.2f;
                    GUI.color = guiColor;
                    UnityRuntimeServices.Invoke(typeof(GUI), "Label", new object[] {((Rect)(new Rect(Screen.width / 2 - guiScale * 500, Screen.height - guiScale * 40, prevHP * guiScale, guiScale * 5))), null, cantoBG}, typeof(MonoBehaviour));
                }
                if (!(((scrGiant) bossObj.GetComponent(typeof(scrGiant))).hitPoints <= 0))
                {
                    Color guiColor = GUI.color;
                    guiColor.a = 1;
                    GUI.color = guiColor;
                    UnityRuntimeServices.Invoke(typeof(GUI), "Label", new object[] {((Rect)(new Rect(Screen.width / 2 - guiScale * 500, Screen.height - guiScale * 40, currentHP * guiScale, guiScale * 5))), null, cantoBG}, typeof(MonoBehaviour));
                }
                if (!(newHP > 0))
                {
                    guiAlpha = Mathf.Lerp(guiAlpha, 0, Time.deltaTime);
                    Color guiColor = GUI.color;
                    guiColor.a = GUI.color.a * guiAlpha;
                    GUI.color = guiColor;
                    GetComponent<AudioSource> ().volume = Mathf.Lerp(GetComponent<AudioSource> ().volume, 0, Time.deltaTime);
                }
                else
                {
                    guiAlpha = Mathf.Lerp(guiAlpha, 1, Time.deltaTime * 2);
                    Color guiColor = GUI.color;
                    guiColor.a = GUI.color.a * guiAlpha;
                    GUI.color = guiColor;
                }
                GUI.Label(new Rect(Screen.width / 2 - guiScale * 120, Screen.height - guiScale * 75, guiScale * 800, guiScale * 30), "Marquis Ephialtes of the 7th Trench", cantoStyle);
                // When the scrGiant is defeated, KillBoss lowers the music and both scene objects
                // are destroyed. bossPhase stays 1, so this runs again on each call while bossObj
                // remains, lowering the volume further.
                if (!(newHP > 0))
                {
                    KillBoss();
                    UnityEngine.Object.Destroy(sceneObj1);
                    UnityEngine.Object.Destroy(sceneObj2);
                }
            }
            // Type 10 mirrors type 2: the first form uses scrUsurper, and the second form uses
            // scrUsurperInf with the blue style and the faster trail.
            if (bossType == 10)
            {
                if (bossObj)
                {
                    newHP = ((scrUsurper) bossObj.GetComponent(typeof(scrUsurper))).hitPoints;
                    prevHP = Mathf.Lerp(prevHP, currentHP, Time.deltaTime * 2);
                    if (currentHP != newHP)
                    {
                        prevHP = currentHP;
                        currentHP = newHP;
                    }
                    if (!(((scrUsurper) bossObj.GetComponent(typeof(scrUsurper))).hitPoints <= 0))
                    {
                        Color guiColor = GUI.color;
                        guiColor.a = 0.2f;
                        GUI.color = guiColor;
                        UnityRuntimeServices.Invoke(typeof(GUI), "Label", new object[] {((Rect)(new Rect(Screen.width / 2 - guiScale * 500, Screen.height - guiScale * 40, prevHP * guiScale, guiScale * 5))), null, cantoBG}, typeof(MonoBehaviour));
                    }
                    if (!(((scrUsurper) bossObj.GetComponent(typeof(scrUsurper))).hitPoints <= 0))
                    {
                        Color guiColor = GUI.color;
                        guiColor.a = 1;
                        GUI.color = guiColor;
                        UnityRuntimeServices.Invoke(typeof(GUI), "Label", new object[] {((Rect)(new Rect(Screen.width / 2 - guiScale * 500, Screen.height - guiScale * 40, currentHP * guiScale, guiScale * 5))), null, cantoBG}, typeof(MonoBehaviour));
                    }
                    if (!(newHP > 0))
                    {
                        guiAlpha = Mathf.Lerp(guiAlpha, 0, Time.deltaTime);
                        Color guiColor = GUI.color;
                        guiColor.a = GUI.color.a * guiAlpha;
                        GUI.color = guiColor;
                        GetComponent<AudioSource> ().volume = Mathf.Lerp(GetComponent<AudioSource> ().volume, 0, Time.deltaTime);
                    }
                    else
                    {
                        guiAlpha = Mathf.Lerp(guiAlpha, 1, Time.deltaTime * 2);
                        Color guiColor = GUI.color;
                        guiColor.a = GUI.color.a * guiAlpha;
                        GUI.color = guiColor;
                    }
                    GUI.Label(new Rect(Screen.width / 2 - guiScale * 120, Screen.height - guiScale * 75, guiScale * 800, guiScale * 30), "Throne Usurper Abaddon", cantoStyle);
                }
                if (bossObj2)
                {
                    newHP = ((scrUsurperInf) bossObj2.GetComponent(typeof(scrUsurperInf))).hitPoints;
                    prevHP = Mathf.Lerp(prevHP, currentHP, Time.deltaTime * 5);
                    if (currentHP != newHP)
                    {
                        prevHP = currentHP;
                        currentHP = newHP;
                    }
                    if (!(((scrUsurperInf) bossObj2.GetComponent(typeof(scrUsurperInf))).hitPoints <= 0))
                    {
                        Color guiColor = GUI.color;
                        guiColor.a = 0.2f;
                        GUI.color = guiColor;
                        // Double width with a 500-unit offset: 500 hit points fill 1000 scaled
                        // units, centred on the screen.
                        UnityRuntimeServices.Invoke(typeof(GUI), "Label", new object[] {((Rect)(new Rect(Screen.width / 2 - guiScale * 500, Screen.height - guiScale * 40, 2 * prevHP * guiScale, guiScale * 5))), null, cantoBGBlue}, typeof(MonoBehaviour));
                    }
                    if (!(((scrUsurperInf) bossObj2.GetComponent(typeof(scrUsurperInf))).hitPoints <= 0))
                    {
                        Color guiColor = GUI.color;
                        guiColor.a = 1;
                        GUI.color = guiColor;
                        UnityRuntimeServices.Invoke(typeof(GUI), "Label", new object[] {((Rect)(new Rect(Screen.width / 2 - guiScale * 500, Screen.height - guiScale * 40, 2 * currentHP * guiScale, guiScale * 5))), null, cantoBGBlue}, typeof(MonoBehaviour));
                    }
                    if (!(newHP > 0))
                    {
                        guiAlpha = Mathf.Lerp(guiAlpha, 0, Time.deltaTime);
                        Color guiColor = GUI.color;
                        guiColor.a = GUI.color.a * guiAlpha;
                        GUI.color = guiColor;
                        GetComponent<AudioSource> ().volume = Mathf.Lerp(GetComponent<AudioSource> ().volume, 0, Time.deltaTime);
                    }
                    else
                    {
                        guiAlpha = Mathf.Lerp(guiAlpha, 1, Time.deltaTime * 2);
                        Color guiColor = GUI.color;
                        guiColor.a = GUI.color.a * guiAlpha;
                        GUI.color = guiColor;
                    }
                    GUI.Label(new Rect(Screen.width / 2 - guiScale * 100, Screen.height - guiScale * 75, guiScale * 800, guiScale * 30), "Hellfire Lord Abaddon", cantoStyle);
                }
            }
        }
    }

    /// <summary>
    /// Only a collider tagged Player, and only while bossPhase is 0, starts SpawnBoss. This gate
    /// keeps the encounter from restarting once it is under way.
    /// </summary>
    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player" && bossPhase == 0)   StartCoroutine_Auto(SpawnBoss());
    }
}
