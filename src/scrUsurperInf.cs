/*
 * Drives a burning enemy that turns toward and walks after the player, strikes with several timed
 * melee attacks and a fire shot, and then fades out and removes itself and its parent. Each Update
 * flattens the player position, drains hitPoints in Burn, advances the state machine in AIRoutine,
 * and lets Animate pick a clip from the same AIPhase and attackPhase pair, so a state chosen in
 * AIRoutine is shown in the same frame. attackTimer is the shared clock of every state: it is
 * reset when a state is entered, counted down at a per-state rate, and its thresholds fire sounds,
 * effects, movement and the weapon tag. OnTriggerEnter only starts a short hit lockout and spawns
 * an effect; death comes from hitPoints reaching zero.
 */
using System;
using UnityEngine;


[System.SerializableAttribute()]
public class scrUsurperInf : MonoBehaviour {
    
    /// <summary>
    /// Moved every frame in each live state; AIRoutine destroys it once the death fade begins, and
    /// no dying code calls Move afterwards.
    /// </summary>
    public CharacterController charController;
    
    /// <summary>
    /// Local-space direction: x and z give the step relative to facing, and y accumulates gravity,
    /// falling by 0.05 per frame while airborne and reset to 0 on the ground. TransformDirection
    /// turns it into world space before each Move.
    /// </summary>
    public Vector3 moveDir;
    
    /// <summary>
    /// Scales moveDir; the step per frame at 30 fps is moveDir times moveSpeed, so z 1 at 0.042
    /// walks 1.26 units per second.
    /// </summary>
    public float moveSpeed;
    
    /// <summary>
    /// Smoothed look point: each state lerps it toward playerPos and LookAt faces it, so turning
    /// lags behind the player instead of snapping.
    /// </summary>
    public Vector3 targetPos;
    
    /// <summary>
    /// Top-level state: -1 dying, 0 standing or walking, 1 attacking. Both AIRoutine and Animate
    /// branch on it.
    /// </summary>
    public int AIPhase;
    
    /// <summary>
    /// Sub-state within AIPhase. Under 0: -1 held still, 0 standing, 1 walking. Under 1: 0 Attack1,
    /// 1 Attack2L, 2 Attack2R, 3 Attack3, 4 backdash, 9 fire shot. With AIPhase -1 it is -1 while
    /// dying.
    /// </summary>
    public int attackPhase;
    
    /// <summary>
    /// Countdown measured in frames at 30 fps: each decrement is rate * Time.deltaTime * 30, so a
    /// rate of 1 removes 30 per second at any frame rate. Every state sets it on entry.
    /// </summary>
    public float attackTimer;
    
    public GameObject playerChar;
    
    /// <summary>
    /// Player position with y replaced by this object's height, so every Distance is horizontal and
    /// LookAt never tilts the body.
    /// </summary>
    public Vector3 playerPos;
    
    /// <summary>
    /// Drained by Burn at 21 per second; at zero or below the enemy starts dying. A value of 210,
    /// for example, lasts 10 seconds.
    /// </summary>
    public float hitPoints;
    
    /// <summary>
    /// Hit lockout: OnTriggerEnter reacts only when it is exactly 0 and sets it to 10; Update
    /// counts it down at 36 per second, about 0.28 seconds.
    /// </summary>
    public float hurtTimer;
    
    /// <summary>
    /// Needs at least seven materials, since the death fade writes indices 0 through 6.
    /// </summary>
    public GameObject rendObj;
    
    /// <summary>
    /// Acts as the striking part: attack states tag it "weapon" during their hit window and
    /// "Untagged" outside it, and Attack1 spawns its dust at its position.
    /// </summary>
    public GameObject rendObj2;
    
    /// <summary>
    /// Material 0 of every renderer under it is faded during death.
    /// </summary>
    public GameObject rendObj3;
    
    public GameObject enemyHit1Prefab;
    
    public GameObject enemyHitFire1Prefab;
    
    public GameObject dustStrike1;
    
    public GameObject fireShot1;
    
    public GameObject infExplosion;
    
    public GameObject infExplosion2;
    
    public GameObject infStep;
    
    public AudioSource stepAudio;
    
    public AudioSource effectAudio;
    
    public AudioClip sfx_step1;
    
    public AudioClip sfx_boom1;
    
    public AudioClip sfx_swish2;
    
    public AudioClip sfx_growl1;
    
    /// <summary>
    /// Fire shots spawn relative to it and Sparkle attaches effects under it; the death fade
    /// destroys it.
    /// </summary>
    public GameObject eyes;
    
    public GameObject glowEyeSparkle2;
    
    public scrUsurperInf() {
    }
    
    public virtual void Start() {
        // Starts the look point one unit ahead along the current facing, so the first lerps turn
        // from the spawn rotation rather than from the world origin.
        this.targetPos = (this.transform.position + (this.transform.rotation * new Vector3(((float)(0)), ((float)(0)), ((float)(1)))));
        this.SetAnimation();
        // Spawns the entrance effect half a unit below the pivot.
        UnityEngine.Object.Instantiate(this.infExplosion, (this.transform.position + new Vector3(((float)(0)), -(0.5f), ((float)(0)))), this.transform.rotation);
    }
    
    public virtual void SetAnimation() {
        // Looping clips repeat without end; the ClampForever clips below hold their last pose
        // until another clip takes over, which is why states Rewind them before reuse.
        this.animation["Blank"].wrapMode = WrapMode.Loop;
        this.animation["Idle"].wrapMode = WrapMode.Loop;
        this.animation["Idle4"].wrapMode = WrapMode.Loop;
        this.animation["Walk"].wrapMode = WrapMode.Loop;
        this.animation["Die"].wrapMode = WrapMode.ClampForever;
        this.animation["Fireshot"].wrapMode = WrapMode.ClampForever;
        this.animation["Attack1"].wrapMode = WrapMode.ClampForever;
        this.animation["Attack2L"].wrapMode = WrapMode.ClampForever;
        this.animation["Attack2R"].wrapMode = WrapMode.ClampForever;
        this.animation["Attack3"].wrapMode = WrapMode.ClampForever;
        this.animation["Backdash"].wrapMode = WrapMode.ClampForever;
        this.animation["Grab2"].wrapMode = WrapMode.Loop;
        this.animation["Grab1"].wrapMode = WrapMode.ClampForever;
        this.animation["Grab3"].wrapMode = WrapMode.ClampForever;
        // Base playback speeds; Animate later overrides the Die speed to -0.5 or 0.3 depending on
        // state.
        this.animation["Walk"].speed = 0.980000019f;
        this.animation["Idle"].speed = 0.3f;
        this.animation["Idle4"].speed = 0.1f;
        this.animation["Die"].speed = 0.5f;
        this.animation["Attack1"].speed = 0.48f;
        this.animation["Attack2L"].speed = 0.48f;
        this.animation["Attack2R"].speed = 0.48f;
        this.animation["Attack3"].speed = 0.5f;
        this.animation["Fireshot"].speed = 0.5f;
        this.animation["Grab1"].speed = 0.5f;
        this.animation["Grab2"].speed = 0.7f;
        this.animation["Grab3"].speed = 0.5f;
        this.animation["Backdash"].speed = 1.05f;
        // Parks Die on its final frame and plays it from there, so the body starts in that pose;
        // the negative speed Animate sets for AIPhase 0 with attackPhase -1 then runs it backward.
        this.animation["Die"].time = this.animation["Die"].length;
        this.animation.Stop();
        animation.Play("Die");
    }
    
    public virtual void Update() {
        // Looks the player up by tag only while the reference is missing; the next line assumes a
        // Player-tagged object exists.
        if ((this.playerChar == null)) {
            this.playerChar = GameObject.FindWithTag("Player");
        }
        this.playerPos = this.playerChar.transform.position;
        this.playerPos.y = this.transform.position.y;
        // Order matters: Burn can change state before AIRoutine acts, and Animate then reads the
        // state AIRoutine left so the clip matches in the same frame.
        this.Burn();
        this.AIRoutine();
        this.Animate();
        // Counts down at 36 per second; once at or below zero it is set to exactly 0 on a later
        // frame, the only value OnTriggerEnter accepts.
        if ((this.hurtTimer > 0)) {
            this.hurtTimer = (this.hurtTimer - ((1.2f * Time.deltaTime) * 30));
        }
        else {
            this.hurtTimer = 0;
        }
        // Runs every frame once hitPoints is spent, after AIRoutine and Animate, so any state Burn
        // picked this frame lasts only this frame; from the next frame AIRoutine runs the death
        // fade.
        if ((this.hitPoints <= 0)) {
            this.AIPhase = -1;
            this.attackPhase = -1;
            int i = 0;
            // GetComponentsInChildren includes this object's own transform, so no part of the body
            // keeps a tag such as weapon.
            Transform[] objects = this.gameObject.GetComponentsInChildren<Transform>();
            for (; (i < objects.Length); i = (i + 1)) {
                Transform item = objects[i];
                item.gameObject.tag = "Untagged";
            }
            int o = 0;
            // Turning off looping lets each particle system finish its current cycle and stop
            // instead of emitting through the fade.
            ParticleSystem[] pSystems = this.gameObject.GetComponentsInChildren<ParticleSystem>();
            for (; (o < pSystems.Length); o = (o + 1)) {
                ParticleSystem item = pSystems[o];
                item.loop = false;
            }
        }
    }
    
    public virtual void Burn() {
        // 21 hit points per second at any frame rate.
        this.hitPoints = (this.hitPoints - ((0.7f * Time.deltaTime) * 30));
        // Only from AIPhase 0: enters Attack2R with timer 52 and adds eye sparkles; in every
        // phase, Update's check at the end of the frame then moves to dying.
        if (((this.hitPoints <= 0) 
                    && (this.AIPhase == 0))) {
            this.AIPhase = 1;
            this.attackPhase = 2;
            this.attackTimer = 52;
            this.Sparkle();
        }
    }
    
    public virtual void AIRoutine() {
        // Dying: runs every frame until material 0 of rendObj has no alpha left.
        if (((this.AIPhase == -1) 
                    && (this.attackPhase == -1))) {
            this.hurtTimer = -1;
            // Removes the controller's collider; nothing after this point moves the body.
            UnityEngine.Object.Destroy(this.charController);
            if (((bool)this.eyes)) {
                UnityEngine.Object.Destroy(this.eyes);
            }
            this.rendObj2.tag = "Untagged";
            // Material 6 takes material 0's shader before its alpha is lowered, so it fades under
            // the same shader as the others.
            this.rendObj.renderer.materials[6].shader = this.rendObj.renderer.materials[0].shader;
            this.rendObj.renderer.castShadows = false;
            this.rendObj2.renderer.castShadows = false;
            // Only material 0's alpha decides when to stop. At 0.3 per second, alpha 1 takes about
            // 3.3 seconds; every other material gets the same decrement whatever its own alpha.
            if ((this.rendObj.renderer.materials[0].color.a > 0)) {
                Color fadeColor = this.rendObj.renderer.materials[0].color;
                fadeColor.a = (fadeColor.a - ((0.01f * Time.deltaTime) * 30));
                this.rendObj.renderer.materials[0].color = fadeColor;
                fadeColor = this.rendObj.renderer.materials[1].color;
                fadeColor.a = (fadeColor.a - ((0.01f * Time.deltaTime) * 30));
                this.rendObj.renderer.materials[1].color = fadeColor;
                fadeColor = this.rendObj.renderer.materials[2].color;
                fadeColor.a = (fadeColor.a - ((0.01f * Time.deltaTime) * 30));
                this.rendObj.renderer.materials[2].color = fadeColor;
                fadeColor = this.rendObj.renderer.materials[3].color;
                fadeColor.a = (fadeColor.a - ((0.01f * Time.deltaTime) * 30));
                this.rendObj.renderer.materials[3].color = fadeColor;
                fadeColor = this.rendObj.renderer.materials[4].color;
                fadeColor.a = (fadeColor.a - ((0.01f * Time.deltaTime) * 30));
                this.rendObj.renderer.materials[4].color = fadeColor;
                fadeColor = this.rendObj.renderer.materials[5].color;
                fadeColor.a = (fadeColor.a - ((0.01f * Time.deltaTime) * 30));
                this.rendObj.renderer.materials[5].color = fadeColor;
                fadeColor = this.rendObj.renderer.materials[6].color;
                fadeColor.a = (fadeColor.a - ((0.01f * Time.deltaTime) * 30));
                this.rendObj.renderer.materials[6].color = fadeColor;
                fadeColor = this.rendObj2.renderer.materials[0].color;
                fadeColor.a = (fadeColor.a - ((0.01f * Time.deltaTime) * 30));
                this.rendObj2.renderer.materials[0].color = fadeColor;
                int o = 0;
                Renderer[] rendercomps = rendObj3.GetComponentsInChildren<Renderer>();
                for (; (o < rendercomps.Length); o = (o + 1)) {
                    Renderer item = rendercomps[o];
                    Color itemColor = item.materials[0].color;
                    itemColor.a = (itemColor.a - ((0.01f * Time.deltaTime) * 30));
                    item.materials[0].color = itemColor;
                }
            }
            else {
                // Fade done: removes this object and any parent, and sets the player's torchHealth
                // to 1; the cast assumes the player carries scrCrusader.
                UnityEngine.Object.Destroy(this.gameObject);
                if (((bool)this.transform.parent)) {
                    UnityEngine.Object.Destroy(this.transform.parent.gameObject);
                }
                ((scrCrusader)(this.playerChar.GetComponent(typeof(scrCrusader)))).torchHealth = 1;
            }
        }
        if ((this.AIPhase == 0)) {
            // Held still, only falling under gravity, until attackTimer runs out at 30 per second,
            // then stands with a 10-frame delay. Animate plays Die in reverse here.
            if ((this.attackPhase == -1)) {
                this.moveDir.x = 0;
                this.moveDir.z = 0;
                this.moveSpeed = 0.01f;
                // Gravity adds 0.05 per frame to the fall while airborne, not scaled by deltaTime;
                // landing resets it. Every state repeats this block.
                if (!this.charController.isGrounded) {
                    this.moveDir.y = (this.moveDir.y - 0.05f);
                }
                else {
                    this.moveDir.y = 0;
                }
                // Step is world direction * moveSpeed * frames elapsed at 30 fps; with x and z
                // zero this only applies the fall.
                this.charController.Move(((((this.transform.TransformDirection(this.moveDir) * this.moveSpeed) 
                                * Time.deltaTime) 
                                * 30)));
                this.attackTimer = (this.attackTimer - ((1 * Time.deltaTime) * 30));
                if ((this.attackTimer < 0)) {
                    this.AIPhase = 0;
                    this.attackPhase = 0;
                    this.attackTimer = 10;
                    return;
                }
            }
            // pursue
            if ((this.attackPhase == 0)) {
                this.moveDir.x = 0;
                this.moveDir.z = 0;
                this.moveSpeed = 0.01f;
                // Lerp by deltaTime closes roughly that fraction of the gap each frame, so the
                // turn settles over about a second.
                this.targetPos = Vector3.Lerp(this.targetPos, this.playerPos, Time.deltaTime);
                this.targetPos.y = this.transform.position.y;
                this.transform.LookAt(this.targetPos);
                if (!this.charController.isGrounded) {
                    this.moveDir.y = (this.moveDir.y - 0.05f);
                }
                else {
                    this.moveDir.y = 0;
                }
                this.charController.Move(((((this.transform.TransformDirection(this.moveDir) * this.moveSpeed) 
                                * Time.deltaTime) 
                                * 30)));
                // Beyond 1.4 switches to walking, and with no return the walking block below also
                // runs this frame. Resetting the timer to 10 means the attack roll below needs
                // distance at most 1.4, though its own test allows up to 1.5.
                if ((Vector3.Distance(this.transform.position, this.playerPos) > 1.4f)) {
                    this.attackPhase = 1;
                    this.attackTimer = 10;
                }
                // 18 per second: from 10, the first roll comes about 0.56 seconds after standing
                // starts.
                this.attackTimer = (this.attackTimer - ((0.6f * Time.deltaTime) * 30));
                if (((Vector3.Distance(this.transform.position, this.playerPos) < 1.5f) 
                            && (this.attackTimer < 0))) {
                    // Random.Range with int arguments excludes the max, so rand is 0, 1 or 2: 0 or
                    // 1 (two in three) starts Attack1, 2 starts the fire shot. Floor leaves these
                    // whole values unchanged.
                    float rand = Mathf.Floor(UnityEngine.Random.Range(0, 3));
                    if ((rand <= 1)) {
                        // attack1
                        this.AIPhase = 1;
                        this.attackPhase = 0;
                        this.attackTimer = 70;
                        // Rewind restarts the clamped clip, which would otherwise still hold its
                        // last frame from an earlier use.
                        this.animation.Rewind("Attack1");
                        return;
                    }
                    else {
                        if ((rand == 2)) {
                            // Ranged Attack1 
                            this.AIPhase = 1;
                            this.attackPhase = 9;
                            this.attackTimer = 50;
                            this.animation.Rewind("Fireshot");
                            Sparkle();
                            return;
                        }
                    }
                }
            }
            // pursue stepping
            if ((this.attackPhase == 1)) {
                this.moveDir.x = 0;
                this.moveDir.z = 1;
                // 0.042 per frame is 1.26 units per second forward along the facing.
                this.moveSpeed = 0.042f;
                this.targetPos = Vector3.Lerp(this.targetPos, this.playerPos, Time.deltaTime);
                this.targetPos.y = this.transform.position.y;
                this.transform.LookAt(this.targetPos);
                if (!this.charController.isGrounded) {
                    this.moveDir.y = (this.moveDir.y - 0.05f);
                }
                else {
                    this.moveDir.y = 0;
                }
                this.charController.Move(((((this.transform.TransformDirection(this.moveDir) * this.moveSpeed) 
                                * Time.deltaTime) 
                                * 30)));
                this.attackTimer = (this.attackTimer - ((0.6f * Time.deltaTime) * 30));
                // Attack3 is rolled only between 1.2 and 2.5 units; a failed coin flip sets the
                // timer to 5 and retries about 0.28 seconds later.
                if (((Vector3.Distance(this.transform.position, this.playerPos) > 1.2f) 
                            && ((Vector3.Distance(this.transform.position, this.playerPos) < 2.5f) 
                            && (this.attackTimer < 0)))) {
                    float rand = Mathf.Floor(UnityEngine.Random.Range(0, 2));
                    if ((rand == 0)) {
                        // attack3
                        this.AIPhase = 1;
                        this.attackPhase = 3;
                        this.attackTimer = 40;
                        this.animation.Rewind("Attack3");
                        return;
                    }
                    else {
                        this.attackTimer = 5;
                    }
                }
                // Inside 1.2 stops walking and returns to standing with a 10-frame delay; Animate
                // switches to Idle.
                if ((Vector3.Distance(this.transform.position, this.playerPos) < 1.2f)) {
                    this.attackPhase = 0;
                    this.attackTimer = 10;
                }
            }
        }
        if ((this.AIPhase == 1)) {
            // Attack1
            if ((this.attackPhase == 0)) {
                // Exact equality holds only on the first frame, because entry sets 70 and the
                // decrement comes after this check, so the growl plays once per attack.
                if ((this.attackTimer == 70)) {
                    this.effectAudio.volume = UnityEngine.Random.Range(0.2f, 0.3f);
                    this.effectAudio.pitch = UnityEngine.Random.Range(0.6f, 0.8f);
                    this.effectAudio.clip = this.sfx_growl1;
                    this.effectAudio.Play();
                }
                // Tracks the player three times faster than while walking, until the swing commits
                // below 30.
                if ((this.attackTimer > 30)) {
                    this.targetPos = Vector3.Lerp(this.targetPos, this.playerPos, (Time.deltaTime * 3));
                    this.targetPos.y = this.transform.position.y;
                    this.transform.LookAt(this.targetPos);
                }
                // Timed cue: when the timer falls between 25 and 27 it is snapped to 25, so the
                // next decrement leaves the window and the cue fires once. A frame must land
                // inside the 2-unit window; at 1.56 per frame and 30 fps one always does, with
                // larger steps one may not. Every timed cue in these states uses this pattern.
                if (((this.attackTimer < 27) 
                            && (this.attackTimer > 25))) {
                    this.attackTimer = 25;
                    this.effectAudio.volume = 0.8f;
                    this.effectAudio.pitch = 0.800000012f;
                    this.effectAudio.clip = this.sfx_boom1;
                    this.effectAudio.Play();
                }
                if (((this.attackTimer < 17) 
                            && (this.attackTimer > 15))) {
                    this.attackTimer = 15;
                    // Dust at the striking part's point, 0.1 above it in its local space.
                    UnityEngine.Object.Instantiate(this.dustStrike1, this.rendObj2.transform.TransformPoint(((float)(0)), 0.1f, ((float)(0))), this.transform.rotation);
                }
                // This window (34 to 36) comes first in time, as the swing starts; only the timer
                // value, not code order, sets the sequence growl, swish, boom, dust.
                if (((this.attackTimer < 36) 
                            && (this.attackTimer > 34))) {
                    this.attackTimer = 34;
                    this.effectAudio.volume = 0.7f;
                    this.effectAudio.pitch = 0.7f;
                    this.effectAudio.clip = this.sfx_swish2;
                    this.effectAudio.Play();
                }
                this.moveDir.x = 0;
                this.moveDir.z = 0;
                this.moveSpeed = 0.01f;
                if (!this.charController.isGrounded) {
                    this.moveDir.y = (this.moveDir.y - 0.05f);
                }
                else {
                    this.moveDir.y = 0;
                }
                this.charController.Move(((((this.transform.TransformDirection(this.moveDir) * this.moveSpeed) 
                                * Time.deltaTime) 
                                * 30)));
                // 46.8 per second: the 70-unit attack lasts about 1.5 seconds.
                this.attackTimer = (this.attackTimer - ((1.56f * Time.deltaTime) * 30));
                // Hit window: rendObj2 carries the weapon tag from below 30 until below 18, where
                // the later check wins.
                if ((this.attackTimer < 30)) {
                    this.rendObj2.tag = "weapon";
                }
                if ((this.attackTimer < 18)) {
                    this.rendObj2.tag = "Untagged";
                }
                // Back to standing with a 20-unit wait and the look point reset 0.3 ahead, so
                // tracking restarts from the current facing.
                if ((this.attackTimer < 0)) {
                    this.AIPhase = 0;
                    this.attackPhase = 0;
                    this.attackTimer = 20;
                    this.targetPos = (this.transform.position + (this.transform.rotation * new Vector3(((float)(0)), ((float)(0)), 0.3f)));
                    return;
                }
            }
            // Attack2L
            if ((this.attackPhase == 1)) {
                if ((this.attackTimer > 35)) {
                    this.targetPos = Vector3.Lerp(this.targetPos, this.playerPos, (Time.deltaTime * 2.5f));
                    this.targetPos.y = this.transform.position.y;
                    this.transform.LookAt(this.targetPos);
                }
                if (((this.attackTimer < 46) 
                            && (this.attackTimer > 44))) {
                    this.attackTimer = 44;
                    this.effectAudio.volume = 0.7f;
                    this.effectAudio.pitch = 0.600000024f;
                    this.effectAudio.clip = this.sfx_swish2;
                    this.effectAudio.Play();
                }
                this.moveDir.x = 0;
                this.moveDir.z = 0;
                this.moveSpeed = 0.01f;
                if (!this.charController.isGrounded) {
                    this.moveDir.y = (this.moveDir.y - 0.05f);
                }
                else {
                    this.moveDir.y = 0;
                }
                this.charController.Move(((((this.transform.TransformDirection(this.moveDir) * this.moveSpeed) 
                                * Time.deltaTime) 
                                * 30)));
                // 39.6 per second.
                this.attackTimer = (this.attackTimer - ((1.32f * Time.deltaTime) * 30));
                // Hit window: weapon tag from below 36 until below 12.
                if ((this.attackTimer < 36)) {
                    this.rendObj2.tag = "weapon";
                }
                if ((this.attackTimer < 12)) {
                    this.rendObj2.tag = "Untagged";
                }
                if (((this.attackTimer < 26) 
                            && (this.attackTimer > 24))) {
                    this.attackTimer = 24;
                    // Three dust bursts in a fan 0.9 below the pivot: right, centre and left, 0.8
                    // to 1 unit ahead.
                    UnityEngine.Object.Instantiate(this.dustStrike1, (this.transform.position + (this.transform.rotation * new Vector3(0.5f, -(0.9f), 0.8f))), this.transform.rotation);
                    UnityEngine.Object.Instantiate(this.dustStrike1, (this.transform.position + (this.transform.rotation * new Vector3(((float)(0)), -(0.9f), ((float)(1))))), this.transform.rotation);
                    UnityEngine.Object.Instantiate(this.dustStrike1, (this.transform.position + (this.transform.rotation * new Vector3(-(0.5f), -(0.9f), 0.8f))), this.transform.rotation);
                }
                if (((this.attackTimer < 10) 
                            && (this.attackTimer > 8))) {
                    // Combo roll near the end, one chance in four each: 0 chains Attack2R and 1
                    // chains Attack1, both with timer 70 and no Rewind; 2 or 3 snaps to 8 and the
                    // swing finishes.
                    float rand = Mathf.Floor(UnityEngine.Random.Range(0, 4));
                    if ((rand == 0)) {
                        this.attackPhase = 2;
                        this.attackTimer = 70;
                        return;
                    }
                    else {
                        if ((rand == 1)) {
                            this.attackPhase = 0;
                            this.attackTimer = 70;
                            return;
                        }
                        this.attackTimer = 8;
                    }
                }
                if ((this.attackTimer < 0)) {
                    this.AIPhase = 0;
                    this.attackPhase = 0;
                    this.attackTimer = 20;
                    this.targetPos = (this.transform.position + (this.transform.rotation * new Vector3(((float)(0)), ((float)(0)), 0.3f)));
                    return;
                }
            }
            // Attack2R
            if ((this.attackPhase == 2)) {
                if ((this.attackTimer > 35)) {
                    this.targetPos = Vector3.Lerp(this.targetPos, this.playerPos, (Time.deltaTime * 2.5f));
                    this.targetPos.y = this.transform.position.y;
                    this.transform.LookAt(this.targetPos);
                }
                if (((this.attackTimer < 46) 
                            && (this.attackTimer > 44))) {
                    this.attackTimer = 44;
                    this.effectAudio.volume = 0.8f;
                    this.effectAudio.pitch = 0.600000024f;
                    this.effectAudio.clip = this.sfx_swish2;
                    this.effectAudio.Play();
                }
                this.moveDir.x = 0;
                this.moveDir.z = 0;
                this.moveSpeed = 0.01f;
                if (!this.charController.isGrounded) {
                    this.moveDir.y = (this.moveDir.y - 0.05f);
                }
                else {
                    this.moveDir.y = 0;
                }
                this.charController.Move(((((this.transform.TransformDirection(this.moveDir) * this.moveSpeed) 
                                * Time.deltaTime) 
                                * 30)));
                this.attackTimer = (this.attackTimer - ((1.32f * Time.deltaTime) * 30));
                if ((this.attackTimer < 36)) {
                    this.rendObj2.tag = "weapon";
                }
                if ((this.attackTimer < 12)) {
                    this.rendObj2.tag = "Untagged";
                }
                if (((this.attackTimer < 26) 
                            && (this.attackTimer > 24))) {
                    this.attackTimer = 24;
                    UnityEngine.Object.Instantiate(this.dustStrike1, (this.transform.position + (this.transform.rotation * new Vector3(0.5f, -(0.9f), 0.8f))), this.transform.rotation);
                    UnityEngine.Object.Instantiate(this.dustStrike1, (this.transform.position + (this.transform.rotation * new Vector3(((float)(0)), -(0.9f), ((float)(1))))), this.transform.rotation);
                    UnityEngine.Object.Instantiate(this.dustStrike1, (this.transform.position + (this.transform.rotation * new Vector3(-(0.5f), -(0.9f), 0.8f))), this.transform.rotation);
                }
                if (((this.attackTimer < 10) 
                            && (this.attackTimer > 8))) {
                    // One chance in three chains Attack1 with timer 70; otherwise the timer snaps
                    // to 8 and the swing finishes.
                    float rand = Mathf.Floor(UnityEngine.Random.Range(0, 3));
                    if ((rand == 0)) {
                        this.attackPhase = 0;
                        this.attackTimer = 70;
                        return;
                    }
                    this.attackTimer = 8;
                }
                if ((this.attackTimer < 0)) {
                    this.AIPhase = 0;
                    this.attackPhase = 0;
                    this.attackTimer = 20;
                    this.targetPos = (this.transform.position + (this.transform.rotation * new Vector3(((float)(0)), ((float)(0)), 0.3f)));
                    return;
                }
            }
            // Attack3
            if ((this.attackPhase == 3)) {
                // Growl once on the entry frame, as in Attack1.
                if ((this.attackTimer == 40)) {
                    this.effectAudio.volume = UnityEngine.Random.Range(0.2f, 0.3f);
                    this.effectAudio.pitch = UnityEngine.Random.Range(0.6f, 0.8f);
                    this.effectAudio.clip = this.sfx_growl1;
                    this.effectAudio.Play();
                }
                if ((this.attackTimer > 15)) {
                    this.targetPos = Vector3.Lerp(this.targetPos, this.playerPos, (Time.deltaTime * 5));
                    this.targetPos.y = this.transform.position.y;
                    this.transform.LookAt(this.targetPos);
                }
                if (((this.attackTimer < 24) 
                            && (this.attackTimer > 22))) {
                    this.attackTimer = 22;
                    this.effectAudio.volume = 0.8f;
                    this.effectAudio.pitch = 0.8f;
                    this.effectAudio.clip = this.sfx_swish2;
                    this.effectAudio.Play();
                }
                this.moveDir.x = 0;
                this.moveDir.z = 0;
                // Lunge: z 6 at speed 0.03 is 0.18 per frame, 5.4 units per second, for the
                // roughly 6 frames between 18 and 12, about 1.1 units forward.
                if ((this.attackTimer < 18)) {
                    this.moveDir.z = 6;
                }
                if ((this.attackTimer < 12)) {
                    this.moveDir.z = 0;
                }
                this.moveSpeed = 0.03f;
                if (!this.charController.isGrounded) {
                    this.moveDir.y = (this.moveDir.y - 0.05f);
                }
                else {
                    this.moveDir.y = 0;
                }
                this.charController.Move(((((this.transform.TransformDirection(this.moveDir) * this.moveSpeed) 
                                * Time.deltaTime) 
                                * 30)));
                // 30 per second; the state ends below -5, so 45 units or 1.5 seconds after entry.
                this.attackTimer = (this.attackTimer - ((1 * Time.deltaTime) * 30));
                // Hit window: weapon tag from below 18 until below 8, covering the lunge.
                if ((this.attackTimer < 18)) {
                    this.rendObj2.tag = "weapon";
                }
                if ((this.attackTimer < 8)) {
                    this.rendObj2.tag = "Untagged";
                }
                if (((this.attackTimer < 14) 
                            && (this.attackTimer > 12))) {
                    this.attackTimer = 12;
                    UnityEngine.Object.Instantiate(this.dustStrike1, (this.transform.position + (this.transform.rotation * new Vector3(((float)(0)), -(0.9f), 1.1f))), this.transform.rotation);
                    UnityEngine.Object.Instantiate(this.dustStrike1, (this.transform.position + (this.transform.rotation * new Vector3(((float)(0)), -(0.9f), 1.6f))), this.transform.rotation);
                }
                if ((this.attackTimer < -5)) {
                    this.AIPhase = 0;
                    this.attackPhase = 0;
                    this.attackTimer = 20;
                    this.targetPos = (this.transform.position + (this.transform.rotation * new Vector3(((float)(0)), ((float)(0)), 0.3f)));
                    return;
                }
            }
            // BackAttack
            if ((this.attackPhase == 4)) {
                if ((this.attackTimer > 40)) {
                    this.targetPos = Vector3.Lerp(this.targetPos, this.playerPos, (Time.deltaTime * 5));
                    this.targetPos.y = this.transform.position.y;
                    this.transform.LookAt(this.targetPos);
                }
                if (((this.attackTimer < 44) 
                            && (this.attackTimer > 42))) {
                    this.attackTimer = 42;
                    this.effectAudio.volume = 0.1f;
                    this.effectAudio.pitch = 0.7f;
                    this.effectAudio.clip = this.sfx_swish2;
                    this.effectAudio.Play();
                }
                this.moveDir.x = 0;
                // Retreat: z -6 at 0.01 is 0.06 backward per frame while the timer is between 45
                // and 5, about 15 frames at 2.7 per frame, roughly 0.9 units.
                if (((this.attackTimer < 45) 
                            && (this.attackTimer > 5))) {
                    this.moveDir.z = -6;
                }
                else {
                    this.moveDir.z = 0;
                }
                this.moveSpeed = 0.01f;
                if (!this.charController.isGrounded) {
                    this.moveDir.y = (this.moveDir.y - 0.05f);
                }
                else {
                    this.moveDir.y = 0;
                }
                this.charController.Move(((((this.transform.TransformDirection(this.moveDir) * this.moveSpeed) 
                                * Time.deltaTime) 
                                * 30)));
                // 81 per second, the fastest countdown in this class.
                this.attackTimer = (this.attackTimer - ((2.7f * Time.deltaTime) * 30));
                // Each frame that lands between -13 and -10 rolls once; half the time it follows
                // up with Attack3, otherwise the timer runs on to -15 and the enemy stands.
                if (((this.attackTimer < -10) 
                            && (this.attackTimer > -13))) {
                    float rand = Mathf.Floor(UnityEngine.Random.Range(0, 2));
                    if ((rand == 0)) {
                        // attack3
                        this.AIPhase = 1;
                        this.attackPhase = 3;
                        this.attackTimer = 40;
                        this.animation.Rewind("Attack3");
                        return;
                    }
                }
                if ((this.attackTimer < -15)) {
                    this.AIPhase = 0;
                    this.attackPhase = 0;
                    this.attackTimer = 20;
                    this.targetPos = (this.transform.position + (this.transform.rotation * new Vector3(((float)(0)), ((float)(0)), 0.3f)));
                    return;
                }
            }
            // Fire Attack Preperation
            if ((this.attackPhase == 9)) {
                // Growl once on the entry frame.
                if ((this.attackTimer == 50)) {
                    this.effectAudio.volume = UnityEngine.Random.Range(0.2f, 0.3f);
                    this.effectAudio.pitch = UnityEngine.Random.Range(0.6f, 0.8f);
                    this.effectAudio.clip = this.sfx_growl1;
                    this.effectAudio.Play();
                }
                if ((this.attackTimer > 22)) {
                    this.targetPos = Vector3.Lerp(this.targetPos, this.playerPos, (Time.deltaTime * 2));
                    this.targetPos.y = this.transform.position.y;
                    this.transform.LookAt(this.targetPos);
                }
                // The shot spawns once, 0.25 below and 0.2 ahead of the eyes, and needs the eyes
                // object to still exist.
                if (((this.attackTimer < 22) 
                            && (this.attackTimer > 20))) {
                    this.attackTimer = 20;
                    UnityEngine.Object.Instantiate(this.fireShot1, (this.eyes.transform.position + (this.transform.rotation * new Vector3(((float)(0)), -(0.25f), 0.2f))), this.transform.rotation);
                }
                this.moveDir.x = 0;
                this.moveDir.z = 0;
                // Steps back at 0.04 per frame, 1.2 units per second, from 28 down to 12, around
                // the moment of the shot.
                if ((this.attackTimer < 28)) {
                    this.moveDir.z = -1;
                }
                if ((this.attackTimer < 12)) {
                    this.moveDir.z = 0;
                }
                this.moveSpeed = 0.04f;
                if (!this.charController.isGrounded) {
                    this.moveDir.y = (this.moveDir.y - 0.05f);
                }
                else {
                    this.moveDir.y = 0;
                }
                this.charController.Move(((((this.transform.TransformDirection(this.moveDir) * this.moveSpeed) 
                                * Time.deltaTime) 
                                * 30)));
                // 27 per second: the 50-unit state lasts about 1.85 seconds.
                this.attackTimer = (this.attackTimer - ((0.9f * Time.deltaTime) * 30));
                // Leaves straight to walking with timer 15 instead of standing; this is the last
                // block, so no return is needed.
                if ((this.attackTimer < 0)) {
                    this.AIPhase = 0;
                    this.attackPhase = 1;
                    this.attackTimer = 15;
                    this.targetPos = (this.transform.position + (this.transform.rotation * new Vector3(((float)(0)), ((float)(0)), 0.3f)));
                }
            }
        }
    }
    
    public virtual void Sparkle() {
        int i = 0;
        // GetComponentsInChildren includes the eyes object itself; each transform carrying a
        // ParticleSystem gets a glowEyeSparkle2 copy parented to it, so the copy follows that
        // point.
        Transform[] objects = this.eyes.GetComponentsInChildren<Transform>();
        for (; (i < objects.Length); i = (i + 1)) {
            Transform item = objects[i];
            if (((bool)(item.GetComponent(typeof(ParticleSystem))))) {
                GameObject newSparkleObj = ((GameObject)(UnityEngine.Object.Instantiate(this.glowEyeSparkle2, item.position, item.rotation)));
                newSparkleObj.transform.parent = item;
            }
        }
    }
    
    public virtual void PlayStepSound() {
        // Random low pitch per step, then the step effect 0.8 below the pivot.
        this.stepAudio.pitch = UnityEngine.Random.Range(0.4f, 0.6f);
        this.stepAudio.volume = 0.6f;
        this.stepAudio.Play();
        UnityEngine.Object.Instantiate(this.infStep, (this.transform.position + new Vector3(((float)(0)), -(0.8f), ((float)(0)))), this.transform.rotation);
    }
    
    public virtual void Backdash() {
        // Starts the retreat state with timer 70 from any state, and clears the weapon tag so an
        // interrupted swing stops carrying it.
        this.AIPhase = 1;
        this.attackPhase = 4;
        this.attackTimer = 70;
        this.rendObj2.tag = "Untagged";
    }
    
    public virtual void Animate() {
        // Die
        if (((this.AIPhase == -1) 
                    && (this.attackPhase == -1))) {
            // Die speed is set every frame while dying; 0.3 forward replaces the 0.5 from
            // SetAnimation.
            this.animation.CrossFade("Die", 0.5f);
            this.animation["Die"].speed = 0.3f;
        }
        // main state
        if ((this.AIPhase == 0)) {
            // Die
            if ((this.attackPhase == -1)) {
                this.animation.CrossFade("Die");
                // Negative speed runs Die backward from where it sits; after SetAnimation parks it
                // at its end, the clip plays in reverse from its last pose.
                this.animation["Die"].speed = -(0.5f);
            }
            // Idle
            if ((this.attackPhase == 0)) {
                this.animation.CrossFade("Idle", 0.6f);
            }
            // Pursuit
            if ((this.attackPhase == 1)) {
                this.animation.CrossFade("Walk", 0.6f);
            }
        }
        // Attack state
        if ((this.AIPhase == 1)) {
            // Attack1
            if ((this.attackPhase == 0)) {
                this.animation.CrossFade("Attack1", 0.7f);
            }
            // Attack2L
            if ((this.attackPhase == 1)) {
                this.animation.CrossFade("Attack2L", 0.6f);
            }
            // Attack2R
            if ((this.attackPhase == 2)) {
                this.animation.CrossFade("Attack2R", 0.6f);
            }
            // Attack3
            if ((this.attackPhase == 3)) {
                this.animation.CrossFade("Attack3", 0.6f);
            }
            // BackAttack
            if ((this.attackPhase == 4)) {
                // Backdash clip only while the timer is positive; the wait below zero shows Idle.
                if ((this.attackTimer > 0)) {
                    this.animation.CrossFade("Backdash");
                }
                else {
                    this.animation.CrossFade("Idle");
                }
            }
            // Preperation FireAttack
            if ((this.attackPhase == 9)) {
                // No fade time given, so CrossFade uses its default length.
                this.animation.CrossFade("Fireshot");
            }
        }
    }
    
    public virtual void OnTriggerEnter(Collider @other) {
        // Halberd hits need the weapon tag and the exact object name aHalberd1; torch hits need
        // only the attackTorch tag. Both need hurtTimer exactly 0 and a live enemy, and neither
        // changes hitPoints.
        if ((((@other.tag == "weapon") 
                    && (@other.gameObject.name == "aHalberd1")) 
                    && ((this.hurtTimer == 0) 
                    && (this.AIPhase != -1)))) {
            // Starts the lockout, so further trigger entries in the next 0.28 seconds or so are
            // ignored.
            this.hurtTimer = 10;
            GameObject newHitObj = ((GameObject)(UnityEngine.Object.Instantiate(this.enemyHit1Prefab, @other.transform.position, @other.transform.rotation)));
            // The hit effect is parented to the striking collider with a small local lift, so it
            // travels with the weapon.
            newHitObj.transform.parent = @other.transform;
            newHitObj.transform.localPosition = new Vector3(((float)(0)), 0.05f, ((float)(0)));
        }
        if (((@other.tag == "attackTorch") 
                    && ((this.hurtTimer == 0) 
                    && (this.AIPhase != -1)))) {
            this.hurtTimer = 10;
            GameObject newHitObj = ((GameObject)(UnityEngine.Object.Instantiate(this.enemyHitFire1Prefab, @other.transform.position, @other.transform.rotation)));
            newHitObj.transform.parent = @other.transform;
            // The fire variant sits 0.1 above the torch instead of 0.05.
            newHitObj.transform.localPosition = new Vector3(((float)(0)), 0.1f, ((float)(0)));
        }
    }

    public virtual void Main() {
    }
}
