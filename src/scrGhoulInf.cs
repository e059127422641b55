/*
 * Drives one enemy that plays its death clip backwards when it spawns, burns down its own hit
 * points over time, makes one two-hand overhead strike, then fades out and destroys itself. Each
 * frame, Update finds the player and ticks the hurt timer, then runs Burn, AIRoutine and Animate
 * in that order. Burn and AIRoutine write the shared AIPhase, attackPhase and attackTimer state,
 * and Animate only reads it to choose a clip. Trigger hits and calls to Backdash change the same
 * state from outside Update.
 */
using UnityEngine;

[System.Serializable]
public class scrGhoulInf : MonoBehaviour
{

    public CharacterController charController;
    /// <summary>
    /// Local-space movement direction. x and z are set fresh each frame, while y keeps building up
    /// as gravity for as long as the controller is off the ground.
    /// </summary>
    public Vector3 moveDir;
    public float moveSpeed;
    /// <summary>
    /// Smoothed point the enemy faces. It is lerped toward the player each frame rather than
    /// snapped, so turning lags behind the player.
    /// </summary>
    public Vector3 targetPos;

    // -1 = Dying; 0 = Close In / Back Away; 1 = Attack
    public int AIPhase;

    /// <summary>
    /// Sub-state within AIPhase. In phase 0: -1 waits, 0 closes in, 1 lunges and 2 backs away. In
    /// phase 1, only 2 (the overhead strike) is driven by AIRoutine.
    /// </summary>
    public int attackPhase;
    /// <summary>
    /// Counts in frames at 30 fps, because every decrement is scaled by Time.deltaTime * 30. For
    /// example, 15 lasts half a second.
    /// </summary>
    public float attackTimer;

    public GameObject playerChar;
    public Vector3 playerPos;

    public float hitPoints;
    /// <summary>
    /// Blocks hits unless it is exactly 0. Hits set it to 10, and it is held at -1 while dying.
    /// </summary>
    public float hurtTimer;

    public GameObject enemyHit1Prefab;
    public GameObject enemyHitFire1Prefab;
    public GameObject infStep;
    public GameObject infExplosion;
    public GameObject hand1;
    public GameObject hand2;

    public AudioSource stepAudio;
    public AudioSource effectAudio;

    public AudioClip sfx_step1;
    public AudioClip sfx_growl1;

    public AudioClip sfx_swish2;

    public GameObject eyes;
    public GameObject glowEyeSparkle2;

    public GameObject rendObj;
    public GameObject rendObj2;
    public GameObject rendObj3;
    public GameObject rendObj4;

    public virtual void Start()
    {
        // Start facing one unit straight ahead, so the first lerps toward the player begin from
        // the current heading.
        targetPos = transform.position + (transform.rotation * new Vector3(0, 0, 1));
        SetAnimation();
        Instantiate(infExplosion, transform.position + new Vector3(0, -0.5f, 0), transform.rotation);
        // At 15 points lost per second in Burn, 100 runs out after about 6.7 seconds.
        hitPoints = 100;
    }

    public virtual void SetAnimation()
    {

        animation["Blank"].wrapMode = WrapMode.Loop;
        animation["Idle"].wrapMode = WrapMode.Loop;
        animation["IdleCower"].wrapMode = WrapMode.Loop;
        animation["WalkCower"].wrapMode = WrapMode.Loop;
        animation["Backdash"].wrapMode = WrapMode.Once;
        animation["Die"].wrapMode = WrapMode.Once;

        animation["Attack1L"].wrapMode = WrapMode.Once;
        animation["Attack1R"].wrapMode = WrapMode.Once;
        animation["Attack2"].wrapMode = WrapMode.Once;
        animation["Run"].wrapMode = WrapMode.Loop;

        animation["AttackInf1L"].wrapMode = WrapMode.Once;
        animation["AttackInf1R"].wrapMode = WrapMode.Once;
        animation["IdleInf"].wrapMode = WrapMode.Loop;
        animation["WalkInf"].wrapMode = WrapMode.Loop;
        animation["DieInf"].wrapMode = WrapMode.Once;

        animation["WalkCower"].speed = -0.7f;
        animation["Idle"].speed = 0.7f;
        animation["IdleCower"].speed = 0.7f;
        animation["Backdash"].speed = 1.5f;
        animation["Die"].speed = 0.4f;

        animation["Attack1L"].speed = 0.63f;
        animation["Attack1R"].speed = 0.63f;
        animation["Attack2"].speed = 0.5f;
        animation["Run"].speed = 0.7f;

        animation["IdleInf"].speed = 0.7f;
        animation["WalkInf"].speed = 0.84f;
        animation["AttackInf1L"].speed = 0.84f;
        animation["AttackInf1R"].speed = 0.84f;
        // A negative speed, with time set to the clip's end, plays DieInf backwards. Animate later
        // sets it to 0.35 to play the death forwards.
        animation["DieInf"].speed = -1f;

        animation["DieInf"].time = animation["DieInf"].length;

        animation.Stop();
        animation.Play("DieInf");

    }

    public virtual void Update()
    {

        if (playerChar == null)
            playerChar = GameObject.FindWithTag("Player");

        // Throws if no object tagged Player exists, because the lookup result is used without a
        // check.
        playerPos = playerChar.transform.position;

        // Flatten y

        playerPos.y = transform.position.y;

        // Hurt Block

        if (hurtTimer > 0)
        {
            // At 1.2 per 30 fps frame, a timer of 10 clears in about 8 frames.
            hurtTimer -= 1.2f * Time.deltaTime * 30;
        }
        else if (AIPhase != -1)
        {
            // Snaps a negative leftover back to 0, since OnTriggerEnter only accepts hits at
            // exactly 0. Dying skips this, so the -1 set there stays.
            hurtTimer = 0;
        }

        Burn();

        AIRoutine();
        Animate();
    }

    public virtual void Burn()
    {

        // Hit points are only lowered here. OnTriggerEnter spawns effects but leaves hitPoints
        // alone.
        hitPoints -= 0.5f * Time.deltaTime * 30;

        // Checked only in phase 0. Once hit points are spent, any return to phase 0 (for example
        // via Backdash) starts the strike again on the next frame.
        if ((hitPoints <= 0) && (AIPhase == 0))
        {
            AIPhase = 1;
            attackPhase = 2;
            attackTimer = 52;
            Sparkle();
        }
    }

    public virtual void AIRoutine()
    {

        // Counter Death

        if ((AIPhase == -1) && (attackPhase == -1))
        {

            // Repeated every frame of the fade. It keeps hurtTimer away from 0, so no hit
            // registers.
            hurtTimer = -1;
            Destroy(charController);
            if (eyes)
                Destroy(eyes);

            hand1.tag = "Untagged";
            hand2.tag = "Untagged";

            // Material 5 takes material 2's shader before the fade, so its alpha changes are drawn
            // the same way as the others'.
            rendObj.renderer.materials[5].shader = rendObj.renderer.materials[2].shader;
            rendObj.renderer.castShadows = false;

            // Only material 0's alpha decides when the fade ends. All of them drop 0.015 per 30
            // fps frame, so from 1 the fade takes about 67 frames (about 2.2 seconds).
            if (rendObj.renderer.materials[0].color.a > 0)
            {

                float alpha = rendObj.renderer.materials[0].color.a - 0.015f * Time.deltaTime * 30;
                Color newColor = rendObj.renderer.materials[0].color;
                newColor.a = alpha;
                rendObj.renderer.materials[0].color = newColor;

                alpha = rendObj.renderer.materials[1].color.a - 0.015f * Time.deltaTime * 30;
                newColor = rendObj.renderer.materials[1].color;
                newColor.a = alpha;
                rendObj.renderer.materials[1].color = newColor;

                alpha = rendObj.renderer.materials[2].color.a - 0.015f * Time.deltaTime * 30;
                newColor = rendObj.renderer.materials[2].color;
                newColor.a = alpha;
                rendObj.renderer.materials[2].color = newColor;

                alpha = rendObj.renderer.materials[3].color.a - 0.015f * Time.deltaTime * 30;
                newColor = rendObj.renderer.materials[3].color;
                newColor.a = alpha;
                rendObj.renderer.materials[3].color = newColor;

                alpha = rendObj.renderer.materials[4].color.a - 0.015f * Time.deltaTime * 30;
                newColor = rendObj.renderer.materials[4].color;
                newColor.a = alpha;
                rendObj.renderer.materials[4].color = newColor;

                alpha = rendObj.renderer.materials[5].color.a - 0.015f * Time.deltaTime * 30;
                newColor = rendObj.renderer.materials[5].color;
                newColor.a = alpha;
                rendObj.renderer.materials[5].color = newColor;

                // The extra renderers are optional and fade only their first material.
                if (rendObj2)
                {
                    alpha = rendObj2.renderer.materials[0].color.a - 0.015f * Time.deltaTime * 30;
                    newColor = rendObj2.renderer.materials[0].color;
                    newColor.a = alpha;
                    rendObj2.renderer.materials[0].color = newColor;
                }

                if (rendObj3)
                {
                    alpha = rendObj3.renderer.materials[0].color.a - 0.015f * Time.deltaTime * 30;
                    newColor = rendObj3.renderer.materials[0].color;
                    newColor.a = alpha;
                    rendObj3.renderer.materials[0].color = newColor;
                }

                if (rendObj4)
                {
                    alpha = rendObj4.renderer.materials[0].color.a - 0.015f * Time.deltaTime * 30;
                    newColor = rendObj4.renderer.materials[0].color;
                    newColor.a = alpha;
                    rendObj4.renderer.materials[0].color = newColor;
                }

            }
            else
            {
                // Runs on the first frame that material 0's alpha is at or below 0.
                Destroy(gameObject);
            }

        }


        // Close In, Restore Posture

        if (AIPhase == 0)
        {

            // Wait for Attack

            if (attackPhase == -1)
            {

                moveDir.x = 0;
                moveDir.z = 0;

                // x and z are 0, so this speed only scales the gravity part of moveDir.
                moveSpeed = 0.01f;

                targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime);
                targetPos.y = transform.position.y;

                transform.LookAt(targetPos);

                // Gravity builds up per frame, not per second, and is multiplied by moveSpeed. A
                // slow state therefore also falls slowly.
                if (!charController.isGrounded)
                    moveDir.y -= 0.05f;
                else
                    moveDir.y = 0;

                charController.Move(transform.TransformDirection(moveDir) * moveSpeed * Time.deltaTime * 30);

                attackTimer -= 1 * Time.deltaTime * 30;

                if (attackTimer < 0)
                {
                    attackPhase = 0;
                    // The 5-frame timer gives Close In about a sixth of a second before it may
                    // strike.
                    attackTimer = 5;
                    return;
                }

            }


            // Close In

            if (attackPhase == 0)
            {

                moveDir.x = 0;
                moveDir.z = 0;

                moveSpeed = 0.01f;

                targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime);
                targetPos.y = transform.position.y;

                transform.LookAt(targetPos);

                if (!charController.isGrounded)
                    moveDir.y -= 0.05f;
                else
                    moveDir.y = 0;

                charController.Move(transform.TransformDirection(moveDir) * moveSpeed * Time.deltaTime * 30);

                // Beyond 1.2 units, switch to lunging with a 15-frame window. Otherwise stand,
                // turn and count down toward a strike.
                if (Vector3.Distance(transform.position, playerPos) > 1.2f)
                {
                    AIPhase = 0;
                    attackPhase = 1;
                    attackTimer = 15;
                    return;
                }
                else
                {

                    attackTimer -= 1 * Time.deltaTime * 30;

                    if ((attackTimer < 0) && (Vector3.Distance(transform.position, playerPos) < 1.4f))
                    {
                        AIPhase = 1;
                        attackPhase = 2;
                        attackTimer = 52;
                        Sparkle();
                        return;
                    }

                }

            }

            // Lunge Skirmish

            if (attackPhase == 1)
            {

                moveDir.x = 0;
                // Forward at 0.036 per 30 fps frame, which is about 1.08 units per second.
                moveDir.z = 1;

                moveSpeed = 0.036f;

                // Turns twice as fast as in the standing states, so the lunge tracks a moving
                // player.
                targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime * 2);
                targetPos.y = transform.position.y;

                transform.LookAt(targetPos);

                if (!charController.isGrounded)
                    moveDir.y -= 0.05f;
                else
                    moveDir.y = 0;

                charController.Move(transform.TransformDirection(moveDir) * moveSpeed * Time.deltaTime * 30);

                // Closer than 0.9 hands back to Close In. Once the timer has run out, the lunge
                // keeps going and strikes as soon as the distance drops below 1.4.
                if (Vector3.Distance(transform.position, playerPos) < 0.9f)
                {
                    AIPhase = 0;
                    attackPhase = 0;
                    attackTimer = 5;
                    return;
                }
                else
                {

                    attackTimer -= 1 * Time.deltaTime * 30;

                    if ((attackTimer < 0) && (Vector3.Distance(transform.position, playerPos) < 1.4f))
                    {
                        AIPhase = 1;
                        attackPhase = 2;
                        attackTimer = 52;
                        Sparkle();
                        return;
                    }

                }

            }

            // Back Away

            if (attackPhase == 2)
            {

                moveDir.x = 0;
                moveDir.z = 0;

                // The enemy holds still for the first few frames. When entered through Backdash
                // with 18, it holds for 3 frames, then retreats at 1.5 units per second for 17
                // frames (about 0.85 units) until the timer passes -2.
                if (attackTimer < 15)
                {
                    moveDir.z = -1;
                }

                moveSpeed = 0.05f;

                if (!charController.isGrounded)
                    moveDir.y -= 0.05f;
                else
                    moveDir.y = 0;

                // The enemy does not turn here, so it retreats along the facing Backdash set.
                charController.Move(transform.TransformDirection(moveDir) * moveSpeed * Time.deltaTime * 30);

                attackTimer -= 1 * Time.deltaTime * 30;

                if (attackTimer < -2)
                {
                    AIPhase = 0;
                    attackPhase = 0;
                    attackTimer = 5;
                    return;
                }

            }


        }

        // Attack

        if (AIPhase == 1)
        {

            // Two-Hand Overhead

            if (attackPhase == 2)
            {

                // WindUp

                if (attackTimer == 52)
                {
                    effectAudio.volume = Random.Range(0.1f, 0.2f);
                    effectAudio.pitch = Random.Range(0.7f, 0.8f);

                    effectAudio.clip = sfx_growl1;
                    effectAudio.Play();
                }


                moveDir.x = 0;

                //check distance, use moveSpeed if appropriate
                if ((Vector3.Distance(transform.position, playerPos) > 0.45f) && !(attackTimer <= 25) && !(attackTimer >= 40))
                    moveDir.z = 2;
                else
                    moveDir.z = 0;

                moveSpeed = 0.03f;

                // StepInPlace
                if (!(attackTimer <= 25))
                {
                    targetPos = Vector3.Lerp(targetPos, playerPos, Time.deltaTime * 2);
                    targetPos.y = transform.position.y;
                    transform.LookAt(targetPos);
                }

                if (!charController.isGrounded)
                    moveDir.y -= 0.05f;
                else
                    moveDir.y = 0;

                charController.Move(transform.TransformDirection(moveDir) * moveSpeed * Time.deltaTime * 30);

                // hand1 carries the weapon2 tag while the timer is below 32, until it falls below
                // 25.
                if (!(attackTimer >= 32))
                    hand1.tag = "weapon2";

                if (!(attackTimer >= 25))
                    hand1.tag = "Untagged";

                // Lock-In Strike
                if ((!(attackTimer >= 27)) && (!(attackTimer <= 25)))
                {
                    attackTimer = 25;

                    // SFX
                    effectAudio.volume = 0.5f;
                    effectAudio.pitch = 0.8f;
                    effectAudio.clip = sfx_swish2;
                    effectAudio.Play();

                }

                // From 52 to 10 at 0.85 per 30 fps frame takes about 49 frames, less any frames
                // skipped by the 25 clamp.
                attackTimer -= 0.85f * Time.deltaTime * 30;

                // Ending the strike moves straight to the fade. Burn cannot restart the strike,
                // because it only acts in phase 0.
                if (attackTimer < 10)
                {
                    attackTimer = 10;
                    attackPhase = -1;
                    AIPhase = -1;

                    targetPos = transform.position + (transform.rotation * new Vector3(0, 0, 0.1f));

                    int i = 0;
                    // The list includes this object itself, so the whole hierarchy loses its tags
                    // and stops registering as a weapon.
                    Transform[] aTransforms = gameObject.GetComponentsInChildren<Transform>();

                    while (i < aTransforms.Length)
                    {
                        aTransforms[i].gameObject.tag = "Untagged";
                        i++;
                    }

                    int j = 0;
                    ParticleSystem[] aPs = gameObject.GetComponentsInChildren<ParticleSystem>();

                    while (j < aPs.Length)
                    {
                        // Turning looping off lets the particles finish their current cycle
                        // instead of cutting off.
                        aPs[j].loop = false;
                        j++;
                    }

                }

            }

        }

    }

    public virtual void Sparkle()
    {

        int i = 0;
        // The list includes eyes itself. Every transform there that has a ParticleSystem gets a
        // spark parented to it. eyes must still exist, which holds because the fade, where eyes is
        // destroyed, starts only after the strike.
        Transform[] aTransforms = eyes.GetComponentsInChildren<Transform>();

        while (i < aTransforms.Length)
        {

            if (aTransforms[i].GetComponent<ParticleSystem>())
            {
                GameObject sparkObject;
                sparkObject = (GameObject)Instantiate(glowEyeSparkle2, aTransforms[i].position, aTransforms[i].rotation);
                sparkObject.transform.parent = aTransforms[i];
            }

            i++;

        }

    }

    public virtual void Backdash()
    {

        // Ignored while already backing away, so repeated calls do not restart the 18-frame timer.
        // From any other state, including the strike, it forces a retreat.
        if ((AIPhase == 0) && (attackPhase == 2))
            return;


        AIPhase = 0;
        attackPhase = 2;
        attackTimer = 18;

        effectAudio.clip = sfx_swish2;
        effectAudio.pitch = 0.8f;
        effectAudio.volume = 0.1f;
        effectAudio.Play();

        // Faces the player before retreating. Back Away never turns, so this sets its direction.
        transform.LookAt(playerPos);

        // Rewinding makes Animate's CrossFade to Backdash restart the once-only clip instead of
        // holding its last frame.
        animation.Rewind("Backdash");

        hand1.tag = "Untagged";
        // Clears the hand tags in case the retreat cuts a strike short while hand1 is still tagged
        // as a weapon.
        hand2.tag = "Untagged";

    }

    public virtual void PlayStepSound()
    {

        // Steps only make sound and dust during the phase 0 movement states.
        if (AIPhase == 0)
        {
            stepAudio.pitch = Random.Range(0.4f, 0.6f);
            stepAudio.volume = 1;
            stepAudio.Play();

            Instantiate(infStep, transform.position + new Vector3(0, -0.8f, 0), transform.rotation);
        }

    }

    public virtual void Animate()
    {

        if ((AIPhase == -1) && (attackPhase == -1))
        {
            // Fading into DieInf over a full second, now played forwards at 0.35, blends out of
            // the strike pose.
            animation.CrossFade("DieInf", 1);
            animation["DieInf"].speed = 0.35f;
        }

        if (AIPhase == 0)
        {
            if (attackPhase == -1)
                animation.CrossFade("IdleInf", 1);

            if (attackPhase == 0)
                animation.CrossFade("IdleInf");

            if (attackPhase == 1)
                animation.CrossFade("WalkInf");

            if (attackPhase == 2)
                animation.CrossFade("Backdash");
        }

        if (AIPhase == 1)
        {
            if (attackPhase == 0)
                animation.CrossFade("AttackInf1L");

            if (attackPhase == 1)
                animation.CrossFade("AttackInf1R");

            if (attackPhase == 2)
            {
                // The first 7 timer units of the strike (52 down to 45, about 8 frames) show the
                // cower pose before the overhead swing.
                if (attackTimer > 45)
                    animation.CrossFade("IdleCower");
                else
                    animation.CrossFade("Attack2");
            }

        }

    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.tag == "weapon")
        {

            // The hit must come from an object with this exact name, while the enemy is not
            // blocked by the hurt timer and not dying.
            if ((other.gameObject.name == "aHalberd1") && (hurtTimer == 0) && (AIPhase != -1))
            {

                // Gives roughly 8 frames of immunity before the reset in Update allows another
                // hit.
                hurtTimer = 10;

                GameObject tempHitParticle;
                tempHitParticle = (GameObject)Instantiate(enemyHit1Prefab, other.transform.position, other.transform.rotation);
                // The particle is parented to the weapon and lifted 0.1 in the weapon's local
                // space, so it moves with the weapon.
                tempHitParticle.transform.parent = other.transform;
                tempHitParticle.transform.localPosition = new Vector3(0, 0.1f, 0);
            }
        }

        if (other.tag == "attackTorch")
        {

            // Any collider tagged attackTorch counts as a hit, with no name check, under the same
            // hurt timer and dying rules as the halberd.
            if ((hurtTimer == 0) && (AIPhase != -1))
            {

                hurtTimer = 10;

                GameObject tempHitParticle;
                tempHitParticle = (GameObject)Instantiate(enemyHitFire1Prefab, other.transform.position, other.transform.rotation);
                tempHitParticle.transform.parent = other.transform;
                tempHitParticle.transform.localPosition = new Vector3(0, 0.1f, 0);
            }
        }
    }

}
