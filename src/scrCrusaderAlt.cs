/*
 * Runs a player-controlled halberd knight as a per-frame state machine keyed by AIPhase (0 free
 * roam, 1 lock-on, 2 hurt) and attackPhase, with attackTimer counting down in 30-per-second frame
 * units to time every move. Update first works out whether a gamepad is in use and tracks double
 * taps. It then runs AIRoutine, which moves the CharacterController and switches states, and
 * Animate, which mirrors the state into clips and the cape. ActionA, ActionB, Backdash, Block and
 * GetHurt are the entry points that set phase, timer and weaponEquip together, and AIRoutine's
 * per-phase branches act on what they set.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public partial class scrCrusaderAlt : MonoBehaviour
{
    /// <summary>
    /// Moved only through Move; its isGrounded decides whether moveDir.y keeps gaining falling
    /// speed or resets to 0.
    /// </summary>
    public CharacterController charController;
    /// <summary>
    /// Holds local strafe or lunge input in lock-on phases, a world-space push in block and hurt
    /// phases, and, while walking in free roam, the world point to turn toward; y carries falling
    /// speed.
    /// </summary>
    public Vector3 moveDir;
    /// <summary>
    /// Distance per frame at 30 fps: 0.015 is walking and it eases toward 0.03 when running;
    /// Animate treats anything above 0.02 as running.
    /// </summary>
    public float moveSpeed;
    /// <summary>
    /// Free-roam turn blend from the current heading toward the input direction; it grows by 0.2
    /// per second while moving and resets to 0 when input stops.
    /// </summary>
    public float lerpT;
    /// <summary>
    /// Sub-state inside AIPhase: -2 asleep, 0 idle, 1 strike or deflect, 3, 4 backdash, 7 block; in
    /// the hurt phase 0 and 1 are the light and heavy stagger, and -1 makes GetHurt ignore every
    /// hit.
    /// </summary>
    public int attackPhase;
    /// <summary>
    /// 0 free roam, 1 locked on or performing a lock-on action, 2 staggered by a hit.
    /// </summary>
    public int AIPhase;
    /// <summary>
    /// Counts down by 30 per second times a move's rate; entries set it (40 for strikes, 20 for
    /// backdash, 10 for block), and each phase reads thresholds on it to time lunges, sounds and
    /// hit windows.
    /// </summary>
    public float attackTimer;
    /// <summary>
    /// Backdash direction chosen when the dash starts: 0 straight back, -1 and 1 sideways by the
    /// sign of horizontal input.
    /// </summary>
    public int dashDir;
    /// <summary>
    /// Invulnerability time after a hit or a block, set to 15 (40 for heavy hits) and drained by 30
    /// per second in Update, so 15 lasts half a second; GetHurt changes nothing while it is above
    /// 0.
    /// </summary>
    public float hurtTimer;
    public float torchHealth;
    public float soulHealth;
    /// <summary>
    /// Divides all damage taken and also caps soulHealth at its own value.
    /// </summary>
    public float powMod;
    public GameObject halberdObj;
    public GameObject capeObj;
    public GameObject playerHit1Prefab;
    public GameObject sparkStrike1;
    public GameObject blockStrike1;
    /// <summary>
    /// 2.3, 2.4 and 2.5 select AttackHalberd4, 5 and 6, each with its own timer rate and lunge
    /// window; every test compares against float literals such as 2.2f, so assignments must use the
    /// same literals to match.
    /// </summary>
    public float weaponEquip; //2 = halberd,2.1 = anything,2.2 = halberd combo 2
    /// <summary>
    /// Only z is read: ActionA does nothing in lock-on while it is 0.
    /// </summary>
    public Vector3 haveWeapon; //whether or not weapon is equipped
    public Transform mainCamera;
    /// <summary>
    /// Reset to 60 every Update; the lock-on and deflect phases override it, and LateUpdate eases
    /// the camera toward it.
    /// </summary>
    public int fovTarget;
    public Transform lockonTarget;
    /// <summary>
    /// Radius used by ActionB to pick a lock-on target and by lock-on idle to drop one.
    /// </summary>
    public float enemyDist;
    public bool lockonToggle;
    /// <summary>
    /// The carpet triggers set 2 as well; PlayStepSound picks pitch and volume from this value, and
    /// OnTriggerExit returns it to 0.
    /// </summary>
    public int floorType; //0 = normal ground, 1 = snow
    public GameObject snowStep;
    /// <summary>
    /// 0 for keyboard and mouse, 1 for gamepad; InputCheck recomputes it every frame.
    /// </summary>
    public int inputType;
    /// <summary>
    /// While true, Update skips input and AIRoutine but still animates; FallAsleep sets it.
    /// </summary>
    public bool gamePaused;
    private bool controllerCheck;
    /// <summary>
    /// Tap counters per direction (x forward, y back, z left, w right) that decay by 3 per second
    /// within 0 to 2; a value above 1 means two taps came close together.
    /// </summary>
    public Vector4 tapInput;
    /// <summary>
    /// 1 when running is allowed; the gamepad path sets it from stick tilt, the keyboard path from
    /// double taps, and many phase exits clear it.
    /// </summary>
    public int runCheck;
    /// <summary>
    /// Last frame's vertical (x) and horizontal (y) readings, so that a tap counts only on the
    /// frame the axis leaves 0.
    /// </summary>
    public Vector2 prevAxis;
    public AudioClip sfx_footstep1;
    public AudioClip sfx_swish2;
    public AudioSource stepAudio;
    public AudioSource effectAudio;
    public GameObject effectAudioObj;
    /// <summary>
    /// The most recently spawned one-shot sound object, held just long enough to set its clip and
    /// parameters after Instantiate.
    /// </summary>
    private GameObject tempAudio;

    public virtual void Start()
    {
        SetAnimation();
    }

    /// <summary>
    /// Configures every clip once. Locomotion clips loop, while one-shot actions use ClampForever
    /// so they hold their last pose until the state machine crossfades away; that is why every
    /// action Rewinds its clip when it starts.
    /// </summary>
    public virtual void SetAnimation()
    {
        animation["Blank"].wrapMode = WrapMode.Loop;
        animation["Idle"].wrapMode = WrapMode.Loop;
        animation["Walk"].wrapMode = WrapMode.Loop;
        animation["Run"].wrapMode = WrapMode.Loop;
        animation["Hurt1"].wrapMode = WrapMode.ClampForever;
        animation["Hurt2"].wrapMode = WrapMode.ClampForever;
        animation["StrafeD"].wrapMode = WrapMode.Loop;
        animation["StrafeF"].wrapMode = WrapMode.Loop;
        animation["StrafeL"].wrapMode = WrapMode.Loop;
        animation["StrafeR2"].wrapMode = WrapMode.Loop;
        animation["StrafeD2"].wrapMode = WrapMode.Loop;
        animation["StrafeF2"].wrapMode = WrapMode.Loop;
        animation["StrafeL2"].wrapMode = WrapMode.Loop;
        animation["StrafeR"].wrapMode = WrapMode.Loop;
        animation["AttackHalberd"].wrapMode = WrapMode.ClampForever;
        animation["AttackHalberd3"].wrapMode = WrapMode.ClampForever;
        animation["AttackHalberd4"].wrapMode = WrapMode.ClampForever;
        animation["AttackHalberd5"].wrapMode = WrapMode.ClampForever;
        animation["AttackHalberd6"].wrapMode = WrapMode.ClampForever;
        animation["LockOn"].wrapMode = WrapMode.Loop;
        animation["ClosedFist"].wrapMode = WrapMode.Loop;
        animation["Block"].wrapMode = WrapMode.ClampForever;
        animation["Backdash"].wrapMode = WrapMode.ClampForever;
        animation["DashB"].wrapMode = WrapMode.ClampForever;
        animation["DashL"].wrapMode = WrapMode.ClampForever;
        animation["DashR"].wrapMode = WrapMode.ClampForever;
        // ClosedFist sits on layer 20 with mixing limited to both hands, so it lays closed fists
        // over whatever body clip is playing.
        animation["ClosedFist"].layer = 20;
        animation["ClosedFist"].AddMixingTransform(transform.Find("Armature/Master/Spine1/Shoulder_l/Arm1_l/Arm2_l/Hand1_l/Hand2_l"));
        animation["ClosedFist"].AddMixingTransform(transform.Find("Armature/Master/Spine1/Shoulder_r/Arm1_r/Arm2_r/Hand1_r/Hand2_r"));
        animation["Idle"].speed = 0.7f;
        animation["Walk"].speed = 0.8f;
        animation["Run"].speed = 1.1f;
        animation["StrafeD"].speed = 0.7f;
        animation["StrafeF"].speed = 0.7f;
        animation["StrafeL"].speed = 0.7f;
        animation["StrafeR"].speed = 0.7f;
        animation["StrafeD2"].speed = 0.9f;
        animation["StrafeF2"].speed = 0.9f;
        animation["StrafeL2"].speed = 0.9f;
        animation["StrafeR2"].speed = 0.9f;
        animation["LockOn"].speed = 0.7f;
        animation["AttackHalberd"].speed = 0.6f;
        animation["AttackHalberd3"].speed = 1.21f;
        animation["AttackHalberd4"].speed = 0.6f;
        animation["AttackHalberd5"].speed = 1.21f;
        animation["AttackHalberd6"].speed = 0.96f;
        animation["Hurt1"].speed = 1;
        animation["Hurt2"].speed = 0.5f;
        animation["Block"].speed = 1;
        animation["Backdash"].speed = 1.56f;
        animation["DashB"].speed = 1.04f;
        animation["DashL"].speed = 1.04f;
        animation["DashR"].speed = 1.04f;
        // Stop clears any clip already running before Idle and the hand overlay start.
        animation.Stop();
        animation.Play("Idle");
        animation.Play("ClosedFist");
    }

    public virtual void Update()
    {
        // The camera is looked up by name whenever the reference is missing; InputCheck, AIRoutine
        // and LateUpdate all reach scrMouseOrbit through it.
        if (mainCamera == null)
        {
            mainCamera = GameObject.Find("Main Camera").transform;
        }

        // Reset before AIRoutine, so the lock-on or deflect value only holds on frames where that
        // phase sets it again.
        fovTarget = 60;

        if (hurtTimer > 0)
        {
            // Runs before the pause check, so it drains even while gamePaused; with timeScale 0,
            // deltaTime is 0 and it stops as well.
            hurtTimer = hurtTimer - 1 * Time.deltaTime * 30;
        }

        // Order matters: InputCheck sets inputType, and DoubleTap and AIRoutine both branch on it
        // in the same frame.
        if (Time.timeScale > 0 && !gamePaused)
        {
            InputCheck();
            DoubleTap();
            AIRoutine();
        }

        // Runs even while paused, so the pose keeps following the current state.
        Animate();
    }

    public virtual void LateUpdate()
    {
        if (mainCamera)
        {
            // Frame-rate-based easing that closes 5 times deltaTime of the gap each frame; at 60
            // fps, going from 45 toward 60, that is about 8 percent of the gap per frame.
            mainCamera.GetComponent<Camera>().fieldOfView = Mathf.Lerp(mainCamera.GetComponent<Camera>().fieldOfView, fovTarget, Time.deltaTime * 5);

            if (AIPhase == 0 && attackPhase == 0)
            {
                // Applies only in free-roam idle. While walking, moveDir holds a world point, so
                // its normalized length is 1 and scrMouseOrbit's lerpT is multiplied by 0; a zero
                // vector normalizes to length 0 and leaves lerpT alone.
                if (new Vector2(moveDir.x, moveDir.z).normalized.magnitude > 0.1f)
                {
                    mainCamera.GetComponent<scrMouseOrbit>().lerpT = mainCamera.GetComponent<scrMouseOrbit>().lerpT * (1 - new Vector2(moveDir.x, moveDir.z).normalized.magnitude);
                }
            }
        }
    }

    /// <summary>
    /// Any listed gamepad button held, or any second or third stick axis away from zero, marks the
    /// frame as gamepad input; otherwise it counts as keyboard. The flag starts from 0 each frame,
    /// so the mode follows whichever device is active right now and copies itself onto the camera's
    /// scrMouseOrbit.
    /// </summary>
    public virtual void InputCheck()
    {
        inputType = 0;

        if (Input.GetButton("AButton"))
        {
            inputType = 1;
        }

        if (Input.GetButton("RBump"))
        {
            inputType = 1;
        }

        if (Input.GetButton("LBump"))
        {
            inputType = 1;
        }

        if (Input.GetButton("BButton"))
        {
            inputType = 1;
        }

        if (Input.GetButton("XButton"))
        {
            inputType = 1;
        }

        if (Input.GetButton("YButton"))
        {
            inputType = 1;
        }

        if (Input.GetAxis("Vertical2") != 0)
        {
            inputType = 1;
        }

        if (Input.GetAxis("Vertical3") != 0)
        {
            inputType = 1;
        }

        if (Input.GetAxis("Horizontal2") != 0)
        {
            inputType = 1;
        }

        if (Input.GetAxis("Horizontal3") != 0)
        {
            inputType = 1;
        }

        mainCamera.GetComponent<scrMouseOrbit>().inputType = inputType;
    }

    public virtual void DoubleTap()
    {
        // Decay of 3 per second, clamped to 0..2, forms the tap window. A forward tap adds 1; a
        // second tap 0.2 s later gives 1 - 0.6 + 1 = 1.4, which is above 1 and flags running.
        // After 0.4 s the value has already reached 0, so the new tap only brings it to 1.
        tapInput -= new Vector4(1, 1, 1, 1) * Time.deltaTime * 3;
        tapInput.x = Mathf.Clamp(tapInput.x, 0, 2);
        tapInput.y = Mathf.Clamp(tapInput.y, 0, 2);
        tapInput.z = Mathf.Clamp(tapInput.z, 0, 2);
        tapInput.w = Mathf.Clamp(tapInput.w, 0, 2);

        if (inputType == 0)
        {
            // A tap counts only when the raw axis is at full tilt and prevAxis shows it was 0 last
            // frame, so holding a key adds 1 just once.
            if (Input.GetAxisRaw("Vertical") == 1 && prevAxis.x == 0)
            {
                tapInput.x = tapInput.x + 1;
            }

            if (Input.GetAxisRaw("Vertical") == -1 && prevAxis.x == 0)
            {
                tapInput.y = tapInput.y + 1;
            }

            if (Input.GetAxisRaw("Horizontal") == -1 && prevAxis.y == 0)
            {
                tapInput.z = tapInput.z + 1;
            }

            if (Input.GetAxisRaw("Horizontal") == 1 && prevAxis.y == 0)
            {
                tapInput.w = tapInput.w + 1;
            }

            // Store this frame's raw axes for the next frame's edge test.
            prevAxis.x = Input.GetAxisRaw("Vertical");
            prevAxis.y = Input.GetAxisRaw("Horizontal");

            // If the raw axis is 0 but the smoothed axis is still at full value, the axis stays
            // marked as held, so a release and re-press before smoothing settles does not count as
            // a fresh tap; only whether the value is nonzero matters to the edge tests.
            if (prevAxis.x == 0 && Input.GetAxis("Vertical") == 1)
            {
                prevAxis.x = 1.0f;
            }

            if (prevAxis.x == 0 && Input.GetAxis("Vertical") == -1)
            {
                prevAxis.x = -1.0f;
            }

            if (prevAxis.y == 0 && Input.GetAxis("Horizontal") == 1)
            {
                prevAxis.y = -1.0f;
            }

            if (prevAxis.y == 0 && Input.GetAxis("Horizontal") == -1)
            {
                prevAxis.y = 1.0f;
            }

            // Running latches on at the second tap while that direction is held; nothing in this
            // keyboard branch clears it.
            if (tapInput.x > 1 && Input.GetAxisRaw("Vertical") == 1)
            {
                runCheck = 1;
            }

            if (tapInput.y > 1 && Input.GetAxisRaw("Vertical") == -1)
            {
                runCheck = 1;
            }

            if (tapInput.z > 1 && Input.GetAxisRaw("Horizontal") == -1)
            {
                runCheck = 1;
            }

            if (tapInput.w > 1 && Input.GetAxisRaw("Horizontal") == 1)
            {
                runCheck = 1;
            }
        }

        if (inputType == 1)
        {
            // On the gamepad only forward stick taps feed tapInput.x, which ActionA reads.
            if (Input.GetAxisRaw("Vertical2") > 0.2f && prevAxis.x == 0)
            {
                tapInput.x = tapInput.x + 1;
            }

            prevAxis.x = Input.GetAxisRaw("Vertical2");

            if (prevAxis.x == 0 && Input.GetAxis("Vertical2") > 0.2f)
            {
                prevAxis.x = 1.0f;
            }

            // Stick tilt sets running directly: either axis past 0.8, or the stick vector longer
            // than 0.7; for example (0.5, 0.5) has length 0.71 and runs, while (0.4, 0.4) at 0.57
            // walks.
            if (Mathf.Abs(Input.GetAxisRaw("Vertical2")) > 0.8f)
            {
                runCheck = 1;
            }
            else
            {
                if (Mathf.Abs(Input.GetAxisRaw("Horizontal2")) > 0.8f)
                {
                    runCheck = 1;
                }
                else
                {
                    if (new Vector2(Input.GetAxisRaw("Horizontal2"), Input.GetAxisRaw("Vertical2")).magnitude > 0.7f)
                    {
                        runCheck = 1;
                    }
                    else
                    {
                        runCheck = 0;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Per-frame behaviour for the current AIPhase and attackPhase pair. Each branch sets moveDir
    /// and moveSpeed, applies gravity, moves the controller, counts attackTimer down, and hands off
    /// to another phase when the timer runs out or input starts an action. Movement is scaled by
    /// deltaTime times 30, so speeds read as per-frame values at 30 fps. Branches return right
    /// after some actions; where they do not, later phase checks in the same call can run on the
    /// new state.
    /// </summary>
    public virtual void AIRoutine()
    {
        if (AIPhase == 0)
        {
            if (attackPhase == -2) //sleeping
            {
                // Asleep: no horizontal motion, only falling while off the ground.
                moveDir.x = 0;
                moveDir.z = 0;
                moveSpeed = 0.01f;

                if (!charController.isGrounded)
                {
                    moveDir.y = moveDir.y - 0.05f;
                }
                else
                {
                    moveDir.y = 0;
                }

                charController.Move(transform.TransformDirection(moveDir) * moveSpeed * Time.deltaTime * 30);
            }

            if (attackPhase == 0) //Idle;
            {
                if (inputType == 0)
                {
                    // moveSpeed is decided from last frame's moveDir before it is overwritten;
                    // once walking, that value is a world point, so its length is nearly always
                    // above 0.3 and speed eases toward 0.03 by 5 times deltaTime per frame.
                    if (new Vector2(moveDir.x, moveDir.z).magnitude > 0.3f)
                    {
                        moveSpeed = Mathf.Lerp(moveSpeed, 0.03f, Time.deltaTime * 5);
                    }
                    else
                    {
                        moveSpeed = 0.015f;
                    }

                    // Holding left shift forces walking speed on the keyboard.
                    if (Input.GetKey("left shift"))
                    {
                        moveSpeed = 0.015f;
                    }

                    moveDir.x = Input.GetAxis("Horizontal");
                    moveDir.z = Input.GetAxis("Vertical");
                }

                if (inputType == 1)
                {
                    if (new Vector2(moveDir.x, moveDir.z).magnitude > 0.3f)
                    {
                        moveSpeed = Mathf.Lerp(moveSpeed, 0.03f, Time.deltaTime * 5);
                    }
                    else
                    {
                        moveSpeed = 0.015f;
                    }

                    // On the gamepad, a small stick tilt (runCheck 0 from DoubleTap) forces
                    // walking speed.
                    if (runCheck == 0)
                    {
                        moveSpeed = 0.015f;
                    }

                    moveDir.x = Input.GetAxis("Horizontal2");
                    moveDir.z = Input.GetAxis("Vertical2");
                }

                var tempMSpeed = default(float);
                tempMSpeed = moveSpeed;
                // Free-roam travel is 1.375 times moveSpeed: walking at 0.015 gives 0.0206 per
                // frame, about 0.62 units per second.
                tempMSpeed = 1.375f * tempMSpeed;

                if (new Vector2(moveDir.x, moveDir.z).magnitude > 0.1f)
                {
                    // Rotating the input by the camera's yaw and adding it to the position turns
                    // moveDir.x and z into the world point one unit away, in the camera-relative
                    // input direction.
                    var tempPos = transform.position + Quaternion.Euler(0, mainCamera.transform.eulerAngles.y, 0) * moveDir.normalized;
                    moveDir.x = tempPos.x;
                    moveDir.z = tempPos.z;
                    moveDir = moveDir + transform.rotation * new Vector3(0.0001f, 0, 0);
                    // lookTarget is a point just ahead on the current heading. LookAt aims at a
                    // blend between it and the input point, so the body turns gradually, and the
                    // blend weight lerpT grows by 0.2 per second while the direction is held.
                    var lookTarget = transform.position + transform.rotation * new Vector3(0, 0, 0.01f);
                    lookTarget.y = transform.position.y;

                    lerpT = lerpT + 0.2f * Time.deltaTime;
                    transform.LookAt(Vector3.Lerp(lookTarget, new Vector3(moveDir.x, transform.position.y, moveDir.z), lerpT));
                    // Travel is always along the new facing, so the turn rate shapes the path.
                    charController.Move(transform.TransformDirection(new Vector3(0, 0, 1)) * tempMSpeed * Time.deltaTime * 30);
                }
                else
                {
                    // With no input, the turn blend and running are reset, so the next move starts
                    // at walking speed with a fresh turn.
                    lerpT = 0;
                    runCheck = 0;
                }

                // Gravity adds 0.1 per frame to falling speed while airborne, and the vertical
                // move is also scaled by tempMSpeed.
                if (!charController.isGrounded)
                {
                    moveDir.y = moveDir.y - 0.1f;
                }
                else
                {
                    moveDir.y = 0;
                }

                charController.Move(new Vector3(0, moveDir.y, 0) * tempMSpeed * Time.deltaTime * 30);

                // Free-roam cooldown: actions wait until it reaches 0; the 5 set when leaving
                // lock-on lasts 1/6 s.
                if (attackTimer > 0)
                {
                    attackTimer = attackTimer - 1 * Time.deltaTime * 30;
                }
                else
                {
                    attackTimer = 0;
                }

                // Left click or A goes to ActionA; right click or RBump goes to ActionB to lock
                // on.
                if (inputType == 0 && attackTimer <= 0)
                {
                    if (Input.GetMouseButtonDown(0))
                    {
                        ActionA();
                    }

                    if (Input.GetMouseButtonDown(1))
                    {
                        ActionB();
                    }
                }

                if (inputType == 1 && attackTimer <= 0)
                {
                    if (Input.GetButtonDown("AButton"))
                    {
                        ActionA();
                    }

                    if (Input.GetButtonDown("RBump"))
                    {
                        ActionB();
                    }
                }

                // Return so the rest of this call does not run on a state that an action has just
                // changed.
                return;
            }

            // A short stagger that walks forward at walking speed with heavier gravity and a 50
            // field of view until attackTimer runs out; moveDir.z is cleared afterwards so no
            // forward value carries into the next frame.
            if (attackPhase == 1) //Deflected;
            {
                fovTarget = 50;
                moveDir.x = 0;
                moveDir.z = 1;
                moveSpeed = 0.015f;

                if (!charController.isGrounded)
                {
                    moveDir.y = moveDir.y - 0.25f;
                }
                else
                {
                    moveDir.y = 0;
                }

                charController.Move(transform.TransformDirection(moveDir) * moveSpeed * Time.deltaTime * 30);
                attackTimer = attackTimer - 1 * Time.deltaTime * 30;

                if (attackTimer <= 0)
                {
                    AIPhase = 0;
                    attackPhase = 0;
                    attackTimer = 0;
                }

                moveDir.z = 0;
            }
        }

        if (AIPhase == 1)
        {
            if (attackPhase == 0) //Idle;
            {
                // Counts down only while above 0, so it settles at or just below 0.
                if (attackTimer > 0)
                {
                    attackTimer = attackTimer - 1 * Time.deltaTime * 30;
                }

                // Drop the target once it is farther than enemyDist or its tag has become
                // Untagged.
                if (lockonTarget)
                {
                    if (Vector3.Distance(transform.position, lockonTarget.position) > enemyDist)
                    {
                        lockonTarget = null;
                    }
                    else
                    {
                        if (lockonTarget.gameObject.tag == "Untagged")
                        {
                            lockonTarget = null;
                        }
                    }
                }

                if (inputType == 0)
                {
                    // Same speed rule as free roam, applied to last frame's local strafe input.
                    if (new Vector2(moveDir.x, moveDir.z).magnitude > 0.3f)
                    {
                        moveSpeed = Mathf.Lerp(moveSpeed, 0.03f, Time.deltaTime * 5);
                    }
                    else
                    {
                        moveSpeed = 0.015f;
                    }

                    // Right click releases lock-on only once attackTimer is below 3, which comes
                    // 2/30 s after the 5 that ActionB sets.
                    if (Input.GetMouseButtonDown(1) && attackTimer < 3)
                    {
                        lockonToggle = false;
                    }

                    // With the keyboard, moveDir takes new input only while a target is held;
                    // releasing clears the target, and the timer check further down then returns
                    // to free roam.
                    if (lockonToggle)
                    {
                        if (lockonTarget && attackTimer > -5)
                        {
                            moveDir.x = Input.GetAxis("Horizontal");
                            moveDir.z = Input.GetAxis("Vertical");
                        }
                    }
                    else
                    {
                        if (attackTimer > -5)
                        {
                            lockonTarget = null;
                        }
                    }

                    // Small strafe input clears running.
                    if (new Vector2(moveDir.x, moveDir.z).magnitude < 0.2f)
                    {
                        runCheck = 0;
                    }
                }

                if (inputType == 1)
                {
                    if (new Vector2(moveDir.x, moveDir.z).magnitude > 0.3f)
                    {
                        moveSpeed = Mathf.Lerp(moveSpeed, 0.03f, Time.deltaTime * 5);
                    }
                    else
                    {
                        moveSpeed = 0.015f;
                    }

                    if (runCheck == 0)
                    {
                        moveSpeed = 0.015f;
                    }

                    if (Input.GetButtonDown("RBump") && attackTimer < 3)
                    {
                        lockonToggle = false;
                    }

                    if (lockonToggle)
                    {
                        // Gamepad strafing needs a stick vector longer than 0.1; otherwise
                        // horizontal motion stops.
                        if (lockonTarget && attackTimer > -5 && new Vector2(Input.GetAxis("Horizontal2"), Input.GetAxis("Vertical2")).magnitude > 0.1f)
                        {
                            moveDir.x = Input.GetAxis("Horizontal2");
                            moveDir.z = Input.GetAxis("Vertical2");
                        }
                        else
                        {
                            moveDir.x = 0;
                            moveDir.z = 0;
                        }
                    }
                    else
                    {
                        if (attackTimer > -5)
                        {
                            lockonTarget = null;
                        }
                    }
                }

                if (!charController.isGrounded)
                {
                    moveDir.y = moveDir.y - 0.3f;
                }
                else
                {
                    moveDir.y = 0;
                }

                // Strafing moves in local axes at 1.25 times moveSpeed, with gravity adding 0.3
                // per frame while airborne.
                charController.Move(transform.TransformDirection(moveDir) * moveSpeed * 1.25f * Time.deltaTime * 30);
                // camWatch is set every frame, including to null once the target is lost.
                mainCamera.GetComponent<scrMouseOrbit>().camWatch = lockonTarget;

                if (lockonTarget)
                {
                    // Field of view widens with distance: 45 plus 5 per unit, so a target 3 units
                    // away gives 60 and one 1 unit away gives 50.
                    fovTarget = (int)(45 + 5 * Vector3.Distance(transform.position, lockonTarget.position));
                    transform.LookAt(new Vector3(lockonTarget.position.x, transform.position.y, lockonTarget.position.z));
                }

                // Actions are read only once the timer has run out; losing the target at that
                // point returns to free roam with a 5-frame cooldown.
                if (attackTimer <= 0)
                {
                    if (lockonTarget)
                    {
                        if (inputType == 0)
                        {
                            // Keyboard: click, q, x or space go to ActionA, which sorts them into
                            // thrust, block or combo; e or left shift starts a backdash.
                            if (Input.GetMouseButtonDown(0) || Input.GetKeyDown("q") || Input.GetKeyDown("x") || Input.GetKeyDown("space"))
                            {
                                ActionA();
                            }

                            if (Input.GetKeyDown("e") || Input.GetKeyDown("left shift"))
                            {
                                // Return: Backdash has already set attackPhase 4, and returning
                                // keeps the backdash branch below from running on it this frame.
                                Backdash();
                                return;
                            }
                        }

                        if (inputType == 1)
                        {
                            if (Input.GetButtonDown("AButton") || Input.GetButtonDown("YButton") || Input.GetButtonDown("LBump"))
                            {
                                ActionA();
                            }

                            if (Input.GetButtonDown("BButton"))
                            {
                                Backdash();
                                return;
                            }
                        }
                    }
                    else
                    {
                        AIPhase = 0;
                        attackPhase = 0;
                        attackTimer = 5;
                    }
                }
            }

            // Strike. Forward lunge windows depend on weaponEquip: 2 and 2.3 lunge unconditionally
            // inside their windows, while 2.2, 2.4 and 2.5 need a target and only close in while
            // it is farther than 0.7 units.
            if (attackPhase == 1) //Strike;
            {
                mainCamera.GetComponent<scrMouseOrbit>().camWatch = lockonTarget;
                moveDir.x = 0;
                moveDir.z = 0;

                if (weaponEquip == 2)
                {
                    if (attackTimer > 12 && attackTimer < 20)
                    {
                        moveDir.z = 1.8f;
                    }
                }

                if (weaponEquip == 2.3f)
                {
                    if (attackTimer > 12 && attackTimer < 40)
                    {
                        moveDir.z = 1.8f;
                    }
                }

                if (lockonTarget != null)
                {
                    if (weaponEquip == 2.5f)
                    {
                        if (attackTimer > 16 && attackTimer < 23)
                        {
                            if (Vector3.Distance(transform.position, lockonTarget.position) > 0.7f)
                            {
                                moveDir.z = 2;
                            }
                        }
                    }

                    if (weaponEquip == 2.2f)
                    {
                        if (attackTimer > 18 && attackTimer < 22)
                        {
                            if (Vector3.Distance(transform.position, lockonTarget.position) > 0.7f)
                            {
                                moveDir.z = 1.8f;
                            }
                        }
                    }

                    if (weaponEquip == 2.4f)
                    {
                        if (attackTimer > 18 && attackTimer < 22)
                        {
                            if (Vector3.Distance(transform.position, lockonTarget.position) > 0.7f)
                            {
                                moveDir.z = 1.8f;
                            }
                        }
                    }
                }

                // Lunge speed: moveDir.z of 1.8 at 0.03 gives 0.054 per frame, about 1.6 units per
                // second.
                moveSpeed = 0.03f;

                if (!charController.isGrounded)
                {
                    moveDir.y = moveDir.y - 0.05f;
                }
                else
                {
                    moveDir.y = 0;
                }

                charController.Move(transform.TransformDirection(moveDir) * moveSpeed * Time.deltaTime * 30);

                // Each attack drains its timer at its own rate; from 40, weapon 2 at 1.2 takes
                // about 1.1 s, 2.2 and 2.4 at 1.98 about 0.67 s, and 2.5 at 1.8 about 0.74 s.
                if (weaponEquip == 2)
                {
                    attackTimer = attackTimer - 1.2f * Time.deltaTime * 30;
                }

                if (weaponEquip == 2.2f)
                {
                    attackTimer = attackTimer - 1.98f * Time.deltaTime * 30;
                }

                if (weaponEquip == 2.3f)
                {
                    attackTimer = attackTimer - 1.2f * Time.deltaTime * 30;
                }

                if (weaponEquip == 2.4f)
                {
                    attackTimer = attackTimer - 1.98f * Time.deltaTime * 30;
                }

                if (weaponEquip == 2.5f)
                {
                    attackTimer = attackTimer - 1.8f * Time.deltaTime * 30;
                }

                // Early in the swing, while more than 30 remains, the player turns a little toward
                // the target each frame.
                if (attackTimer > 30)
                {
                    if (lockonTarget != null)
                    {
                        transform.LookAt(Vector3.Lerp(transform.position + transform.rotation * new Vector3(0, 0, 0.2f), new Vector3(lockonTarget.position.x, transform.position.y, lockonTarget.transform.position.z), Time.deltaTime * 2f));
                    }
                }

                // The swish sound fires once: the timer passes through a 2-unit band, and snapping
                // it to the band's lower edge stops the test from matching again.
                if (weaponEquip == 2 || weaponEquip == 2.3f)
                {
                    if (attackTimer < 24 && attackTimer > 22)
                    {
                        tempAudio = (GameObject)Instantiate(effectAudioObj, transform.position, transform.rotation);
                        (tempAudio.GetComponent<scrEffectAudio>()).audioClip = sfx_swish2;
                        (tempAudio.GetComponent<scrEffectAudio>()).audioParam = new Vector3(0.6f, 0.45f, 0);
                        attackTimer = 22;
                    }
                }

                if (weaponEquip == 2.2f || weaponEquip == 2.4f)
                {
                    if (attackTimer < 26 && attackTimer > 24)
                    {
                        tempAudio = (GameObject)Instantiate(effectAudioObj, transform.position, transform.rotation);
                        (tempAudio.GetComponent<scrEffectAudio>()).audioClip = sfx_swish2;
                        (tempAudio.GetComponent<scrEffectAudio>()).audioParam = new Vector3(0.4f, 0.65f, 0);
                        attackTimer = 24;
                    }
                }

                if (weaponEquip == 2.5f)
                {
                    if (attackTimer < 28 && attackTimer > 26)
                    {
                        tempAudio = (GameObject)Instantiate(effectAudioObj, transform.position, transform.rotation);
                        (tempAudio.GetComponent<scrEffectAudio>()).audioClip = sfx_swish2;
                        (tempAudio.GetComponent<scrEffectAudio>()).audioParam = new Vector3(0.4f, 0.55f, 0);
                        attackTimer = 24;
                    }
                }

                // Swing over: back to lock-on idle with a 5-frame wait, weapon reset to 2 and
                // running cleared.
                if (attackTimer < 0)
                {
                    AIPhase = 1;
                    attackPhase = 0;
                    attackTimer = 5;
                    weaponEquip = 2;
                    runCheck = 0;
                }
                else
                {
                    // The hit window is set through halberdObj's tag: the combo swings carry
                    // "weapon" between 22 and 12. For 2.3 this block runs and then the next one
                    // overrides it, so 2.3 ends up with the same 20-to-8 window as 2.
                    if (weaponEquip != 2)
                    {
                        if (attackTimer > 22)
                        {
                            halberdObj.tag = "Untagged";
                        }

                        if (attackTimer < 22)
                        {
                            halberdObj.tag = "weapon";
                        }

                        if (attackTimer < 12)
                        {
                            halberdObj.tag = "Untagged";
                        }
                    }

                    if (weaponEquip == 2 || weaponEquip == 2.3f)
                    {
                        if (attackTimer > 20)
                        {
                            halberdObj.tag = "Untagged";
                        }

                        if (attackTimer < 20)
                        {
                            halberdObj.tag = "weapon";
                        }

                        if (attackTimer < 8)
                        {
                            halberdObj.tag = "Untagged";
                        }
                    }

                    // One step sound as the timer crosses the 12-to-14 band, snapped to 12 so it
                    // plays once.
                    if (attackTimer < 14 && attackTimer > 12)
                    {
                        PlayStepSound();
                        attackTimer = 12;
                    }

                    // Below 14, a target-locked combo swing can be cancelled or chained. Block is
                    // tested first (back plus attack, or x, space or LBump), then backdash, then a
                    // plain attack chains 2.2 into 2.4 with AttackHalberd5 and a fresh timer of
                    // 40. Block comes first because a back-plus-click would also pass the chain
                    // test.
                    if (weaponEquip == 2.2f && attackTimer < 14)
                    {
                        if (lockonTarget != null)
                        {
                            if (Input.GetMouseButtonDown(0) && Input.GetAxis("Vertical") < -0.2f || Input.GetButtonDown("AButton") && Input.GetAxis("Vertical2") < -0.2f || Input.GetKeyDown("x") || Input.GetKeyDown("space") || Input.GetButtonDown("LBump"))
                            {
                                Block();
                                return;
                            }

                            if (Input.GetKeyDown("e") || Input.GetButtonDown("BButton") || Input.GetKeyDown("left shift"))
                            {
                                Backdash();
                                return;
                            }

                            if (Input.GetMouseButtonDown(0) || Input.GetButtonDown("AButton"))
                            {
                                attackTimer = 40;
                                halberdObj.tag = "Untagged";
                                animation.Rewind("AttackHalberd5");
                                weaponEquip = 2.4f;
                                return;
                            }
                        }
                    }

                    // The same window chains 2.4 into 2.5 with AttackHalberd6.
                    if (weaponEquip == 2.4f && attackTimer < 14)
                    {
                        if (lockonTarget != null)
                        {
                            if (Input.GetMouseButtonDown(0) && Input.GetAxis("Vertical") < -0.2f || Input.GetButtonDown("AButton") && Input.GetAxis("Vertical2") < -0.2f || Input.GetKeyDown("x") || Input.GetKeyDown("space") || Input.GetButtonDown("LBump"))
                            {
                                Block();
                                return;
                            }

                            if (Input.GetKeyDown("e") || Input.GetButtonDown("BButton") || Input.GetKeyDown("left shift"))
                            {
                                Backdash();
                                return;
                            }

                            if (Input.GetMouseButtonDown(0) || Input.GetButtonDown("AButton"))
                            {
                                attackTimer = 40;
                                halberdObj.tag = "Untagged";
                                animation.Rewind("AttackHalberd6");
                                weaponEquip = 2.5f;
                                return;
                            }
                        }
                    }

                    // 2.5 ends the chain: only block or backdash can cancel it.
                    if (weaponEquip == 2.5f && attackTimer < 14)
                    {
                        if (lockonTarget != null)
                        {
                            if (Input.GetMouseButtonDown(0) && Input.GetAxis("Vertical") < -0.2f || Input.GetButtonDown("AButton") && Input.GetAxis("Vertical2") < -0.2f || Input.GetKeyDown("x") || Input.GetKeyDown("space") || Input.GetButtonDown("LBump"))
                            {
                                Block();
                                return;
                            }

                            if (Input.GetKeyDown("e") || Input.GetButtonDown("BButton") || Input.GetKeyDown("left shift"))
                            {
                                Backdash();
                                return;
                            }
                        }
                    }

                    // Thrust follow-through: sparks appear at the halberd tip once near 7 unless
                    // on snow, and from 6 down a block or backdash can cancel the swing; 2.3 gets
                    // this only while a target is locked.
                    if (weaponEquip == 2 || (weaponEquip == 2.3f && lockonTarget != null))
                    {
                        if (attackTimer < 8 && attackTimer > 6 && floorType != 1)
                        {
                            attackTimer = 6;
                            Instantiate(sparkStrike1, halberdObj.transform.TransformPoint(new Vector3(0.1f, 0.05f, 0)), transform.rotation);
                        }

                        if (attackTimer <= 6)
                        {
                            if (Input.GetMouseButtonDown(0) && Input.GetAxis("Vertical") < -0.2f || Input.GetButtonDown("AButton") && Input.GetAxis("Vertical2") < -0.2f || Input.GetKeyDown("x") || Input.GetKeyDown("space") || Input.GetButtonDown("LBump"))
                            {
                                Block();
                                return;
                            }

                            if (Input.GetKeyDown("e") || Input.GetButtonDown("BButton") || Input.GetKeyDown("left shift"))
                            {
                                Backdash();
                                return;
                            }
                        }
                    }
                }
            }

            // Counts down with no movement, then returns to free roam.
            if (attackPhase == 3) //Falling Down;
            {
                attackTimer = attackTimer - 1 * Time.deltaTime * 30;

                if (attackTimer <= 0)
                {
                    AIPhase = 0;
                    attackPhase = 0;
                    attackTimer = 0;
                }
            }

            // Backdash. moveDir eases toward its dash value by 5 times deltaTime per frame and
            // moves in local axes: back toward 3.5 or sideways toward 4, which at 0.03 is up to
            // about 3.2 units per second backwards.
            if (attackPhase == 4) //Backdash;
            {
                mainCamera.GetComponent<scrMouseOrbit>().camWatch = lockonTarget;

                if (lockonTarget)
                {
                    fovTarget = (int)(45 + 5 * Vector3.Distance(transform.position, lockonTarget.position));
                    transform.LookAt(new Vector3(lockonTarget.position.x, transform.position.y, lockonTarget.position.z));
                }

                if (dashDir == 0)
                {
                    moveDir.z = Mathf.Lerp(moveDir.z, -3.5f, Time.deltaTime * 5);
                }

                if (dashDir == -1)
                {
                    moveDir.x = Mathf.Lerp(moveDir.x, -4, Time.deltaTime * 5);
                }

                if (dashDir == 1)
                {
                    moveDir.x = Mathf.Lerp(moveDir.x, 4, Time.deltaTime * 5);
                }

                moveSpeed = 0.03f;

                if (!charController.isGrounded)
                {
                    moveDir.y = moveDir.y - 0.15f;
                }
                else
                {
                    moveDir.y = 0;
                }

                charController.Move(transform.TransformDirection(moveDir) * moveSpeed * Time.deltaTime * 30);
                // From 20 at rate 1.04, the dash lasts about 0.64 s before returning to lock-on
                // idle with a 3-frame wait.
                attackTimer = attackTimer - 1.04f * Time.deltaTime * 30;

                if (attackTimer <= 0)
                {
                    AIPhase = 1;
                    attackPhase = 0;
                    attackTimer = 3;
                    weaponEquip = 2;
                    runCheck = 0;
                }
                else
                {
                    // A step plus a swish at the 12-to-14 band, and a second step at the 1-to-3
                    // band, each snapped to the band's lower edge so it plays once.
                    if (attackTimer < 14 && attackTimer > 12)
                    {
                        PlayStepSound();
                        tempAudio = (GameObject)Instantiate(effectAudioObj, transform.position, transform.rotation);
                        (tempAudio.GetComponent<scrEffectAudio>()).audioClip = sfx_swish2;
                        (tempAudio.GetComponent<scrEffectAudio>()).audioParam = new Vector3(0.1f, 0.9f, 0);
                        attackTimer = 12;
                    }

                    if (attackTimer < 3 && attackTimer > 1)
                    {
                        PlayStepSound();
                        attackTimer = 1;
                    }

                    // In the last 4 units, a click with a target counters with the AttackHalberd3
                    // combo strike (weaponEquip 2.2).
                    if (attackTimer < 4 && lockonTarget != null)
                    {
                        if (Input.GetMouseButtonDown(0) || Input.GetButtonDown("AButton"))
                        {
                            attackTimer = 40;
                            halberdObj.tag = "Untagged";
                            animation.Rewind("AttackHalberd3");
                            AIPhase = 1;
                            attackPhase = 1;
                            weaponEquip = 2.2f;
                            return;
                        }
                    }
                }
            }

            // Block. moveDir is treated as a world-space push (set by GetHurt on a blocked hit)
            // that decays by 5 times deltaTime per frame; moving without TransformDirection keeps
            // it pointing away from the attacker. From 10 at rate 1 it lasts a third of a second,
            // then lock-on idle resumes.
            if (attackPhase == 7) //Block;
            {
                moveDir.x = Mathf.Lerp(moveDir.x, 0, Time.deltaTime * 5);
                moveDir.z = Mathf.Lerp(moveDir.z, 0, Time.deltaTime * 5);
                moveSpeed = 0.05f;

                if (!charController.isGrounded)
                {
                    moveDir.y = moveDir.y - 0.05f;
                }
                else
                {
                    moveDir.y = 0;
                }

                charController.Move(moveDir * moveSpeed * Time.deltaTime * 30);
                attackTimer = attackTimer - 1 * Time.deltaTime * 30;

                if (attackTimer <= 0)
                {
                    AIPhase = 1;
                    attackPhase = 0;
                    attackTimer = 5;
                    weaponEquip = 2;
                    runCheck = 0;
                }

                mainCamera.GetComponent<scrMouseOrbit>().camWatch = lockonTarget;
            }
        }

        // Hurt: running is cleared every frame. The light stagger (0) stands still, since GetHurt
        // zeroed moveDir; the heavy one (1) slides away from the attacker in world space at 0.05,
        // about 1.5 units per second, easing off once the timer falls under 32.
        if (AIPhase == 2)
        {
            runCheck = 0;

            if (attackPhase == 0)
            {
                moveSpeed = 0.05f;

                if (!charController.isGrounded)
                {
                    moveDir.y = moveDir.y - 0.05f;
                }
                else
                {
                    moveDir.y = 0;
                }

                charController.Move(moveDir * moveSpeed * Time.deltaTime * 30);
                attackTimer = attackTimer - 1 * Time.deltaTime * 30;

                if (attackTimer <= 0)
                {
                    AIPhase = 0;
                    attackPhase = 0;
                    attackTimer = 0;
                    moveDir = Vector3.zero;
                }

                // Checked after the free-roam reset, so with a held target and lock-on still on,
                // the same frame's transition becomes lock-on idle instead.
                if (lockonTarget != null && lockonToggle)
                {
                    mainCamera.GetComponent<scrMouseOrbit>().camWatch = lockonTarget;

                    if (attackTimer <= 0)
                    {
                        AIPhase = 1;
                        attackPhase = 0;
                    }
                }
            }

            if (attackPhase == 1)
            {
                if (attackTimer < 32)
                {
                    moveDir.x = Mathf.Lerp(moveDir.x, 0, Time.deltaTime * 5);
                    moveDir.z = Mathf.Lerp(moveDir.z, 0, Time.deltaTime * 5);
                }

                moveSpeed = 0.05f;

                if (!charController.isGrounded)
                {
                    moveDir.y = moveDir.y - 0.05f;
                }
                else
                {
                    moveDir.y = 0;
                }

                charController.Move(moveDir * moveSpeed * Time.deltaTime * 30);
                attackTimer = attackTimer - 1 * Time.deltaTime * 30;

                if (attackTimer <= 0)
                {
                    AIPhase = 0;
                    attackPhase = 0;
                    attackTimer = 0;
                    moveDir.x = 0;
                    moveDir.z = 0;
                    moveSpeed = 0;
                }

                if (lockonTarget != null && lockonToggle)
                {
                    mainCamera.GetComponent<scrMouseOrbit>().camWatch = lockonTarget;

                    if (attackTimer <= 0)
                    {
                        AIPhase = 1;
                        attackPhase = 0;
                        moveDir.x = 0;
                        moveDir.z = 0;
                        moveSpeed = 0;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Lock-on attack dispatcher that acts only in lock-on idle with haveWeapon.z set. A recent
    /// forward tap (tapInput.x above 0.7), q or Y starts the thrust unless a block or backdash key
    /// is also pressed this frame. Otherwise backdash keys win, then back input or block keys
    /// block, and anything else starts the AttackHalberd3 combo.
    /// </summary>
    public virtual void ActionA()
    {
        if (AIPhase == 1 && attackPhase == 0)
        {
            if (haveWeapon.z == 0)
            {
                return;
            }

            if (tapInput.x > 0.7f || Input.GetKeyDown("q") || Input.GetButtonDown("YButton"))
            {
                if (!Input.GetButtonDown("LBump") && !Input.GetButtonDown("BButton") && !Input.GetKeyDown("e") && !Input.GetKeyDown("x"))
                {
                    // Both AttackHalberd and AttackHalberd4 are rewound and Animate shows one by
                    // weaponEquip. Within 1.2 units of the target weaponEquip keeps its value (the
                    // strike, dash, block and hit exits reset it to 2); farther away it becomes
                    // 2.3, with a lunge from 40 down to 12.
                    attackTimer = 40;
                    halberdObj.tag = "Untagged";
                    animation.Rewind("AttackHalberd");
                    animation.Rewind("AttackHalberd4");
                    AIPhase = 1;
                    attackPhase = 1;

                    if (!(Vector3.Distance(transform.position, lockonTarget.position) <= 1.2f))
                        weaponEquip = 2.3f;

                    return;
                }
            }

            if (Input.GetKeyDown("e") || Input.GetButtonDown("BButton"))
            {
                Backdash();
            }
            else if (Input.GetAxis("Vertical") < -0.2f || Input.GetAxis("Vertical2") < -0.2f || Input.GetKeyDown("x") || Input.GetButtonDown("LBump") || Input.GetKeyDown("space"))
            {
                // Stop any strafe before blocking, so the block phase's world-space slide starts
                // at rest.
                moveDir = Vector3.zero;
                Block();
            }
            else
            {
                attackTimer = 40;
                halberdObj.tag = "Untagged";
                animation.Rewind("AttackHalberd3");
                AIPhase = 1;
                attackPhase = 1;
                weaponEquip = 2.2f;
            }
        }
    }

    /// <summary>
    /// The lock-on button in free roam: the nearest object tagged "enemy" within enemyDist becomes
    /// the target. A timer of 5 keeps the same press from releasing it at once. This player has no
    /// reading phase, so ghosts and save points are not picked.
    /// </summary>
    public virtual void ActionB()
    {
        Transform nearest = null;
        // Starting from enemyDist means only enemies strictly closer than it qualify; among
        // several the closest wins, and ties keep the first one found.
        var nearestDist = enemyDist;

        foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("enemy"))
        {
            if (Vector3.Distance(enemy.transform.position, transform.position) < nearestDist)
            {
                nearestDist = Vector3.Distance(enemy.transform.position, transform.position);
                nearest = enemy.transform;
            }
        }

        if (nearest)
        {
            lockonTarget = nearest;
            lockonToggle = true;
            AIPhase = 1;
            attackPhase = 0;
            attackTimer = 5;
            // moveDir may hold a free-roam world point, which the lock-on branch would otherwise
            // read as last frame's input.
            moveDir = Vector3.zero;
        }
    }

    /// <summary>
    /// Freezes the player in the sleep phase: clears motion, the hit window and lock-on, and sets
    /// gamePaused, which stops Update from running input and AIRoutine until something clears it;
    /// Animate keeps crossfading to Idle.
    /// </summary>
    public virtual void FallAsleep()
    {
        AIPhase = 0;
        attackPhase = -2;
        attackTimer = 0;
        moveDir = Vector3.zero;
        halberdObj.tag = "Untagged";
        lockonTarget = null;
        lockonToggle = false;
        gamePaused = true;
    }

    /// <summary>
    /// A cutscene NPC's blow, started every frame by scrCutsceneEvent scenes 3 and 4: an
    /// unblockable stagger (strength 1, damage 0.21) through GetHurt, skipped while the player is
    /// still in a hurt phase.
    /// </summary>
    public virtual System.Collections.IEnumerator AttackMe()
    {
        if (AIPhase != 2)
        {
            GetHurt(0.21f, transform, 1, true);
        }

        yield break;
    }

    /// <summary>
    /// Starts the dash from any state: timer 20, hit window off, and all four dash clips rewound,
    /// since Animate chooses among them by dashDir.
    /// </summary>
    public virtual void Backdash()
    {
        AIPhase = 1;
        attackPhase = 4;
        attackTimer = 20;
        halberdObj.tag = "Untagged";
        animation.Rewind("Backdash");
        animation.Rewind("DashB");
        animation.Rewind("DashL");
        animation.Rewind("DashR");
        weaponEquip = 2.1f;

        // Left wins over right when keyboard and stick disagree; input within 0.35 of centre
        // dashes straight back.
        if (Input.GetAxis("Horizontal") < -0.35f || Input.GetAxis("Horizontal2") < -0.35f)
        {
            dashDir = -1;
        }
        else
        {
            if (Input.GetAxis("Horizontal") > 0.35f || Input.GetAxis("Horizontal2") > 0.35f)
            {
                dashDir = 1;
            }
            else
            {
                dashDir = 0;
            }
        }

        // moveDir starts from zero, so the dash eases up from rest.
        moveDir.z = 0;
        moveDir.x = 0;
    }

    /// <summary>
    /// Enters the block phase for 10 frames at rate 1; GetHurt treats this phase, with hurtTimer at
    /// 0, as a successful block, and a blocked hit calls Block again, restarting it.
    /// </summary>
    public virtual void Block()
    {
        AIPhase = 1;
        attackPhase = 7;
        attackTimer = 10;
        halberdObj.tag = "Untagged";
        animation.Rewind("Block");
        weaponEquip = 2.1f;
    }

    /// <summary>
    /// Copies the state to the cape's scrCape so it animates in step, then crossfades the body clip
    /// for the current phase. Lock-on idle crossfades LockOn first, and a strafe clip replaces it
    /// when moving; the x tests come after the z tests, so on a diagonal the sideways clip is the
    /// last one requested.
    /// </summary>
    public virtual void Animate()
    {
        (capeObj.GetComponent<scrCape>()).AIPhase = AIPhase;
        (capeObj.GetComponent<scrCape>()).attackPhase = attackPhase;
        (capeObj.GetComponent<scrCape>()).moveDir = moveDir;
        (capeObj.GetComponent<scrCape>()).moveSpeed = moveSpeed;
        (capeObj.GetComponent<scrCape>()).attackTimer = attackTimer;
        (capeObj.GetComponent<scrCape>()).weaponEquip = weaponEquip;
        (capeObj.GetComponent<scrCape>()).dashDir = dashDir;
        (capeObj.GetComponent<scrCape>()).Animate();

        if (AIPhase == 0)
        {
            if (attackPhase == -2)
            {
                animation.CrossFade("Idle");
            }

            if (attackPhase == 0)
            {
                if (new Vector2(moveDir.x, moveDir.z).magnitude < 0.1f)
                {
                    animation.CrossFade("Idle");
                }
                else
                {
                    if (moveSpeed > 0.02f)
                    {
                        animation.CrossFade("Run");
                    }
                    else
                    {
                        animation.CrossFade("Walk");
                    }
                }
            }

            if (attackPhase == 1)
            {
                animation.CrossFade("Walk");
            }
        }

        if (AIPhase == 1)
        {
            if (attackPhase == 0)
            {
                animation.CrossFade("LockOn");

                if (new Vector2(moveDir.x, moveDir.z).magnitude > 0.1f)
                {
                    if (moveSpeed > 0.02f)
                    {
                        if (moveDir.z < 0)
                        {
                            animation.CrossFade("StrafeD2");
                        }

                        if (moveDir.z > 0)
                        {
                            animation.CrossFade("StrafeF2");
                        }

                        if (moveDir.x > 0)
                        {
                            animation.CrossFade("StrafeL2");
                        }

                        if (moveDir.x < 0)
                        {
                            animation.CrossFade("StrafeR2");
                        }
                    }
                    else
                    {
                        if (moveDir.z < 0)
                        {
                            animation.CrossFade("StrafeD");
                        }

                        if (moveDir.z > 0)
                        {
                            animation.CrossFade("StrafeF");
                        }

                        if (moveDir.x > 0)
                        {
                            animation.CrossFade("StrafeL");
                        }

                        if (moveDir.x < 0)
                        {
                            animation.CrossFade("StrafeR");
                        }
                    }
                }
            }

            // Strike clip follows weaponEquip: 2 plays AttackHalberd, and 2.2, 2.3, 2.4 and 2.5
            // play AttackHalberd3, 4, 5 and 6.
            if (attackPhase == 1)
            {
                if (weaponEquip == 2)
                {
                    animation.CrossFade("AttackHalberd");
                }

                if (weaponEquip == 2.2f)
                {
                    animation.CrossFade("AttackHalberd3");
                }

                if (weaponEquip == 2.3f)
                {
                    animation.CrossFade("AttackHalberd4");
                }

                if (weaponEquip == 2.4f)
                {
                    animation.CrossFade("AttackHalberd5");
                }

                if (weaponEquip == 2.5f)
                {
                    animation.CrossFade("AttackHalberd6");
                }
            }

            if (attackPhase == 4)
            {
                if (dashDir == 0)
                {
                    animation.CrossFade("DashB");
                }

                if (dashDir == -1)
                {
                    animation.CrossFade("DashL");
                }

                if (dashDir == 1)
                {
                    animation.CrossFade("DashR");
                }
            }

            if (attackPhase == 7)
            {
                animation.CrossFade("Block", 0.2f);
            }
        }

        if (AIPhase == 2)
        {
            if (attackPhase == 0)
            {
                animation.CrossFade("Hurt1", 0.4f);
            }

            if (attackPhase == 1)
            {
                animation.CrossFade("Hurt2");
            }

            if (attackPhase == 2)
            {
                animation.CrossFade("Hurt3");
            }
        }

        // Replayed every frame so the hand overlay on layer 20 keeps running over the body clip.
        animation.Play("ClosedFist");
    }

    /// <summary>
    /// Pitch and volume depend on floorType, and volume grows with moveSpeed: at 0.03, normal
    /// ground gives (0.1 + 0.45) * 1.2 = 0.66, snow 0.55 and carpet 0.385. Snow also spawns
    /// snowStep just below and ahead of the feet; other floorType values play nothing.
    /// </summary>
    public virtual void PlayStepSound()
    {
        if (floorType == 0)
        {
            stepAudio.pitch = UnityEngine.Random.Range(0.6f, 0.8f);
            stepAudio.volume = (0.1f + moveSpeed * 15) * 1.2f;
            stepAudio.Play();
        }

        if (floorType == 1)
        {
            stepAudio.pitch = UnityEngine.Random.Range(0.2f, 0.4f);
            stepAudio.volume = (0.1f + moveSpeed * 15) * 1f;
            stepAudio.Play();
            Instantiate(snowStep, transform.position + transform.rotation * new Vector3(0, -0.45f, 0.05f), transform.rotation);
        }

        if (floorType == 2)
        {
            stepAudio.pitch = UnityEngine.Random.Range(0.4f, 0.6f);
            stepAudio.volume = (0.1f + moveSpeed * 15) * 0.7f;
            stepAudio.Play();
        }
    }

    /// <summary>
    /// Central hit handler. A blockable hit landing in the block phase while hurtTimer is 0 becomes
    /// a guard: a block spark, a push away from the attacker and a restarted block. Otherwise, once
    /// hurtTimer is 0, damage is applied and strength picks the reaction: 0 silences the hit sound,
    /// 1 a short stagger, 2 a knockback, and other values only deal damage.
    /// </summary>
    public virtual void GetHurt(float damage, Transform enemy, int strength, bool unblockable)
    {
        var myPos = default(Vector3);
        GameObject strikePos = null;

        if (attackPhase == -1)
        {
            return;
        }

        if (!unblockable && AIPhase == 1 && attackPhase == 7 && hurtTimer <= 0)
        {
            // Block spark in front of the chest, parented to the player so it follows them.
            myPos = transform.position + transform.rotation * new Vector3(0, -0.05f, 0.2f);
            strikePos = (GameObject)Instantiate(blockStrike1, myPos, transform.rotation);
            strikePos.transform.parent = transform;
            var enePos = default(Vector3);
            enePos = enemy.position;

            // When the attacking part is nested under an enemy, the push direction uses its first
            // ancestor tagged "enemy".
            if (enemy.parent)
            {
                var enemy2 = null as Transform;
                enemy2 = enemy.parent;
                while (enemy2.gameObject.tag != "enemy")
                {
                    enemy2 = enemy2.parent;
                }

                enePos = enemy2.position;
            }

            enePos.y = transform.position.y;
            // Push of length 2 away from the attacker in world space, which the block phase
            // applies without TransformDirection and decays over its 10 frames.
            moveDir = (transform.position - enePos).normalized * 2;
            moveDir.y = 0;
            hurtTimer = 15;
            PlayStepSound();
            Block();
        }
        else
        {
            if (hurtTimer <= 0)
            {
                // The soul takes the hit first, at 1.5 times: damage 0.21 with powMod 1 removes
                // 0.315. The clamp below keeps soulHealth within 0 to powMod.
                if (soulHealth > 0)
                {
                    soulHealth -= damage * 1.5f / powMod;
                }
                else
                {
                    torchHealth -= damage * 1 / powMod;
                }

                hurtTimer = 15;
                soulHealth = Mathf.Clamp(soulHealth, 0, 1 * powMod);
                // The hit effect sits 0.05 toward the attacker, pitched to -135 and turned
                // opposite the attacker's yaw.
                myPos = (enemy.position - transform.position) / 2;
                myPos = transform.position + 0.05f * myPos.normalized;
                strikePos = (GameObject)Instantiate(playerHit1Prefab, myPos, transform.rotation);
                var hitAngles = strikePos.transform.eulerAngles;
                hitAngles.x = -135;
                strikePos.transform.eulerAngles = hitAngles;
                hitAngles = strikePos.transform.eulerAngles;
                hitAngles.y = enemy.eulerAngles.y - 180;
                strikePos.transform.eulerAngles = hitAngles;

                if (strength == 0)
                {
                    (strikePos.GetComponent<AudioSource>()).volume = 0;
                }

                if (strength == 1)
                {
                    AIPhase = 2;
                    attackPhase = 0;
                    // Light stagger: 10 frames standing still, with the hit window closed and the
                    // weapon reset.
                    attackTimer = 10;
                    moveDir = Vector3.zero;
                    halberdObj.tag = "Untagged";
                    weaponEquip = 2;

                    // Being hit while locked onto a scrGhost or scrSave target stops its reading
                    // and drops it; any other target stays locked.
                    if (lockonTarget)
                    {
                        if (lockonTarget.GetComponent<scrGhost>())
                        {
                            (lockonTarget.GetComponent<scrGhost>()).StopRead();
                            lockonTarget = null;
                        }

                        if (lockonTarget && lockonTarget.GetComponent<scrSave>())
                        {
                            (lockonTarget.GetComponent<scrSave>()).StopRead();
                            lockonTarget = null;
                        }
                    }
                }

                if (strength == 2)
                {
                    AIPhase = 2;
                    attackPhase = 1;
                    // Heavy knockback: 35 frames sliding along a unit vector away from the
                    // attacker, with hurtTimer raised to 40 so invulnerability covers the whole
                    // slide.
                    attackTimer = 35;
                    hurtTimer = 40;
                    var enePos2 = default(Vector3);
                    enePos2 = enemy.position;
                    enePos2.y = transform.position.y;
                    moveDir = (transform.position - enePos2).normalized;
                    moveDir.y = 0;
                    halberdObj.tag = "Untagged";
                    weaponEquip = 2;

                    if (lockonTarget)
                    {
                        if (lockonTarget.GetComponent<scrGhost>())
                        {
                            (lockonTarget.GetComponent<scrGhost>()).StopRead();
                            lockonTarget = null;
                        }

                        if (lockonTarget && lockonTarget.GetComponent<scrSave>())
                        {
                            (lockonTarget.GetComponent<scrSave>()).StopRead();
                            lockonTarget = null;
                        }
                    }
                }
            }
        }
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        // Hits are decided by the touching collider's tag and exact name: "weapon" colliders can
        // be blocked, "weapon2" colliders cannot, and each name maps to a fixed damage and
        // strength, while unlisted names are ignored. A name can appear under both tags with
        // different values; aBardiche1 is 0.26 at strength 1 when blockable and 0.41 at strength 2
        // otherwise.
        if (other.gameObject.tag == "weapon")
        {
            if (other.name == "theKing1Sword1")
            {
                GetHurt(0.31f, other.transform, 2, false);
            }
            else if (other.name == "aSpear2")
            {
                GetHurt(0.21f, other.transform, 1, false);
            }
            else if (other.name == "aSpear1")
            {
                GetHurt(0.21f, other.transform, 1, false);
            }
            else if (other.name == "aStaff1")
            {
                GetHurt(0.21f, other.transform, 1, false);
            }
            else if (other.name == "beastPawL")
            {
                GetHurt(0.21f, other.transform, 1, false);
            }
            else if (other.name == "beastPawR")
            {
                GetHurt(0.21f, other.transform, 1, false);
            }
            else if (other.name == "beastHorns")
            {
                GetHurt(0.26f, other.transform, 2, false);
            }
            else if (other.name == "beastJaw")
            {
                GetHurt(0.71f, other.transform, 1, false);
            }
            else if (other.name == "guardianPaw")
            {
                GetHurt(0.26f, other.transform, 2, false);
            }
            else if (other.name == "beastBody")
            {
                GetHurt(1.1f, other.transform, 2, false);
            }
            else if (other.name == "goblinPaw")
            {
                GetHurt(0.11f, other.transform, 1, false);
            }
            else if (other.name == "aBardiche1")
            {
                GetHurt(0.26f, other.transform, 1, false);
            }
            else if (other.name == "aPike1")
            {
                GetHurt(0.26f, other.transform, 1, false);
            }
            else if (other.name == "wyvernPaw")
            {
                GetHurt(0.16f, other.transform, 1, false);
            }
            else if (other.name == "wyvernTail")
            {
                GetHurt(0.16f, other.transform, 2, false);
            }
            else if (other.name == "wyvernBody")
            {
                GetHurt(0.31f, other.transform, 2, false);
            }
            else if (other.name == "princessRapier")
            {
                GetHurt(0.16f, other.transform, 1, false);
            }
            else if (other.name == "GiantFootR")
            {
                GetHurt(0.26f, other.transform, 2, false);
            }
            else if (other.name == "GiantFootL")
            {
                GetHurt(0.26f, other.transform, 2, false);
            }
            else if (other.name == "GiantHandR")
            {
                GetHurt(0.26f, other.transform, 2, false);
            }
            else if (other.name == "GiantHandL")
            {
                GetHurt(0.26f, other.transform, 2, false);
            }
            else if (other.name == "ogrePaw")
            {
                GetHurt(0.21f, other.transform, 1, false);
            }
            else if (other.name == "ogreBody")
            {
                GetHurt(0.26f, other.transform, 2, false);
            }
            else if (other.name == "aKnightSword1")
            {
                GetHurt(0.26f, other.transform, 1, false);
            }
            else if (other.name == "spiderBite")
            {
                GetHurt(0.21f, other.transform, 1, false);
            }
            else if (other.name == "ghoulHand")
            {
                GetHurt(0.21f, other.transform, 1, false);
            }
            else if (other.name == "usurperClub")
            {
                GetHurt(0.26f, other.transform, 2, false);
            }
            else if (other.name == "paintingWeapon")
            {
                GetHurt(0.21f, other.transform, 2, false);
            }
            else if (other.name == "guardianSkull")
            {
                GetHurt(0.31f, other.transform, 2, false);
            }
            else
            {
                if (other.name == "princeHand")
                {
                    GetHurt(0.0f, other.transform, 1, false);
                }
            }
        }
        else
        {
            if (other.gameObject.tag == "weapon2")
            {
                if (other.name == "fireBreath2(Clone)")
                {
                    // Strength 0 deals damage with no stagger and a silent hit effect.
                    GetHurt(0.16f, other.transform, 0, true);
                }
                else if (other.name == "fireBreath3(Clone)")
                {
                    GetHurt(0.16f, other.transform, 0, true);
                }
                else if (other.name == "thunderShot1(Clone)")
                {
                    GetHurt(0.26f, other.transform, 1, true);
                }
                else if (other.name == "fireShot1(Clone)")
                {
                    GetHurt(0.21f, other.transform, 2, true);
                }
                else if (other.name == "bigStrike3(Clone)")
                {
                    GetHurt(0.36f, other.transform, 2, true);
                }
                else if (other.name == "bigStrike5(Clone)")
                {
                    GetHurt(0.26f, other.transform, 2, true);
                }
                else if (other.name == "rapierSlash1(Clone)")
                {
                    GetHurt(0.21f, other.transform, 2, true);
                }
                else if (other.name == "rapierSlash2(Clone)")
                {
                    GetHurt(0.26f, other.transform, 2, true);
                }
                else if (other.name == "aFirebarrier1")
                {
                    GetHurt(0.3f, other.transform, 0, true);
                }
                else if (other.name == "InfFire")
                {
                    GetHurt(0.11f, other.transform, 0, true);
                }
                else if (other.name == "BlizzardKill")
                {
                    GetHurt(0.21f, other.transform, 0, true);
                }
                else if (other.name == "GiantGrab")
                {
                    GetHurt(0.16f, other.transform, 3, true);
                }
                else if (other.name == "usurperHand")
                {
                    GetHurt(0.16f, other.transform, 3, true);
                }
                else if (other.name == "ogreGrab")
                {
                    GetHurt(0.11f, other.transform, 3, true);
                }
                else if (other.name == "kingGrab")
                {
                    GetHurt(0.11f, other.transform, 3, true);
                }
                else if (other.name == "guardianPaw2")
                {
                    GetHurt(0.16f, other.transform, 3, true);
                }
                else if (other.name == "spiderGrab")
                {
                    GetHurt(0.11f, other.transform, 3, true);
                }
                else if (other.name == "spiderGuardianGrab")
                {
                    GetHurt(0.11f, other.transform, 3, true);
                }
                else if (other.name == "aBardiche1")
                {
                    GetHurt(0.41f, other.transform, 2, true);
                }
                else if (other.name == "aPike1")
                {
                    GetHurt(0.36f, other.transform, 2, true);
                }
                else if (other.name == "ghoulHand")
                {
                    GetHurt(0.31f, other.transform, 2, true);
                }
                else if (other.name == "theHorseDash")
                {
                    GetHurt(0.31f, other.transform, 2, true);
                }
            }
            else
            {
                // Floor triggers: snow sets 1, either carpet sets 2, and PlayStepSound reads the
                // value.
                if (other.gameObject.name == "snowTrigger")
                {
                    floorType = 1;
                }
                else
                {
                    if (other.gameObject.name == "aCarpet1")
                    {
                        floorType = 2;
                    }
                    else
                    {
                        if (other.gameObject.name == "aCarpet2")
                        {
                            floorType = 2;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Leaving any of the three floor triggers sets floorType back to 0.
    /// </summary>
    public virtual void OnTriggerExit(Collider other)
    {
        if (other.gameObject.name == "snowTrigger")
        {
            floorType = 0;
        }
        else
        {
            if (other.gameObject.name == "aCarpet1")
            {
                floorType = 0;
            }
            else
            {
                if (other.gameObject.name == "aCarpet2")
                {
                    floorType = 0;
                }
            }
        }
    }
}
