/*
 * Records prop placeholders under this object and later spawns prefabs in their place. GetProps,
 * run from Start, walks the child Transforms tagged "props", keeps about half at random as Prop
 * records, and destroys every tagged placeholder whether kept or not. SpawnProps instantiates the
 * prefab matching each record's type code, stores the instance in trans and parents it here;
 * KillProps destroys those instances but leaves propList intact, so SpawnProps can rebuild the
 * same layout.
 */
using System;

[System.Serializable]
public class Prop
{
	/// <summary>
	/// Type code read by SpawnProps: 1 to 8, with 4.1, 4.2 or 4.3 for the three case variants.
	/// </summary>
	public float type;
	public UnityEngine.GameObject trans;
	public UnityEngine.Quaternion rot;
	public UnityEngine.Vector3 pos;
	public UnityEngine.Vector3 scale;
}

[System.SerializableAttribute()]
public class scrProps : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject drape1;
	public UnityEngine.GameObject drape2;
	public UnityEngine.GameObject case1;
	public UnityEngine.GameObject case2;
	public UnityEngine.GameObject case3;
	public UnityEngine.GameObject painting1;
	public UnityEngine.GameObject table1;
	public UnityEngine.GameObject chair1;
	public UnityEngine.GameObject vase1;
	public UnityEngine.GameObject carpet1;
	public UnityScript.Lang.Array propList;
	
	public scrProps ()
	{
		propList = new UnityScript.Lang.Array();
	}
	
	public virtual void Start ()
	{
		GetProps();
	}
	
	public virtual void GetProps ()
	{
		// GetComponentsInChildren also returns this object's own Transform; only the tag test
		// below decides which ones are used.
		UnityEngine.Component[] positions = gameObject.GetComponentsInChildren(typeof(UnityEngine.Transform));
		foreach (UnityEngine.Transform Transform in positions)
		{
			if (Transform.tag == "props")
			{
				// Random.Range with int arguments excludes the max, so this yields 0 or 1 and
				// keeps a placeholder half the time.
				if ((UnityEngine.Mathf.Floor(UnityEngine.Random.Range(0, 2)) == 0))
				{
					var tempP = new Prop();
					if (Transform.name == "aDrape1"){tempP.type = 1;}
					if (Transform.name == "aDrape2"){tempP.type = 2;}
					if (Transform.name == "aChair1"){tempP.type = 3;}
					// The int Range(1, 4) gives 1, 2 or 3, so type becomes 4 plus a tenth, e.g. 2
					// gives 4.2, which SpawnProps compares against 4.2f to pick case2.
					if (Transform.name == "aCase1"){tempP.type = 4+(UnityEngine.Mathf.Floor(UnityEngine.Random.Range(1, 4))/10);}
					if (Transform.name == "aTable1"){tempP.type = 5;}
					if (Transform.name == "aPainting1"){tempP.type = 6;}
					if (Transform.name == "aCarpet1"){tempP.type = 7;}
					if (Transform.name == "aVase1"){tempP.type = 8;}
	
	
	
					tempP.rot = Transform.rotation;
					tempP.pos = Transform.position;
					tempP.scale = Transform.localScale;
					propList.Push(tempP);
	
				}
				// Unity defers Destroy to the end of the frame, so the array being iterated is
				// unaffected.
				UnityEngine.Object.Destroy(Transform.gameObject);
			}
	
		}
	
	}
	
	public virtual void SpawnProps ()
	{
		foreach (Prop Prop in propList)
		{
			if (Prop.type == 1)
			{
				Prop.trans = (UnityEngine.GameObject)UnityEngine.GameObject.Instantiate(drape1, Prop.pos, Prop.rot);
			}
			if (Prop.type == 2)
			{
				Prop.trans = (UnityEngine.GameObject)UnityEngine.GameObject.Instantiate(drape2, Prop.pos, Prop.rot);
			}
			if (Prop.type == 3)
			{
				Prop.trans = (UnityEngine.GameObject)UnityEngine.GameObject.Instantiate(chair1, Prop.pos, Prop.rot);
			}
			if (Prop.type == 4.1f)
			{
				Prop.trans = (UnityEngine.GameObject)UnityEngine.GameObject.Instantiate(case1, Prop.pos, Prop.rot);
			}
			if (Prop.type == 4.2f)
			{
				Prop.trans = (UnityEngine.GameObject)UnityEngine.GameObject.Instantiate(case2, Prop.pos, Prop.rot);
			}
			if (Prop.type == 4.3f)
			{
				Prop.trans = (UnityEngine.GameObject)UnityEngine.GameObject.Instantiate(case3, Prop.pos, Prop.rot);
			}
			if (Prop.type == 5)
			{
				Prop.trans = (UnityEngine.GameObject)UnityEngine.GameObject.Instantiate(table1, Prop.pos, Prop.rot);
			}
			if (Prop.type == 6)
			{
				Prop.trans = (UnityEngine.GameObject)UnityEngine.GameObject.Instantiate(painting1, Prop.pos, Prop.rot);
			}
			if (Prop.type == 7)
			{
				Prop.trans = (UnityEngine.GameObject)UnityEngine.GameObject.Instantiate(carpet1, Prop.pos, Prop.rot);
			}
			if (Prop.type == 8)
			{
				Prop.trans = (UnityEngine.GameObject)UnityEngine.GameObject.Instantiate(vase1, Prop.pos, Prop.rot);
			}
			Prop.trans.transform.localScale = Prop.scale;
			// Assigning parent keeps the world pose, so the scale just set is re-expressed in this
			// object's space.
			Prop.trans.transform.parent = transform;
	
		}
	
	}
	
	public virtual void KillProps ()
	{
		foreach (Prop Prop in propList)
		{
			UnityEngine.Object.Destroy(Prop.trans);
		}
	
	
	}
	
}
