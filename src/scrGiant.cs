/*
 * Drives a giant boss enemy through a per-frame state machine keyed by AIPhase and attackPhase.
 * The state decides movement, facing, attack timing, which limb hit volumes are tagged, and which
 * animation clip plays. Update samples the player's position, runs AIRoutine and then Animate,
 * counts down the hit cooldown, and moves the giant into its dying state once hit points reach
 * zero. OnTriggerEnter applies damage; when a halberd hit takes hit points to 300 or below, it
 * drops the giant into a fallen state, after which a wounded moveset is used. WakeUp makes the
 * giant visible and tagged and resets it to idle, and GotPlayer turns a grab into its hold and
 * kill phases.
 */
using System;
using System.Collections;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// Both timers fall by rate * Time.deltaTime * 30, so one unit is one frame at 30 fps. For example,
/// 50 units last about 1.7 seconds at any frame rate.
/// </summary>
[Serializable]
public class scrGiant : MonoBehaviour {
    /// <summary>
    /// Most movement passes the local moveDir through TransformDirection, scales it by moveSpeed
    /// and the frame factor, and hands it to this controller's Move.
    /// </summary>
    public CharacterController charController;
    /// <summary>
    /// Local-space movement: z is forward and y accumulates gravity while airborne. With z = 1 and
    /// moveSpeed 0.01 the giant moves 0.01 units per 30 fps frame, about 0.3 units per second.
    /// </summary>
    public Vector3 moveDir;
    public float moveSpeed;
    /// <summary>
    /// Top-level state: -1 dying, 0 idle, walking or waiting, 1 attacking, 2 fallen after crossing
    /// the health threshold.
    /// </summary>
    public int AIPhase;
    /// <summary>
    /// Sub-state inside AIPhase. Under AIPhase 1: 0 foot strike, 1 hand sweep, 2 grab reach, 3
    /// hold, 4 kill, 5 jump, 6 landing, 7 left-hand strike, 8 right-hand strike. Together with
    /// AIPhase -1, the value -1 marks death.
    /// </summary>
    public int attackPhase;
    /// <summary>
    /// Frame-unit countdown shared by every state. Its meaning changes with the state, and windows
    /// such as "below 22 and above 20" are read against it.
    /// </summary>
    public float attackTimer;
    /// <summary>
    /// 1 drives the right foot or hand and 2 the left, chosen from which foot is nearer the player.
    /// </summary>
    public int attackType;
    public GameObject playerChar;
    /// <summary>
    /// Player position flattened to the giant's own height each frame, so every distance test
    /// against it is horizontal.
    /// </summary>
    public Vector3 playerPos;
    /// <summary>
    /// Point the giant looks at. It is lerped toward playerPos each frame, so turning is gradual
    /// rather than a snap.
    /// </summary>
    public Vector3 targetPos;
    /// <summary>
    /// At or below 300 the wounded moveset applies: faster turning and attack cadence, Idle2 and
    /// Walk2, hand strikes and the grab. At or below 0 the giant dies.
    /// </summary>
    public float hitPoints;
    /// <summary>
    /// Set to 10 on a hit and counted down 1.2 per frame, so about 9 frames (under 0.3 s at 30 fps)
    /// pass before OnTriggerEnter, which needs exactly 0, accepts damage again.
    /// </summary>
    public float hurtTimer;
    /// <summary>
    /// Renderer whose first two materials fade out while dying.
    /// </summary>
    public GameObject rendObj1;
    public GameObject giantFootL;
    public GameObject giantFootR;
    public GameObject giantHandL;
    public GameObject giantHandR;
    public GameObject giantBody;
    /// <summary>
    /// Grab hit volume. It is tagged "weapon2" with its collider on only during the grab window,
    /// and the caught player is parented to it.
    /// </summary>
    public GameObject giantGrab;
    public GameObject enemyHit2Prefab;
    public GameObject dustStrike1;
    public GameObject bigStrike2;
    public AudioSource effectAudio;
    public AudioSource stepAudio;
    public AudioClip sfx_swish2;
    public AudioClip sfx_swish4;
    public AudioClip sfx_boom1;
    public GameObject eyes;
    public GameObject glowEyeSparkle1;

    /// <summary>
    /// Configures the clips, then aims targetPos one unit straight ahead so the first lerps start
    /// from the current facing.
    /// </summary>
    public virtual void Start() {
        SetAnimation();
        targetPos = transform.position + transform.rotation * new Vector3(0, 0, 1);
        // Hides the body by zeroing the alpha of the first material on the child "theGiant1";
        // WakeUp restores it to 1.
        Color natural = transform.Find("theGiant1").renderer.materials[0].color;
        natural.a = 0;
        transform.Find("theGiant1").renderer.materials[0].color = natural;
        // Inactive eyes are the flag WakeUp tests, so waking can only happen once while they stay
        // active.
        eyes.active = false;
    }

    /// <summary>
    /// Locomotion and idle clips loop. Attack, grab, jump and landing clips use ClampForever, so
    /// they hold their last pose while AIRoutine waits out its timer; this is why attacks rewind
    /// them before reuse. The speeds set how far each clip has played when a timer window arms a
    /// hit volume, so changing one shifts that pose.
    /// </summary>
    public virtual void SetAnimation() {
        animation["Blank"].wrapMode = WrapMode.Loop;
        animation["Walk"].wrapMode = WrapMode.Loop;
        animation["Idle"].wrapMode = WrapMode.Loop;
        animation["Walk2"].wrapMode = WrapMode.Loop;
        animation["Idle2"].wrapMode = WrapMode.Loop;
        animation["Attack1R"].wrapMode = WrapMode.ClampForever;
        animation["Attack1L"].wrapMode = WrapMode.ClampForever;
        animation["Attack2R"].wrapMode = WrapMode.ClampForever;
        animation["Attack2L"].wrapMode = WrapMode.ClampForever;
        animation["Attack3"].wrapMode = WrapMode.ClampForever;
        animation["Attack4"].wrapMode = WrapMode.ClampForever;
        animation["Grab1"].wrapMode = WrapMode.ClampForever;
        animation["Grab2"].wrapMode = WrapMode.Loop;
        animation["Grab3"].wrapMode = WrapMode.ClampForever;
        animation["Fall"].wrapMode = WrapMode.ClampForever;
        animation["Die"].wrapMode = WrapMode.Loop;
        animation["Idle3"].wrapMode = WrapMode.ClampForever;
        animation["Idle4"].wrapMode = WrapMode.ClampForever;
        animation["Jump"].wrapMode = WrapMode.ClampForever;
        animation["Land"].wrapMode = WrapMode.ClampForever;
        animation["Walk"].speed = 0.2f;
        animation["Idle"].speed = 0.2f;
        animation["Walk2"].speed = 0.4f;
        animation["Idle2"].speed = 0.2f;
        animation["Idle3"].speed = 0.2f;
        animation["Idle4"].speed = 0.2f;
        animation["Attack1R"].speed = 0.4f;
        animation["Attack1L"].speed = 0.4f;
        animation["Attack2R"].speed = 0.3f;
        animation["Attack2L"].speed = 0.3f;
        animation["Attack3"].speed = 0.35f;
        animation["Attack4"].speed = 0.4f;
        animation["Fall"].speed = 0.3f;
        animation["Die"].speed = 0.2f;
        animation["Grab1"].speed = 0.35f;
        animation["Grab2"].speed = 0.2f;
        animation["Grab3"].speed = 0.4f;
        animation["Jump"].speed = 0.4f;
        animation["Land"].speed = 0.4f;
        // Stop clears whatever clip started automatically before Idle begins.
        animation.Stop();
        animation.Play("Idle");
    }

    public virtual void Update() {
        // The player is looked up by tag only while the reference is null. If no object carries
        // the tag, the next line throws.
        if (playerChar == null) { playerChar = GameObject.FindWithTag("Player"); }
        playerPos = playerChar.transform.position;
        playerPos.y = transform.position.y;
        // AIRoutine runs before Animate, so the clip chosen matches the state reached this frame.
        AIRoutine();
        Animate();
        // Once the cooldown drops to zero or below it is pinned to exactly 0, the value
        // OnTriggerEnter checks. While dying, AIRoutine sets it to -1 and the AIPhase test stops
        // the reset, so no further hits register.
        if (hurtTimer > 0) {
            hurtTimer -= 1.2f * Time.deltaTime * 30;
        } else if (AIPhase != -1) { hurtTimer = 0; }

        // Runs after AIRoutine, so the fade starts next frame. The attackPhase test makes it fire
        // once. Every Transform under the giant, the giant included, has its GameObject untagged.
        if (hitPoints <= 0 && attackPhase != -1) {
            AIPhase = -1;
            attackPhase = -1;
            int index = 0;
            Component[] componentsInChildren = gameObject.GetComponentsInChildren(typeof(Transform));
            for (int length = componentsInChildren.Length; index < length; ++index)
                ((Transform)componentsInChildren[index]).gameObject.tag = "Untagged";
        }
    }

    /// <summary>
    /// Visits every Transform under eyes, eyes included. Each one carrying a ParticleSystem gets a
    /// glowEyeSparkle1 copy spawned at its pose and parented to it, so the sparkle follows the eye.
    /// Called on waking and when a grab or jump starts.
    /// </summary>
    public virtual void Sparkle() {
        int index = 0;
        Component[] componentsInChildren = eyes.GetComponentsInChildren(typeof(Transform));
        for (int length = componentsInChildren.Length; index < length; ++index)
            if ((ParticleSystem)((Transform)componentsInChildren[index]).GetComponent(typeof(ParticleSystem)))
                ((GameObject)Instantiate(glowEyeSparkle1, ((Transform)componentsInChildren[index]).position,
                        ((Transform)componentsInChildren[index]).rotation)).transform.parent =
                    (Transform)componentsInChildren[index];
    }

    /// <summary>
    /// Does nothing unless the eyes are still inactive. It makes the body opaque, sparkles the
    /// eyes, and tags both legs (found by exact hierarchy path) and the giant "enemy". It then
    /// optionally waits 2.2 s and enters idle with a 10-unit delay before the first attack check.
    /// </summary>
    public virtual IEnumerator WakeUp(bool doWait) {
        if (!eyes.active) {
            eyes.active = true;
            Sparkle();
            Color natural = transform.Find("theGiant1").renderer.materials[0].color;
            natural.a = 1;
            transform.Find("theGiant1").renderer.materials[0].color = natural;
            transform.Find("Armature/Master/Spine1/Spine2/Leg1.l/Leg2.l/GiantLegL").tag = "enemy";
            transform.Find("Armature/Master/Spine1/Spine2/Leg1.r/Leg2.r/GiantLegR").tag = "enemy";
            gameObject.tag = "enemy";
            if (doWait)
                yield return new WaitForSeconds( 2.2f );
            AIPhase = 0;
            attackPhase = 0;
            attackTimer = 10;
        }
    }

    /// <summary>
    /// The phase blocks are not else-chained, so a transition made by one block lets a later block
    /// run its first frame in the same call unless a return follows. For example, idle setting
    /// attackPhase to 1 takes its first walking step immediately.
    /// </summary>
    public virtual void AIRoutine() {
        // Dying: the cooldown becomes -1, the eyes are removed and all limb volumes are untagged.
        // Both materials then fade by 0.01 per frame; from alpha 1 that takes 100 frames, about
        // 3.3 s at 30 fps, before the teardown.
        if (AIPhase == -1 && attackPhase == -1) {
            hurtTimer = -1;
            if (eyes) Destroy(eyes);
            giantFootR.tag = "Untagged";
            giantFootL.tag = "Untagged";
            giantHandR.tag = "Untagged";
            giantHandL.tag = "Untagged";
            giantGrab.tag = "Untagged";
            if (rendObj1.renderer.materials[0].color.a > 0) {
                Color color1 = rendObj1.renderer.materials[0].color;
                color1.a -= 0.01f * Time.deltaTime * 30;
                rendObj1.renderer.materials[0].color = color1;
                Color color2 = rendObj1.renderer.materials[1].color;
                color2.a -= 0.01f * Time.deltaTime * 30;
                rendObj1.renderer.materials[1].color = color2;
            } else {
                // Unity defers Destroy to the end of the frame, so the player's torchHealth is
                // still set and the parent destroyed on this same call.
                Destroy(gameObject);
                ((scrCrusader)playerChar.GetComponent(typeof(scrCrusader))).torchHealth = 1f;
                Destroy((gameObject.transform.parent).gameObject);
            }
        }

        if (AIPhase == 0) {
            // Phases -3 and -2 only stand under gravity, paired with Idle4 and Idle3 in Animate.
            // Nothing in AIRoutine leaves them; WakeUp resets attackPhase to 0.
            if (attackPhase == -3) {
                moveDir.x = 0;
                moveDir.z = 0;
                moveSpeed = 0.01f;
                // Airborne frames add -0.05 to moveDir.y, and grounded frames zero it so fall
                // speed does not build up while standing.
                if (!charController.isGrounded) moveDir.y = moveDir.y - 0.05f; else moveDir.y = 0;
                charController.Move(transform.TransformDirection(moveDir) * moveSpeed * Time.deltaTime * 30);
            }

            if (attackPhase == -2) {
                moveDir.x = 0;
                moveDir.z = 0;
                moveSpeed = 0.01f;
                if (!charController.isGrounded) moveDir.y = moveDir.y - 0.05f; else moveDir.y = 0;
                charController.Move(transform.TransformDirection(moveDir) * moveSpeed * Time.deltaTime * 30);
            }

            // Under AIPhase 0, -1 turns toward the player without moving or counting down.
            if (attackPhase == -1) {
                targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime * 0.5f);
                targetPos.y = transform.position.y;
                transform.LookAt(targetPos);
                moveDir.x = 0;
                moveDir.z = 0;
                moveSpeed = 0.01f;
                if (!charController.isGrounded) moveDir.y = moveDir.y - 0.05f; else moveDir.y = 0;
                charController.Move(transform.TransformDirection(moveDir) * moveSpeed * Time.deltaTime * 30);
            }

            if (attackPhase == 0) {
                targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime * 0.5f);
                // A wounded giant gets a second lerp on top of the first, so it turns noticeably
                // faster.
                if (hitPoints <= 300)
                    targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime * 1.5f);
                targetPos.y = transform.position.y;
                transform.LookAt(targetPos);
                moveDir.x = 0;
                moveDir.z = 0;
                moveSpeed = 0.01f;
                if (!charController.isGrounded) moveDir.y = moveDir.y - 0.05f; else moveDir.y = 0;
                charController.Move(transform.TransformDirection(moveDir) * moveSpeed * Time.deltaTime * 30);
                // Attack delay falls 0.9 per frame, or 1.6 when wounded. From 10 it goes negative
                // after 12 frames healthy and 7 frames wounded.
                attackTimer -= 0.9f * Time.deltaTime * 30;
                if (hitPoints <= 300)
                    attackTimer -= 0.7f * Time.deltaTime * 30;
                // Attacks start only within 1.6 horizontal units once the delay has run out.
                if ((double)Vector3.Distance(transform.position, playerPos) < 1.60000002384186 &&
                    attackTimer < 0) {
                    // Flooring a float in [0, 2.7] gives 0 or 1 with about 37% each and 2 with
                    // about 26%, since 2 covers only [2, 2.7]; a roll of 1.9 gives 1. The two
                    // health bands map these rolls to different attacks.
                    float attackRoll = Mathf.Floor(Random.Range(0, 2.7f));
                    if (attackRoll == 0 && hitPoints > 300) {
                        AIPhase = 1;
                        attackPhase = 0;
                        attackTimer = 50;
                        animation.Rewind("Attack1R");
                        animation.Rewind("Attack1L");
                        // If the left foot is more than 0.1 farther from the player than the
                        // right, the right side (1) strikes. Ties and near ties go to the left
                        // (2).
                        if ((double)Vector3.Distance(playerPos, giantFootL.transform.position) >
                            (double)Vector3.Distance(playerPos, giantFootR.transform.position) + 0.100000001490116)
                            attackType = 1;
                        else
                            attackType = 2;
                        // Ending the call here keeps the distance test below from running. Without
                        // it, a player between 1.3 and 1.6 units away would have attackPhase
                        // overwritten to 1, turning the foot strike into a sweep.
                        return;
                    }

                    if (attackRoll == 1 && hitPoints > 300) {
                        AIPhase = 1;
                        attackPhase = 1;
                        attackTimer = 50;
                        animation.Rewind("Attack2R");
                        animation.Rewind("Attack2L");
                        if ((double)Vector3.Distance(playerPos, giantFootL.transform.position) >
                            (double)Vector3.Distance(playerPos, giantFootR.transform.position) + 0.100000001490116)
                            attackType = 1;
                        else
                            attackType = 2;
                        return;
                    }

                    if (attackRoll == 0 && hitPoints <= 300) {
                        AIPhase = 1;
                        attackPhase = 7;
                        attackTimer = 50;
                        animation.Rewind("Attack4");
                        return;
                    }

                    if (attackRoll == 1 && hitPoints <= 300) {
                        AIPhase = 1;
                        attackPhase = 8;
                        attackTimer = 50;
                        animation.Rewind("Attack3");
                        return;
                    }

                    if (attackRoll == 2 && hitPoints <= 300) {
                        AIPhase = 1;
                        attackPhase = 2;
                        attackTimer = 50;
                        animation.Rewind("Grab1");
                        Sparkle();
                        return;
                    }

                    // A healthy roll of 2 starts the jump, preceded by the eye sparkle.
                    if (attackRoll == 2 && hitPoints > 300) {
                        AIPhase = 1;
                        attackPhase = 5;
                        attackTimer = 50;
                        Sparkle();
                        return;
                    }

                    attackTimer = 10;
                }

                // Beyond 1.3 units the giant starts walking, with a 20-unit timer pacing its jump
                // rolls. Walking only stops inside 1 unit, so between 1 and 1.3 the current mode
                // holds.
                if ((double)Vector3.Distance(transform.position, playerPos) > 1.29999995231628) {
                    attackPhase = 1;
                    attackTimer = 20;
                }
            }

            // Walking keeps the slow turn and moves forward at 0.3 units per second; Walk2 changes
            // only the clip, not the speed.
            if (attackPhase == 1) {
                targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime * 0.5f);
                targetPos.y = transform.position.y;
                transform.LookAt(targetPos);
                moveDir.x = 0;
                moveDir.z = 1;
                moveSpeed = 0.01f;
                if (!charController.isGrounded) moveDir.y = moveDir.y - 0.05f; else moveDir.y = 0;
                charController.Move(transform.TransformDirection(moveDir) * moveSpeed * Time.deltaTime * 30);
                // Every 20 frames, integer Random.Range(0, 5) gives 0 to 4. A 0 starts a jump when
                // healthy, while a wounded giant just restarts the timer.
                attackTimer -= 1 * Time.deltaTime * 30;
                if (attackTimer <= 0) {
                    attackTimer = 20;
                    if (Mathf.Floor(Random.Range(0, 5)) == 0 && hitPoints > 300) {
                        AIPhase = 1;
                        attackPhase = 5;
                        attackTimer = 50;
                        Sparkle();
                        return;
                    }
                }

                // Close enough again: back to idle with a short 5-unit attack delay.
                if (Vector3.Distance(transform.position, playerPos) < 1) {
                    AIPhase = 0;
                    attackPhase = 0;
                    attackTimer = 5;
                }
            }
        }

        if (AIPhase == 1) {
            // Foot strike, from 50 at 1 per frame. The giant faces the player above 35, may lunge
            // between 30 and 26, strikes at 22 to 20, keeps the foot live until 16, and returns to
            // idle below -5, about 55 frames after starting.
            if (attackPhase == 0) {
                if (attackTimer > 35) {
                    targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime * 2);
                    targetPos.y = transform.position.y;
                    transform.LookAt(targetPos);
                }

                // Snapping to 20 makes the lower bound fail on later frames, so the strike effects
                // fire once. At 30 fps each frame steps one unit, so one frame lands inside the
                // 2-unit window.
                if (attackTimer < 22 && attackTimer > 20) {
                    attackTimer = 20;
                    if (attackType == 1) {
                        giantFootR.tag = "weapon";
                        giantFootR.collider.enabled = true;
                        Instantiate(dustStrike1, giantFootR.transform.position + new Vector3(-0.1f, -0.1f, 0),
                            transform.rotation);
                        Instantiate(dustStrike1, giantFootR.transform.position + new Vector3(0.1f, -0.1f, 0),
                            transform.rotation);
                    }

                    if (attackType == 2) {
                        giantFootL.tag = "weapon";
                        giantFootL.collider.enabled = true;
                        Instantiate(dustStrike1, giantFootL.transform.position + new Vector3(-0.1f, -0.1f, 0),
                            transform.rotation);
                        Instantiate(dustStrike1, giantFootL.transform.position + new Vector3(0.1f, -0.1f, 0),
                            transform.rotation);
                    }

                    effectAudio.pitch = 0.6f;
                    effectAudio.volume = 0.8f;
                    effectAudio.clip = sfx_boom1;
                    effectAudio.Play();
                }

                // Both feet are cleared whatever attackType is, so neither stays armed into the
                // next state.
                if (attackTimer < 16) {
                    giantFootR.tag = "Untagged";
                    giantFootL.tag = "Untagged";
                    giantFootR.collider.enabled = false;
                    giantFootL.collider.enabled = false;
                }

                moveDir.x = 0;
                // The lunge moves 0.05 units per frame for about 4 frames, roughly 0.2 units, and
                // is skipped if the player is within 0.7.
                if (attackTimer < 30 && attackTimer > 26 &&
                    Vector3.Distance(transform.position, playerPos) > 0.7f)
                    moveDir.z = 5;
                if (attackTimer < 20)
                    moveDir.z = 0;
                moveSpeed = 0.01f;
                if (!charController.isGrounded) moveDir.y = moveDir.y - 0.05f; else moveDir.y = 0;
                charController.Move(transform.TransformDirection(moveDir) * moveSpeed * Time.deltaTime * 30);
                attackTimer -= 1 * Time.deltaTime * 30;
                // While the timer is between 0 and 2, each frame has a 1 in 4 chance to chain into
                // a hand sweep with the opposite attackType.
                if (attackTimer < 2 && attackTimer > 0 && attackType == 2 &&
                    Mathf.Floor(Random.Range(0, 4)) == 0) {
                    AIPhase = 1;
                    attackPhase = 1;
                    attackTimer = 50;
                    attackType = 1;
                    return;
                }

                if (attackTimer < 2 && attackTimer > 0 && attackType == 1 &&
                    Mathf.Floor(Random.Range(0, 4)) == 0) {
                    AIPhase = 1;
                    attackPhase = 1;
                    attackTimer = 50;
                    attackType = 2;
                    return;
                }

                // Back to idle with a 20-unit delay. targetPos is reset 0.3 ahead so the next lerp
                // starts from the current facing rather than a stale point.
                if (attackTimer < -5) {
                    AIPhase = 0;
                    attackPhase = 0;
                    attackTimer = 20;
                    targetPos = transform.position + transform.rotation * new Vector3(0, 0, 0.3f);
                }
            }

            // Hand sweep, from 50 at 0.96 per frame. The giant faces the player above 20, the hand
            // is armed with a swish at 24 to 22, dust rises at 16 to 14, and the hand is disarmed
            // below 11.
            if (attackPhase == 1) {
                if (attackTimer > 20) {
                    targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime * 2);
                    targetPos.y = transform.position.y;
                    transform.LookAt(targetPos);
                }

                if (attackTimer < 24 && attackTimer > 22) {
                    attackTimer = 22;
                    if (attackType == 1) giantHandR.tag = "weapon";
                    if (attackType == 2) giantHandL.tag = "weapon";
                    effectAudio.pitch = 0.8f;
                    effectAudio.volume = 0.8f;
                    effectAudio.clip = sfx_swish4;
                    effectAudio.Play();
                }

                if (attackTimer < 16 && attackTimer > 14) {
                    attackTimer = 14;
                    // Offsets are in the giant's local frame rotated by transform.rotation; the
                    // first cloud lands 8 units ahead, 0.5 to the right and 2.2 below the pivot.
                    Instantiate(dustStrike1,
                        transform.position + transform.rotation * new Vector3(0.5f, -2.2f, 8), transform.rotation);
                    Instantiate(dustStrike1,
                        transform.position + transform.rotation * new Vector3(0, -2, 1), transform.rotation);
                    Instantiate(dustStrike1,
                        transform.position + transform.rotation * new Vector3(-0.5f, -2.2f, 0.8f),
                        transform.rotation);
                }

                if (attackTimer < 11) {
                    giantHandR.tag = "Untagged";
                    giantHandL.tag = "Untagged";
                }

                moveDir.x = 0;
                moveDir.z = 0;
                moveSpeed = 0.01f;
                if (!charController.isGrounded) moveDir.y = moveDir.y - 0.05f; else moveDir.y = 0;
                charController.Move(transform.TransformDirection(moveDir) * moveSpeed * Time.deltaTime * 30);
                attackTimer -= 0.96f * Time.deltaTime * 30;
                // A 1 in 5 chance per frame near the end chains into a strike or sweep. Integer
                // Random.Range(0, 2) picks 0 or 1, and the chained attack uses the opposite side.
                if (attackTimer < 2 && attackTimer > 0 && attackType == 2 &&
                    Mathf.Floor(Random.Range(0, 5)) == 0) {
                    AIPhase = 1;
                    attackPhase = (int)Mathf.Floor(Random.Range(0, 2));
                    attackTimer = 50;
                    attackType = 1;
                    return;
                }

                if (attackTimer < 2 && attackTimer > 0 && attackType == 1 &&
                    Mathf.Floor(Random.Range(0, 5)) == 0) {
                    AIPhase = 1;
                    attackPhase = (int)Mathf.Floor(Random.Range(0, 2));
                    attackTimer = 50;
                    attackType = 2;
                    return;
                }

                if (attackTimer < -5) {
                    AIPhase = 0;
                    attackPhase = 0;
                    attackTimer = 20;
                    targetPos = transform.position + transform.rotation * new Vector3(0, 0, 0.3f);
                }
            }

            // Grab, from 50 at 0.7 per frame. The grab volume is armed from 28 to 18, about 14
            // frames (0.48 s at 30 fps), and GotPlayer only catches during this phase. Below 10,
            // about 58 frames in, the giant returns to idle.
            if (attackPhase == 2) {
                if (attackTimer > 25) {
                    targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime * 2);
                    targetPos.y = transform.position.y;
                    transform.LookAt(targetPos);
                }

                moveDir.x = 0;
                moveDir.z = 0;
                moveSpeed = 0.01f;
                if (!charController.isGrounded) moveDir.y = moveDir.y - 0.05f; else moveDir.y = 0;
                charController.Move(transform.TransformDirection(moveDir) * moveSpeed * Time.deltaTime * 30);
                if (attackTimer < 30 && attackTimer > 28) {
                    attackTimer = 28;
                    effectAudio.PlayOneShot(sfx_swish2, 0.6f);
                }

                // Below 18 both tests pass and the later block wins, so the volume stays off from
                // 18 downward.
                if (attackTimer < 28) {
                    giantGrab.tag = "weapon2";
                    giantGrab.collider.enabled = true;
                }

                if (attackTimer < 18) {
                    giantGrab.tag = "Untagged";
                    giantGrab.collider.enabled = false;
                }

                attackTimer -= 0.7f * Time.deltaTime * 30;
                if (attackTimer < 10) {
                    AIPhase = 0;
                    attackPhase = 0;
                    attackTimer = 10;
                    targetPos = transform.position + transform.rotation * new Vector3(0, 0, 0.3f);
                }
            }

            // Hold: the player rides the grab volume for 50 frames, after which the kill phase
            // starts with a fresh 50.
            if (attackPhase == 3) {
                moveDir.x = 0;
                moveDir.z = 0;
                moveSpeed = 0.02f;
                if (!charController.isGrounded) moveDir.y = moveDir.y - 0.05f; else moveDir.y = 0;
                charController.Move(transform.TransformDirection(moveDir) * moveSpeed * Time.deltaTime * 30);
                attackTimer -= 1 * Time.deltaTime * 30;
                if (attackTimer < 0) {
                    attackPhase = 4;
                    attackTimer = 50;
                }
            }

            // Nothing moves here. The kill fires once, when the timer crosses 20: snapping to 18
            // makes the prevTimer > 18 test fail on later frames.
            if (attackPhase == 4) {
                moveDir.x = 0;
                moveDir.z = 0;
                moveSpeed = 0.02f;
                float prevTimer = attackTimer;
                attackTimer -= 1 * Time.deltaTime * 30;
                if (attackTimer < 20 && prevTimer > 18) {
                    attackTimer = 18;
                    ((scrCrusader)playerChar.GetComponent(typeof(scrCrusader))).torchHealth = 0.05f;
                    ((GameObject)Instantiate(enemyHit2Prefab, playerChar.transform.position + new Vector3(0, -0.1f, 0),
                        transform.rotation)).transform.parent = playerChar.transform;
                    ((GameObject)Instantiate(enemyHit2Prefab,
                        playerChar.transform.position + new Vector3(0, -0.2f, 0), giantHandL.transform.rotation))
                        .transform.parent = playerChar.transform;
                    ((GameObject)Instantiate(enemyHit2Prefab, playerChar.transform.position, giantHandR.transform.rotation))
                        .transform.parent = playerChar.transform;
                    // After starting the player's Die coroutine, the player is unparented from the
                    // grab and turned to face the giant, by copying the giant's rotation and
                    // adding 180 degrees of yaw.
                    StartCoroutine(((scrCrusader)playerChar.GetComponent(typeof(scrCrusader))).Die());
                    playerChar.transform.parent = null;
                    playerChar.transform.rotation = transform.rotation;
                    Vector3 playerAngles = playerChar.transform.localEulerAngles;
                    playerAngles.y += 180;
                    playerChar.transform.localEulerAngles = playerAngles;
                }
            }

            // Jump. Below 25 the height is raised directly by 10 * (timer / 25) * moveSpeed per
            // frame: 0.07 at 25, 0.035 at 12.5 and near 0 at 0, so the rise eases out. Writing
            // transform.position bypasses the controller's collision.
            if (attackPhase == 5) {
                targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime);
                targetPos.y = transform.position.y;
                transform.LookAt(targetPos);
                moveDir.x = 0;
                if (attackTimer < 25) {
                    Vector3 position1 = transform.position;
                    position1.y += 10 * (attackTimer / 25f) * moveSpeed * Time.deltaTime * 30;
                    transform.position = position1;
                }

                // Forward drift eases toward z = 6 (0.042 units per frame at 0.007) while the
                // player is beyond 1.3, and otherwise eases to 0.
                if (attackTimer < 25 && (double)Vector3.Distance(transform.position, playerPos) > 1.29999995231628)
                    moveDir.z = Mathf.Lerp(moveDir.z, 6, Time.deltaTime * 2);
                else
                    moveDir.z = Mathf.Lerp(moveDir.z, 0, Time.deltaTime);
                moveSpeed = 0.007f;
                if (!charController.isGrounded) moveDir.y = moveDir.y - 0.05f; else moveDir.y = 0;
                charController.Move(transform.TransformDirection(moveDir) * moveSpeed * Time.deltaTime * 30);
                attackTimer -= 1 * Time.deltaTime * 30;
                // Landing starts with moveDir.y at -2.1, an immediate downward push of 0.021 per
                // frame at moveSpeed 0.01.
                if (attackTimer < 0) {
                    AIPhase = 1;
                    attackPhase = 6;
                    attackTimer = 50;
                    moveDir.y = -2.1f;
                }
            }

            // Landing: the giant faces the player above 35 and drifts toward z = 8 above 40 while
            // far. Impact effects spawn once at 28 to 26, and the giant returns to idle below 0
            // with a 5-unit delay.
            if (attackPhase == 6) {
                if (attackTimer > 35) {
                    targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime);
                    targetPos.y = transform.position.y;
                    transform.LookAt(targetPos);
                }

                if (attackTimer < 28 && attackTimer > 26) {
                    attackTimer = 26;
                    Instantiate(bigStrike2,
                        giantFootR.transform.position +
                        transform.rotation * new Vector3(0, -0.2f, 0.2f), transform.rotation);
                    Instantiate(bigStrike2,
                        giantFootL.transform.position +
                        transform.rotation * new Vector3(0, -0.2f, 0.2f), transform.rotation);
                    Instantiate(dustStrike1,
                        giantFootR.transform.position +
                        transform.rotation * new Vector3(-0.1f, -0.1f, 0), transform.rotation);
                    Instantiate(dustStrike1,
                        giantFootR.transform.position + transform.rotation * new Vector3(0.1f, -0.1f, 0),
                        transform.rotation);
                    Instantiate(dustStrike1,
                        giantFootL.transform.position +
                        transform.rotation * new Vector3(-0.1f, -0.1f, 0), transform.rotation);
                    Instantiate(dustStrike1,
                        giantFootL.transform.position + transform.rotation * new Vector3(0.1f, -0.1f, 0),
                        transform.rotation);
                }

                moveDir.x = 0;
                if (attackTimer > 40 && (double)Vector3.Distance(transform.position, playerPos) > 1.29999995231628)
                    moveDir.z = Mathf.Lerp(moveDir.z, 8, Time.deltaTime * 2);
                else
                    moveDir.z = Mathf.Lerp(moveDir.z, 0, Time.deltaTime * 3);
                moveSpeed = 0.01f;
                // Gravity here is -0.1 per frame with no grounded reset. The controller stops the
                // fall at the ground, and idle's grounded branch zeroes moveDir.y afterwards.
                if (!charController.isGrounded) moveDir.y = moveDir.y - 0.1f;
                charController.Move(transform.TransformDirection(moveDir) * moveSpeed * Time.deltaTime * 30);
                attackTimer -= 1 * Time.deltaTime * 30;
                if (attackTimer < 0) {
                    AIPhase = 0;
                    attackPhase = 0;
                    attackTimer = 5;
                    targetPos = transform.position + transform.rotation * new Vector3(0, 0, 0.3f);
                }
            }

            // Wounded left-hand strike. The giant faces the player above 25, the hand is armed
            // from 22 to 12 (10 frames), and impact dust and the boom sound come at 14 to 12.
            if (attackPhase == 7) {
                if (attackTimer > 25) {
                    targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime * 2);
                    targetPos.y = transform.position.y;
                    transform.LookAt(targetPos);
                }

                if (attackTimer < 14 && attackTimer > 12) {
                    attackTimer = 12;
                    Instantiate(dustStrike1, giantHandL.transform.position + new Vector3(0, 0, 0),
                        transform.rotation);
                    effectAudio.pitch = 0.6f;
                    effectAudio.volume = 0.8f;
                    effectAudio.clip = sfx_boom1;
                    effectAudio.Play();
                }

                if (attackTimer < 22) giantHandL.tag = "weapon";
                if (attackTimer < 12) giantHandL.tag = "Untagged";
                moveDir.x = 0;
                moveDir.z = 0;
                moveSpeed = 0.01f;
                if (!charController.isGrounded) moveDir.y = moveDir.y - 0.05f; else moveDir.y = 0;
                charController.Move(transform.TransformDirection(moveDir) * moveSpeed * Time.deltaTime * 30);
                attackTimer -= 1 * Time.deltaTime * 30;
                // Near the end each frame rolls 1 in 3 for the right-hand strike, then 1 in 6 for
                // a grab, about 4 in 9 combined. With no chain, the giant returns to idle below
                // -5.
                if (attackTimer < 2 && attackTimer > 0 &&
                    Mathf.Floor(Random.Range(0, 3)) == 0) {
                    AIPhase = 1;
                    attackPhase = 8;
                    attackTimer = 50;
                    return;
                }

                if (attackTimer < 2 && attackTimer > 0 &&
                    Mathf.Floor(Random.Range(0, 6)) == 0) {
                    AIPhase = 1;
                    attackPhase = 2;
                    attackTimer = 50;
                    animation.Rewind("Grab1");
                    Sparkle();
                    return;
                }

                if (attackTimer < -5) {
                    AIPhase = 0;
                    attackPhase = 0;
                    attackTimer = 10;
                    targetPos = transform.position + transform.rotation * new Vector3(0, 0, 0.3f);
                }
            }

            // Wounded right-hand strike, falling 1.12 per frame. The giant faces the player above
            // 10, the hand is armed from 13 to 3, and the swish and dust come once at 8 to 6.
            if (attackPhase == 8) {
                if (attackTimer > 10) {
                    targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime * 2);
                    targetPos.y = transform.position.y;
                    transform.LookAt(targetPos);
                }

                if (attackTimer < 8 && attackTimer > 6) {
                    attackTimer = 6;
                    effectAudio.pitch = 0.8f;
                    effectAudio.volume = 0.8f;
                    effectAudio.clip = sfx_swish4;
                    effectAudio.Play();
                    Instantiate(dustStrike1,
                        transform.position + transform.rotation * new Vector3(0.5f, -2.2f, 8), transform.rotation);
                    Instantiate(dustStrike1,
                        transform.position + transform.rotation * new Vector3(0, -2, 1), transform.rotation);
                    Instantiate(dustStrike1,
                        transform.position + transform.rotation * new Vector3(-0.5f, -2.2f, 0.8f),
                        transform.rotation);
                }

                if (attackTimer < 13) giantHandR.tag = "weapon";
                if (attackTimer < 3) giantHandR.tag = "Untagged";
                moveDir.x = 0;
                moveDir.z = 0;
                moveSpeed = 0.01f;
                if (!charController.isGrounded) moveDir.y = moveDir.y - 0.05f; else moveDir.y = 0;
                charController.Move(transform.TransformDirection(moveDir) * moveSpeed * Time.deltaTime * 30);
                attackTimer -= 1.12f * Time.deltaTime * 30;
                // The grab chain window is -2 to 0, after the hand is disarmed. With no chain, the
                // giant returns to idle below -10.
                if (attackTimer < 0 && attackTimer > -2 &&
                    Mathf.Floor(Random.Range(0, 6)) == 0) {
                    AIPhase = 1;
                    attackPhase = 2;
                    attackTimer = 50;
                    animation.Rewind("Grab1");
                    Sparkle();
                    return;
                }

                if (attackTimer < -10) {
                    AIPhase = 0;
                    attackPhase = 0;
                    attackTimer = 10;
                    targetPos = transform.position + transform.rotation * new Vector3(0, 0, 0.3f);
                }
            }
        }

        // Fallen, entered from OnTriggerEnter: the giant stands still for 50 frames, then returns
        // to idle with a 20-unit delay. The "enemy" tag moves from the legs to giantBody.
        if (AIPhase == 2 && attackPhase == 0) {
            moveDir.x = 0;
            moveDir.z = 0;
            moveSpeed = 0.01f;
            if (!charController.isGrounded) moveDir.y = moveDir.y - 0.05f; else moveDir.y = 0;
            charController.Move(transform.TransformDirection(moveDir) * moveSpeed * Time.deltaTime * 30);
            attackTimer -= 1 * Time.deltaTime * 30;
            if (attackTimer < 0) {
                AIPhase = 0;
                attackPhase = 0;
                attackTimer = 20;
                targetPos = transform.position + transform.rotation * new Vector3(0, 0, 0.1f);
                // GameObject.Find searches active objects scene-wide by name, and a missing one
                // throws on the tag assignment.
                GameObject.Find("GiantLegL").tag = "Untagged";
                GameObject.Find("GiantLegR").tag = "Untagged";
                giantBody.tag = "enemy";
            }
        }
    }

    /// <summary>
    /// Healthy: the step sound plays with a random low pitch of 0.2 to 0.4 and dust rises under the
    /// body. Wounded: dust only, at an offset behind and to the left, with no sound.
    /// </summary>
    public virtual void PlayStepSound() {
        if (hitPoints > 300.0) {
            stepAudio.pitch = Random.Range(0.2f, 0.4f);
            stepAudio.volume = 0.9f;
            stepAudio.Play();
            Instantiate(dustStrike1,
                transform.position + transform.rotation * new Vector3(0, -2, 0.1f), transform.rotation);
        } else {
            Instantiate(dustStrike1,
                transform.position + transform.rotation * new Vector3(-0.2f, -2.4f, -0.3f), transform.rotation);
        }
    }

    /// <summary>
    /// Acts only during the grab reach, so a late or repeated call cannot grab again. It starts a
    /// 50-frame hold, disarms the grab volume, and parents the player under giantGrab at a fixed
    /// local pose so it follows the hand.
    /// </summary>
    public virtual void GotPlayer() {
        if (AIPhase == 1 && attackPhase == 2) {
            AIPhase = 1;
            attackPhase = 3;
            attackTimer = 50;
            giantGrab.tag = "Untagged";
            playerChar.transform.parent = giantGrab.transform;
            playerChar.transform.localEulerAngles = new Vector3(0, 130f, 340f);
            playerChar.transform.localPosition = new Vector3(-1.4f, 0, -1f);
        }
    }

    /// <summary>
    /// Chooses one clip per state every frame. CrossFade on the clip already playing keeps it
    /// running instead of restarting it.
    /// </summary>
    public virtual void Animate() {
        if (AIPhase == -1 && attackPhase == -1) animation.CrossFade("Die", 0.4f);
        if (AIPhase == 0) {
            if (attackPhase == -3) animation.CrossFade("Idle4");
            if (attackPhase == -2) animation.CrossFade("Idle3");
            if (attackPhase == -1) animation.CrossFade("Idle");
            if (attackPhase == 0) {
                if (hitPoints <= 300) animation.CrossFade("Idle2", 0.6f);
                else animation.CrossFade("Idle", 0.6f);
            }

            if (attackPhase == 1) {
                if (hitPoints <= 300) animation.CrossFade("Walk2", 0.6f);
                else animation.CrossFade("Walk", 0.6f);
            }
        }

        if (AIPhase == 1) {
            if (attackPhase == 0) {
                if (attackType == 1) animation.CrossFade("Attack1R");
                if (attackType == 2) animation.CrossFade("Attack1L");
            }

            if (attackPhase == 1) {
                if (attackType == 1) animation.CrossFade("Attack2R");
                if (attackType == 2) animation.CrossFade("Attack2L");
            }

            if (attackPhase == 2) animation.CrossFade("Grab1");
            if (attackPhase == 3) animation.CrossFade("Grab2");
            if (attackPhase == 4) animation.CrossFade("Grab3");
            if (attackPhase == 5) animation.CrossFade("Jump");
            // The Land clip waits until below 35, so Jump holds its clamped last pose for the
            // first 15 frames of landing.
            if (attackPhase == 6 && attackTimer < 35) animation.CrossFade("Land");
            if (attackPhase == 7) animation.CrossFade("Attack4");
            if (attackPhase == 8) animation.CrossFade("Attack3");
        }

        if (AIPhase == 2 && attackPhase == 0) animation.CrossFade("Fall");
    }

    /// <summary>
    /// Returning IEnumerator lets Unity run this as a coroutine, which the fall branch needs for
    /// its 1.2 s wait. The halberd branch requires the tag "weapon", the exact name "aHalberd1", a
    /// cooldown of exactly 0, and a giant that is not dying.
    /// </summary>
    public virtual IEnumerator OnTriggerEnter( Collider other ) {
        GameObject newParticle;
        if (other.tag == "weapon" && other.gameObject.name == "aHalberd1" && hurtTimer == 0 &&
            AIPhase != -1) {
            bool tempCheck = false;
            // Records whether the giant was above 300 before this hit, so the fall happens only on
            // the hit that crosses the threshold.
            if (hitPoints > 300) tempCheck = true;
            float powMod = ((scrCrusader)playerChar.GetComponent(typeof(scrCrusader))).powMod;
            // Damage is matched on exact weaponEquip values: 2 and 2.3 deal 70, 2.2 and 2.4 deal
            // 30, and 2.5 deals 50, each times powMod. For example, 2 with powMod 1.5 removes 105,
            // taking 350 to 245 and triggering the fall. Other values deal nothing but still start
            // the cooldown and the effect.
            if (((scrCrusader)playerChar.GetComponent(typeof(scrCrusader))).weaponEquip == 2) hitPoints -= 70 * powMod;
            if ((((scrCrusader)playerChar.GetComponent(typeof(scrCrusader))).weaponEquip == 2.2f)) hitPoints -= 30 * powMod;
            if ((((scrCrusader)playerChar.GetComponent(typeof(scrCrusader))).weaponEquip == 2.3f)) hitPoints -= 70 * powMod;
            if ((((scrCrusader)playerChar.GetComponent(typeof(scrCrusader))).weaponEquip == 2.4f)) hitPoints -= 30 * powMod;
            if ((((scrCrusader)playerChar.GetComponent(typeof(scrCrusader))).weaponEquip == 2.5f)) hitPoints -= 50 * powMod;
            hurtTimer = 10;
            // The hit effect is parented to the weapon and lifted 0.05 so it rides along with it.
            newParticle = (GameObject)Instantiate(enemyHit2Prefab, other.transform.position,
                other.transform.rotation);
            newParticle.transform.parent = other.transform;
            newParticle.transform.localPosition = new Vector3(0, 0.05f, 0);
            // Crossing into the wounded band disarms all four limbs, widens the controller radius
            // to 3.3 and starts a 50-frame fall. After 1.2 s it spawns impact dust and a thump.
            if (hitPoints <= 300) {
                if (tempCheck) {
                    giantFootR.tag = "Untagged";
                    giantFootL.tag = "Untagged";
                    giantFootR.collider.enabled = false;
                    giantFootL.collider.enabled = false;
                    giantHandR.tag = "Untagged";
                    giantHandL.tag = "Untagged";
                    charController.radius = 3.3f;
                    AIPhase = 2;
                    attackPhase = 0;
                    attackTimer = 50;
                    yield return new WaitForSeconds( 1.2f );
                    Instantiate(dustStrike1,
                        transform.position + transform.rotation * new Vector3(0.5f, -1.8f, 0.1f),
                        transform.rotation);
                    Instantiate(dustStrike1,
                        transform.position + transform.rotation * new Vector3(0, -1.8f, 0.3f), transform.rotation);
                    Instantiate(dustStrike1,
                        transform.position + transform.rotation * new Vector3(-0.5f, -1.8f, 0.1f),
                        transform.rotation);

                    stepAudio.pitch = Random.Range(0.2f, 0.4f);
                    stepAudio.volume = 1;
                    stepAudio.Play();
                    yield break;
                }
            }
        }

        // Torch hits deal a flat 15, ignore powMod, and never start the fall, since only the
        // halberd branch tests the 300 crossing.
        if (other.tag == "attackTorch" && hurtTimer == 0 && AIPhase != -1) {
            hitPoints -= 15;
            hurtTimer = 10;
            newParticle = (GameObject)Instantiate(enemyHit2Prefab, other.transform.position,
                other.transform.rotation);
            newParticle.transform.parent = other.transform;
            newParticle.transform.localPosition = new Vector3(0, 0.1f, 0);
        }
    }
}
