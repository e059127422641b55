/*
 * Tracks three key objects and three lock objects, and encodes the state of each as one component
 * of a Vector3. CheckActive1 writes -1 for a destroyed key, 0 while its parent is tagged "item",
 * and 1 otherwise. SetActive1 takes the same encoding: it destroys keys marked -1 and hands keys
 * marked 1 to the scrCrusader on the Player-tagged object. Locks use only -1 and 0, through
 * CheckActive2 and SetActive2. Update runs a cleanup while updatePhase.x is 5 and .y is 0; nothing
 * here changes updatePhase.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class scrLockController : MonoBehaviour
{
	public Vector3 keyVector;

	public Vector3 lockVector;

	public GameObject keyObj1;

	public GameObject keyObj2;

	public GameObject keyObj3;

	public GameObject lockObj1;

	public GameObject lockObj2;

	public GameObject lockObj3;

	/// <summary>
	/// Read only by Update, which never checks the z component.
	/// </summary>
	public Vector3 updatePhase;

	public scrLockController()
	{
		keyVector = new Vector3(0, 0, 0);
		lockVector = new Vector3(0, 0, 0);
		updatePhase = new Vector3(0, 0, 0);
	}

	public virtual void Update()
	{
		// If keyObj2 is gone, a remaining keyObj3 with an "item" parent loses that parent. If
		// keyObj2 is present and keyObj3 is gone, keyObj2's parent is destroyed instead. If both
		// keys are present or both are gone, nothing happens.
		if (updatePhase.x == 5 && updatePhase.y == 0)
		{
			if (!keyObj2)
			{
				if (((keyObj3) && keyObj3.transform.parent.gameObject.tag == "item"))
				{
					UnityEngine.Object.Destroy(keyObj3.transform.parent.gameObject);
				}
			}
			else
			{
				if (((!keyObj3 && (keyObj2)) && keyObj2.transform.parent.gameObject.tag == "item"))
				{
					UnityEngine.Object.Destroy(keyObj2.transform.parent.gameObject);
				}
			}
		}
	}

	/// <summary>
	/// Example: keyObj1 destroyed, keyObj2 under an "item" parent and keyObj3 under any other
	/// parent gives (-1, 0, 1). The result also stays in keyVector.
	/// </summary>
	public virtual Vector3 CheckActive1()
	{
		if (keyObj1 == null)
		{
			keyVector.x = -1;
		}
		else
		{
			if (keyObj1.transform.parent.tag == "item")
			{
				keyVector.x = 0;
			}
			else
			{
				keyVector.x = 1;
			}
		}
		if (keyObj2 == null)
		{
			keyVector.y = -1;
		}
		else
		{
			if (keyObj2.transform.parent.tag == "item")
			{
				keyVector.y = 0;
			}
			else
			{
				keyVector.y = 1;
			}
		}
		if (keyObj3 == null)
		{
			keyVector.z = -1;
		}
		else
		{
			if (keyObj3.transform.parent.tag == "item")
			{
				keyVector.z = 0;
			}
			else
			{
				keyVector.z = 1;
			}
		}
		return keyVector;
	}

	public virtual void SetActive1(Vector3 setActive1)
	{
		GameObject gameObject = default(GameObject);
		// A -1 destroys the key's parent, which takes the key with it. The existence check skips
		// keys that are already gone.
		if (setActive1.x == -1 && (keyObj1))
		{
			UnityEngine.Object.Destroy(keyObj1.transform.parent.gameObject);
		}
		if (setActive1.y == -1 && (keyObj2))
		{
			UnityEngine.Object.Destroy(keyObj2.transform.parent.gameObject);
		}
		if (setActive1.z == -1 && (keyObj3))
		{
			UnityEngine.Object.Destroy(keyObj3.transform.parent.gameObject);
		}
		// A 1 passes the key to the player's AddKey and then destroys the key's parent. A 0 leaves
		// the key untouched.
		if (setActive1.x == 1)
		{
			gameObject = keyObj1.transform.parent.gameObject;
			((scrCrusader)GameObject.FindWithTag("Player").GetComponent(typeof(scrCrusader))).AddKey(keyObj1);
			UnityEngine.Object.Destroy(gameObject);
		}
		if (setActive1.y == 1)
		{
			gameObject = keyObj2.transform.parent.gameObject;
			((scrCrusader)GameObject.FindWithTag("Player").GetComponent(typeof(scrCrusader))).AddKey(keyObj2);
			UnityEngine.Object.Destroy(gameObject);
		}
		if (setActive1.z == 1)
		{
			gameObject = keyObj3.transform.parent.gameObject;
			((scrCrusader)GameObject.FindWithTag("Player").GetComponent(typeof(scrCrusader))).AddKey(keyObj3);
			UnityEngine.Object.Destroy(gameObject);
		}
	}

	/// <summary>
	/// Locks get no tag check, so each component is only -1 for gone or 0 for present.
	/// </summary>
	public virtual Vector3 CheckActive2()
	{
		if (lockObj1 == null)
		{
			lockVector.x = -1;
		}
		else
		{
			lockVector.x = 0;
		}
		if (lockObj2 == null)
		{
			lockVector.y = -1;
		}
		else
		{
			lockVector.y = 0;
		}
		if (lockObj3 == null)
		{
			lockVector.z = -1;
		}
		else
		{
			lockVector.z = 0;
		}
		return lockVector;
	}

	/// <summary>
	/// Each -1 destroys the lock object itself, not its parent.
	/// </summary>
	public virtual void SetActive2(Vector3 setActive2)
	{
		if (setActive2.x == -1)
		{
			UnityEngine.Object.Destroy(lockObj1);
		}
		if (setActive2.y == -1)
		{
			UnityEngine.Object.Destroy(lockObj2);
		}
		if (setActive2.z == -1)
		{
			UnityEngine.Object.Destroy(lockObj3);
		}
	}

	public virtual void Main()
	{
	}
}
