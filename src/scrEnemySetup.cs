/// <summary>
/// Drives scripted encounters. setupID.x selects a scenario, setupID.y a variant, and setupID.z
/// tracks progress, with 0 meaning not yet triggered. Update caches the player's position and
/// starts a new CheckSetup coroutine every frame. Each run checks the current step and, when its
/// condition holds, activates or spawns enemies, changes other scripts' state and advances z so
/// later runs skip that step. Steps that yield keep running in their own coroutine while newer runs
/// go on checking.
/// </summary>
[System.Serializable]
public class scrEnemySetup : UnityEngine.MonoBehaviour {
public UnityEngine.GameObject playerChar;
public UnityEngine.Vector3 playerPos;
public int attackPhase;
public float attackTimer;
public UnityEngine.GameObject enemyObj1;
public UnityEngine.GameObject enemyObj2;
public UnityEngine.GameObject miscObj1;
public UnityEngine.GameObject miscObj2;
public UnityEngine.Vector3 setupID;
private bool candleSequenceStarted;
public virtual void Update () {
    if (playerChar == null) {
        playerChar = ((UnityEngine.GameObject)(UnityEngine.GameObject.FindWithTag("Player")));
    }
    playerPos = playerChar.transform.position;
    StartCoroutine(CheckSetup());
}



public virtual System.Collections.IEnumerator CheckSetup () {
    UnityEngine.Component[] candleArray;
    int i;
    if (setupID.x == 0) {
        if (setupID.y == 1) {
            if (setupID.z == 0) {
                // Scenario 0, variant 1: pressing U switches miscObj1's scrTimeController to
                // beastMode 1 and turns the candles under miscObj2 into enemies.
                if (UnityEngine.Input.GetKeyDown("u") && !candleSequenceStarted) {
                    candleSequenceStarted = true;
                    ((scrTimeController)(miscObj1.GetComponent(typeof(scrTimeController)))).beastMode = 1;
                    i = 0;
                    candleArray = miscObj2.GetComponentsInChildren(typeof(UnityEngine.ParticleSystem));
                    // The yield inside the loop spaces non-CandleA spawns one second apart, while
                    // the Update coroutines running meanwhile see z still at 0 but the sequence already started.
                    for (; i < candleArray.Length; i++) {
                        UnityEngine.ParticleSystem candleObj = (UnityEngine.ParticleSystem)candleArray[i];
                        if (candleObj.transform.parent.active) {
                            // A CandleA candle is hidden at once and replaced by enemyObj1. Any
                            // other candle stops looping, spawns enemyObj2, and is hidden only
                            // after the one-second wait.
                            if (candleObj.transform.parent.name == "CandleA") {
                                candleObj.transform.parent.active = false;
                                UnityEngine.Object.Instantiate(enemyObj1, candleObj.transform.position, transform.rotation);
                            }
                            else {
                                candleObj.loop = false;
                                UnityEngine.Object.Instantiate(enemyObj2, candleObj.transform.position, transform.rotation);
                                yield return new UnityEngine.WaitForSeconds(1);
                                candleObj.transform.parent.active = false;
                            }
                        }
                    }
                    // This is only reached after every candle is handled, so z moves to 1 after
                    // the last wait.
                    setupID.z = 1;
                }
            }
            if (setupID.z == 1) {
                // attackTimer drops 30 per second. The z 1 and z 2 blocks run in the same pass, so
                // when z turns 2 the fresh timer of 30 is already decremented in that call.
                // beastMode 0 then follows about one second after beastMode 2.
                attackTimer -= (1f * UnityEngine.Time.deltaTime * 30);
                if (attackTimer >= 0) {
                }
                else {
                    ((scrTimeController)(miscObj1.GetComponent(typeof(scrTimeController)))).beastMode = 2;
                    setupID.z = 2;
                    attackTimer = 30;
                }
            }
            if (setupID.z == 2) {
                attackTimer -= (1f * UnityEngine.Time.deltaTime * 30);
                if (attackTimer >= 0) {
                }
                else {
                    ((scrTimeController)(miscObj1.GetComponent(typeof(scrTimeController)))).beastMode = 0;
                    setupID.z = 3;
                }
            }
        }
    }
    if (setupID.x == 1) {
        if (setupID.y == 1) {
            if (setupID.z == 0) {
                // Variant 1 hides enemyObj1 when the player is above this object and enemyObj2
                // when the player is below. At exactly equal height neither happens and z stays 0.
                if (playerChar.transform.position.y > transform.position.y) {
                    if (enemyObj1) {
                        enemyObj1.active = false;
                        setupID.z = 1;
                    }
                }
                if (playerChar.transform.position.y < transform.position.y) {
                    if (enemyObj2) {
                        enemyObj2.active = false;
                        setupID.z = 1;
                    }
                }
            }
        }
        if (setupID.y == 2) {
            if (setupID.z == 0) {
                // Variant 2 plays this object's AudioSource and shows enemyObj1 once the player
                // comes within 1.8 units of it.
                if (UnityEngine.Vector3.Distance(enemyObj1.transform.position, playerPos) >= 1.8F) {
                }
                else {
                    audio.Play();
                    enemyObj1.active = true;
                    setupID.z = 1;
                }
            }
        }
    }
    if (setupID.x == 2) {
        if (setupID.y == 1) {
            if (setupID.z == 0) {
                // The under-1 check runs first, so a player that close hides enemyObj1 and yield
                // break skips the door. Otherwise, within 2.6 units, enemyObj1 appears and the
                // scrDoor on miscObj1 opens. Either branch sets z to 1, so only the first to fire
                // counts.
                if (UnityEngine.Vector3.Distance(enemyObj1.transform.position, playerPos) >= 1) {
                }
                else {
                    enemyObj1.active = false;
                    setupID.z = 1;
                    yield break;
                }
                if (UnityEngine.Vector3.Distance(enemyObj1.transform.position, playerPos) >= 2.6F) {
                }
                else {
                    enemyObj1.active = true;
                    ((scrDoor)(miscObj1.GetComponent(typeof(scrDoor)))).OpenDoor(true);
                    setupID.z = 1;
                }
            }
        }
    }
    if (setupID.x == 3) {
        if (setupID.y == 1) {
            if (setupID.z == 0) {
                if (UnityEngine.Vector3.Distance(enemyObj1.transform.position, playerPos) >= 2.4F) {
                }
                else {
                    // z is set before the waits so runs started on the next frames skip this step.
                    // The dust puff, the enemy appearing and the wall breaking come half a second
                    // apart. Setting hitPoints to -10 makes scrBrokenWall.Update swap to the
                    // broken model.
                    setupID.z = 1;
                    ((scrBrokenWall)(miscObj1.GetComponent(typeof(scrBrokenWall)))).BreakWall();
                    yield return new UnityEngine.WaitForSeconds(0.5F);
                    enemyObj1.active = true;
                    yield return new UnityEngine.WaitForSeconds(0.5F);
                    ((scrBrokenWall)(miscObj1.GetComponent(typeof(scrBrokenWall)))).hitPoints = -10;
                }
            }
        }
    }
    if (setupID.x == 4) {
        if (setupID.y == 1) {
            if (setupID.z == 0) {
                if (UnityEngine.Vector3.Distance(enemyObj1.transform.position, playerPos) >= 1.4F) {
                }
                else {
                    enemyObj1.active = true;
                    setupID.z = 1;
                }
            }
        }
        if (setupID.y == 2) {
            if (setupID.z == 0) {
                // Variant 2 measures from this object rather than from enemyObj1, and within 1.1
                // units it breaks the scrBrokenVase on the same object.
                if (UnityEngine.Vector3.Distance(transform.position, playerPos) >= 1.1F) {
                }
                else {
                    ((scrBrokenVase)(GetComponent(typeof(scrBrokenVase)))).Break();
                    setupID.z = 1;
                }
            }
        }
    }
    if (setupID.x == 5) {
        if (setupID.y == 1) {
            if (setupID.z == 0) {
                // Same trigger as scenario 4 variant 1, with a 2.3 unit radius.
                if (UnityEngine.Vector3.Distance(enemyObj1.transform.position, playerPos) >= 2.3F) {
                }
                else {
                    enemyObj1.active = true;
                    setupID.z = 1;
                }
            }
        }
    }
}



public virtual void Main () {
    
}
}
