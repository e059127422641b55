/*
 * Runs a melee enemy that follows the object tagged Player, strikes with a rapier, and fades out
 * and removes itself once its hit points run out. Each Update flattens the player position to this
 * object's height, advances the state machine keyed by the AIPhase and attackPhase pair, and then
 * has Animate cross-fade to the clip for whatever state that step left. Each attack is a countdown
 * of attackTimer: thresholds on it start lunges, play sounds, spawn slash effects and switch the
 * rapier's tag to "weapon" for the damaging window. OnTriggerEnter subtracts hit points and starts
 * hurtTimer, which blocks further hits until Update counts it back to zero.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class scrPrincess : MonoBehaviour
{
    /// <summary>
    /// Outer state: -1 for non-fighting states (posed clips and the fades), 0 for positioning
    /// between attacks, 1 for attacking, 5 for the fade-in walker. attackPhase selects the
    /// sub-state inside it, and AIRoutine and Animate always compare the two together.
    /// </summary>
    public int AIPhase;
    public float attackPhase;
    /// <summary>
    /// Countdown that drives each sub-state. Most branches subtract rate × 30 × deltaTime, for
    /// example 1.2 × 30 = 36 units per second, and fire events when the value enters a narrow
    /// window. In the AIPhase 5 walker it counts up instead, and -1 there means it is waiting for
    /// the player.
    /// </summary>
    public float attackTimer;
    /// <summary>
    /// Which swing of the three-hit combo is running (0, 1 or 2). Animate uses it to pick Attack1L,
    /// Attack1R or Attack1F, and the lunge speed is 3 + attackType / 2, which integer division
    /// makes 4 only when attackType is 2.
    /// </summary>
    public int attackType;
    /// <summary>
    /// Reduced by OnTriggerEnter; Update starts the death sequence once this is zero or below.
    /// </summary>
    public float hitPoints;
    /// <summary>
    /// Hit immunity: OnTriggerEnter accepts a hit only when this is exactly 0. Update counts it
    /// down at 36 per second and snaps any negative value back to 0, except during AIPhase -1,
    /// where the -1 set by AIRoutine is kept so no hit lands.
    /// </summary>
    public float hurtTimer;
    public GameObject enemyHit2Prefab;
    public GameObject enemyHitFire1Prefab;
    public GameObject rapierSlash1;
    public GameObject rapierSlash2;
    public GameObject playerChar;
    public Vector3 playerPos;
    /// <summary>
    /// Point the body turns to face. It is lerped toward playerPos each frame, so turning lags
    /// behind the player. When an attack ends it is reset to a point just in front of the body, so
    /// the next turn starts from the current heading.
    /// </summary>
    public Vector3 targetPos;
    public GameObject princessRapier;
    /// <summary>
    /// All movement goes through this controller; the AIPhase -1 fades destroy it, and nothing
    /// moves in those states.
    /// </summary>
    public CharacterController charController;
    /// <summary>
    /// Local-space movement: z is forward speed, x stays 0, and y accumulates gravity while
    /// airborne. It is turned into world space and scaled by moveSpeed and 30 × deltaTime before
    /// each Move.
    /// </summary>
    public Vector3 moveDir;
    public float moveSpeed;
    /// <summary>
    /// rendObj1 to rendObj6 are the meshes whose materials are faded. The code indexes six
    /// materials on rendObj1, four each on rendObj2 and rendObj3, and two each on the rest, so the
    /// renderers need at least that many.
    /// </summary>
    public GameObject rendObj1;
    public GameObject rendObj2;
    public GameObject rendObj3;
    public GameObject rendObj4;
    public GameObject rendObj5;
    public GameObject rendObj6;
    /// <summary>
    /// Shared source for the voices and for the swing sounds of Attack2, the backdash and the later
    /// attacks; each Play with a new clip replaces whatever this source was playing.
    /// </summary>
    public AudioSource effectAudio;
    public AudioClip sfx_swish2;
    public AudioClip sfx_princess1;
    public AudioClip sfx_princess2;
    public AudioClip sfx_princess3;
    /// <summary>
    /// Prefab spawned for each combo swing sound; its scrEffectAudio receives the clip and
    /// audioParam right after it is instantiated.
    /// </summary>
    public GameObject effectAudioObj;
    private GameObject tempAudio;
    /// <summary>
    /// Its ParticleSystem children receive sparkles in Sparkle; it is destroyed during the fades.
    /// </summary>
    public GameObject eyes;
    public GameObject glowEyeSparkle3;

    /// <summary>
    /// Configures the clips first. Then, for the AIPhase 5 / attackPhase 3 walker, it zeroes the
    /// alpha of every faded material except rendObj6's, so the body starts invisible and AIRoutine
    /// can fade it in.
    /// </summary>
    public virtual void Start()
    {
        SetAnimation();
        if (AIPhase == 5 && attackPhase == 3)
        {
            SetAlpha(rendObj1, 0, 0);
            SetAlpha(rendObj1, 1, 0);
            SetAlpha(rendObj1, 2, 0);
            SetAlpha(rendObj1, 3, 0);
            SetAlpha(rendObj1, 4, 0);
            SetAlpha(rendObj1, 5, 0);
            SetAlpha(rendObj2, 0, 0);
            SetAlpha(rendObj2, 1, 0);
            SetAlpha(rendObj2, 2, 0);
            SetAlpha(rendObj2, 3, 0);
            SetAlpha(rendObj3, 0, 0);
            SetAlpha(rendObj3, 1, 0);
            SetAlpha(rendObj3, 2, 0);
            SetAlpha(rendObj3, 3, 0);
            SetAlpha(rendObj4, 0, 0);
            SetAlpha(rendObj4, 1, 0);
            SetAlpha(rendObj5, 0, 0);
            SetAlpha(rendObj5, 1, 0);
        }
    }

    /// <summary>
    /// Color is a struct, so the material color is copied, changed and written back. Reading
    /// Renderer.materials gives this renderer its own material instances, so the change stays on
    /// this object.
    /// </summary>
    private void SetAlpha(GameObject target, int materialIndex, float alpha)
    {
        Color color = target.renderer.materials[materialIndex].color;
        color.a = alpha;
        target.renderer.materials[materialIndex].color = color;
    }

    /// <summary>
    /// Adds amount to the current alpha without clamping. With fade = -0.01 × 30 × deltaTime the
    /// alpha falls by 0.3 per second, so an opaque material reaches 0 after about 3.3 seconds.
    /// </summary>
    private void ChangeAlpha(GameObject target, int materialIndex, float amount)
    {
        SetAlpha(target, materialIndex, target.renderer.materials[materialIndex].color.a + amount);
    }

    /// <summary>
    /// Standing and moving clips loop. Attack, backdash and collapse clips use ClampForever, so
    /// they hold their last pose until Animate cross-fades away, which is why AIRoutine rewinds
    /// them before each new attack. Most clips are slowed to between 0.48 and 0.72 of their
    /// authored speed.
    /// </summary>
    public virtual void SetAnimation()
    {
        (this.animation)["Blank"].wrapMode = WrapMode.Loop;
        (this.animation)["Idle"].wrapMode = WrapMode.Loop;
        (this.animation)["Walk"].wrapMode = WrapMode.Loop;
        (this.animation)["Run"].wrapMode = WrapMode.Loop;
        (this.animation)["Piano"].wrapMode = WrapMode.Loop;
        (this.animation)["Attack1R"].wrapMode = WrapMode.ClampForever;
        (this.animation)["Attack1L"].wrapMode = WrapMode.ClampForever;
        (this.animation)["Attack1F"].wrapMode = WrapMode.ClampForever;
        (this.animation)["Attack2"].wrapMode = WrapMode.ClampForever;
        (this.animation)["Attack3"].wrapMode = WrapMode.ClampForever;
        (this.animation)["Attack4"].wrapMode = WrapMode.ClampForever;
        (this.animation)["Attack4b"].wrapMode = WrapMode.ClampForever;
        (this.animation)["Backdash"].wrapMode = WrapMode.ClampForever;
        (this.animation)["Collapse"].wrapMode = WrapMode.ClampForever;
        (this.animation)["Idle"].speed = 0.5f;
        (this.animation)["Walk"].speed = 0.5f;
        (this.animation)["Run"].speed = 0.5f;
        (this.animation)["Piano"].speed = 0.5f;
        (this.animation)["Attack1R"].speed = 0.72f;
        (this.animation)["Attack1L"].speed = 0.72f;
        (this.animation)["Attack1F"].speed = 0.72f;
        (this.animation)["Attack2"].speed = 0.48f;
        (this.animation)["Attack3"].speed = 0.72f;
        (this.animation)["Attack4"].speed = 0.48f;
        (this.animation)["Attack4b"].speed = 0.72f;
        (this.animation)["Backdash"].speed = 0.6f;
        (this.animation)["Collapse"].speed = 0.5f;
        (this.animation).Play("Idle");
        // A preset state of AIPhase -1 with attackPhase -9 starts already collapsing. Animate has
        // no case for -9, so this clip keeps playing and holds its final pose.
        if (AIPhase == -1 && attackPhase == -9)
            (this.animation).Play("Collapse");
    }

    public virtual void Update()
    {
        // The player is looked up by tag only while the reference is unset.
        if (!playerChar)
            playerChar = GameObject.FindWithTag("Player");
        this.playerPos = playerChar.transform.position;
        // Flattening to this object's height keeps the distance checks horizontal and stops LookAt
        // from tilting the body.
        this.playerPos.y = this.transform.position.y;
        // AIRoutine runs before Animate, so the clip chosen this frame matches any state change
        // the AI has just made.
        AIRoutine();
        Animate();
        // Counts down at 36 per second, so hurtTimer 10 blocks hits for about 0.28 seconds and 15
        // for about 0.42 seconds.
        if (!(hurtTimer <= 0))
            hurtTimer -= 1.2f * Time.deltaTime * 30;
        else
        {
            // An overshoot below zero is snapped to exactly 0, which OnTriggerEnter requires;
            // during AIPhase -1 the value is left as it is.
            if (AIPhase != -1)
                hurtTimer = 0;
        }
        // Runs only once, because attackPhase becomes -1 here and that fails this guard on later
        // frames.
        if (!(hitPoints > 0) && attackPhase != -1)
        {
            // Calls the client's ForceAchievement method by name through the UnityScript runtime,
            // passing 1.
            Component client = GameObject.Find("MalebolgiaClient").GetComponent("MalebolgiaClient");
            UnityScript.Lang.UnityRuntimeServices.Invoke(
                client,
                "ForceAchievement",
                new object[] { 1 },
                typeof (MonoBehaviour));
            // AIPhase -1 with attackPhase -1 is the death state: AIRoutine fades and destroys the
            // body, and Animate plays Collapse.
            AIPhase = -1;
            attackPhase = -1;
            int index = 0;
            // GetComponentsInChildren includes this object's own Transform, so the root and every
            // descendant are untagged.
            Component[] children = this.gameObject.GetComponentsInChildren(typeof (Transform));
            for (int count = children.Length; index < count; index++)
                children[index].gameObject.tag = "Untagged";
        }
    }

    /// <summary>
    /// Advances the state machine by one frame. The phase blocks are sequential ifs rather than
    /// else-ifs, so a block that changes attackPhase without returning can let a later block for
    /// the new value run in the same frame.
    /// </summary>
    public virtual void AIRoutine()
    {
        if (AIPhase == -1)
        {
            if (attackPhase == -1)
            {
                // Held at -1 so that OnTriggerEnter rejects hits and Update's snap back to 0 does
                // not apply.
                hurtTimer = -1;
                // Removing the CharacterController also removes its collision. These destroy calls
                // repeat on every frame of the fade.
                Destroy(charController);
                if (eyes)
                    Destroy(eyes);
                // Untagging the rapier ends any damage window that was still open when the fade
                // began.
                princessRapier.tag = "Untagged";
                // The first material of rendObj1 serves as the progress gauge for the whole fade,
                // because every material drops by the same step each frame.
                if (!(rendObj1.renderer.materials[0].color.a <= 0))
                {
                    float fade = -0.01f * Time.deltaTime * 30;
                    ChangeAlpha(rendObj1, 0, fade);
                    ChangeAlpha(rendObj1, 1, fade);
                    ChangeAlpha(rendObj1, 2, fade);
                    ChangeAlpha(rendObj1, 3, fade);
                    ChangeAlpha(rendObj1, 4, fade);
                    ChangeAlpha(rendObj1, 5, fade);
                    ChangeAlpha(rendObj2, 0, fade);
                    ChangeAlpha(rendObj2, 1, fade);
                    ChangeAlpha(rendObj2, 2, fade);
                    ChangeAlpha(rendObj2, 3, fade);
                    ChangeAlpha(rendObj3, 0, fade);
                    ChangeAlpha(rendObj3, 1, fade);
                    ChangeAlpha(rendObj3, 2, fade);
                    ChangeAlpha(rendObj3, 3, fade);
                    ChangeAlpha(rendObj4, 0, fade);
                    ChangeAlpha(rendObj4, 1, fade);
                    ChangeAlpha(rendObj5, 0, fade);
                    ChangeAlpha(rendObj5, 1, fade);
                    ChangeAlpha(rendObj6, 0, fade);
                    ChangeAlpha(rendObj6, 1, fade);
                    ChangeAlpha(princessRapier, 0, fade);
                }
                else
                {
                    // Destroy takes effect at the end of the frame, so the next two lines still
                    // run: the player's torchHealth is set to 1 and the parent object is removed
                    // as well.
                    Destroy(this.gameObject);
                    ((scrCrusader)playerChar.GetComponent(typeof (scrCrusader))).torchHealth = 1;
                    Destroy(this.transform.parent.gameObject);
                }
            }
            // The same fade as the death state, but it leaves the rapier and the player's
            // torchHealth alone and removes only this object, not its parent.
            if (attackPhase == -10)
            {
                hurtTimer = -1;
                Destroy(charController);
                if (eyes)
                    Destroy(eyes);
                if (!(rendObj1.renderer.materials[0].color.a <= 0))
                {
                    float fade = -0.01f * Time.deltaTime * 30;
                    ChangeAlpha(rendObj1, 0, fade);
                    ChangeAlpha(rendObj1, 1, fade);
                    ChangeAlpha(rendObj1, 2, fade);
                    ChangeAlpha(rendObj1, 3, fade);
                    ChangeAlpha(rendObj1, 4, fade);
                    ChangeAlpha(rendObj1, 5, fade);
                    ChangeAlpha(rendObj2, 0, fade);
                    ChangeAlpha(rendObj2, 1, fade);
                    ChangeAlpha(rendObj2, 2, fade);
                    ChangeAlpha(rendObj2, 3, fade);
                    ChangeAlpha(rendObj3, 0, fade);
                    ChangeAlpha(rendObj3, 1, fade);
                    ChangeAlpha(rendObj3, 2, fade);
                    ChangeAlpha(rendObj3, 3, fade);
                    ChangeAlpha(rendObj4, 0, fade);
                    ChangeAlpha(rendObj4, 1, fade);
                    ChangeAlpha(rendObj5, 0, fade);
                    ChangeAlpha(rendObj5, 1, fade);
                    ChangeAlpha(rendObj6, 0, fade);
                    ChangeAlpha(rendObj6, 1, fade);
                }
                else
                    Destroy(this.gameObject);
            }
        }
        // AIPhase 0, positioning between attacks. Every sub-state turns toward targetPos, moves at
        // moveDir.z × moveSpeed × 30 units per second and applies gravity.
        if (AIPhase == 0)
        {
            // Watches the player: turns toward them without moving.
            if (attackPhase == -1)
            {
                targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime * 1.5f);
                targetPos.y = this.transform.position.y;
                this.transform.LookAt(targetPos);
                moveDir.x = 0;
                moveDir.z = 0;
                moveSpeed = 0.01f;
                // While airborne, gravity subtracts 0.05 from moveDir.y on every frame, so fall
                // speed grows per frame rather than per second. It resets to 0 on the ground.
                if (!charController.isGrounded)
                    moveDir.y = moveDir.y - 0.05f;
                else
                    moveDir.y = 0;
                charController.Move(
                    this.transform.TransformDirection(moveDir) * moveSpeed * Time.deltaTime * 30);
            }
            // Stand-off at close range. An attack is picked only when the player is within 1 unit
            // and the timer has run out.
            if (attackPhase == 0)
            {
                targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime * 2);
                targetPos.y = this.transform.position.y;
                this.transform.LookAt(targetPos);
                moveDir.x = 0;
                moveDir.z = 0;
                moveSpeed = 0.01f;
                if (!charController.isGrounded)
                    moveDir.y = moveDir.y - 0.05f;
                else
                    moveDir.y = 0;
                charController.Move(
                    this.transform.TransformDirection(moveDir) * moveSpeed * Time.deltaTime * 30);
                // Beyond 1 unit she starts walking with the timer at 10. The timer then stays near
                // 10, so the attack roll below cannot fire this frame. Because the checks are
                // sequential, the walk block further down also runs in this same frame.
                if (!(Vector3.Distance(this.transform.position, playerPos) <= 1))
                {
                    attackPhase = 1;
                    attackTimer = 10;
                }
                // Falls by 42 per second.
                attackTimer -= 1.4f * Time.deltaTime * 30;
                if (!(Vector3.Distance(this.transform.position, playerPos) >= 1.4f)
                    && !(attackTimer >= 0))
                {
                    // Random.Range with float bounds can return 3.5 itself. The floor is therefore
                    // 0, 1 or 2 over a span of 1 each, and 3 only for [3, 3.5]. So choices 0 to 2
                    // each have probability 1/3.5 and choice 3 has 0.5/3.5.
                    float choice = Mathf.Floor(Random.Range(0, 3.5f));
                    if (choice == 0)
                    {
                        // Three-hit combo starting at swing 0. Attack1L and Attack1R are rewound
                        // because ClampForever left them on their last frame.
                        AIPhase = 1;
                        attackPhase = 0;
                        attackTimer = 50;
                        attackType = 0;
                        (this.animation).Rewind("Attack1L");
                        (this.animation).Rewind("Attack1R");
                        return;
                    }
                    if (choice == 1)
                    {
                        AIPhase = 1;
                        attackPhase = 1;
                        attackTimer = 60;
                        (this.animation).Rewind("Attack2");
                        return;
                    }
                    // Sets up the AIPhase 1 / attackPhase 2 retreat.
                    if (choice == 2)
                    {
                        Backdash();
                        return;
                    }
                    // Attack4 thrust; Sparkle marks its start on the eyes.
                    if (choice == 3)
                    {
                        AIPhase = 1;
                        attackPhase = 3;
                        attackTimer = 55;
                        (this.animation).Rewind("Attack4");
                        Sparkle();
                        return;
                    }
                }
            }
            // Walking approach at 0.02 × 30 = 0.6 units per second, turning faster than while
            // standing. Within 0.8 units she drops back to stand-off; beyond 1.4 units with the
            // timer spent she rolls a ranged attack.
            if (attackPhase == 1)
            {
                targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime * 3);
                targetPos.y = this.transform.position.y;
                this.transform.LookAt(targetPos);
                moveDir.x = 0;
                moveDir.z = 1;
                moveSpeed = 0.02f;
                if (!charController.isGrounded)
                    moveDir.y = moveDir.y - 0.05f;
                else
                    moveDir.y = 0;
                charController.Move(
                    this.transform.TransformDirection(moveDir) * moveSpeed * Time.deltaTime * 30);
                if (!(Vector3.Distance(this.transform.position, playerPos) >= 0.8f))
                {
                    attackPhase = 0;
                    attackTimer = 10;
                }
                // Falls by 45 per second.
                attackTimer -= 1.5f * Time.deltaTime * 30;
                if (!(Vector3.Distance(this.transform.position, playerPos) <= 1.4f)
                    && !(attackTimer >= 0))
                {
                    // Random.Range with int bounds excludes the maximum, so choice is 0, 1, 2 or 3
                    // with equal odds.
                    float choice = Mathf.Floor((float) Random.Range(0, 4));
                    // The thrust is used only between 1.4 and 2.5 units. Farther away, choice 0
                    // falls through to the retry below, just like choice 3.
                    if (choice == 0
                        && !(Vector3.Distance(this.transform.position, playerPos) >= 2.5f))
                    {
                        AIPhase = 1;
                        attackPhase = 3;
                        attackTimer = 55;
                        (this.animation).Rewind("Attack4");
                        Sparkle();
                        return;
                    }
                    if (choice == 1)
                    {
                        AIPhase = 1;
                        attackPhase = 4;
                        attackTimer = 80;
                        (this.animation).Rewind("Attack3");
                        return;
                    }
                    if (choice == 2)
                    {
                        AIPhase = 1;
                        attackPhase = 5;
                        attackTimer = 55;
                        (this.animation).Rewind("Attack4b");
                        Sparkle();
                        return;
                    }
                    // No attack chosen: she waits 20 / 45, about 0.44 seconds, before rolling
                    // again.
                    attackTimer = 20;
                }
            }
            // Runs toward the player. Closer than 0.6 units she switches to stand-off with a spent
            // timer, so if the player is still within 1 unit an attack is rolled on the next
            // frame.
            if (attackPhase == 2)
            {
                targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime * 1.5f);
                targetPos.y = this.transform.position.y;
                this.transform.LookAt(targetPos);
                moveDir.x = 0;
                moveDir.z = 1;
                moveSpeed = 0.02f;
                if (!charController.isGrounded)
                    moveDir.y = moveDir.y - 0.05f;
                else
                    moveDir.y = 0;
                charController.Move(
                    this.transform.TransformDirection(moveDir) * moveSpeed * Time.deltaTime * 30);
                if (!(Vector3.Distance(this.transform.position, playerPos) >= 0.6f))
                {
                    attackPhase = 0;
                    attackTimer = 0;
                }
            }
        }
        // AIPhase 1 runs one attack at a time, each a countdown of attackTimer from the value set
        // when that attack was chosen.
        if (AIPhase == 1)
        {
            // Combo swing: from 50 the timer falls by 36 per second. Between 35 and 25 she lunges
            // at 3 × 0.015 × 30 = 1.35 units per second (1.8 on the third swing). She tracks the
            // player only while the timer is above 30, so the lunge direction is fixed before the
            // blade turns active at 32.
            if (attackPhase == 0)
            {
                moveDir.x = 0;
                if (!(Vector3.Distance(this.transform.position, playerPos) <= 0.5f)
                    && !(attackTimer >= 35)
                    && !(attackTimer <= 25))
                    moveDir.z = 3 + attackType / 2;
                else
                    moveDir.z = 0;
                moveSpeed = 0.015f;
                if (!(attackTimer <= 30))
                {
                    targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime * 3);
                    targetPos.y = this.transform.position.y;
                    this.transform.LookAt(targetPos);
                }
                if (!charController.isGrounded)
                    moveDir.y = moveDir.y - 0.05f;
                else
                    moveDir.y = 0;
                charController.Move(
                    this.transform.TransformDirection(moveDir) * moveSpeed * Time.deltaTime * 30);
                attackTimer -= 1.2f * Time.deltaTime * 30;
                // Damage window: the rapier is tagged "weapon" below 32 and untagged again below
                // 22. Both checks run every frame, so below 22 the second one wins.
                if (!(attackTimer >= 32))
                    princessRapier.tag = "weapon";
                if (!(attackTimer >= 22))
                    princessRapier.tag = "Untagged";
                // One-shot cue: the first frame inside (26, 28) snaps the timer to 26, which fails
                // the window on later frames. It fires only if some frame lands in this 2-unit
                // window, which holds while each frame's step of 36 × deltaTime stays under 2,
                // that is, deltaTime under about 0.055 seconds.
                if (!(attackTimer >= 28) && !(attackTimer <= 26))
                {
                    attackTimer = 26;
                    // The sound is a separate object spawned from effectAudioObj. The second
                    // component of its audioParam is 1.2 - attackType / 10, where integer division
                    // makes the subtracted part 0 for attackType 0 to 2.
                    tempAudio =
                        (GameObject)
                            Instantiate(effectAudioObj, this.transform.position, this.transform.rotation);
                    ((scrEffectAudio) tempAudio.GetComponent(typeof (scrEffectAudio))).audioClip =
                        sfx_swish2;
                    ((scrEffectAudio) tempAudio.GetComponent(typeof (scrEffectAudio))).audioParam =
                        new Vector3(0.2f, 1.2f - attackType / 10, 0.0f);
                }
                // Combo continuation: between 13 and 10, within 1.5 units and before the third
                // swing, an int Random.Range(0, 3) result of 0 (one in three) restarts the timer
                // at 50 with the next attackType. The roll repeats on every frame of the window,
                // so the overall chance rises with frame rate.
                if (!(attackTimer >= 13) && !(attackTimer <= 10)
                    && !(Vector3.Distance(this.transform.position, playerPos) >= 1.5f)
                    && attackType < 2
                    && Mathf.Floor((float) Random.Range(0, 3)) == 0)
                {
                    attackTimer = 50;
                    attackType++;
                    return;
                }
                // Below 5 the swing ends: she returns to stand-off with the timer at 10, and
                // targetPos sits 0.1 ahead so the body does not snap toward the player.
                if (!(attackTimer >= 5))
                {
                    attackTimer = 10;
                    attackPhase = 0;
                    AIPhase = 0;
                    targetPos = this.transform.position
                                + this.transform.rotation * new Vector3(0, 0, 0.1f);
                    return;
                }
            }
            // Attack2 from 60. Lunge speed 4 is set between 40 and 35 if the player is farther
            // than 0.5 units. The else branch clears it only below 25, so the lunge carries on
            // until 25, about 0.42 seconds at 36 per second.
            if (attackPhase == 1)
            {
                moveDir.x = 0;
                if (!(Vector3.Distance(this.transform.position, playerPos) <= 0.5f)
                    && !(attackTimer >= 40)
                    && !(attackTimer <= 35))
                    moveDir.z = 4;
                else
                {
                    if (!(attackTimer >= 25))
                        moveDir.z = 0;
                }
                moveSpeed = 0.015f;
                if (!(attackTimer <= 30))
                {
                    targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime * 3);
                    targetPos.y = this.transform.position.y;
                    this.transform.LookAt(targetPos);
                }
                // A one-shot voice at 56 to 54 and a swing sound at 28 to 26, each snapped like
                // the combo cue. In this phase the timer is checked before it is decremented.
                if (!(attackTimer >= 56) && !(attackTimer <= 54))
                {
                    attackTimer = 54;
                    effectAudio.clip = sfx_princess1;
                    effectAudio.volume = Random.Range(0.2f, 0.25f);
                    effectAudio.pitch = Random.Range(0.9f, 1.0f);
                    effectAudio.Play();
                }
                if (!(attackTimer >= 28) && !(attackTimer <= 26))
                {
                    attackTimer = 26;
                    effectAudio.volume = 0.3f;
                    effectAudio.pitch = 1.0f;
                    effectAudio.clip = sfx_swish2;
                    effectAudio.Play();
                }
                if (!(attackTimer >= 32))
                    princessRapier.tag = "weapon";
                if (!(attackTimer >= 22))
                    princessRapier.tag = "Untagged";
                if (!charController.isGrounded)
                    moveDir.y = moveDir.y - 0.05f;
                else
                    moveDir.y = 0;
                charController.Move(
                    this.transform.TransformDirection(moveDir) * moveSpeed * Time.deltaTime * 30);
                attackTimer -= 1.2f * Time.deltaTime * 30;
                // Once the timer passes 0, about 1.7 seconds after starting at 60, she returns to
                // stand-off with the timer at 20.
                if (!(attackTimer >= 0))
                {
                    attackTimer = 20;
                    attackPhase = 0;
                    AIPhase = 0;
                    targetPos = this.transform.position
                                + this.transform.rotation * new Vector3(0, 0, 0.1f);
                    return;
                }
            }
            // Backdash from 55: the timer falls by 42 per second and is decremented first. Between
            // 45 and 10 she moves backward at 5 × 0.01 × 30 = 1.5 units per second. This phase
            // never calls LookAt, so she keeps the facing that Backdash set.
            if (attackPhase == 2)
            {
                attackTimer -= 1.4f * Time.deltaTime * 30;
                moveDir.x = 0;
                if (!(attackTimer >= 45) && !(attackTimer <= 10))
                    moveDir.z = -5;
                else
                    moveDir.z = 0;
                moveSpeed = 0.01f;
                if (!charController.isGrounded)
                    moveDir.y = moveDir.y - 0.05f;
                else
                    moveDir.y = 0;
                charController.Move(
                    this.transform.TransformDirection(moveDir) * moveSpeed * Time.deltaTime * 30);
                if (!(attackTimer >= 43) && !(attackTimer <= 41))
                {
                    attackTimer = 41;
                    effectAudio.volume = 0.2f;
                    effectAudio.pitch = 0.6f;
                    effectAudio.clip = sfx_swish2;
                    effectAudio.Play();
                }
                // At 10 or below, about 1.07 seconds after Backdash, she switches to the walk with
                // the timer at 3. If the player is beyond 1.4 units, the walk's ranged roll is
                // available about 0.07 seconds later.
                if (!(attackTimer > 10))
                {
                    AIPhase = 0;
                    attackPhase = 1;
                    attackTimer = 3;
                    return;
                }
            }
            // Attack4 thrust from 55. moveDir.z eases toward 3 between 25 and 18 and toward 0
            // otherwise; Lerp with a deltaTime factor makes the change gradual. She follows the
            // player at the faster turn rate of 5 until the timer reaches 15.
            if (attackPhase == 3)
            {
                moveDir.x = 0;
                if (!(Vector3.Distance(this.transform.position, playerPos) <= 0.5f)
                    && !(attackTimer >= 25)
                    && !(attackTimer <= 18))
                    moveDir.z = Mathf.Lerp(moveDir.z, 3, Time.deltaTime);
                else
                    moveDir.z = Mathf.Lerp(moveDir.z, 0, Time.deltaTime);
                moveSpeed = 0.01f;
                if (!(attackTimer <= 15))
                {
                    targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime * 5);
                    targetPos.y = this.transform.position.y;
                    this.transform.LookAt(targetPos);
                }
                if (!charController.isGrounded)
                    moveDir.y = moveDir.y - 0.05f;
                else
                    moveDir.y = 0;
                charController.Move(
                    this.transform.TransformDirection(moveDir) * moveSpeed * Time.deltaTime * 30);
                attackTimer -= 1.2f * Time.deltaTime * 30;
                // Starting at 55, the first decrement already puts the timer inside (53, 55), so
                // the voice plays on the first frame of the attack.
                if (!(attackTimer >= 55) && !(attackTimer <= 53))
                {
                    attackTimer = 53;
                    effectAudio.clip = sfx_princess2;
                    effectAudio.volume = Random.Range(0.2f, 0.25f);
                    effectAudio.pitch = Random.Range(0.8f, 0.9f);
                    effectAudio.Play();
                }
                // The blade is active from 25 down to 15.
                if (!(attackTimer >= 25))
                    princessRapier.tag = "weapon";
                if (!(attackTimer >= 15))
                    princessRapier.tag = "Untagged";
                // The rapierSlash2 effect spawns once, between 42 and 40, 0.45 units below the
                // pivot in the body's own frame.
                if (!(attackTimer >= 42) && !(attackTimer <= 40))
                {
                    attackTimer = 40;
                    Instantiate(
                        rapierSlash2,
                        this.transform.position
                        + this.transform.rotation * new Vector3(0, -0.45f, 0),
                        this.transform.rotation);
                }
                // There is no return here. AIPhase becomes 0, so the later attackPhase 4 and 5
                // checks in this block and the AIPhase 5 check do not match, and the walk resumes
                // on the next frame.
                if (!(attackTimer >= 0))
                {
                    attackTimer = 20;
                    attackPhase = 1;
                    AIPhase = 0;
                    targetPos = this.transform.position
                                + this.transform.rotation * new Vector3(0, 0, 0.1f);
                }
            }
            // Attack3 charge from 80: the timer falls by 43.2 per second. Between 65 and 25,
            // moveDir.z eases toward 10, which is up to 10 × 0.015 × 30 = 4.5 units per second.
            if (attackPhase == 4)
            {
                moveDir.x = 0;
                // Coming within 1.1 units of the player cuts the charge short by jumping the timer
                // to 25. This ends the approach and starts the strike.
                if (!(Vector3.Distance(this.transform.position, playerPos) >= 1.1f)
                    && !(attackTimer <= 25))
                    attackTimer = 25;
                if (!(attackTimer >= 65) && !(attackTimer <= 25))
                    moveDir.z = Mathf.Lerp(moveDir.z, 10, Time.deltaTime * 6);
                else
                    moveDir.z = Mathf.Lerp(moveDir.z, 0, Time.deltaTime * 2);
                // The blade is active from 15 down to 3. The phase then runs on to -20, about 0.53
                // seconds of recovery, before returning to stand-off with the timer at 15.
                if (!(attackTimer >= 15))
                    princessRapier.tag = "weapon";
                if (!(attackTimer >= 3))
                    princessRapier.tag = "Untagged";
                moveSpeed = 0.015f;
                if (!(attackTimer <= 15))
                {
                    targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime * 3);
                    targetPos.y = this.transform.position.y;
                    this.transform.LookAt(targetPos);
                }
                // One-shot swing sound at 10 to 8.
                if (!(attackTimer >= 10) && !(attackTimer <= 8))
                {
                    attackTimer = 8;
                    effectAudio.volume = 0.3f;
                    effectAudio.pitch = 1.0f;
                    effectAudio.clip = sfx_swish2;
                    effectAudio.Play();
                }
                if (!charController.isGrounded)
                    moveDir.y = moveDir.y - 0.05f;
                else
                    moveDir.y = 0;
                charController.Move(
                    this.transform.TransformDirection(moveDir) * moveSpeed * Time.deltaTime * 30);
                attackTimer -= 1.44f * Time.deltaTime * 30;
                if (!(attackTimer >= -20))
                {
                    attackTimer = 15;
                    attackPhase = 0;
                    AIPhase = 0;
                    targetPos = this.transform.position
                                + this.transform.rotation * new Vector3(0, 0, 0.1f);
                    return;
                }
            }
            // Attack4b from 55. It works like the thrust, except that the ease toward 3 runs
            // between 26 and 22, facing holds until 20, and it spawns rapierSlash1.
            if (attackPhase == 5)
            {
                moveDir.x = 0;
                if (!(Vector3.Distance(this.transform.position, playerPos) <= 0.5f)
                    && !(attackTimer >= 26)
                    && !(attackTimer <= 22))
                    moveDir.z = Mathf.Lerp(moveDir.z, 3, Time.deltaTime);
                else
                    moveDir.z = Mathf.Lerp(moveDir.z, 0, Time.deltaTime);
                moveSpeed = 0.01f;
                if (!(attackTimer <= 20))
                {
                    targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime * 5);
                    targetPos.y = this.transform.position.y;
                    this.transform.LookAt(targetPos);
                }
                if (!charController.isGrounded)
                    moveDir.y = moveDir.y - 0.05f;
                else
                    moveDir.y = 0;
                charController.Move(
                    this.transform.TransformDirection(moveDir) * moveSpeed * Time.deltaTime * 30);
                attackTimer -= 1.2f * Time.deltaTime * 30;
                if (!(attackTimer >= 56) && !(attackTimer <= 54))
                {
                    attackTimer = 54;
                    effectAudio.clip = sfx_princess1;
                    effectAudio.volume = Random.Range(0.2f, 0.25f);
                    effectAudio.pitch = Random.Range(0.9f, 1.0f);
                    effectAudio.Play();
                }
                // Snapping to 26 lands inside the slash window (25, 27) checked below. The swish
                // and rapierSlash1 therefore fire on the same frame, the timer ends that frame at
                // 25, and the blade turns on from the next frame.
                if (!(attackTimer >= 28) && !(attackTimer <= 26))
                {
                    attackTimer = 26;
                    effectAudio.volume = 0.2f;
                    effectAudio.pitch = 0.8f;
                    effectAudio.clip = sfx_swish2;
                    effectAudio.Play();
                }
                if (!(attackTimer >= 25))
                    princessRapier.tag = "weapon";
                if (!(attackTimer >= 15))
                    princessRapier.tag = "Untagged";
                if (!(attackTimer >= 27) && !(attackTimer <= 25))
                {
                    attackTimer = 25;
                    // Spawned 0.4 units ahead of and 0.15 units below the pivot, in the body's own
                    // frame.
                    Instantiate(
                        rapierSlash1,
                        this.transform.position
                        + this.transform.rotation * new Vector3(0, -0.15f, 0.4f),
                        this.transform.rotation);
                }
                if (!(attackTimer >= 0))
                {
                    attackTimer = 20;
                    attackPhase = 1;
                    AIPhase = 0;
                    targetPos = this.transform.position
                                + this.transform.rotation * new Vector3(0, 0, 0.1f);
                }
            }
        }
        // Walker state: it waits with attackTimer at -1 until the player is within 4 units, then
        // counts up by 30 per second. From 0 to 70, about 2.3 seconds, alpha rises by 0.6 per
        // second; above 70 it falls at the same rate; past 140 the object destroys itself.
        // Throughout, Translate moves it forward moveSpeed units per frame, not scaled by
        // deltaTime.
        if (AIPhase == 5 && attackPhase == 3)
        {
            // The comparison is exact, so only a timer of -1 arms the walker; setting it to 1
            // starts the count.
            if (!(Vector3.Distance(playerPos, this.transform.position) >= 4) && attackTimer == -1)
                attackTimer = 1;
            if (!(attackTimer <= 0) && !(attackTimer >= 70))
            {
                float fade = 0.02f * Time.deltaTime * 30;
                ChangeAlpha(rendObj1, 0, fade);
                ChangeAlpha(rendObj1, 1, fade);
                ChangeAlpha(rendObj1, 2, fade);
                ChangeAlpha(rendObj1, 3, fade);
                ChangeAlpha(rendObj1, 4, fade);
                ChangeAlpha(rendObj1, 5, fade);
                ChangeAlpha(rendObj2, 0, fade);
                ChangeAlpha(rendObj2, 1, fade);
                ChangeAlpha(rendObj2, 2, fade);
                ChangeAlpha(rendObj2, 3, fade);
                ChangeAlpha(rendObj3, 0, fade);
                ChangeAlpha(rendObj3, 1, fade);
                ChangeAlpha(rendObj3, 2, fade);
                ChangeAlpha(rendObj3, 3, fade);
                ChangeAlpha(rendObj4, 0, fade);
                ChangeAlpha(rendObj4, 1, fade);
                ChangeAlpha(rendObj5, 0, fade);
                ChangeAlpha(rendObj5, 1, fade);
                attackTimer += 1 * Time.deltaTime * 30;
                this.transform.Translate(Vector3.forward * moveSpeed);
            }
            if (!(attackTimer <= 0) && !(attackTimer <= 70))
            {
                float fade = -0.02f * Time.deltaTime * 30;
                ChangeAlpha(rendObj1, 0, fade);
                ChangeAlpha(rendObj1, 1, fade);
                ChangeAlpha(rendObj1, 2, fade);
                ChangeAlpha(rendObj1, 3, fade);
                ChangeAlpha(rendObj1, 4, fade);
                ChangeAlpha(rendObj1, 5, fade);
                ChangeAlpha(rendObj2, 0, fade);
                ChangeAlpha(rendObj2, 1, fade);
                ChangeAlpha(rendObj2, 2, fade);
                ChangeAlpha(rendObj2, 3, fade);
                ChangeAlpha(rendObj3, 0, fade);
                ChangeAlpha(rendObj3, 1, fade);
                ChangeAlpha(rendObj3, 2, fade);
                ChangeAlpha(rendObj3, 3, fade);
                ChangeAlpha(rendObj4, 0, fade);
                ChangeAlpha(rendObj4, 1, fade);
                ChangeAlpha(rendObj5, 0, fade);
                ChangeAlpha(rendObj5, 1, fade);
                attackTimer += 1 * Time.deltaTime * 30;
                this.transform.Translate(Vector3.forward * moveSpeed);
            }
            if (!(attackTimer <= 140))
                Destroy(this.gameObject);
        }
    }

    /// <summary>
    /// Starts the AIPhase 1 / attackPhase 2 retreat from 55. Untagging the rapier cancels any open
    /// damage window. Facing the player and setting targetPos to the player keeps the later lerped
    /// turns in line with this facing.
    /// </summary>
    public virtual void Backdash()
    {
        AIPhase = 1;
        attackPhase = 2;
        attackTimer = 55;
        princessRapier.tag = "Untagged";
        this.transform.LookAt(playerPos);
        targetPos = playerPos;
    }

    /// <summary>
    /// Attaches a glowEyeSparkle3 instance to every Transform under eyes, eyes included, that has a
    /// ParticleSystem, and parents it so it follows that eye. It reads eyes without a check and is
    /// called only when Attack4 or Attack4b begins.
    /// </summary>
    public virtual void Sparkle()
    {
        int index = 0;
        Component[] children = eyes.GetComponentsInChildren(typeof (Transform));
        for (int count = children.Length; index < count; index++)
        {
            Transform child = (Transform) children[index];
            if (child.GetComponent(typeof (ParticleSystem)))
            {
                ((GameObject)
                    Instantiate(glowEyeSparkle3, child.position, child.rotation)).transform.parent =
                    child;
            }
        }
    }

    /// <summary>
    /// Maps the state pair to a clip and cross-fades to it every frame. Cross-fading to a clip that
    /// is already playing does not restart it, which is why AIRoutine rewinds attack clips itself.
    /// </summary>
    public virtual void Animate()
    {
        if (AIPhase == -1)
        {
            // Collapse blends in over 1.1 seconds for the death state and over 0.6 for attackPhase
            // -10. AIRoutine leaves the posed states -5, -6 and -7 unmoved.
            if (attackPhase == -1)
                (this.animation).CrossFade("Collapse", 1.1f);
            if (attackPhase == -5)
                (this.animation).CrossFade("Piano");
            if (attackPhase == -6)
                (this.animation).CrossFade("Idle2");
            if (attackPhase == -7)
                (this.animation).CrossFade("Idle");
            if (attackPhase == -10)
                (this.animation).CrossFade("Collapse", 0.6f);
        }
        if (AIPhase == 0)
        {
            if (attackPhase == -1)
                (this.animation).CrossFade("Idle");
            if (attackPhase == 0)
                (this.animation).CrossFade("Idle");
            if (attackPhase == 1)
                (this.animation).CrossFade("Walk");
            if (attackPhase == 2)
                (this.animation).CrossFade("Run");
        }
        if (AIPhase == 1)
        {
            if (attackPhase == 0)
            {
                if (attackType == 0)
                    (this.animation).CrossFade("Attack1L");
                if (attackType == 1)
                    (this.animation).CrossFade("Attack1R");
                if (attackType == 2)
                    (this.animation).CrossFade("Attack1F");
            }
            if (attackPhase == 1)
                (this.animation).CrossFade("Attack2");
            if (attackPhase == 2)
                (this.animation).CrossFade("Backdash");
            if (attackPhase == 3)
                (this.animation).CrossFade("Attack4");
            // During the charge window (65 to 25), Attack3 is slowed to 0.02 so its pose holds
            // while she slides forward; it then resumes at 0.6 for the strike.
            if (attackPhase == 4)
            {
                if (!(attackTimer >= 65) && !(attackTimer <= 25))
                    (this.animation)["Attack3"].speed = 0.02f;
                else
                    (this.animation)["Attack3"].speed = 0.6f;
                (this.animation).CrossFade("Attack3");
            }
            if (attackPhase == 5)
                (this.animation).CrossFade("Attack4b");
        }
        // Walker: Walk while it fades in and out, Idle for attackPhase 0.
        if (AIPhase == 5)
        {
            if (attackPhase == 0)
                (this.animation).CrossFade("Idle");
            if (attackPhase == 3)
                (this.animation).CrossFade("Walk");
        }
    }

    /// <summary>
    /// Applies hits from two sources, each only while hurtTimer is exactly 0 and she is not in
    /// AIPhase -1.
    /// </summary>
    public virtual void OnTriggerEnter(Collider other)
    {
        // Only a collider tagged "weapon" and named aHalberd1 counts as a halberd hit.
        if (other.tag == "weapon" && other.gameObject.name == "aHalberd1" && hurtTimer == 0
            && AIPhase != -1)
        {
            // While she is positioning, one hit in three (int Random.Range(0, 3) returning 0) is
            // dodged: no damage, a backdash, and 15 units of immunity, about 0.42 seconds.
            if (AIPhase == 0 && Mathf.Floor((float) Random.Range(0, 3)) == 0)
            {
                Backdash();
                hurtTimer = 15;
                return;
            }
            // Damage depends on the player's weaponEquip: 80 for 2 and 2.3, 40 for 2.2 and 2.4,
            // and 60 for 2.5, each multiplied by powMod. For example, 2.5 with powMod 1.5 removes
            // 90. Any other value deals no damage but still starts immunity and spawns the hit
            // effect.
            float powMod = ((scrCrusader) playerChar.GetComponent(typeof (scrCrusader))).powMod;
            if (((scrCrusader) playerChar.GetComponent(typeof (scrCrusader))).weaponEquip == 2)
                hitPoints -= 80 * powMod;
            if (((scrCrusader) playerChar.GetComponent(typeof (scrCrusader))).weaponEquip == 2.2f)
                hitPoints -= 40 * powMod;
            if (((scrCrusader) playerChar.GetComponent(typeof (scrCrusader))).weaponEquip == 2.3f)
                hitPoints -= 80 * powMod;
            if (((scrCrusader) playerChar.GetComponent(typeof (scrCrusader))).weaponEquip == 2.4f)
                hitPoints -= 40 * powMod;
            if (((scrCrusader) playerChar.GetComponent(typeof (scrCrusader))).weaponEquip == 2.5f)
                hitPoints -= 60 * powMod;
            hurtTimer = 10;
            // The hit effect is parented to the weapon, 0.05 above its pivot, so it moves with the
            // blade.
            GameObject hitEffect =
                (GameObject) Instantiate(enemyHit2Prefab, other.transform.position, other.transform.rotation);
            hitEffect.transform.parent = other.transform;
            hitEffect.transform.localPosition = new Vector3(0, 0.05f, 0);
        }
        // Torch hits always remove 10 hit points, unscaled by powMod.
        if (other.tag == "attackTorch" && hurtTimer == 0 && AIPhase != -1)
        {
            if (!Physics.Linecast(
                    this.transform.position,
                    this.transform.position + this.transform.rotation * new Vector3(0, 0, -1)))
                Backdash();
            hitPoints -= 10;
            hurtTimer = 10;
            GameObject hitEffect =
                (GameObject)
                    Instantiate(enemyHitFire1Prefab, other.transform.position, other.transform.rotation);
            // The fire effect rides on the torch, 0.1 above its pivot.
            hitEffect.transform.parent = other.transform;
            hitEffect.transform.localPosition = new Vector3(0, 0.1f, 0);
        }
    }
}
