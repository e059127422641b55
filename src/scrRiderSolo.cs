/*
 * Runs an enemy that fights the object tagged Player. A per-frame state machine chooses how it
 * moves, attacks, blocks and dies, and the same code drives its animation, sounds and spawned
 * effects. Two shared fields hold the state: AIPhase (0 moving or defending, 1 attacking, -1
 * dying) and attackPhase (the sub-state inside that phase; -1 under AIPhase 0 is the spawn
 * fade-in). attackTimer counts down inside each sub-state to time movement, hit windows and exits.
 * Each Update refreshes the player position, advances the state in AIRoutine, then has Animate
 * cross-fade the matching clip, while OnTriggerEnter reacts to hits between frames.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class scrRiderSolo : MonoBehaviour
{
	/// <summary>
	/// moveDir is a local direction (z forward or back, y falling speed), turned into world space
	/// by TransformDirection and scaled by moveSpeed*Time.deltaTime*30 in every Move call. Its y
	/// drops by 0.05 on each airborne frame and returns to 0 on the ground.
	/// </summary>
	public float moveSpeed;			public Vector3 moveDir;
	
	/// <summary>
	/// Destroyed once the death fade starts; every Move call sits in an AIPhase 0 or 1 branch, so
	/// none runs after AIPhase becomes -1.
	/// </summary>
	public CharacterController charController;
	
	/// <summary>
	/// Each AIPhase/attackPhase pair selects one block in AIRoutine and one clip in Animate.
	/// </summary>
	public int AIPhase;
	/// <summary>
	/// A float compared with whole numbers. Setting it to -1 in the scene makes the enemy start
	/// invisible (Start zeroes the alphas) and fade in before acting.
	/// </summary>
	public float attackPhase;
	/// <summary>
	/// Counts in 30-fps frame units: subtracting 1*Time.deltaTime*30 each frame means a value of 40
	/// lasts about 1.33 seconds at any frame rate.
	/// </summary>
	public float attackTimer;
	
	/// <summary>
	/// Lowered only in OnTriggerEnter; Update starts the death as soon as it is 0 or below.
	/// </summary>
	public float hitPoints;
	/// <summary>
	/// Hit cooldown. OnTriggerEnter accepts hits only when it is exactly 0. Update counts positive
	/// values down and snaps leftover negatives back to 0, except while fading in (held at -10) or
	/// dying.
	/// </summary>
	public float hurtTimer;
	
	public GameObject playerChar;
	/// <summary>
	/// Flattened to this object's height in Update, so Distance measures ground distance and LookAt
	/// never tilts the body.
	/// </summary>
	public Vector3 playerPos;
	
	/// <summary>
	/// Smoothed aim point. Turning states lerp it toward playerPos and LookAt it, so the body turns
	/// gradually. Resets place it 0.1 ahead of the current facing, so the turn starts from where
	/// the enemy already looks.
	/// </summary>
	public Vector3 targetPos;
	
	/// <summary>
	/// Hit effects: the first is spawned for weapon hits, the second for torch hits, each parented
	/// to the object that struck.
	/// </summary>
	public GameObject enemyHit1Prefab;
	public GameObject enemyHitFire1Prefab;
	
	/// <summary>
	/// Footprint effect spawned by PlayStepSound.
	/// </summary>
	public GameObject snowStep;
	
	/// <summary>
	/// blockStrike1 is spawned by Block; fireShot1 is spawned at renderObj7 during the Fireshot
	/// attack.
	/// </summary>
	public GameObject blockStrike1;
	public GameObject fireShot1;
	
	public AudioSource stepAudio;
	/// <summary>
	/// Shared by the swish and sfx_eligor1 sounds, so each Play replaces the clip and cuts off
	/// whatever was sounding.
	/// </summary>
	public AudioSource effectAudio;
	public AudioClip sfx_swish2;
	public AudioClip sfx_eligor1;
	
	/// <summary>
	/// The seven renderers fade together. The code indexes 6, 2, 3, 3, 4, 4 and 3 materials on them
	/// in order, so each needs at least that many. renderObj5 also carries the weapon tag during
	/// swings and is moved on death; renderObj7 marks where fire shots spawn.
	/// </summary>
	public GameObject renderObj1;
	public GameObject renderObj2;
	public GameObject renderObj3;
	public GameObject renderObj4;
	public GameObject renderObj5;
	public GameObject renderObj6;
	public GameObject renderObj7;
	
	/// <summary>
	/// Children of these two that hold a ParticleSystem get sparkles in Sparkle; both objects are
	/// destroyed when the death fade begins.
	/// </summary>
	public GameObject eyes;
	public GameObject eyes2;
	public GameObject glowEyeSparkle1;
	
	/// <summary>
	/// Sets up clips, aims targetPos straight ahead, and for a fade-in start hides every material
	/// so AIRoutine can raise the alphas again.
	/// </summary>
	public virtual void Start (){
		SetAnimation();
		targetPos=this.transform.position+(this.transform.rotation*new Vector3(0,0,0.1f));
		
		if (attackPhase==-1)
		{
			// Color is a struct, so each alpha is changed on a copy and written back; only alpha
			// changes, and the RGB values stay as authored.
			var newA=0;
			var newColor1=renderObj1.renderer.materials[0].color;
			newColor1.a=newA;
			renderObj1.renderer.materials[0].color=newColor1;
			var newB=0;
			var newColor2=renderObj1.renderer.materials[1].color;
			newColor2.a=newB;
			renderObj1.renderer.materials[1].color=newColor2;
			var newC=0;
			var newColor3=renderObj1.renderer.materials[2].color;
			newColor3.a=newC;
			renderObj1.renderer.materials[2].color=newColor3;
			var newD=0;
			var newColor4=renderObj1.renderer.materials[3].color;
			newColor4.a=newD;
			renderObj1.renderer.materials[3].color=newColor4;
			var newE=0;
			var newColor5=renderObj1.renderer.materials[4].color;
			newColor5.a=newE;
			renderObj1.renderer.materials[4].color=newColor5;
			var newF=0;
			var newColor6=renderObj1.renderer.materials[5].color;
			newColor6.a=newF;
			renderObj1.renderer.materials[5].color=newColor6;
			
			var newG=0;
			var newColor7=renderObj2.renderer.materials[0].color;
			newColor7.a=newG;
			renderObj2.renderer.materials[0].color=newColor7;
			var newH=0;
			var newColor8=renderObj2.renderer.materials[1].color;
			newColor8.a=newH;
			renderObj2.renderer.materials[1].color=newColor8;
			
			var newI=0;
			var newColor9=renderObj3.renderer.materials[0].color;
			newColor9.a=newI;
			renderObj3.renderer.materials[0].color=newColor9;
			var newJ=0;
			var newColor10=renderObj3.renderer.materials[1].color;
			newColor10.a=newJ;
			renderObj3.renderer.materials[1].color=newColor10;
			var newK=0;
			var newColor11=renderObj3.renderer.materials[2].color;
			newColor11.a=newK;
			renderObj3.renderer.materials[2].color=newColor11;
			
			var newL=0;
			var newColor12=renderObj4.renderer.materials[0].color;
			newColor12.a=newL;
			renderObj4.renderer.materials[0].color=newColor12;
			var newM=0;
			var newColor13=renderObj4.renderer.materials[1].color;
			newColor13.a=newM;
			renderObj4.renderer.materials[1].color=newColor13;
			var newN=0;
			var newColor14=renderObj4.renderer.materials[2].color;
			newColor14.a=newN;
			renderObj4.renderer.materials[2].color=newColor14;
			
			var newO=0;
			var newColor15=renderObj5.renderer.materials[0].color;
			newColor15.a=newO;
			renderObj5.renderer.materials[0].color=newColor15;
			var newP=0;
			var newColor16=renderObj5.renderer.materials[1].color;
			newColor16.a=newP;
			renderObj5.renderer.materials[1].color=newColor16;
			var newQ=0;
			var newColor17=renderObj5.renderer.materials[2].color;
			newColor17.a=newQ;
			renderObj5.renderer.materials[2].color=newColor17;
			var newR=0;
			var newColor18=renderObj5.renderer.materials[3].color;
			newColor18.a=newR;
			renderObj5.renderer.materials[3].color=newColor18;
			
			var newS=0;
			var newColor19=renderObj6.renderer.materials[0].color;
			newColor19.a=newS;
			renderObj6.renderer.materials[0].color=newColor19;
			var newT=0;
			var newColor20=renderObj6.renderer.materials[1].color;
			newColor20.a=newT;
			renderObj6.renderer.materials[1].color=newColor20;
			var newU=0;
			var newColor21=renderObj6.renderer.materials[2].color;
			newColor21.a=newU;
			renderObj6.renderer.materials[2].color=newColor21;
			var newV=0;
			var newColor22=renderObj6.renderer.materials[3].color;
			newColor22.a=newV;
			renderObj6.renderer.materials[3].color=newColor22;
			
			var newW=0;
			var newColor23=renderObj7.renderer.materials[0].color;
			newColor23.a=newW;
			renderObj7.renderer.materials[0].color=newColor23;
			var newX=0;
			var newColor24=renderObj7.renderer.materials[1].color;
			newColor24.a=newX;
			renderObj7.renderer.materials[1].color=newColor24;
			var newY=0;
			var newColor25=renderObj7.renderer.materials[2].color;
			newColor25.a=newY;
			renderObj7.renderer.materials[2].color=newColor25;
		}
	}
	
	public virtual void  SetAnimation (){
		// Locomotion clips loop. One-shot clips use ClampForever and hold their last frame, so
		// AIRoutine's timers rather than clip ends decide when an action finishes, and Rewind is
		// needed to replay one.
		animation["Blank"].wrapMode=WrapMode.Loop;
		animation["Idle"].wrapMode=WrapMode.Loop;
		animation["Walk"].wrapMode=WrapMode.Loop;
		animation["Run"].wrapMode=WrapMode.Loop;
		animation["AttackHalberd"].wrapMode=WrapMode.ClampForever;
		animation["AttackHalberd3"].wrapMode=WrapMode.ClampForever;
		animation["AttackHalberd4"].wrapMode=WrapMode.ClampForever;
		animation["AttackHalberd5"].wrapMode=WrapMode.ClampForever;
		animation["AttackHalberd6"].wrapMode=WrapMode.ClampForever;
		animation["Backdash"].wrapMode=WrapMode.ClampForever;
		animation["Block"].wrapMode=WrapMode.ClampForever;
		animation["Fireshot"].wrapMode=WrapMode.ClampForever;
		animation["Die"].wrapMode=WrapMode.ClampForever;
		
		// Stopping first clears anything autoplayed, so Idle is the only clip running when the AI
		// starts.
		animation.Stop();
		animation.Play("Idle");
		animation["Idle"].speed=0.5f;
		// Walk's speed is overwritten each frame in Animate, where its sign follows the walking
		// direction.
		animation["Walk"].speed=0.7f;
		animation["Run"].speed=1;
		animation["AttackHalberd"].speed=0.6f;
		animation["AttackHalberd3"].speed=0.6f;
		animation["AttackHalberd4"].speed=0.6f;
		animation["AttackHalberd5"].speed=0.6f;
		animation["AttackHalberd6"].speed=0.6f;
		animation["Backdash"].speed=1;
		animation["Block"].speed=1;
		animation["Fireshot"].speed=0.42f;
		animation["Die"].speed=0.5f;
	}
	
	public virtual void Update (){
		// Needs an object tagged Player in the scene; the next line reads its transform every
		// frame.
		if (playerChar==null)
		{
			playerChar=GameObject.FindWithTag("Player");
		}
		
		playerPos=playerChar.transform.position;
		playerPos.y=this.transform.position.y;
		// AIRoutine runs before Animate, so the clip chosen always matches the state reached this
		// frame.
		AIRoutine();
		Animate();
		
		// Example: after a hit sets 10, subtracting 1.1 per 30-fps frame gives 0.1 after 9 frames
		// and -1.0 after 10; the next frame snaps it to 0, so hits register again about 11 frames
		// later.
		if (hurtTimer>0)
		{
			hurtTimer-=1.1f*Time.deltaTime*30;
		}
		else if (AIPhase!=-1&&attackPhase!=-1){
			hurtTimer=0;
		}
		
		// Runs once, because it sets attackPhase to -1, which fails this test afterwards; a
		// fade-in start also has attackPhase -1, so the enemy cannot die before it has appeared.
		if (hitPoints<=0&&attackPhase!=-1){
			// Needs an object named MalebolgiaClient; SendMessage passes ForceAchievement with the
			// argument 2 to the scripts on that object.
			var malefish=GameObject.Find("MalebolgiaClient").GetComponent("MalebolgiaClient");
			malefish.SendMessage("ForceAchievement",2);
			
			AIPhase=-1;
			attackPhase=-1;
			// Untags the root and every child, which clears the weapon tag on renderObj5 mid-swing
			// and stops other tag checks from matching any part of this enemy.
			var transformGroup=this.gameObject.GetComponentsInChildren(typeof(Transform));
			for (var i=0;  i<transformGroup.Length; i ++) 
			{
				(transformGroup[i] as Transform).gameObject.tag="Untagged";
			} 
			
			// Death cry: effectAudio gets a random volume of 0.1 to 0.2 and a low pitch of 0.5 to
			// 0.6.
			effectAudio.volume=Random.Range(0.1f,0.2f);
			effectAudio.pitch=Random.Range(0.5f,0.6f);
			effectAudio.clip=sfx_eligor1;
			effectAudio.Play();
		}
	}
	
	public virtual void  AIRoutine (){
		// Dying: AIPhase and attackPhase are both -1, and the body fades out over the next frames
		// until it is removed.
		if (AIPhase==-1&&attackPhase==-1)
		{
			if (eyes)
			{
				Destroy(eyes);
			}
			if (eyes2)
			{
				Destroy(eyes2);
			}
			Destroy(charController);
			// The renderObj5 piece is snapped to a fixed local pose for the death.
			renderObj5.transform.localPosition=new Vector3(-0.015f,0.12f,-0.025f);
			
			// Only renderObj1's first material decides when the fade ends; all others drop by the
			// same 0.01 per 30-fps frame (0.3 per second), so a fully opaque body vanishes in
			// about 3.3 seconds.
			if (renderObj1.renderer.materials[0].color.a>0)
			{
				// This value is clamped at 0, so the test above turns false exactly when it
				// reaches 0 and the removal branch runs on the next frame.
				var newA=Mathf.Max(0,renderObj1.renderer.materials[0].color.a-0.01f*Time.deltaTime*30);
				var newColor1=renderObj1.renderer.materials[0].color;
				newColor1.a=newA;
				renderObj1.renderer.materials[0].color=newColor1;
				var newB=renderObj1.renderer.materials[1].color.a-0.01f*Time.deltaTime*30;
				var newColor2=renderObj1.renderer.materials[1].color;
				newColor2.a=newB;
				renderObj1.renderer.materials[1].color=newColor2;
				var newC=renderObj1.renderer.materials[2].color.a-0.01f*Time.deltaTime*30;
				var newColor3=renderObj1.renderer.materials[2].color;
				newColor3.a=newC;
				renderObj1.renderer.materials[2].color=newColor3;
				var newD=renderObj1.renderer.materials[3].color.a-0.01f*Time.deltaTime*30;
				var newColor4=renderObj1.renderer.materials[3].color;
				newColor4.a=newD;
				renderObj1.renderer.materials[3].color=newColor4;
				var newE=renderObj1.renderer.materials[4].color.a-0.01f*Time.deltaTime*30;
				var newColor5=renderObj1.renderer.materials[4].color;
				newColor5.a=newE;
				renderObj1.renderer.materials[4].color=newColor5;
				var newF=renderObj1.renderer.materials[5].color.a-0.01f*Time.deltaTime*30;
				var newColor6=renderObj1.renderer.materials[5].color;
				newColor6.a=newF;
				renderObj1.renderer.materials[5].color=newColor6;
				
				var newG=renderObj2.renderer.materials[0].color.a-0.01f*Time.deltaTime*30;
				var newColor7=renderObj2.renderer.materials[0].color;
				newColor7.a=newG;
				renderObj2.renderer.materials[0].color=newColor7;
				var newH=renderObj2.renderer.materials[1].color.a-0.01f*Time.deltaTime*30;
				var newColor8=renderObj2.renderer.materials[1].color;
				newColor8.a=newH;
				renderObj2.renderer.materials[1].color=newColor8;
				
				var newI=renderObj3.renderer.materials[0].color.a-0.01f*Time.deltaTime*30;
				var newColor9=renderObj3.renderer.materials[0].color;
				newColor9.a=newI;
				renderObj3.renderer.materials[0].color=newColor9;
				var newJ=renderObj3.renderer.materials[1].color.a-0.01f*Time.deltaTime*30;
				var newColor10=renderObj3.renderer.materials[1].color;
				newColor10.a=newJ;
				renderObj3.renderer.materials[1].color=newColor10;
				var newK=renderObj3.renderer.materials[2].color.a-0.01f*Time.deltaTime*30;
				var newColor11=renderObj3.renderer.materials[2].color;
				newColor11.a=newK;
				renderObj3.renderer.materials[2].color=newColor11;
				
				var newL=renderObj4.renderer.materials[0].color.a-0.01f*Time.deltaTime*30;
				var newColor12=renderObj4.renderer.materials[0].color;
				newColor12.a=newL;
				renderObj4.renderer.materials[0].color=newColor12;
				var newM=renderObj4.renderer.materials[1].color.a-0.01f*Time.deltaTime*30;
				var newColor13=renderObj4.renderer.materials[1].color;
				newColor13.a=newM;
				renderObj4.renderer.materials[1].color=newColor13;
				var newN=renderObj4.renderer.materials[2].color.a-0.01f*Time.deltaTime*30;
				var newColor14=renderObj4.renderer.materials[2].color;
				newColor14.a=newN;
				renderObj4.renderer.materials[2].color=newColor14;
				
				var newO=renderObj5.renderer.materials[0].color.a-0.01f*Time.deltaTime*30;
				var newColor15=renderObj5.renderer.materials[0].color;
				newColor15.a=newO;
				renderObj5.renderer.materials[0].color=newColor15;
				var newP=renderObj5.renderer.materials[1].color.a-0.01f*Time.deltaTime*30;
				var newColor16=renderObj5.renderer.materials[1].color;
				newColor16.a=newP;
				renderObj5.renderer.materials[1].color=newColor16;
				var newQ=renderObj5.renderer.materials[2].color.a-0.01f*Time.deltaTime*30;
				var newColor17=renderObj5.renderer.materials[2].color;
				newColor17.a=newQ;
				renderObj5.renderer.materials[2].color=newColor17;
				var newR=renderObj5.renderer.materials[3].color.a-0.01f*Time.deltaTime*30;
				var newColor18=renderObj5.renderer.materials[3].color;
				newColor18.a=newR;
				renderObj5.renderer.materials[3].color=newColor18;
				
				var newS=renderObj6.renderer.materials[0].color.a-0.01f*Time.deltaTime*30;
				var newColor19=renderObj6.renderer.materials[0].color;
				newColor19.a=newS;
				renderObj6.renderer.materials[0].color=newColor19;
				var newT=renderObj6.renderer.materials[1].color.a-0.01f*Time.deltaTime*30;
				var newColor20=renderObj6.renderer.materials[1].color;
				newColor20.a=newT;
				renderObj6.renderer.materials[1].color=newColor20;
				var newU=renderObj6.renderer.materials[2].color.a-0.01f*Time.deltaTime*30;
				var newColor21=renderObj6.renderer.materials[2].color;
				newColor21.a=newU;
				renderObj6.renderer.materials[2].color=newColor21;
				var newV=renderObj6.renderer.materials[3].color.a-0.01f*Time.deltaTime*30;
				var newColor22=renderObj6.renderer.materials[3].color;
				newColor22.a=newV;
				renderObj6.renderer.materials[3].color=newColor22;
				
				var newW=renderObj7.renderer.materials[0].color.a-0.01f*Time.deltaTime*30;
				var newColor23=renderObj7.renderer.materials[0].color;
				newColor23.a=newW;
				renderObj7.renderer.materials[0].color=newColor23;
				var newX=renderObj7.renderer.materials[1].color.a-0.01f*Time.deltaTime*30;
				var newColor24=renderObj7.renderer.materials[1].color;
				newColor24.a=newX;
				renderObj7.renderer.materials[1].color=newColor24;
				var newY=renderObj7.renderer.materials[2].color.a-0.01f*Time.deltaTime*30;
				var newColor25=renderObj7.renderer.materials[2].color;
				newColor25.a=newY;
				renderObj7.renderer.materials[2].color=newColor25;
			}
			else
			{
				// Destroy is deferred to the end of the frame, so the following lines still run.
				// Needs a scrCrusader on the player and a parent object; the player's torchHealth
				// is set to 1 before the parent is removed.
				Destroy(this.gameObject);
				var scrPlayer=(scrCrusader)playerChar.GetComponent(typeof(scrCrusader));
				scrPlayer.torchHealth=1;
				Destroy(this.transform.parent.gameObject);
			}
		}
		
		if (AIPhase==0){
			// Fade-in state: alphas rise at the same rate the death fade uses, about 100 frames
			// from 0 to 1 at 30 fps.
			if (attackPhase==-1)
			{
				// Holding the cooldown at -10 makes OnTriggerEnter ignore every hit until the
				// enemy is fully visible.
				hurtTimer=-10;
				if (renderObj1.renderer.materials[0].color.a<1)
				{
					var newA=renderObj1.renderer.materials[0].color.a+0.01f*Time.deltaTime*30;
					var newColor1=renderObj1.renderer.materials[0].color;
					newColor1.a=newA;
					renderObj1.renderer.materials[0].color=newColor1;
					var newB=renderObj1.renderer.materials[1].color.a+0.01f*Time.deltaTime*30;
					var newColor2=renderObj1.renderer.materials[1].color;
					newColor2.a=newB;
					renderObj1.renderer.materials[1].color=newColor2;
					var newC=renderObj1.renderer.materials[2].color.a+0.01f*Time.deltaTime*30;
					var newColor3=renderObj1.renderer.materials[2].color;
					newColor3.a=newC;
					renderObj1.renderer.materials[2].color=newColor3;
					var newD=renderObj1.renderer.materials[3].color.a+0.01f*Time.deltaTime*30;
					var newColor4=renderObj1.renderer.materials[3].color;
					newColor4.a=newD;
					renderObj1.renderer.materials[3].color=newColor4;
					var newE=renderObj1.renderer.materials[4].color.a+0.01f*Time.deltaTime*30;
					var newColor5=renderObj1.renderer.materials[4].color;
					newColor5.a=newE;
					renderObj1.renderer.materials[4].color=newColor5;
					var newF=renderObj1.renderer.materials[5].color.a+0.01f*Time.deltaTime*30;
					var newColor6=renderObj1.renderer.materials[5].color;
					newColor6.a=newF;
					renderObj1.renderer.materials[5].color=newColor6;
					
					var newG=renderObj2.renderer.materials[0].color.a+0.01f*Time.deltaTime*30;
					var newColor7=renderObj2.renderer.materials[0].color;
					newColor7.a=newG;
					renderObj2.renderer.materials[0].color=newColor7;
					var newH=renderObj2.renderer.materials[1].color.a+0.01f*Time.deltaTime*30;
					var newColor8=renderObj2.renderer.materials[1].color;
					newColor8.a=newH;
					renderObj2.renderer.materials[1].color=newColor8;
					
					var newI=renderObj3.renderer.materials[0].color.a+0.01f*Time.deltaTime*30;
					var newColor9=renderObj3.renderer.materials[0].color;
					newColor9.a=newI;
					renderObj3.renderer.materials[0].color=newColor9;
					var newJ=renderObj3.renderer.materials[1].color.a+0.01f*Time.deltaTime*30;
					var newColor10=renderObj3.renderer.materials[1].color;
					newColor10.a=newJ;
					renderObj3.renderer.materials[1].color=newColor10;
					var newK=renderObj3.renderer.materials[2].color.a+0.01f*Time.deltaTime*30;
					var newColor11=renderObj3.renderer.materials[2].color;
					newColor11.a=newK;
					renderObj3.renderer.materials[2].color=newColor11;
					
					var newL=renderObj4.renderer.materials[0].color.a+0.01f*Time.deltaTime*30;
					var newColor12=renderObj4.renderer.materials[0].color;
					newColor12.a=newL;
					renderObj4.renderer.materials[0].color=newColor12;
					var newM=renderObj4.renderer.materials[1].color.a+0.01f*Time.deltaTime*30;
					var newColor13=renderObj4.renderer.materials[1].color;
					newColor13.a=newM;
					renderObj4.renderer.materials[1].color=newColor13;
					var newN=renderObj4.renderer.materials[2].color.a+0.01f*Time.deltaTime*30;
					var newColor14=renderObj4.renderer.materials[2].color;
					newColor14.a=newN;
					renderObj4.renderer.materials[2].color=newColor14;
					
					var newO=renderObj5.renderer.materials[0].color.a+0.01f*Time.deltaTime*30;
					var newColor15=renderObj5.renderer.materials[0].color;
					newColor15.a=newO;
					renderObj5.renderer.materials[0].color=newColor15;
					var newP=renderObj5.renderer.materials[1].color.a+0.01f*Time.deltaTime*30;
					var newColor16=renderObj5.renderer.materials[1].color;
					newColor16.a=newP;
					renderObj5.renderer.materials[1].color=newColor16;
					var newQ=renderObj5.renderer.materials[2].color.a+0.01f*Time.deltaTime*30;
					var newColor17=renderObj5.renderer.materials[2].color;
					newColor17.a=newQ;
					renderObj5.renderer.materials[2].color=newColor17;
					var newR=renderObj5.renderer.materials[3].color.a+0.01f*Time.deltaTime*30;
					var newColor18=renderObj5.renderer.materials[3].color;
					newColor18.a=newR;
					renderObj5.renderer.materials[3].color=newColor18;
					
					var newS=renderObj6.renderer.materials[0].color.a+0.01f*Time.deltaTime*30;
					var newColor19=renderObj6.renderer.materials[0].color;
					newColor19.a=newS;
					renderObj6.renderer.materials[0].color=newColor19;
					var newT=renderObj6.renderer.materials[1].color.a+0.01f*Time.deltaTime*30;
					var newColor20=renderObj6.renderer.materials[1].color;
					newColor20.a=newT;
					renderObj6.renderer.materials[1].color=newColor20;
					var newU=renderObj6.renderer.materials[2].color.a+0.01f*Time.deltaTime*30;
					var newColor21=renderObj6.renderer.materials[2].color;
					newColor21.a=newU;
					renderObj6.renderer.materials[2].color=newColor21;
					var newV=renderObj6.renderer.materials[3].color.a+0.01f*Time.deltaTime*30;
					var newColor22=renderObj6.renderer.materials[3].color;
					newColor22.a=newV;
					renderObj6.renderer.materials[3].color=newColor22;
					
					var newW=renderObj7.renderer.materials[0].color.a+0.01f*Time.deltaTime*30;
					var newColor23=renderObj7.renderer.materials[0].color;
					newColor23.a=newW;
					renderObj7.renderer.materials[0].color=newColor23;
					var newX=renderObj7.renderer.materials[1].color.a+0.01f*Time.deltaTime*30;
					var newColor24=renderObj7.renderer.materials[1].color;
					newColor24.a=newX;
					renderObj7.renderer.materials[1].color=newColor24;
					var newY=renderObj7.renderer.materials[2].color.a+0.01f*Time.deltaTime*30;
					var newColor25=renderObj7.renderer.materials[2].color;
					newColor25.a=newY;
					renderObj7.renderer.materials[2].color=newColor25;
				}
				else
				{
					// Fade-in done: the enemy starts idling with a short 10-unit wait and aims
					// straight ahead.
					attackTimer=10;
					attackPhase=0;
					AIPhase=0;
					targetPos=this.transform.position+(this.transform.rotation*new Vector3(0,0,0.1f));
					return;
				}
			}
			
			// Idle: stands still and turns toward the player; moveDir has no z here, so Move only
			// applies gravity.
			if (attackPhase==0){
				targetPos=Vector3.Lerp(targetPos,playerPos,Time.deltaTime*2);
				targetPos.y=this.transform.position.y;
				this.transform.LookAt(targetPos);
				
				moveDir.x=0;		moveDir.z=0;
				moveSpeed=0.01f;
				
				// moveDir.y gains 0.05 of downward speed on each airborne frame without delta-time
				// scaling, and resets on the ground so grounded movement is not pulled down.
				if (charController.isGrounded==false){		moveDir.y-=0.05f;	}
				else {		moveDir.y=0;	}
				charController.Move(this.transform.TransformDirection(moveDir)*moveSpeed*Time.deltaTime*30);
				
				// At 0.8 per 30-fps frame, the 10 units set on entry run out in about 12.5 frames.
				attackTimer-=0.8f*Time.deltaTime*30;
				
				if (Vector3.Distance(this.transform.position,playerPos)<1.6f&&attackTimer<0)
				{
					// Random.Range with float bounds: floor gives 0, 1 or 2 each with chance 1/3.5
					// (about 29%) and 3 with 0.5/3.5 (about 14%), choosing AttackHalberd,
					// AttackHalberd3, Fireshot or a backdash.
					var modRand3=Mathf.Floor(Random.Range(0.0f,3.5f));
					
					if (modRand3==0)
					{
						AIPhase=1;
						attackPhase=0;
						attackTimer=40;
						this.animation.Rewind("AttackHalberd");
						return;
					}
					else if (modRand3==1)
					{
						AIPhase=1;
						attackPhase=1;
						attackTimer=40;
						this.animation.Rewind("AttackHalberd3");
						return;
					}
					else if (modRand3==2)
					{
						AIPhase=1;
						attackPhase=5;
						attackTimer=40;
						this.animation.Rewind("Fireshot");
						Sparkle();
						return;
					}
					else if (modRand3==3&&Vector3.Distance(this.transform.position,playerPos)<1.1f)
					{
						Backdash();
						return;
					}
					else
					{
						attackTimer=10;
					}
				}
				// Between 1 and 1.4 the enemy keeps idling. Closer than 1 or farther than 1.4 it
				// switches to walking, and the walk state then backs off, advances or starts
				// running.
				if (Vector3.Distance(this.transform.position,playerPos)<1)
				{
					attackPhase=1;
					attackTimer=10;
					return;
				}
				else if (Vector3.Distance(this.transform.position,playerPos)>1.4f)
				{
					attackPhase=1;
					attackTimer=10;	
					return;
				}
				else if (Vector3.Distance(this.transform.position,playerPos)>1.7f)
				{
					attackPhase=2;
					attackTimer=10;	
					return;
				}
			}
			
			// Walk: turns toward the player and steps forward at 0.02, or back away when near.
			if (attackPhase==1){
				targetPos=Vector3.Lerp(targetPos,playerPos,Time.deltaTime*2);
				targetPos.y=this.transform.position.y;
				this.transform.LookAt(targetPos);
				
				moveDir.x=0;		moveDir.z=1;
				// At 1.1 or closer it backs away at 1.2 times the forward speed; Animate plays
				// Walk in reverse for negative z.
				if (Vector3.Distance(this.transform.position,playerPos)<=1.1f)
				{
					moveDir.z=-1.2f;
				}
				moveSpeed=0.02f;
				
				if (charController.isGrounded==false){		moveDir.y-=0.05f;	}
				else {		moveDir.y=0;	}
				charController.Move(this.transform.TransformDirection(moveDir)*moveSpeed*Time.deltaTime*30);
				
				// Between 1.1 and 1.3 the enemy settles into idle; beyond 1.7 it starts running.
				if (Vector3.Distance(this.transform.position,playerPos)<1.3f&&Vector3.Distance(this.transform.position,playerPos)>1.1f){
					attackPhase=0;
					attackTimer=10;
					return;
				}
				else if (Vector3.Distance(this.transform.position,playerPos)>1.7f){
					attackPhase=2;
					attackTimer=10;
					return;
				}
				else
				{
					attackTimer-=1*Time.deltaTime*30;
					// Farther than 1.7 already left this state above, so the lunge window here is
					// effectively 1.4 to 1.7. With int bounds Random.Range(0,2) returns 0 or 1, so
					// half the rolls start the AttackHalberd4 lunge and the rest wait 10 more
					// units.
					if (Vector3.Distance(this.transform.position,playerPos)>1.4f&&Vector3.Distance(this.transform.position,playerPos)<1.8f&&attackTimer<0)
					{
						var modRand6=Mathf.Floor(Random.Range(0,2));
						if (modRand6==0)
						{
							AIPhase=1;
							attackPhase=4;
							attackTimer=40;
							this.animation.Rewind("AttackHalberd4");
							return;
						}
						else
						{
							attackTimer=10;
						}
					}
				}
			}
			
			// Run: same chase at 0.06, three times the walk speed.
			if (attackPhase==2){
				targetPos=Vector3.Lerp(targetPos,playerPos,Time.deltaTime*2);
				targetPos.y=this.transform.position.y;
				this.transform.LookAt(targetPos);
				
				moveDir.x=0;		moveDir.z=1;
				moveSpeed=0.06f;
				
				if (charController.isGrounded==false){		moveDir.y-=0.05f;	}
				else {		moveDir.y=0;	}
				charController.Move(this.transform.TransformDirection(moveDir)*moveSpeed*Time.deltaTime*30);
				
				
				// Under 0.8 the run drops back to walking, whose own checks then back off or
				// settle into idle.
				if (Vector3.Distance(this.transform.position,playerPos)<0.8f){
					attackPhase=1;
					attackTimer=10;
					return;
				}
				else
				{
					attackTimer-=1*Time.deltaTime*30;
					// The run keeps going until 0.8, so here the full 1.4 to 1.8 lunge window
					// applies, with the same 50% roll.
					if (Vector3.Distance(this.transform.position,playerPos)>1.4f&&Vector3.Distance(this.transform.position,playerPos)<1.8f&&attackTimer<0)
					{
						var modRand5=Mathf.Floor(Random.Range(0,2));
						if (modRand5==0)
						{
							AIPhase=1;
							attackPhase=4;
							attackTimer=40;
							this.animation.Rewind("AttackHalberd4");
							return;
						}
						else
						{
							attackTimer=10;
						}
					}
				}
			}
			
			// Backdash, entered only through Backdash() with 20 units on the timer; it turns at
			// half the usual rate.
			if (attackPhase==3){
				targetPos=Vector3.Lerp(targetPos,playerPos,Time.deltaTime*1);
				targetPos.y=this.transform.position.y;
				this.transform.LookAt(targetPos);
				
				moveDir.x=0;
				// Timeline: from 20 to 15 it only turns; from 15 z eases toward -2; below 3 it
				// eases to a stop. At -2 and speed 0.05 it slides back about 0.1 units per 30-fps
				// frame.
				if (attackTimer<15)
				{
					moveDir.z=Mathf.Lerp(moveDir.z,-2,Time.deltaTime*5);
				}
				if (attackTimer<3)
				{
					moveDir.z=Mathf.Lerp(moveDir.z,0,Time.deltaTime*7);
				}
				moveSpeed=0.05f;
				if (charController.isGrounded==false){		moveDir.y-=0.05f;	}
				else {		moveDir.y=0;	}
				charController.Move(this.transform.TransformDirection(moveDir)*moveSpeed*Time.deltaTime*30);
				
				
				attackTimer-=1*Time.deltaTime*30;
				if (attackTimer<0)
				{
					attackTimer=10;
					attackPhase=0;
					AIPhase=0;
					targetPos=this.transform.position+(this.transform.rotation*new Vector3(0,0,0.1f));
					return;
				}
				else if (attackTimer<5&&attackTimer>3)
				{
					PlayStepSound();
					attackTimer=3;
				}	
			}
			
			// Block, entered only through Block(): stands still for 15 units, then an int
			// Random.Range(0,3) gives a 1-in-3 backdash; otherwise the enemy returns to idle.
			if (attackPhase==4){
				targetPos=Vector3.Lerp(targetPos,playerPos,Time.deltaTime*1);
				targetPos.y=this.transform.position.y;
				this.transform.LookAt(targetPos);
				
				moveDir.x=0;		moveDir.z=0;
				moveSpeed=0.06f;
				
				if (charController.isGrounded==false){		moveDir.y-=0.05f;	}
				else {		moveDir.y=0;	}
				charController.Move(this.transform.TransformDirection(moveDir)*moveSpeed*Time.deltaTime*30);
				
				attackTimer-=1*Time.deltaTime*30;
				if (attackTimer<0)
				{
					var modRand4=Mathf.Floor(Random.Range(0,3));
					if (modRand4==0)
					{
						Backdash();
						return;
					}
					attackTimer=10;
					attackPhase=0;
					AIPhase=0;
					targetPos=this.transform.position+(this.transform.rotation*new Vector3(0,0,0.1f));
					return;
				}
			}
		}
		
		// Attacks all start at 40 and share a timeline: turn while above 20, weapon tag on
		// renderObj5 while the timer is under 25 (30 for the lunge) but at least 15, swish once
		// near 18, step once near 13. Each event pins the timer to its window's lower edge so it
		// fires once; a 2-unit window is missed only if one frame subtracts 2 or more, around 15
		// fps.
		if (AIPhase==1)
		{
			// AttackHalberd: steps forward at 1.5 between 25 and 15 and recovers until the timer
			// drops below 0.
			if (attackPhase==0){
				moveDir.x=0;
				if (attackTimer<25)
				{
					moveDir.z=1.5f;
				}
				if (attackTimer<15)
				{
					moveDir.z=0;
				}
				moveSpeed=0.03f;
				
				if (attackTimer>20)
				{
					targetPos=Vector3.Lerp(targetPos,playerPos,Time.deltaTime*3);
					targetPos.y=this.transform.position.y;
					this.transform.LookAt(targetPos);
				}
				
				if (charController.isGrounded==false){		moveDir.y-=0.05f;	}
				else {		moveDir.y=0;	}
				charController.Move(this.transform.TransformDirection(moveDir)*moveSpeed*Time.deltaTime*30);
				
				attackTimer-=1*Time.deltaTime*30;
				if (attackTimer<25)
				{
					renderObj5.tag="weapon";
				}
				if (attackTimer<15)
				{
					renderObj5.tag="Untagged";
				}
				if (attackTimer<20&&attackTimer>18)
				{
					effectAudio.volume=0.3f;
					effectAudio.pitch=0.7f;
					effectAudio.clip=sfx_swish2;
					effectAudio.Play();
					attackTimer=18;
				}
				// Late in the swing with the player close, there is a 2/7 chance to backdash
				// (floor of 0 to 3.5 equals 0). Otherwise the timer jumps to 4, which skips the
				// rest of the recovery.
				if (attackTimer<7&&attackTimer>4&&Vector3.Distance(this.transform.position,playerPos)<1.2f)
				{
					var modRand7=Mathf.Floor(Random.Range(0,3.5f));
					if (modRand7==0)
					{
						Backdash();
						return;
					}
					else
					{
						attackTimer=4;
					}
				}
				if (attackTimer<0)
				{
					attackTimer=10;
					attackPhase=0;
					AIPhase=0;
					targetPos=this.transform.position+(this.transform.rotation*new Vector3(0,0,0.1f));
					return;
				}
				if (attackTimer<15&&attackTimer>13){
					PlayStepSound();
					attackTimer=13;
				}
			}
			// AttackHalberd3 can chain into AttackHalberd5 while the timer passes 10 to 8 with the
			// player nearer than 1.3.
			if (attackPhase==1){
				moveDir.x=0;
				if (attackTimer<25)
				{
					moveDir.z=1;
				}
				if (attackTimer<15)
				{
					moveDir.z=0;
				}
				moveSpeed=0.03f;
				
				if (attackTimer>20)
				{
					targetPos=Vector3.Lerp(targetPos,playerPos,Time.deltaTime*3);
					targetPos.y=this.transform.position.y;
					this.transform.LookAt(targetPos);
				}
				
				if (charController.isGrounded==false){		moveDir.y-=0.05f;	}
				else {		moveDir.y=0;	}
				charController.Move(this.transform.TransformDirection(moveDir)*moveSpeed*Time.deltaTime*30);
				
				attackTimer-=1*Time.deltaTime*30;
				if (attackTimer<25)
				{
					renderObj5.tag="weapon";
				}
				if (attackTimer<15)
				{
					renderObj5.tag="Untagged";
				}
				if (attackTimer<20&&attackTimer>18)
				{
					effectAudio.volume=0.3f;
					effectAudio.pitch=0.8f;
					effectAudio.clip=sfx_swish2;
					effectAudio.Play();
					attackTimer=18;
				}
				if (attackTimer<10&&attackTimer>8&&Vector3.Distance(this.transform.position,playerPos)<1.3f)
				{
					// With float bounds, floor is 0 when the draw is under 1, a chance of 1/1.4
					// (about 71%). Otherwise 1 in 3 backdashes, and the rest set 5, which meets
					// the exit test below on this same frame.
					var modRand8=Mathf.Floor(Random.Range(0,1.4f));
					if (modRand8==0)
					{
						AIPhase=1;
						attackPhase=2;
						attackTimer=40;
						this.animation.Rewind("AttackHalberd5");
						return;
					}
					else
					{
						var modRand9=Mathf.Floor(Random.Range(0,3));
						if (modRand9==0)
						{
							Backdash();
							return;
						}
						attackTimer=5;
					}
				}
				// This attack ends at 6 rather than 0, shortening its recovery.
				if (attackTimer<6)
				{
					attackTimer=10;
					attackPhase=0;
					AIPhase=0;
					targetPos=this.transform.position+(this.transform.rotation*new Vector3(0,0,0.1f));
					return;
				}
				if (attackTimer<15&&attackTimer>13){
					PlayStepSound();
					attackTimer=13;
				}
			}
			// AttackHalberd5: same timeline, odds and cut-short exit as AttackHalberd3, chaining
			// into AttackHalberd6.
			if (attackPhase==2){
				moveDir.x=0;
				if (attackTimer<25)
				{
					moveDir.z=1;
				}
				if (attackTimer<15)
				{
					moveDir.z=0;
				}
				moveSpeed=0.03f;
				
				if (attackTimer>20)
				{
					targetPos=Vector3.Lerp(targetPos,playerPos,Time.deltaTime*3);
					targetPos.y=this.transform.position.y;
					this.transform.LookAt(targetPos);
				}
				
				if (charController.isGrounded==false){		moveDir.y-=0.05f;	}
				else {		moveDir.y=0;	}
				charController.Move(this.transform.TransformDirection(moveDir)*moveSpeed*Time.deltaTime*30);
				
				attackTimer-=1*Time.deltaTime*30;
				if (attackTimer<25)
				{
					renderObj5.tag="weapon";
				}
				if (attackTimer<15)
				{
					renderObj5.tag="Untagged";
				}
				if (attackTimer<20&&attackTimer>18)
				{
					effectAudio.volume=0.3f;
					effectAudio.pitch=0.8f;
					effectAudio.clip=sfx_swish2;
					effectAudio.Play();
					attackTimer=18;
				}
				if (attackTimer<10&&attackTimer>8&&Vector3.Distance(this.transform.position,playerPos)<1.3f)
				{
					var modRand10=Mathf.Floor(Random.Range(0,1.4f));
					if (modRand10==0)
					{
						AIPhase=1;
						attackPhase=3;
						attackTimer=40;
						this.animation.Rewind("AttackHalberd6");
						return;
					}
					else
					{
						var modRand11=Mathf.Floor(Random.Range(0,3));
						if (modRand11==0)
						{
							Backdash();
							return;
						}
						attackTimer=5;
					}
				}
				if (attackTimer<6)
				{
					attackTimer=10;
					attackPhase=0;
					AIPhase=0;
					targetPos=this.transform.position+(this.transform.rotation*new Vector3(0,0,0.1f));
					return;
				}
				if (attackTimer<15&&attackTimer>13){
					PlayStepSound();
					attackTimer=13;
				}
			}
			// AttackHalberd6 ends the combo with no chain and finishes once the timer drops below
			// 3.
			if (attackPhase==3){
				moveDir.x=0;
				if (attackTimer<25)
				{
					moveDir.z=1;
				}
				if (attackTimer<15)
				{
					moveDir.z=0;
				}
				moveSpeed=0.03f;
				
				if (attackTimer>20)
				{
					targetPos=Vector3.Lerp(targetPos,playerPos,Time.deltaTime*3);
					targetPos.y=this.transform.position.y;
					this.transform.LookAt(targetPos);
				}
				
				if (charController.isGrounded==false){		moveDir.y-=0.05f;	}
				else {		moveDir.y=0;	}
				charController.Move(this.transform.TransformDirection(moveDir)*moveSpeed*Time.deltaTime*30);
				
				attackTimer-=1*Time.deltaTime*30;
				if (attackTimer<25)
				{
					renderObj5.tag="weapon";
				}
				if (attackTimer<15)
				{
					renderObj5.tag="Untagged";
				}
				if (attackTimer<20&&attackTimer>18)
				{
					effectAudio.volume=0.3f;
					effectAudio.pitch=0.8f;
					effectAudio.clip=sfx_swish2;
					effectAudio.Play();
					attackTimer=18;
				}
				if (attackTimer<3)
				{
					attackTimer=10;
					attackPhase=0;
					AIPhase=0;
					targetPos=this.transform.position+(this.transform.rotation*new Vector3(0,0,0.1f));
					return;
				}
				if (attackTimer<15&&attackTimer>13){
					PlayStepSound();
					attackTimer=13;
				}
			}
			// AttackHalberd4 lunge, entered from walking or running at range.
			if (attackPhase==4){
				// An exact float test works here because the timer is set to exactly 40 on entry
				// and only lowered later in this block, so the cry plays on the first frame only.
				if (attackTimer==40)
				{
					effectAudio.volume=Random.Range(0.15f,0.2f);
					effectAudio.pitch=Random.Range(0.7f,0.8f);
					effectAudio.clip=sfx_eligor1;
					effectAudio.Play();
				}
				
				moveDir.x=0;
				// From 35 to 15 it drives forward at 2.5; at speed 0.03 that is 0.075 units per
				// 30-fps frame for 20 frames, about 1.5 units of lunge.
				if (attackTimer<35)
				{
					moveDir.z=2.5f;
				}
				if (attackTimer<15)
				{
					moveDir.z=0;
				}
				moveSpeed=0.03f;
				
				if (attackTimer>20)
				{
					targetPos=Vector3.Lerp(targetPos,playerPos,Time.deltaTime*3);
					targetPos.y=this.transform.position.y;
					this.transform.LookAt(targetPos);
				}
				
				if (charController.isGrounded==false){		moveDir.y-=0.05f;	}
				else {		moveDir.y=0;	}
				charController.Move(this.transform.TransformDirection(moveDir)*moveSpeed*Time.deltaTime*30);
				
				attackTimer-=1*Time.deltaTime*30;
				if (attackTimer<30)
				{
					renderObj5.tag="weapon";
				}
				if (attackTimer<15)
				{
					renderObj5.tag="Untagged";
				}
				if (attackTimer<20&&attackTimer>18)
				{
					effectAudio.volume=0.3f;
					effectAudio.pitch=0.7f;
					effectAudio.clip=sfx_swish2;
					effectAudio.Play();
					attackTimer=18;
				}
				
				// Recovery runs 3 units past zero, 43 units in all.
				if (attackTimer<-3)
				{
					attackTimer=10;
					attackPhase=0;
					AIPhase=0;
					targetPos=this.transform.position+(this.transform.rotation*new Vector3(0,0,0.1f));
					return;
				}
				if (attackTimer<15&&attackTimer>13){
					PlayStepSound();
					attackTimer=13;
				}
			}
			// Fireshot: stays in place, roars on the first frame and fires one projectile.
			if (attackPhase==5){
				if (attackTimer==40)
				{
					effectAudio.volume=Random.Range(0.15f,0.2f);
					effectAudio.pitch=Random.Range(0.7f,0.8f);
					effectAudio.clip=sfx_eligor1;
					effectAudio.Play();
				}
				moveDir.x=0;
				moveDir.z=0;
				
				moveSpeed=0.03f;
				
				// Aim tracks the player only while the timer is above 25, so the shot follows the
				// facing locked just before it.
				if (attackTimer>25)
				{
					targetPos=Vector3.Lerp(targetPos,playerPos,Time.deltaTime*3);
					targetPos.y=this.transform.position.y;
					this.transform.LookAt(targetPos);
				}
				
				if (charController.isGrounded==false){		moveDir.y-=0.05f;	}
				else {		moveDir.y=0;	}
				charController.Move(this.transform.TransformDirection(moveDir)*moveSpeed*Time.deltaTime*30);
				
				// Spawns once as the timer passes 24 to 22, at renderObj7's position with the
				// body's rotation; pinning it to 22 prevents a second shot.
				if (attackTimer<24&&attackTimer>22)
				{
					attackTimer=22;
					Instantiate(fireShot1,renderObj7.transform.position,this.transform.rotation);
				}
				// The slower 0.7 rate stretches 40 units to about 57 frames, nearly 1.9 seconds at
				// 30 fps.
				attackTimer-=0.7f*Time.deltaTime*30;
				
				if (attackTimer<0)
				{
					attackTimer=10;
					attackPhase=0;
					AIPhase=0;
					targetPos=this.transform.position+(this.transform.rotation*new Vector3(0,0,0.1f));
				}
			}
		}
	}
	
	/// <summary>
	/// Can interrupt any state. Clearing the weapon tag keeps an interrupted swing from counting as
	/// an active weapon; the timer of 20 drives the backdash block in AIRoutine.
	/// </summary>
	public virtual void  Backdash (){
		AIPhase=0;
		attackPhase=3;
		attackTimer=20;
		this.animation.Rewind("Backdash");
		
		renderObj5.tag="Untagged";
	}
	
	/// <summary>
	/// State changes immediately, so Animate shows Block from the next frame; 0.05 seconds later a
	/// strike effect appears 0.25 in front and 0.05 below, parented so it moves with the body.
	/// </summary>
	public virtual IEnumerator  Block (){
		AIPhase=0;
		attackPhase=4;
		attackTimer=15;
		yield return new WaitForSeconds (0.05f);
		var createPos=transform.position+(transform.rotation*(new Vector3(0,-0.05f,0.25f)));
		var newParticle=(GameObject)Instantiate(blockStrike1,createPos,transform.rotation);
		newParticle.transform.parent = transform;
	}
	
	public virtual void  PlayStepSound (){
		
		// Grounded steps get louder with moveSpeed: for a backdash at 0.05 the volume is
		// (0.1+0.75)*0.7 = 0.595. Attack steps use a fixed 0.4 and a footprint placed further
		// forward; a dying enemy plays nothing.
		if (AIPhase==0)
		{
			stepAudio.pitch=Random.Range(0.2f,0.4f);
			stepAudio.volume=(0.1f+moveSpeed*15)*0.7f;
			stepAudio.Play();
			Instantiate(snowStep,this.transform.position+(this.transform.rotation*new Vector3(0,-0.58f,0.05f)),this.transform.rotation);
		}
		if (AIPhase==1)
		{
			stepAudio.pitch=Random.Range(0.2f,0.4f);
			stepAudio.volume=0.4f;
			stepAudio.Play();
			Instantiate(snowStep,this.transform.position+(this.transform.rotation*new Vector3(0,-0.58f,0.15f)),this.transform.rotation);
		}
	}
	
	public virtual void  Sparkle (){
		// GetComponentsInChildren includes eyes itself, so the root also gets a sparkle if it
		// holds a ParticleSystem; each sparkle is parented so it follows its emitter.
		var transformGroup=eyes.GetComponentsInChildren(typeof(Transform));
		for (var i=0;  i<transformGroup.Length; i ++) 
		{
			if ((transformGroup[i] as Transform).GetComponent(typeof(ParticleSystem)))
			{
				var eyesparkle=(GameObject)Instantiate(glowEyeSparkle1,(transformGroup[i] as Transform).position,(transformGroup[i] as Transform).rotation);
				eyesparkle.transform.parent = (transformGroup[i] as Transform);
			}
		} 
		var transformGroup2=eyes2.GetComponentsInChildren(typeof(Transform));
		for (var j=0;  j<transformGroup2.Length; j ++) 
		{
			if ((transformGroup2[j] as Transform).GetComponent(typeof(ParticleSystem)))
			{
				var eyesparkle2=(GameObject)Instantiate(glowEyeSparkle1,(transformGroup2[j] as Transform).position,(transformGroup2[j] as Transform).rotation);
				eyesparkle2.transform.parent = (transformGroup2[j] as Transform);
			}
		}
	}
	
	/// <summary>
	/// Maps each state pair to one clip and cross-fades every frame; repeating a CrossFade to the
	/// clip already playing leaves it running.
	/// </summary>
	public virtual void  Animate (){
		if (AIPhase==-1&&attackPhase==-1)
		{
			this.animation.CrossFade("Die");
		}
		if (AIPhase==0){
			if (attackPhase == 0){
				this.animation.CrossFade("Idle");
			}
			else if (attackPhase == 1){
				// Mathf.Sign gives -1 while backing away, so the walk clip plays in reverse at the
				// same 0.7 rate.
				animation["Walk"].speed=Mathf.Sign(moveDir.z)*0.7f;
				this.animation.CrossFade("Walk");
			}
			else if (attackPhase == 2){
				this.animation.CrossFade("Run");
			}
			else if (attackPhase == 3){
				this.animation.CrossFade("Backdash");
			}
			else if (attackPhase == 4){
				// Block uses a fixed 0.1-second fade so the guard pose appears quickly.
				this.animation.CrossFade("Block",0.1f);
			}
		}
		if (AIPhase==1){
			if (attackPhase == 0){
				this.animation.CrossFade("AttackHalberd");
			}
			else if (attackPhase == 1){
				this.animation.CrossFade("AttackHalberd3");
			}
			else if (attackPhase == 2){
				this.animation.CrossFade("AttackHalberd5");
			}
			else if (attackPhase == 3){
				this.animation.CrossFade("AttackHalberd6");
			}
			else if (attackPhase == 4){
				this.animation.CrossFade("AttackHalberd4");
			}
			else if (attackPhase == 5){
				this.animation.CrossFade("Fireshot");
			}
		}
	}
	
	/// <summary>
	/// Handles hits from the player's halberd and torch; several hits arriving while the cooldown
	/// runs are ignored.
	/// </summary>
	public virtual void  OnTriggerEnter ( Collider other  ){
		// Only a collider tagged weapon and named aHalberd1 counts, and only while the cooldown is
		// exactly 0 and the enemy is not dying.
		if (other.tag=="weapon"&&other.gameObject.name=="aHalberd1"&&hurtTimer==0&&AIPhase!=-1)
		{
			// Blocks only happen while AIPhase is 0, so an enemy mid-attack always takes the hit.
			// An int Random.Range(0,6) gives a flat 1-in-6 block.
			if (AIPhase==0&&Mathf.Floor(Random.Range(0,6))==0)
			{
				StartCoroutine(Block());
				hurtTimer=15;
				return;
			}
			// A walking enemy that is backing away blocks half of the remaining hits.
			if (AIPhase==0&&Mathf.Floor(Random.Range(0,2))==0&&attackPhase==1&&moveDir.z<0)
			{
				StartCoroutine(Block());
				hurtTimer=15;
				return;
			}
			else if (AIPhase==0&&Mathf.Floor(Random.Range(0,2.5f))==0)
			{
				var scrPlayer=(scrCrusader)playerChar.GetComponent(typeof(scrCrusader));
				if (scrPlayer.weaponEquip == 2 || scrPlayer.weaponEquip == 2.3f)
				{
					StartCoroutine(Block());
					hurtTimer=15;
					return;
				}
			}
			// Damage is looked up by exact weaponEquip value and scaled by powMod; any other value
			// deals no damage, though the cooldown and hit effect below still apply.
			var crusader=(scrCrusader)playerChar.GetComponent(typeof(scrCrusader));
			var powMod=crusader.powMod;
			if (crusader.weaponEquip==2)		hitPoints-=110*powMod;
			if (crusader.weaponEquip==2.2f)	hitPoints-=70*powMod;
			if (crusader.weaponEquip==2.3f)	hitPoints-=110*powMod;
			if (crusader.weaponEquip==2.4f)	hitPoints-=70*powMod;
			if (crusader.weaponEquip==2.5f)	hitPoints-=90*powMod;
			
			hurtTimer=10;
			// The hit effect is parented to the weapon and placed 0.05 up its local axis, so it
			// travels with the weapon.
			var hitParticle=(GameObject)Instantiate(enemyHit1Prefab,other.transform.position,other.transform.rotation);
			hitParticle.transform.parent = other.transform;
			hitParticle.transform.localPosition=new Vector3(0,0.05f,0);
		}
		// Torch hits always deal a flat 10 and cannot be blocked.
		if (other.tag=="attackTorch"&&hurtTimer==0&&AIPhase!=-1)
		{
			// Ignored during a backdash, so a torch cannot chain backdashes or damage the enemy
			// while it retreats.
			if (AIPhase!=0||attackPhase!=3)
			{
				// Backdashes only when a line one unit behind its facing hits nothing; the damage
				// below applies either way.
				if (!Physics.Linecast(this.transform.position,this.transform.position+(this.transform.rotation*new Vector3(0,0,-1))))
				Backdash();
				
				hitPoints-=10;
				hurtTimer=10;
				var hitParticle=(GameObject)Instantiate(enemyHitFire1Prefab,other.transform.position,other.transform.rotation);
				hitParticle.transform.parent = other.transform;
				hitParticle.transform.localPosition=new Vector3(0,0.1f,0);
			}
		}
	}
}
