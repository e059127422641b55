using UnityEngine;

[System.Serializable]
public class scrMalebolgiaAchievements : MonoBehaviour
{
	public bool gotAlastor;
	public bool gotOrlando;
	public bool gotBehemoth;
	public bool gotCerebrus;
	public bool gotBaal;
	public bool gotDecarabia;
	
	public GameObject playerChar;
	public GameObject achievObj;
	public GameObject checkObj1;
	public GameObject checkObj2;
	public GameObject checkObj3;
	public GameObject checkObj4;
	public GameObject checkObj5;
	public GameObject checkObj6;
	public GameObject checkObj7;
	public GameObject checkObj8;
	
	/// <summary>
	/// Flags only ever turn on here. A destroyed check object compares equal to null, which counts
	/// as completion.
	/// </summary>
	public virtual void  LateUpdate ()
	{
		// Alastor: player gets awesome strength
		if (!gotAlastor)
			if (!checkObj1 && ((scrCrusader) playerChar.GetComponent(typeof(scrCrusader))).powMod >= 1.4f)
				gotAlastor = true;
		
		// Orlando: kill a zombieman
		if (!gotOrlando)
			if (!checkObj2)
				gotOrlando = true;
		
		// Cerebrus: go right to the upper area
		if (!gotCerebrus)
			if (!checkObj3)
				gotCerebrus = true;
		
		// Baal: get close to the altar
		if (!gotBaal)
			if (Vector3.Distance(playerChar.transform.position, checkObj4.transform.position) < 1.3f)
				gotBaal = true;
		
		// Behemoth: invulnerable to dragon
		if (!gotBehemoth)
			if (!checkObj5)
				gotBehemoth = true;
		
		// Decarabia: collect a copy of the holy bible
		if (!gotDecarabia)
			if (!checkObj6 || !checkObj7 || !checkObj8)
				gotDecarabia = true;
	}
	
	public virtual void  Main ()
	{
	}
}
