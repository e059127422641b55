/*
 * Drives a mounted enemy as a small state machine. One root instance (riderUnit 0) moves a
 * CharacterController around the player, picks attacks, takes damage and fades itself out on
 * death. Two child instances (riderUnit 1 and 2) only play animation clips. Each frame the root's
 * Update runs AIRoutine, which reads and changes AIPhase, attackPhase and attackTimer, and then
 * Animate, which copies those values into both children so each cross-fades to the matching clip.
 * AIPhase 0 covers standing, walking and galloping, AIPhase 1 covers the four attacks, and AIPhase
 * -1 with attackPhase -1 is the dying fade that OnTriggerEnter's damage leads to once hitPoints
 * reach zero.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using Mathf = UnityEngine.Mathf;

[Serializable]
public class scrRiderMini : MonoBehaviour
{
    /// <summary>
    /// Selects the role: 0 is the root that runs the AI, while 1 and 2 are the animated children,
    /// with unit 1 using clip names ending in R and unit 2 the names without it.
    /// </summary>
    public int riderUnit = 0;
    /// <summary>
    /// Both children must carry a scrRiderMini; the root writes its state into them every frame and
    /// rewinds their clips when an attack or death starts.
    /// </summary>
    public GameObject riderUnit1;
    public GameObject riderUnit2;

    /// <summary>
    /// Scales moveDir into a per-frame step: Move receives TransformDirection(moveDir) * moveSpeed
    /// * deltaTime * 30, so moveDir.z 1 at 0.02 gives 0.6 units per second.
    /// </summary>
    public float moveSpeed = 0;
    /// <summary>
    /// Local-space direction: z is forward or back, and y accumulates gravity while airborne.
    /// </summary>
    public Vector3 moveDir;
    public CharacterController charController;

    /// <summary>
    /// -1 is dying, 0 is moving around the player, 1 is in an attack; attackPhase picks the
    /// sub-state within each.
    /// </summary>
    public int AIPhase = 0;
    public float attackPhase = 0;
    /// <summary>
    /// Counts down at 30 units per second times a per-state rate, so 50 at rate 1.08 lasts about
    /// 1.5 seconds.
    /// </summary>
    public float attackTimer = 0;
    public float runTimer = 0;
    public float attackType = 0;

    /// <summary>
    /// Must start above zero: the root's Update puts the rider into the dying state as soon as this
    /// is zero or less.
    /// </summary>
    public float hitPoints = 0;
    /// <summary>
    /// Hurt window after a hit: set to 10, drained at 36 per second, and clamped back to exactly 0,
    /// the only value at which OnTriggerEnter accepts another hit.
    /// </summary>
    public float hurtTimer = 0;
    private int tempRand = 0;
    /// <summary>
    /// Found by the "Player" tag while null; its scrCrusader component supplies damage values and
    /// receives the torch bonus on death.
    /// </summary>
    public GameObject playerChar = null;
    /// <summary>
    /// Player position flattened to the rider's own height, so distances and facing ignore vertical
    /// offset.
    /// </summary>
    public Vector3 playerPos;
    /// <summary>
    /// A look-at point that trails the player through Lerp, so the rider turns gradually; it is
    /// reset to a point just ahead whenever an attack ends, so the turn restarts from the current
    /// facing.
    /// </summary>
    public Vector3 targetPos;

    /// <summary>
    /// Hit effect spawned at, and parented to, whatever struck the rider.
    /// </summary>
    public GameObject enemyHit1Prefab;
    /// <summary>
    /// Spawned once during the attackPhase 3 strike.
    /// </summary>
    public GameObject bigStrike2;

    /// <summary>
    /// Animate drives horseAudio's volume; effectAudio plays sfx_swish2 during the two swings.
    /// </summary>
    public AudioSource horseAudio;
    public AudioSource effectAudio;

    public AudioClip sfx_horse3;
    public AudioClip sfx_swish2;
    public GameObject effectAudioObj;
    private GameObject tempAudio;

    /// <summary>
    /// renderObj1 and renderObj2 each need at least six materials and renderObj3 at least one,
    /// since the death fade indexes them directly; renderObj3 also carries the "weapon" tag during
    /// swings.
    /// </summary>
    public GameObject renderObj1;
    public GameObject renderObj2;
    public GameObject renderObj3;
    /// <summary>
    /// Tagged "weapon2" only during the damaging part of the dash.
    /// </summary>
    public GameObject horseDash;

    public GameObject eyes;
    public GameObject eyes2;
    /// <summary>
    /// Instantiated by Sparkle onto every particle-system transform under eyes and eyes2.
    /// </summary>
    public GameObject glowEyeSparkle1;

    public virtual void  Start()
    {
        moveSpeed = 0.01f;
        // SetAnimation only configures clips for riderUnit 1 and 2; on the root neither branch
        // runs.
        SetAnimation();
        // Starting the look target a short step ahead makes the first Lerp toward the player begin
        // from the current facing.
        targetPos = transform.position + transform.rotation*new Vector3(0, 0, 0.1f);
    }

    /// <summary>
    /// Configures a child's clip set: looping locomotion clips, ping-pong attack clips and per-clip
    /// playback speeds, starting on the stagger clip before the AI has set any state.
    /// </summary>
    public virtual void  SetAnimation()
    {
        if (riderUnit == 1)
        {
            animation["BlankR"].wrapMode = WrapMode.Loop;
            animation["IdleR2"].wrapMode = WrapMode.Loop;
            animation["WalkR"].wrapMode = WrapMode.Loop;
            animation["GallopR"].wrapMode = WrapMode.Loop;

            animation["DashR"].wrapMode = WrapMode.PingPong;
            animation["AttackR1"].wrapMode = WrapMode.PingPong;
            animation["AttackR2"].wrapMode = WrapMode.PingPong;
            animation["StaggerR"].wrapMode = WrapMode.PingPong;
            animation.Stop();
            animation.Play("StaggerR");

            animation["AttackR1"].speed = 0.54f;
            animation["AttackR2"].speed = 0.54f;
            animation["DashR"].speed = 6;
            animation["StaggerR"].speed = 0.35f;

            animation["IdleR2"].speed = 0.4f;
            animation["WalkR"].speed = 0.5f;
        }

        if (riderUnit == 2)
        {
            animation["Blank"].wrapMode = WrapMode.Loop;
            animation["Idle"].wrapMode = WrapMode.Loop;
            animation["Walk"].wrapMode = WrapMode.Loop;
            animation["Gallop"].wrapMode = WrapMode.Loop;

            animation["Attack1"].wrapMode = WrapMode.PingPong;
            animation["Attack2"].wrapMode = WrapMode.PingPong;
            animation["Stagger"].wrapMode = WrapMode.PingPong;
            animation["Dash"].wrapMode = WrapMode.PingPong;
            animation.Stop();
            animation.Play("Stagger");

            animation["Attack1"].speed = 0.54f;
            animation["Attack2"].speed = 0.54f;
            animation["Dash"].speed = 0.6f;
            animation["Stagger"].speed = 0.35f;

            animation["Idle"].speed = 0.4f;
            animation["Walk"].speed = 0.5f;
        }
    }

    public virtual void  Update()
    {
        // The tag lookup repeats every frame until a player object exists.
        if (playerChar == null)
        {
            playerChar = GameObject.FindWithTag("Player");
        }
        // Only the root runs the AI, hurt timing and death; the children are driven through
        // Animate.
        if (riderUnit == 0)
        {
            playerPos = playerChar.transform.position;
            playerPos.y = transform.position.y;
            // AIRoutine runs before Animate so the children see this frame's state.
            AIRoutine();
            Animate();
            // Once the hurt window runs out, it is clamped to exactly 0 so the equality test in
            // OnTriggerEnter passes again; while dying it is no longer clamped.
            if (hurtTimer <= 0)
            {
                if (AIPhase != - 1)
                {
                    hurtTimer = 0;
                }
            }
            else
            {
                // 1.2 * 30 drains 36 per second, so a hurtTimer of 10 ends after about 0.28
                // seconds.
                hurtTimer -= 1.2f*Time.deltaTime*30;
            }
            if (hitPoints <= 0)
            {
                // The attackPhase test makes this run once: death sets attackPhase to -1, so later
                // frames skip it.
                if (attackPhase != - 1)
                {
                    hitPoints = 0;
                    AIPhase = -1;
                    attackPhase = -1;
                    // Restarts the stagger clip on both children, which Animate then plays slowly
                    // as the fall.
                    riderUnit1.animation.Rewind("StaggerR");
                    riderUnit2.animation.Rewind("Stagger");

                    // GetComponentsInChildren includes this object's own Transform, so the root
                    // loses its tag too.
                    foreach (Transform child in gameObject.GetComponentsInChildren(typeof(Transform)))
                    {
                        child.gameObject.tag = "Untagged";
                    }
                }
            }
        }
    }

    /// <summary>
    /// Runs only on the root, once per frame. The AIPhase and attackPhase checks are separate ifs,
    /// so a switch made in one block lets a later block run in the same frame, while return ends
    /// the frame's AI at once.
    /// </summary>
    public virtual void  AIRoutine()
    {
        // Dying state: removes the controller and hit tag, destroys the eyes, then fades every
        // material until the first material of renderObj1 reaches zero alpha.
        if (AIPhase == -1 && attackPhase == -1)
        {
            Destroy(charController);
            renderObj3.tag = "Untagged";
            if (eyes)
            {
                Destroy(eyes);
            }
            if (eyes2)
            {
                Destroy(eyes2);
            }
            
            // Only renderObj1's first material decides when the fade ends; alpha drops by 0.01 *
            // 30 = 0.3 per second, so a fully opaque rider fades in about 3.3 seconds.
            if (renderObj1.renderer.materials[0].color.a > 0)
            {
                float tempAlpha = 0;
                Color tempColor = new Color(1, 1, 1, 1);
            
                // Each material's color is read, given a lower alpha and written back, because
                // Color is a struct and the read returns a copy.
                tempAlpha = renderObj1.renderer.materials[0].color.a - 0.01f*Time.deltaTime*30;
                tempColor = renderObj1.renderer.materials[0].color;
                tempColor.a = tempAlpha;
                renderObj1.renderer.materials[0].color = tempColor;

                tempAlpha = renderObj1.renderer.materials[1].color.a - 0.01f*Time.deltaTime*30;
                tempColor = renderObj1.renderer.materials[1].color;
                tempColor.a = tempAlpha;
                renderObj1.renderer.materials[1].color = tempColor;

                tempAlpha = renderObj1.renderer.materials[2].color.a - 0.01f*Time.deltaTime*30;
                tempColor = renderObj1.renderer.materials[2].color;
                tempColor.a = tempAlpha;
                renderObj1.renderer.materials[2].color = tempColor;

                tempAlpha = renderObj1.renderer.materials[3].color.a - 0.01f*Time.deltaTime*30;
                tempColor = renderObj1.renderer.materials[3].color;
                tempColor.a = tempAlpha;
                renderObj1.renderer.materials[3].color = tempColor;

                tempAlpha = renderObj1.renderer.materials[4].color.a - 0.01f*Time.deltaTime*30;
                tempColor = renderObj1.renderer.materials[4].color;
                tempColor.a = tempAlpha;
                renderObj1.renderer.materials[4].color = tempColor;

                tempAlpha = renderObj1.renderer.materials[5].color.a - 0.01f*Time.deltaTime*30;
                tempColor = renderObj1.renderer.materials[5].color;
                tempColor.a = tempAlpha;
                renderObj1.renderer.materials[5].color = tempColor;

                tempAlpha = renderObj2.renderer.materials[0].color.a - 0.01f*Time.deltaTime*30;
                tempColor = renderObj2.renderer.materials[0].color;
                tempColor.a = tempAlpha;
                renderObj2.renderer.materials[0].color = tempColor;

                tempAlpha = renderObj2.renderer.materials[1].color.a - 0.01f*Time.deltaTime*30;
                tempColor = renderObj2.renderer.materials[1].color;
                tempColor.a = tempAlpha;
                renderObj2.renderer.materials[1].color = tempColor;
                
                tempAlpha = renderObj2.renderer.materials[2].color.a - 0.01f*Time.deltaTime*30;
                tempColor = renderObj2.renderer.materials[2].color;
                tempColor.a = tempAlpha;
                renderObj2.renderer.materials[2].color = tempColor;
                
                tempAlpha = renderObj2.renderer.materials[3].color.a - 0.01f*Time.deltaTime*30;
                tempColor = renderObj2.renderer.materials[3].color;
                tempColor.a = tempAlpha;
                renderObj2.renderer.materials[3].color = tempColor;
                
                tempAlpha = renderObj2.renderer.materials[4].color.a - 0.01f*Time.deltaTime*30;
                tempColor = renderObj2.renderer.materials[4].color;
                tempColor.a = tempAlpha;
                renderObj2.renderer.materials[4].color = tempColor;
                
                tempAlpha = renderObj2.renderer.materials[5].color.a - 0.01f*Time.deltaTime*30;
                tempColor = renderObj2.renderer.materials[5].color;
                tempColor.a = tempAlpha;
                renderObj2.renderer.materials[5].color = tempColor;
                

                tempAlpha = renderObj3.renderer.materials[0].color.a - 0.01f*Time.deltaTime*30;
                tempColor = renderObj3.renderer.materials[0].color;
                tempColor.a = tempAlpha;
                renderObj3.renderer.materials[0].color = tempColor;
            }
            else
            {
                // Destroy takes effect at the end of the frame, so the torch bonus on the next
                // line is still granted.
                Destroy(gameObject);
                playerChar.GetComponent<scrCrusader>().torchHealth = playerChar.GetComponent<scrCrusader>().torchHealth + 0.3f;
            }
        }

        if (AIPhase == 0)
        {
            // Held stagger pose: OnTriggerEnter rejects attackPhase -1, so the rider takes no hits
            // here until WakeUp sets attackPhase to 0.
            if (attackPhase == -1)
            {
                hurtTimer = -1;
            }
            // Standing: turns toward the player without moving, and rolls an attack whenever
            // attackTimer runs out within 1.6 units.
            if (attackPhase == 0)
            {
                targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime);
                targetPos.y = transform.position.y;
                transform.LookAt(targetPos);
                
                moveDir.x = 0;
                moveDir.z = 0;
                moveSpeed = 0.01f;
                // While airborne, gravity builds by 0.05 per frame, not per second; it resets to 0
                // on the ground.
                if (charController.isGrounded == false)
                {
                    moveDir.y = moveDir.y - 0.05f;
                }
                else
                {
                    moveDir.y = 0;
                }
                charController.Move(transform.TransformDirection(moveDir) * moveSpeed * Time.deltaTime * 30);
                // 0.6 * 30 drains 18 per second, so the 20 left by a finished swing gives about
                // 1.1 seconds before the next roll.
                attackTimer -= 0.6f*Time.deltaTime*30;
                if (Vector3.Distance(transform.position, playerPos) < 1.6f && attackTimer < 0)
                {
                    // Flooring Random.Range(0, 3.6f) gives 0, 1 and 2 each with chance 1/3.6
                    // (about 28%) and 3 with 0.6/3.6 (about 17%): 0 and 1 are the two swings, 2
                    // the dash and 3 the heavy strike.
                    tempRand = (int) Mathf.Floor(UnityEngine.Random.Range(0, 3.6f));
                    if (tempRand == 0)
                    {
                        AIPhase = 1;
                        attackPhase = 0;
                        attackTimer = 50;
                        riderUnit1.animation.Rewind("AttackR1");
                        riderUnit2.animation.Rewind("Attack1");
                        return;
                    }
                    else
                    {
                        if (tempRand == 1)
                        {
                            AIPhase = 1;
                            attackPhase = 1;
                            attackTimer = 50;
                            riderUnit1.animation.Rewind("AttackR2");
                            riderUnit2.animation.Rewind("Attack2");
                            return;
                        }
                        else
                        {
                            if (tempRand == 2)
                            {
                                AIPhase = 1;
                                attackPhase = 2;
                                attackTimer = 50;
                                riderUnit1.animation.Rewind("DashR");
                                riderUnit2.animation.Rewind("Dash");
                                Sparkle();
                                return;
                            }
                            else
                            {
                                if (tempRand == 3)
                                {
                                    // The heavy strike also needs the player within 1.4 units;
                                    // otherwise the roll falls through, and attackTimer 5 retries
                                    // after about 0.28 seconds.
                                    if (Vector3.Distance(transform.position, playerPos) < 1.4f)
                                    {
                                        AIPhase = 1;
                                        attackPhase = 3;
                                        attackTimer = 50;
                                        riderUnit1.animation.Rewind("StaggerR");
                                        riderUnit2.animation.Rewind("Stagger");
                                        Sparkle();
                                        return;
                                    }
                                }
                                attackTimer = 5;
                            }
                        }
                    }
                }
                // These range checks run only when no attack started this frame. They overwrite
                // each other in order: above 1.8 units the rider gallops, between 1.6 and 1.8 or
                // under 1 it walks, and from 1 to 1.6 it keeps standing.
                if (Vector3.Distance(transform.position, playerPos) < 1)
                {
                    attackPhase = 1;
                    attackTimer = 10;
                }
                if (Vector3.Distance(transform.position, playerPos) > 1.6f)
                {
                    attackPhase = 1;
                    attackTimer = 10;
                }
                if (Vector3.Distance(transform.position, playerPos) > 1.8f)
                {
                    attackPhase = 2;
                    attackTimer = 10;
                }
            }
            // Walking: forward at 0.6 units per second, or backward at 1.2 * 0.02 * 30 = 0.72
            // units per second once within 1.2 units, until the player is between 1.2 and 1.4
            // units away.
            if (attackPhase == 1)
            {
                targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime);
                targetPos.y = transform.position.y;
                transform.LookAt(targetPos);
                
                moveDir.x = 0;
                moveDir.z = 1;
                if (Vector3.Distance(transform.position, playerPos) <= 1.2f)
                {
                    moveDir.z = - 1.2f;
                }
                moveSpeed = 0.02f;
                if (charController.isGrounded == false)
                {
                    moveDir.y = moveDir.y - 0.05f;
                }
                else
                {
                    moveDir.y = 0;
                }
                charController.Move(transform.TransformDirection(moveDir) * moveSpeed * Time.deltaTime * 30);
                // Reaching 1.2 to 1.4 units switches to standing with attackTimer 0, so the next
                // frame's countdown goes negative at once and an attack roll follows without
                // delay.
                if (Vector3.Distance(transform.position, playerPos) < 1.4f && Vector3.Distance(transform.position, playerPos) > 1.2f)
                {
                    attackPhase = 0;
                    attackTimer = 0;
                    return;
                }
                else
                {
                    if (Vector3.Distance(transform.position, playerPos) > 1.8f)
                    {
                        attackPhase = 2;
                        attackTimer = 0;
                        return;
                    }
                }
                attackTimer -= 0.6f*Time.deltaTime*30;
                if (Vector3.Distance(transform.position, playerPos) < 1.6f && attackTimer < 0)
                {
                    // Flooring Random.Range(0, 2.5f) gives 0 and 1 at 40% each and 2 at 20%;
                    // unlike the standing roll, no dash is offered and the heavy strike has no
                    // extra distance check.
                    tempRand = (int) Mathf.Floor(UnityEngine.Random.Range(0, 2.5f));
                    if (tempRand == 0)
                    {
                        AIPhase = 1;
                        attackPhase = 0;
                        attackTimer = 50;
                        riderUnit1.animation.Rewind("AttackR1");
                        riderUnit2.animation.Rewind("Attack1");
                        return;
                    }
                    else
                    {
                        if (tempRand == 1)
                        {
                            AIPhase = 1;
                            attackPhase = 1;
                            attackTimer = 50;
                            riderUnit1.animation.Rewind("AttackR2");
                            riderUnit2.animation.Rewind("Attack2");
                            return;
                        }
                        else
                        {
                            if (tempRand == 2)
                            {
                                AIPhase = 1;
                                attackPhase = 3;
                                attackTimer = 50;
                                riderUnit1.animation.Rewind("StaggerR");
                                riderUnit2.animation.Rewind("Stagger");
                                Sparkle();
                                return;
                            }
                        }
                    }
                }
            }
            // Galloping at 0.045 * 30 = 1.35 units per second until within 1.4 units, then
            // walking.
            if (attackPhase == 2)
            {
                targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime);
                targetPos.y = transform.position.y;
                transform.LookAt(targetPos);
                
                moveDir.x = 0;
                moveDir.z = 1;
                moveSpeed = 0.045f;
                if (charController.isGrounded == false)
                {
                    moveDir.y = moveDir.y - 0.05f;
                }
                else
                {
                    moveDir.y = 0;
                }
                charController.Move(transform.TransformDirection(moveDir) * moveSpeed * Time.deltaTime * 30);
                if (Vector3.Distance(transform.position, playerPos) < 1.4f)
                {
                    attackPhase = 1;
                    attackTimer = 0;
                    return;
                }
            }
        }
        // Attacks: each starts with attackTimer 50 and times its swing, sound and hit window off
        // that countdown; ending one returns to AIPhase 0 standing.
        if (AIPhase == 1)
        {
            // First swing: tracks the player only while attackTimer is above 25, lunges at 5 *
            // 0.01 * 30 = 1.5 units per second between 30 and 15, and drains 32.4 per second, so
            // from 50 it lasts about 1.5 seconds.
            if (attackPhase == 0)
            {
                moveDir.x = 0;
                if (attackTimer < 30 && attackTimer > 15)
                {
                    moveDir.z = 5;
                }
                else
                {
                    moveDir.z = 0;
                }
                moveSpeed = 0.01f;
                if (attackTimer > 25)
                {
                    targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime*2);
                    targetPos.y = transform.position.y;
                    transform.LookAt(targetPos);
                }
                if (charController.isGrounded == false)
                {
                    moveDir.y = moveDir.y - 0.05f;
                }
                else
                {
                    moveDir.y = 0;
                }
                charController.Move(transform.TransformDirection(moveDir) * moveSpeed * Time.deltaTime * 30);
                attackTimer -= 1.08f*Time.deltaTime*30;
                // Snapping the timer to 24 keeps the swish from playing on more than one frame
                // inside the 24 to 26 window.
                if (attackTimer < 26 && attackTimer > 24)
                {
                    attackTimer = 24;
                    effectAudio.volume = UnityEngine.Random.Range(0.6f, 0.7f);
                    effectAudio.pitch = UnityEngine.Random.Range(0.8f, 0.9f);
                    effectAudio.clip = sfx_swish2;
                    effectAudio.Play();
                }
                // renderObj3 carries the weapon tag from below 30 down to 15, the same span as the
                // lunge.
                if (attackTimer < 30)
                {
                    renderObj3.tag = "weapon";
                }
                if (attackTimer < 15)
                {
                    renderObj3.tag = "Untagged";
                }
                // On each frame the timer spends between 3 and 5, a one-in-three roll
                // (Random.Range with int arguments returns 0, 1 or 2) chains into the second swing
                // with a fresh timer of 50. Several frames can fall in that window, so the overall
                // chance grows with frame rate.
                if (attackTimer < 5 && attackTimer > 3)
                {
                    if (Mathf.Floor(UnityEngine.Random.Range(0, 3)) == 0)
                    {
                        targetPos = transform.position + transform.rotation*new Vector3(0, 0, 0.3f);
                        attackTimer = 50;
                        attackPhase = 1;
                        return;
                    }
                }
                // The 20 left on attackTimer is the standing delay before the next roll.
                if (attackTimer < 0)
                {
                    attackTimer = 20;
                    attackPhase = 0;
                    AIPhase = 0;
                    targetPos = transform.position + transform.rotation*new Vector3(0, 0, 0.3f);
                    return;
                }
            }
            // Second swing: same timing, lunge and hit window as the first, but near its end it
            // can chain into the dash instead.
            if (attackPhase == 1)
            {
                moveDir.x = 0;
                if (attackTimer < 30 && attackTimer > 15)
                {
                    moveDir.z = 5;
                }
                else
                {
                    moveDir.z = 0;
                }
                moveSpeed = 0.01f;
                if (attackTimer > 25)
                {
                    targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime*2);
                    targetPos.y = transform.position.y;
                    transform.LookAt(targetPos);
                }
                if (charController.isGrounded == false)
                {
                    moveDir.y = moveDir.y - 0.05f;
                }
                else
                {
                    moveDir.y = 0;
                }
                charController.Move(transform.TransformDirection(moveDir) * moveSpeed * Time.deltaTime * 30);
                attackTimer -= 1.08f*Time.deltaTime*30;
                if (attackTimer < 26 && attackTimer > 24)
                {
                    attackTimer = 24;
                    effectAudio.volume = UnityEngine.Random.Range(0.6f, 0.7f);
                    effectAudio.pitch = UnityEngine.Random.Range(0.8f, 0.9f);
                    effectAudio.clip = sfx_swish2;
                    effectAudio.Play();
                }
                if (attackTimer < 30)
                {
                    renderObj3.tag = "weapon";
                }
                if (attackTimer < 15)
                {
                    renderObj3.tag = "Untagged";
                }
                // Between 2 and 4, if the player is beyond 1.3 units, a one-in-four roll on each
                // frame starts the dash along with Sparkle.
                if (attackTimer < 4 && attackTimer > 2)
                {
                    if (Vector3.Distance(transform.position, playerPos) > 1.3f)
                    {
                        if (Mathf.Floor(UnityEngine.Random.Range(0, 4)) == 0)
                        {
                            targetPos = transform.position + transform.rotation*new Vector3(0, 0, 0.3f);
                            attackTimer = 50;
                            attackPhase = 2;
                            Sparkle();
                            return;
                        }
                    }
                }
                if (attackTimer < 0)
                {
                    attackTimer = 20;
                    attackPhase = 0;
                    AIPhase = 0;
                    targetPos = transform.position + transform.rotation*new Vector3(0, 0, 0.3f);
                    return;
                }
            }
            // Dash: aims while attackTimer is above 30 (about 0.67 seconds from 50), then charges
            // at 7 * 0.01 * 30 = 2.1 units per second until the timer reaches 0. Outside that span
            // moveDir.z eases toward 3, and the dash ends at -20, about 2.3 seconds in all at 30
            // per second.
            if (attackPhase == 2)
            {
                moveDir.x = 0;
                if (attackTimer < 30 && attackTimer > 0)
                {
                    moveDir.z = 7;
                }
                else
                {
                    moveDir.z = Mathf.Lerp(moveDir.z, 3, Time.deltaTime);
                }
                moveSpeed = 0.01f;
                if (attackTimer > 30)
                {
                    targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime*2.5f);
                    targetPos.y = transform.position.y;
                    transform.LookAt(targetPos);
                }
                if (charController.isGrounded == false)
                {
                    moveDir.y = moveDir.y - 0.05f;
                }
                else
                {
                    moveDir.y = 0;
                }
                charController.Move(transform.TransformDirection(moveDir) * moveSpeed * Time.deltaTime * 30);
                attackTimer -= 1*Time.deltaTime*30;
                // Between 30 and 15, both the rider's weapon and horseDash carry damage tags.
                if (attackTimer < 30)
                {
                    renderObj3.tag = "weapon";
                    horseDash.tag = "weapon2";
                }
                if (attackTimer < 15)
                {
                    renderObj3.tag = "Untagged";
                    horseDash.tag = "Untagged";
                }
                if (attackTimer < - 20)
                {
                    attackTimer = 20;
                    attackPhase = 0;
                    AIPhase = 0;
                    targetPos = transform.position + transform.rotation*new Vector3(0, 0, 0.3f);
                    return;
                }
            }
            // Heavy strike: stands still, tracks while above 25 and drains 25.2 per second; when
            // the timer passes 34 to 36 it snaps to 34, so bigStrike2 spawns once, 0.3 ahead of
            // and 0.3 below the rider.
            if (attackPhase == 3)
            {
                moveDir.x = 0;
                moveDir.z = 0;
                moveSpeed = 0.01f;
                if (attackTimer > 25)
                {
                    targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime*2);
                    targetPos.y = transform.position.y;
                    transform.LookAt(targetPos);
                }
                if (charController.isGrounded == false)
                {
                    moveDir.y = moveDir.y - 0.05f;
                }
                else
                {
                    moveDir.y = 0;
                }
                charController.Move(transform.TransformDirection(moveDir) * moveSpeed * Time.deltaTime * 30);
                attackTimer -= 0.84f*Time.deltaTime*30;
                if (attackTimer < 36 && attackTimer > 34)
                {
                    attackTimer = 34;
                    Instantiate(bigStrike2, transform.position + transform.rotation*new Vector3(0, -0.3f, 0.3f), transform.rotation);
                }
                if (attackTimer < 0)
                {
                    // A delay of 10 instead of 20 brings the next roll sooner after this attack.
                    attackTimer = 10;
                    attackPhase = 0;
                    AIPhase = 0;
                    targetPos = transform.position + transform.rotation*new Vector3(0, 0, 0.3f);
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Enables the eye objects, tags the rider "enemy" and puts it into standing with a short delay
    /// before its first roll; this is also the way out of the held attackPhase -1 pose.
    /// </summary>
    public virtual void  WakeUp()
    {
        if (eyes)
        {
            eyes.active = true;
        }
        if (eyes2)
        {
            eyes2.active = true;
        }
        AIPhase = 0;
        attackPhase = 0;
        attackTimer = 10;
        gameObject.tag = "enemy";
    }

    /// <summary>
    /// Spawns glowEyeSparkle1 on every transform under eyes and eyes2 that has a ParticleSystem,
    /// parented so it follows the eyes; called when a dash or heavy strike begins, and it needs
    /// both eyes and eyes2 to exist.
    /// </summary>
    public virtual void  Sparkle()
    {
        foreach (Transform child in eyes.GetComponentsInChildren(typeof(Transform)))
        {
            if (child.GetComponent(typeof(ParticleSystem)))
            {
                GameObject glowSparkle = (GameObject) Instantiate(glowEyeSparkle1, child.position, child.rotation);
                glowSparkle.transform.parent = child;
            }
        }
        foreach (Transform child in eyes2.GetComponentsInChildren(typeof(Transform)))
        {
            if (child.GetComponent(typeof(ParticleSystem)))
            {
                GameObject glowSparkle = (GameObject) Instantiate(glowEyeSparkle1, child.position, child.rotation);
                glowSparkle.transform.parent = child;
            }
        }
    }

    public virtual void  PlayStepSound()
    {
        
    }

    /// <summary>
    /// Update calls this on the root, and the root calls it on each child; a child only maps the
    /// state it was given to a cross-fade.
    /// </summary>
    public virtual void  Animate()
    {
        // Copies AIPhase, attackPhase and attackTimer into both children, and moveDir only into
        // riderUnit 2, whose Walk speed follows its sign, then has each child pick its clip.
        if (riderUnit == 0)
        {
            ((scrRiderMini) riderUnit1.GetComponent(typeof(scrRiderMini))).AIPhase = AIPhase;
            ((scrRiderMini) riderUnit1.GetComponent(typeof(scrRiderMini))).attackPhase = attackPhase;
            ((scrRiderMini) riderUnit1.GetComponent(typeof(scrRiderMini))).attackTimer = attackTimer;
            ((scrRiderMini) riderUnit1.GetComponent(typeof(scrRiderMini))).Animate();
            ((scrRiderMini) riderUnit2.GetComponent(typeof(scrRiderMini))).AIPhase = AIPhase;
            ((scrRiderMini) riderUnit2.GetComponent(typeof(scrRiderMini))).attackPhase = attackPhase;
            ((scrRiderMini) riderUnit2.GetComponent(typeof(scrRiderMini))).attackTimer = attackTimer;
            ((scrRiderMini) riderUnit2.GetComponent(typeof(scrRiderMini))).moveDir = moveDir;
            ((scrRiderMini) riderUnit2.GetComponent(typeof(scrRiderMini))).Animate();
            // Horse audio fades by 0.6 per second and is held at 0.2 only while galloping in
            // AIPhase 0, so it dies away shortly after the gallop stops.
            horseAudio.volume = horseAudio.volume - 0.02f*Time.deltaTime*30;
            if (AIPhase == 0 && attackPhase == 2)
            {
                horseAudio.volume = 0.2f;
            }
        }

        if (riderUnit == 1)
        {
            // The -1/-1 pair is the death fall: a 0.8-second cross-fade into stagger playing at
            // speed 0.1.
            if (AIPhase == -1)
            {
                if (attackPhase == -1)
                {
                    animation.CrossFade("StaggerR", 0.8f);
                    animation["StaggerR"].speed = 0.1f;
                }
                if (attackPhase == -5)
                {
                    animation.CrossFade("IdleR2");
                }
            }
            if (AIPhase == 0)
            {
                // AIPhase 0 with attackPhase -1 freezes stagger at speed 0, the pose held until
                // WakeUp.
                if (attackPhase == -1)
                {
                    animation.CrossFade("StaggerR");
                    animation["StaggerR"].speed = 0;
                }
                if (attackPhase == 0)
                {
                    animation.CrossFade("IdleR");
                }
                if (attackPhase == 1)
                {
                    animation.CrossFade("WalkR");
                }
                if (attackPhase == 2)
                {
                    animation.CrossFade("GallopR");
                }
                if (attackPhase == 3)
                {
                    animation.CrossFade("GallopR");
                }
            }
            if (AIPhase == 1)
            {
                if (attackPhase == 0)
                {
                    animation.CrossFade("AttackR1", 0.7f);
                }
                if (attackPhase == 1)
                {
                    animation.CrossFade("AttackR2", 0.7f);
                }
                // The dash clip plays while attackTimer is positive, then gallop covers the
                // slowdown down to -20.
                if (attackPhase == 2)
                {
                    if (attackTimer <= 0)
                    {
                        animation.CrossFade("GallopR");
                    }
                    else
                    {
                        animation.CrossFade("DashR");
                    }
                }
                // The heavy strike reuses the stagger clip at speed 0.5.
                if (attackPhase == 3)
                {
                    animation.CrossFade("StaggerR", 0.7f);
                    animation["StaggerR"].speed = 0.5f;
                }
            }
        }

        if (riderUnit == 2)
        {
            if (AIPhase == -1)
            {
                if (attackPhase == -1)
                {
                    animation.CrossFade("Stagger", 0.8f);
                    animation["Stagger"].speed = 0.1f;
                }
            }
            if (AIPhase == 0)
            {
                if (attackPhase == -1)
                {
                    animation.CrossFade("Stagger");
                    animation["Stagger"].speed = 0;
                }
                if (attackPhase == 0)
                {
                    animation.CrossFade("Idle");
                }
                if (attackPhase == 1)
                {
                    // Walking backward gives a negative moveDir.z, so the clip plays in reverse at
                    // -0.5.
                    animation["Walk"].speed = Mathf.Sign(moveDir.z)*0.5f;
                    animation.CrossFade("Walk");
                }
                if (attackPhase == 2)
                {
                    animation.CrossFade("Gallop");
                }
                if (attackPhase == 3)
                {
                    animation.CrossFade("Gallop");
                }
            }
            if (AIPhase == 1)
            {
                if (attackPhase == 0)
                {
                    animation.CrossFade("Attack1", 0.7f);
                }
                if (attackPhase == 1)
                {
                    animation.CrossFade("Attack2", 0.7f);
                }
                if (attackPhase == 2)
                {
                    if (attackTimer <= 0)
                    {
                        animation.CrossFade("Gallop");
                    }
                    else
                    {
                        animation.CrossFade("Dash");
                    }
                }
                if (attackPhase == 3)
                {
                    animation.CrossFade("Stagger", 0.7f);
                    animation["Stagger"].speed = 0.5f;
                }
            }
        }
    }


    /// <summary>
    /// Halberd hits count only on the root; any hit needs hurtTimer to be exactly 0 and the rider
    /// not dying or held in attackPhase -1.
    /// </summary>
    public virtual void  OnTriggerEnter(Collider other)
    {
        if (other.tag == "weapon" && riderUnit == 0)
        {
            if (other.gameObject.name == "aHalberd1")
            {
                if (hurtTimer == 0)
                {
                    if (AIPhase != - 1 && attackPhase != - 1)
                    {
                        // Damage is a base value per weaponEquip times powMod: 110 for 2 and 2.3,
                        // 70 for 2.2 and 2.4, and 90 for 2.5, so powMod 1.5 with weaponEquip 2.5
                        // deals 135. Any other weaponEquip deals nothing but still starts the hurt
                        // window and effect.
                        float powMod = playerChar.GetComponent<scrCrusader>().powMod;
                        if (playerChar.GetComponent<scrCrusader>().weaponEquip == 2)
                        {
                            hitPoints -= 110*powMod;
                        }
                        if (playerChar.GetComponent<scrCrusader>().weaponEquip == 2.2f)
                        {
                            hitPoints -= 70*powMod;
                        }
                        if (playerChar.GetComponent<scrCrusader>().weaponEquip == 2.3f)
                        {
                            hitPoints -= 110*powMod;
                        }
                        if (playerChar.GetComponent<scrCrusader>().weaponEquip == 2.4f)
                        {
                            hitPoints -= 70*powMod;
                        }
                        if (playerChar.GetComponent<scrCrusader>().weaponEquip == 2.5f)
                        {
                            hitPoints -= 90*powMod;
                        }
                        hurtTimer = 10;
                        // The hit effect is parented to the striking weapon and placed 0.05 above
                        // its origin.
                        GameObject eHit = (GameObject) Instantiate(enemyHit1Prefab, other.transform.position, other.transform.rotation);
                        eHit.transform.parent = other.transform;
                        eHit.transform.localPosition = new Vector3(0, 0.05f, 0);
                    }
                }
            }
        }

        // Torch hits deal a flat 10 and, unlike the halberd check, do not test riderUnit.
        if (other.tag == "attackTorch")
        {
            if (hurtTimer == 0)
            {
                if (AIPhase != - 1 && attackPhase != - 1)
                {
                    hitPoints -= 10;
                    hurtTimer = 10;
                    GameObject eHit1 = (GameObject) Instantiate(enemyHit1Prefab, other.transform.position, other.transform.rotation);
                    eHit1.transform.parent = other.transform;
                    eHit1.transform.localPosition = new Vector3(0, 0.1f, 0);
                }
            }
        }
    }
}
