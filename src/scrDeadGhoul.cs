/// <summary>
/// A dead ghoul that can be burned with the torch and then fades out. OnTriggerEnter reacts to the
/// halberd, the aSpear2 weapon and the attack torch, and each case needs hurtTimer to be exactly 0;
/// the torch sets hit points to zero. Update counts hurtTimer down and turns zero hit points into
/// the death state, with AIPhase and attackPhase both -1. It then runs AIRoutine, which fades six
/// materials and destroys the object once the first one is transparent.
/// </summary>
[System.Serializable]
public class scrDeadGhoul : UnityEngine.MonoBehaviour {
public int AIPhase;
public int attackPhase;
public float attackTimer;
public UnityEngine.GameObject playerChar;
public float hitPoints;
public float hurtTimer;
public UnityEngine.GameObject rendObj;
public UnityEngine.GameObject enemyHit1Prefab;
public UnityEngine.GameObject enemyHitFire1Prefab;
public UnityEngine.GameObject fireEffect;
public UnityEngine.GameObject cueObj;
public virtual void Update () {
    UnityEngine.GameObject torchObj;
    if (playerChar == null) {
        // An object tagged Player must exist in the scene, since the next lines read its transform
        // every frame.
        playerChar = ((UnityEngine.GameObject)(UnityEngine.GameObject.FindWithTag("Player")));
        torchObj = ((UnityEngine.GameObject)(UnityEngine.GameObject.Find("aTorch1")));
    }
    UnityEngine.Vector3 target = playerChar.transform.position;
    target.y = transform.position.y;
    if (hurtTimer > 0) {
        // Uses the same countdown as the wall: 36 per second, so 10 lasts about 0.28 seconds. The
        // else branch snaps the overshoot back to 0 so the hit handlers' equality check can pass
        // again.
        hurtTimer -= (1.2F * UnityEngine.Time.deltaTime * 30);
    }
    else {
        if (AIPhase != -1) {
            hurtTimer = 0;
        }
    }
    // The attackPhase check lets this run once per death. Every transform in the hierarchy, the
    // ghoul's own included, is set to Untagged, so tag comparisons no longer match any of its
    // parts.
    if (hitPoints <= 0 && attackPhase != -1) {
        AIPhase = -1;
        attackPhase = -1;
        foreach (UnityEngine.Transform objex in gameObject.GetComponentsInChildren(typeof(UnityEngine.Transform))) {
            objex.gameObject.tag = "Untagged";
        }
    }
    AIRoutine();
}



public virtual void AIRoutine () {
    if (AIPhase == -1 && attackPhase == -1) {
        // The value -1 keeps hurtTimer off 0 for good, because Update only snaps it back to 0
        // while AIPhase is not -1. No hit handler can fire during the fade.
        hurtTimer = -1;
        // Only material 0's alpha decides when the fade ends. Materials 0 to 5 each lose 0.255
        // alpha per second (0.0085 × 30), so from full opacity the fade takes about 3.9 seconds.
        // rendObj's renderer needs at least six materials.
        if (rendObj.renderer.materials[0].color.a > 0) {
            {
                float newAlpha = rendObj.renderer.materials[0].color.a - (0.0085F * UnityEngine.Time.deltaTime * 30);
                UnityEngine.Color matColor = rendObj.renderer.materials[0].color;
                matColor.a = newAlpha;
                rendObj.renderer.materials[0].color = matColor;
            }
            {
                float newAlpha = rendObj.renderer.materials[1].color.a - (0.0085F * UnityEngine.Time.deltaTime * 30);
                UnityEngine.Color matColor = rendObj.renderer.materials[1].color;
                matColor.a = newAlpha;
                rendObj.renderer.materials[1].color = matColor;
            }
            {
                float newAlpha = rendObj.renderer.materials[2].color.a - (0.0085F * UnityEngine.Time.deltaTime * 30);
                UnityEngine.Color matColor = rendObj.renderer.materials[2].color;
                matColor.a = newAlpha;
                rendObj.renderer.materials[2].color = matColor;
            }
            {
                float newAlpha = rendObj.renderer.materials[3].color.a - (0.0085F * UnityEngine.Time.deltaTime * 30);
                UnityEngine.Color matColor = rendObj.renderer.materials[3].color;
                matColor.a = newAlpha;
                rendObj.renderer.materials[3].color = matColor;
            }
            {
                float newAlpha = rendObj.renderer.materials[4].color.a - (0.0085F * UnityEngine.Time.deltaTime * 30);
                UnityEngine.Color matColor = rendObj.renderer.materials[4].color;
                matColor.a = newAlpha;
                rendObj.renderer.materials[4].color = matColor;
            }
            {
                float newAlpha = rendObj.renderer.materials[5].color.a - (0.0085F * UnityEngine.Time.deltaTime * 30);
                UnityEngine.Color matColor = rendObj.renderer.materials[5].color;
                matColor.a = newAlpha;
                rendObj.renderer.materials[5].color = matColor;
            }
        }
        else {
            // Once alpha reaches 0 or below, the whole ghoul, children included, is removed.
            UnityEngine.Object.Destroy(gameObject);
        }
    }
    if (AIPhase == 0) {
    }
}



public virtual void OnTriggerEnter (UnityEngine.Collider other) {
    float powMod;
    UnityEngine.GameObject spawnObj;
    if (other.tag == "weapon") {
        if (other.gameObject.name == "aHalberd1") {
            if (hurtTimer == 0) {
                if (AIPhase != -1) {
                    // Halberd damage is the equipped weapon's base value (100, 40, 100, 40 or 60
                    // for 2, 2.2, 2.3, 2.4 and 2.5) times powMod. Other values deal nothing but
                    // still start hurtTimer and the hit effect.
                    powMod = ((scrCrusader)(playerChar.GetComponent(typeof(scrCrusader)))).powMod;
                    powMod = 0;
                    if (((scrCrusader)(playerChar.GetComponent(typeof(scrCrusader)))).weaponEquip == 2) {
                        hitPoints -= (100 * powMod);
                    }
                    if (((scrCrusader)(playerChar.GetComponent(typeof(scrCrusader)))).weaponEquip == 2.2F) {
                        hitPoints -= (40 * powMod);
                    }
                    if (((scrCrusader)(playerChar.GetComponent(typeof(scrCrusader)))).weaponEquip == 2.3F) {
                        hitPoints -= (100 * powMod);
                    }
                    if (((scrCrusader)(playerChar.GetComponent(typeof(scrCrusader)))).weaponEquip == 2.4F) {
                        hitPoints -= (40 * powMod);
                    }
                    if (((scrCrusader)(playerChar.GetComponent(typeof(scrCrusader)))).weaponEquip == 2.5F) {
                        hitPoints -= (60 * powMod);
                    }
                    hurtTimer = 10;
                    spawnObj = (UnityEngine.GameObject)(UnityEngine.Object.Instantiate(enemyHit1Prefab, other.transform.position, other.transform.rotation));
                    spawnObj.transform.parent = other.transform;
                    spawnObj.transform.localPosition = new UnityEngine.Vector3(0, 0.1F, 0);
                }
            }
        }
        if (other.gameObject.name == "aSpear2") {
            if (hurtTimer == 0) {
                if (AIPhase != -1) {
                    // The spear spawns a hit effect with hitType -5 and starts hurtTimer, but
                    // removes no hit points.
                    spawnObj = (UnityEngine.GameObject)(UnityEngine.Object.Instantiate(enemyHit1Prefab, other.transform.position, other.transform.rotation));
                    spawnObj.transform.parent = other.transform;
                    spawnObj.transform.localPosition = new UnityEngine.Vector3(0, 0.1F, 0);
                    ((scrHitEffect)(spawnObj.GetComponent(typeof(scrHitEffect)))).hitType = -5;
                    hurtTimer = 10;
                }
            }
        }
    }
    if (other.tag == "attackTorch") {
        if (hurtTimer == 0) {
            if (AIPhase != -1) {
                // The torch kills outright: hitPoints 0 lets Update enter the death state on its
                // next frame. The fire effect is also shown, shadows are turned off and cueObj is
                // removed if it still exists.
                fireEffect.active = true;
                rendObj.renderer.castShadows = false;
                if (cueObj) {
                    UnityEngine.Object.Destroy(cueObj);
                }
                hurtTimer = 10;
                hitPoints = 0;
                // The fire hit effect is parented to the torch's collider object, 0.1 above its
                // origin, so it follows the torch.
                spawnObj = (UnityEngine.GameObject)(UnityEngine.Object.Instantiate(enemyHitFire1Prefab, other.transform.position, other.transform.rotation));
                spawnObj.transform.parent = other.transform;
                spawnObj.transform.localPosition = new UnityEngine.Vector3(0, 0.1F, 0);
            }
        }
    }
}



public virtual void Main () {
    
}
}
