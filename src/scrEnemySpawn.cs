/// <summary>
/// Holds a parent transform, three prefab references each for monks, owls, riders, goblins and
/// guardians, and four random index fields set in the Inspector. Start and Main are empty, so
/// nothing here spawns or selects anything.
/// </summary>
[System.Serializable]
public class scrEnemySpawn : UnityEngine.MonoBehaviour {
public UnityEngine.Transform parentUnit;
public UnityEngine.GameObject monkSpawn1;
public UnityEngine.GameObject monkSpawn2;
public UnityEngine.GameObject monkSpawn3;
public UnityEngine.GameObject owlSpawn1;
public UnityEngine.GameObject owlSpawn2;
public UnityEngine.GameObject owlSpawn3;
public UnityEngine.GameObject riderSpawn1;
public UnityEngine.GameObject riderSpawn2;
public UnityEngine.GameObject riderSpawn3;
public UnityEngine.GameObject goblinSpawn1;
public UnityEngine.GameObject goblinSpawn2;
public UnityEngine.GameObject goblinSpawn3;
public UnityEngine.GameObject guardianSpawn1;
public UnityEngine.GameObject guardianSpawn2;
public UnityEngine.GameObject guardianSpawn3;
public int randMonk;
public int randOwl;
public int randRider;
public int randGuardian;
public virtual void Start () {
    
}



public virtual void Main () {
    
}
}
