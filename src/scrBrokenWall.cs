/// <summary>
/// A breakable wall that swaps its intact model for a broken one once its hit points run out.
/// OnTriggerEnter takes damage from the player's halberd according to the weapon value on the
/// player's scrCrusader, gated by hurtTimer so one swing counts once. Update counts that timer down
/// and performs the break. AIPhase -1 marks the wall as broken and blocks further hits and repeat
/// breaks. BreakWall and DestroyWall let other scripts add dust or swap the models directly.
/// </summary>
[System.Serializable]
public class scrBrokenWall : UnityEngine.MonoBehaviour {
public int AIPhase;
public int attackPhase;
public float attackTimer;
public UnityEngine.GameObject playerChar;
public float hitPoints;
public float hurtTimer;
public UnityEngine.GameObject rendObj;
public UnityEngine.GameObject rendObj2;
public UnityEngine.GameObject enemyHit1Prefab;
public UnityEngine.GameObject dustStrike;
public virtual void Update () {
    if (playerChar == null) {
        playerChar = ((UnityEngine.GameObject)(UnityEngine.GameObject.FindWithTag("Player")));
    }
    if (hurtTimer > 0) {
        // Drops 36 per second (1.2 × 30 × deltaTime), so the 10 set on each hit lasts about 0.28
        // seconds.
        hurtTimer -= (1.2F * UnityEngine.Time.deltaTime * 30);
    }
    else {
        // The countdown overshoots below zero, so it is snapped back to exactly 0; OnTriggerEnter
        // only accepts a hit when hurtTimer equals 0.
        if (AIPhase != -1) {
            hurtTimer = 0;
        }
    }
    if (hitPoints <= 0 && attackPhase != -1) {
        // Setting AIPhase to -1 makes the break run once, so the renderer swap and the two dust
        // puffs at local z -1.7 and -1.3 are not repeated on later frames.
        if (AIPhase != -1) {
            AIPhase = -1;
            UnityEngine.Object.Destroy(rendObj);
            rendObj2.active = true;
            UnityEngine.GameObject obj = (UnityEngine.GameObject)(UnityEngine.Object.Instantiate(dustStrike, transform.position, transform.rotation));
            obj.transform.parent = transform;
            obj.transform.localPosition = new UnityEngine.Vector3(0.1F, 0.4F, -1.7F);
            obj = (UnityEngine.GameObject)(UnityEngine.Object.Instantiate(dustStrike, transform.position, transform.rotation));
            obj.transform.parent = transform;
            obj.transform.localPosition = new UnityEngine.Vector3(0.1F, 0.4F, -1.3F);
        }
    }
}



/// <summary>
/// Swaps the models and marks the wall broken like Update does, but spawns no dust.
/// </summary>
public virtual void DestroyWall () {
    AIPhase = -1;
    UnityEngine.Object.Destroy(rendObj);
    rendObj2.active = true;
}



/// <summary>
/// Adds one dust puff at the wall without changing hit points or phase; scrEnemySetup calls it
/// before it drives hitPoints below zero.
/// </summary>
public virtual void BreakWall () {
    UnityEngine.GameObject obj = (UnityEngine.GameObject)(UnityEngine.Object.Instantiate(dustStrike, transform.position, transform.rotation));
    obj.transform.parent = transform;
    obj.transform.localPosition = new UnityEngine.Vector3(0.1F, 0.5F, -1.5F);
}



public virtual void OnTriggerEnter (UnityEngine.Collider other) {
    if (other.tag == "weapon" && other.gameObject.name == "aHalberd1") {
        if (hurtTimer == 0) {
            if (AIPhase != -1) {
                // Damage by equipped value: 2 and 2.3 deal 100, 2.1 deals 25, 2.2 and 2.4 deal 40,
                // and 2.5 deals 60. Any other value deals nothing but still starts hurtTimer and
                // spawns the effects. For example, with 100 hit points, four hits at 2.1 break the
                // wall.
                if (((scrCrusader)(playerChar.GetComponent(typeof(scrCrusader)))).weaponEquip == 2) {
                    hitPoints -= 100;
                }
                if (((scrCrusader)(playerChar.GetComponent(typeof(scrCrusader)))).weaponEquip == 2.1F) {
                    hitPoints -= 25;
                }
                if (((scrCrusader)(playerChar.GetComponent(typeof(scrCrusader)))).weaponEquip == 2.2F) {
                    hitPoints -= 40;
                }
                if (((scrCrusader)(playerChar.GetComponent(typeof(scrCrusader)))).weaponEquip == 2.3F) {
                    hitPoints -= 100;
                }
                if (((scrCrusader)(playerChar.GetComponent(typeof(scrCrusader)))).weaponEquip == 2.4F) {
                    hitPoints -= 40;
                }
                if (((scrCrusader)(playerChar.GetComponent(typeof(scrCrusader)))).weaponEquip == 2.5F) {
                    hitPoints -= 60;
                }
                hurtTimer = 10;
                UnityEngine.GameObject obj = (UnityEngine.GameObject)(UnityEngine.Object.Instantiate(enemyHit1Prefab, other.transform.position, other.transform.rotation));
                obj.transform.parent = other.transform;
                obj.transform.localPosition = new UnityEngine.Vector3(0, 0.1F, 0);
                obj = (UnityEngine.GameObject)(UnityEngine.Object.Instantiate(dustStrike, transform.position, transform.rotation));
                obj.transform.parent = transform;
                obj.transform.localPosition = new UnityEngine.Vector3(0.1F, 0.5F, -1.5F);
            }
        }
    }
}



public virtual void Main () {
    
}
}
