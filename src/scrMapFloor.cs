/*
 * Sorts map pieces into six per-floor lists and fades their materials' alpha to show which floor
 * and which selection are in focus. Start calls SetFloors once, which pushes the
 * inspector-assigned GameObjects into mapFloor1 to mapFloor6. The fade methods and CheckMesh only
 * read those lists, so before Start runs they find nothing to fade and no match. UpdateFloor dims
 * every listed piece, then brightens the pieces under a chosen object, using CheckMesh and the
 * currentFloor field to give pieces on the current floor the strongest alpha. OldUpdateFloor
 * instead takes the floor as a parameter and uses showType to pick the background level; every
 * fade writes only the alpha of the first material on each renderer.
 */
using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class scrMapFloor : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Map pieces assigned in the inspector. SetFloors puts each one in exactly one floor list, and
	/// the digit after F in each name matches the list it goes into, so mapIntB_F4c ends up in
	/// mapFloor4. A field left unassigned is still pushed, as a null slot.
	/// </summary>
	public UnityEngine.GameObject mapIntA_F1a;

	public UnityEngine.GameObject mapIntA_F1b;

	public UnityEngine.GameObject mapIntA_F2a;

	public UnityEngine.GameObject mapIntA_F2b;

	public UnityEngine.GameObject mapIntA_F2c;

	public UnityEngine.GameObject mapIntA_F2d;

	public UnityEngine.GameObject mapIntA_F2e;

	public UnityEngine.GameObject mapIntA_F2f;

	public UnityEngine.GameObject mapIntA_F2g;

	public UnityEngine.GameObject mapIntA_F2h;

	public UnityEngine.GameObject mapIntA_F2i;

	public UnityEngine.GameObject mapIntA_F2j;

	public UnityEngine.GameObject mapIntA_F3a;

	public UnityEngine.GameObject mapIntA_F3b;

	public UnityEngine.GameObject mapIntA_F3c;

	public UnityEngine.GameObject mapIntA_F3d;

	public UnityEngine.GameObject mapIntA_F3e;

	public UnityEngine.GameObject mapIntA_F3f;

	public UnityEngine.GameObject mapIntA_F4a;

	/// <summary>
	/// Has no floor digit in its name but is pushed into mapFloor1, so it is faded and matched as
	/// part of floor 1.
	/// </summary>
	public UnityEngine.GameObject mapExt1;

	public UnityEngine.GameObject mapIntB_F2a;

	public UnityEngine.GameObject mapIntB_F3a;

	public UnityEngine.GameObject mapIntB_F3b;

	public UnityEngine.GameObject mapIntB_F3c;

	public UnityEngine.GameObject mapIntB_F3d;

	public UnityEngine.GameObject mapIntB_F4a;

	public UnityEngine.GameObject mapIntB_F4b;

	public UnityEngine.GameObject mapIntB_F4c;

	public UnityEngine.GameObject mapIntB_F4d;

	public UnityEngine.GameObject mapIntB_F4e;

	public UnityEngine.GameObject mapIntB_F5a;

	public UnityEngine.GameObject mapIntB_F5b;

	public UnityEngine.GameObject mapIntB_F6a;

	public UnityEngine.GameObject mapIntC_F1a;

	public UnityEngine.GameObject mapIntC_F1b;

	public UnityEngine.GameObject mapIntC_F2a;

	public UnityEngine.GameObject mapIntC_F2b;

	public UnityEngine.GameObject mapIntD_F1a;

	public UnityEngine.GameObject mapIntD_F1b;

	public UnityEngine.GameObject mapIntD_F1c;

	public UnityEngine.GameObject mapIntD_F1d;

	public UnityEngine.GameObject mapIntD_F1e;

	public UnityEngine.GameObject mapIntD_F1f;

	public UnityEngine.GameObject mapIntD_F2a;

	public UnityEngine.GameObject mapIntD_F2b;

	public UnityEngine.GameObject mapIntD_F2c;

	public UnityEngine.GameObject mapIntD_F2d;

	public UnityEngine.GameObject mapIntD_F2e;

	public UnityEngine.GameObject mapIntD_F2f;

	public UnityEngine.GameObject mapIntD_F3a;

	/// <summary>
	/// Per-floor lists filled by SetFloors. After one call they hold 11, 19, 11, 6, 2 and 1 entries
	/// for floors 1 to 6. Every loop that reads them stops at index 24, so an entry at index 25 or
	/// above is never faded or matched.
	/// </summary>
	public UnityScript.Lang.Array mapFloor1;

	public UnityScript.Lang.Array mapFloor2;

	public UnityScript.Lang.Array mapFloor3;

	public UnityScript.Lang.Array mapFloor4;

	public UnityScript.Lang.Array mapFloor5;

	public UnityScript.Lang.Array mapFloor6;

	/// <summary>
	/// Read only by OldUpdateFloor, which clamps it into the range -1 to 0 and stores the clamped
	/// value back here. 0 selects the 0.25 background alpha and -1 selects 0.05.
	/// </summary>
	public int showType;

	/// <summary>
	/// Floor number read by CheckMesh, and through it by UpdateFloor. Only 1 to 6 select a list;
	/// any other value makes CheckMesh return false, so no selected piece gets the 0.55 alpha.
	/// </summary>
	public int currentFloor;

	/// <summary>
	/// Creates the six empty lists so that Push in SetFloors and the length checks in the loops
	/// have an object to act on.
	/// </summary>
	public scrMapFloor()
	{
		mapFloor1 = new UnityScript.Lang.Array();
		mapFloor2 = new UnityScript.Lang.Array();
		mapFloor3 = new UnityScript.Lang.Array();
		mapFloor4 = new UnityScript.Lang.Array();
		mapFloor5 = new UnityScript.Lang.Array();
		mapFloor6 = new UnityScript.Lang.Array();
	}

	/// <summary>
	/// Unity calls Start once on an enabled component, which fills the lists before later calls to
	/// UpdateFloor, CheckMesh or OldUpdateFloor.
	/// </summary>
	public virtual void Start()
	{
		SetFloors();
	}

	/// <summary>
	/// Appends to the lists without clearing them first. A second call would add every piece again;
	/// for example, floor 2 would grow to 38 entries, and the loops would skip those at index 25
	/// and up. The order of pushes only sets each piece's index within its list.
	/// </summary>
	public virtual void SetFloors()
	{
		mapFloor1.Push(mapIntA_F1a);
		mapFloor1.Push(mapIntA_F1b);
		mapFloor1.Push(mapIntC_F1a);
		mapFloor1.Push(mapIntC_F1b);
		mapFloor1.Push(mapIntD_F1a);
		mapFloor1.Push(mapIntD_F1b);
		mapFloor1.Push(mapIntD_F1c);
		mapFloor1.Push(mapIntD_F1d);
		mapFloor1.Push(mapIntD_F1e);
		mapFloor1.Push(mapIntD_F1f);
		mapFloor1.Push(mapExt1);
		mapFloor2.Push(mapIntA_F2a);
		mapFloor2.Push(mapIntA_F2b);
		mapFloor2.Push(mapIntA_F2c);
		mapFloor2.Push(mapIntA_F2d);
		mapFloor2.Push(mapIntA_F2e);
		mapFloor2.Push(mapIntA_F2f);
		mapFloor2.Push(mapIntA_F2g);
		mapFloor2.Push(mapIntA_F2h);
		mapFloor2.Push(mapIntA_F2i);
		mapFloor2.Push(mapIntA_F2j);
		mapFloor2.Push(mapIntB_F2a);
		mapFloor2.Push(mapIntC_F2a);
		mapFloor2.Push(mapIntC_F2b);
		mapFloor2.Push(mapIntD_F2a);
		mapFloor2.Push(mapIntD_F2b);
		mapFloor2.Push(mapIntD_F2c);
		mapFloor2.Push(mapIntD_F2d);
		mapFloor2.Push(mapIntD_F2e);
		mapFloor2.Push(mapIntD_F2f);
		mapFloor3.Push(mapIntA_F3a);
		mapFloor3.Push(mapIntA_F3b);
		mapFloor3.Push(mapIntA_F3c);
		mapFloor3.Push(mapIntA_F3d);
		mapFloor3.Push(mapIntA_F3e);
		mapFloor3.Push(mapIntA_F3f);
		mapFloor3.Push(mapIntB_F3a);
		mapFloor3.Push(mapIntB_F3b);
		mapFloor3.Push(mapIntB_F3c);
		mapFloor3.Push(mapIntB_F3d);
		mapFloor3.Push(mapIntD_F3a);
		mapFloor4.Push(mapIntA_F4a);
		mapFloor4.Push(mapIntB_F4a);
		mapFloor4.Push(mapIntB_F4b);
		mapFloor4.Push(mapIntB_F4c);
		mapFloor4.Push(mapIntB_F4d);
		mapFloor4.Push(mapIntB_F4e);
		mapFloor5.Push(mapIntB_F5a);
		mapFloor5.Push(mapIntB_F5b);
		mapFloor6.Push(mapIntB_F6a);
	}

	/// <summary>
	/// Two passes. First, every piece in all six lists is set to alpha 0.05. Then every object
	/// under mapSelectedObj is set to 0.15, or to 0.55 if CheckMesh finds it in the current floor's
	/// list. Pieces outside the selection stay at 0.05 until another call changes them.
	/// </summary>
	public virtual void UpdateFloor(UnityEngine.GameObject mapSelectedObj)
	{
		int i = 0;
		// 25 is a fixed upper bound on the index, above the largest list size of 19. The length
		// check inside each block keeps shorter lists from being read past their end.
		for (; i < 25; i++)
		{
			// The length test comes first, so the index is never read out of range. ToBool skips
			// null slots left by unassigned fields.
			if (i < mapFloor1.length && RuntimeServices.ToBool(mapFloor1[i]))
			{
				float alpha = 0.05f;
				// Looks up renderer and then materials[0] by name at run time, so a listed object
				// with no renderer or no materials fails only when this line runs.
				object material = RuntimeServices.GetSlice(UnityRuntimeServices.GetProperty(mapFloor1[i], "renderer"), "materials", new object[1]
				{
					0
				});
				object materialColor = UnityRuntimeServices.GetProperty(material, "color");
				// Changes alpha on a copy of the color. Color is a value type, so this alone does
				// not reach the material.
				RuntimeServices.SetProperty(materialColor, "a", alpha);
				// Writes the changed color back into the material, then the material back into
				// slot 0 of the renderer's materials. Without this step the alpha change would be
				// lost.
				UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[2]
				{
					new UnityRuntimeServices.MemberValueTypeChange(material, "color", materialColor),
					new UnityRuntimeServices.SliceValueTypeChange(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(mapFloor1[i], "renderer"), "materials"), 0, material)
				});
			}
			// The same fade is repeated for floors 2 to 6. The six checks are independent ifs, so
			// one value of i can fade up to six pieces, one from each list long enough to have
			// that index.
			if (i < mapFloor2.length && RuntimeServices.ToBool(mapFloor2[i]))
			{
				float alpha = 0.05f;
				object material = RuntimeServices.GetSlice(UnityRuntimeServices.GetProperty(mapFloor2[i], "renderer"), "materials", new object[1]
				{
					0
				});
				object materialColor = UnityRuntimeServices.GetProperty(material, "color");
				RuntimeServices.SetProperty(materialColor, "a", alpha);
				UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[2]
				{
					new UnityRuntimeServices.MemberValueTypeChange(material, "color", materialColor),
					new UnityRuntimeServices.SliceValueTypeChange(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(mapFloor2[i], "renderer"), "materials"), 0, material)
				});
			}
			if (i < mapFloor3.length && RuntimeServices.ToBool(mapFloor3[i]))
			{
				float alpha = 0.05f;
				object material = RuntimeServices.GetSlice(UnityRuntimeServices.GetProperty(mapFloor3[i], "renderer"), "materials", new object[1]
				{
					0
				});
				object materialColor = UnityRuntimeServices.GetProperty(material, "color");
				RuntimeServices.SetProperty(materialColor, "a", alpha);
				UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[2]
				{
					new UnityRuntimeServices.MemberValueTypeChange(material, "color", materialColor),
					new UnityRuntimeServices.SliceValueTypeChange(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(mapFloor3[i], "renderer"), "materials"), 0, material)
				});
			}
			if (i < mapFloor4.length && RuntimeServices.ToBool(mapFloor4[i]))
			{
				float alpha = 0.05f;
				object material = RuntimeServices.GetSlice(UnityRuntimeServices.GetProperty(mapFloor4[i], "renderer"), "materials", new object[1]
				{
					0
				});
				object materialColor = UnityRuntimeServices.GetProperty(material, "color");
				RuntimeServices.SetProperty(materialColor, "a", alpha);
				UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[2]
				{
					new UnityRuntimeServices.MemberValueTypeChange(material, "color", materialColor),
					new UnityRuntimeServices.SliceValueTypeChange(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(mapFloor4[i], "renderer"), "materials"), 0, material)
				});
			}
			if (i < mapFloor5.length && RuntimeServices.ToBool(mapFloor5[i]))
			{
				float alpha = 0.05f;
				object material = RuntimeServices.GetSlice(UnityRuntimeServices.GetProperty(mapFloor5[i], "renderer"), "materials", new object[1]
				{
					0
				});
				object materialColor = UnityRuntimeServices.GetProperty(material, "color");
				RuntimeServices.SetProperty(materialColor, "a", alpha);
				UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[2]
				{
					new UnityRuntimeServices.MemberValueTypeChange(material, "color", materialColor),
					new UnityRuntimeServices.SliceValueTypeChange(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(mapFloor5[i], "renderer"), "materials"), 0, material)
				});
			}
			if (i < mapFloor6.length && RuntimeServices.ToBool(mapFloor6[i]))
			{
				float alpha = 0.05f;
				object material = RuntimeServices.GetSlice(UnityRuntimeServices.GetProperty(mapFloor6[i], "renderer"), "materials", new object[1]
				{
					0
				});
				object materialColor = UnityRuntimeServices.GetProperty(material, "color");
				RuntimeServices.SetProperty(materialColor, "a", alpha);
				UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[2]
				{
					new UnityRuntimeServices.MemberValueTypeChange(material, "color", materialColor),
					new UnityRuntimeServices.SliceValueTypeChange(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(mapFloor6[i], "renderer"), "materials"), 0, material)
				});
			}
		}
		int j = 0;
		// The result includes mapSelectedObj's own Transform as well as those of its descendants.
		// Each Transform stands for one GameObject to recolor.
		UnityEngine.Component[] array = mapSelectedObj.GetComponentsInChildren(typeof(UnityEngine.Transform));
		for (int count = array.Length; j < count; j++)
		{
			// Every object under the selection gets this alpha first; CheckMesh then decides
			// whether it is raised further.
			float selectedAlpha = 0.15f;
			// Reads through the Transform's renderer with no null check, so every object under
			// mapSelectedObj is expected to have a renderer with at least one material.
			UnityEngine.Color color = array[j].renderer.materials[0].color;
			color.a = selectedAlpha;
			array[j].renderer.materials[0].color = color;
			// Example: with currentFloor 2 and mapIntA_F2c under the selection, that piece goes
			// from 0.05 in the first pass to 0.15 and then to 0.55 here. A selected piece listed
			// only for floor 3 stays at 0.15.
			if (CheckMesh(array[j].gameObject))
			{
				float floorAlpha = 0.55f;
				// Reads the color again after the 0.15 write, so only alpha changes and the other
				// channels are kept.
				UnityEngine.Color floorColor = array[j].renderer.materials[0].color;
				floorColor.a = floorAlpha;
				array[j].renderer.materials[0].color = floorColor;
			}
		}
	}

	/// <summary>
	/// Returns true when tempMesh equals an entry in the list chosen by the currentFloor field, and
	/// false otherwise. Only the list for that floor is searched, and the search stops at the first
	/// match.
	/// </summary>
	public virtual bool CheckMesh(UnityEngine.GameObject tempMesh)
	{
		int i = 0;
		// currentFloor holds one value, so at most one of these six branches runs. A value outside
		// 1 to 6 falls through to the final false.
		if (currentFloor == 1)
		{
			for (i = 0; i < 25; i++)
			{
				// Compares with the Boo runtime's equality operator on the boxed list entry. A
				// null slot can match only a tempMesh that the operator also treats as equal to
				// null.
				if (i < mapFloor1.length && RuntimeServices.EqualityOperator(mapFloor1[i], tempMesh))
				{
					return true;
				}
			}
		}
		if (currentFloor == 2)
		{
			for (i = 0; i < 25; i++)
			{
				if (i < mapFloor2.length && RuntimeServices.EqualityOperator(mapFloor2[i], tempMesh))
				{
					return true;
				}
			}
		}
		if (currentFloor == 3)
		{
			for (i = 0; i < 25; i++)
			{
				if (i < mapFloor3.length && RuntimeServices.EqualityOperator(mapFloor3[i], tempMesh))
				{
					return true;
				}
			}
		}
		if (currentFloor == 4)
		{
			for (i = 0; i < 25; i++)
			{
				if (i < mapFloor4.length && RuntimeServices.EqualityOperator(mapFloor4[i], tempMesh))
				{
					return true;
				}
			}
		}
		if (currentFloor == 5)
		{
			for (i = 0; i < 25; i++)
			{
				if (i < mapFloor5.length && RuntimeServices.EqualityOperator(mapFloor5[i], tempMesh))
				{
					return true;
				}
			}
		}
		if (currentFloor == 6)
		{
			for (i = 0; i < 25; i++)
			{
				if (i < mapFloor6.length && RuntimeServices.EqualityOperator(mapFloor6[i], tempMesh))
				{
					return true;
				}
			}
		}
		// Reached when no list entry matched, when the chosen list is empty (as before SetFloors
		// runs), or when currentFloor is not 1 to 6.
		return false;
	}

	/// <summary>
	/// Sets a background alpha on every listed piece according to showType, then raises the pieces
	/// of the floor given as the parameter to 0.65. The parameter hides the field of the same name,
	/// so the field is neither read nor changed here.
	/// </summary>
	public virtual void OldUpdateFloor(int currentFloor)
	{
		int i = 0;
		// Clamping before the two tests makes sure exactly one background branch runs. Example:
		// showType 3 becomes 0 (alpha 0.25), and -5 becomes -1 (alpha 0.05). The clamped value is
		// also stored in the field.
		showType = UnityEngine.Mathf.Clamp(showType, -1, 0);
		// With showType 0, every piece on every floor is set to alpha 0.25 by the same
		// read-modify-write-back steps that UpdateFloor uses.
		if (showType == 0)
		{
			i = 0;
			for (; i < 25; i++)
			{
				if (i < mapFloor1.length && RuntimeServices.ToBool(mapFloor1[i]))
				{
					float alpha = 0.25f;
					object material = RuntimeServices.GetSlice(UnityRuntimeServices.GetProperty(mapFloor1[i], "renderer"), "materials", new object[1]
					{
						0
					});
					object materialColor = UnityRuntimeServices.GetProperty(material, "color");
					RuntimeServices.SetProperty(materialColor, "a", alpha);
					UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[2]
					{
						new UnityRuntimeServices.MemberValueTypeChange(material, "color", materialColor),
						new UnityRuntimeServices.SliceValueTypeChange(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(mapFloor1[i], "renderer"), "materials"), 0, material)
					});
				}
				if (i < mapFloor2.length && RuntimeServices.ToBool(mapFloor2[i]))
				{
					float alpha = 0.25f;
					object material = RuntimeServices.GetSlice(UnityRuntimeServices.GetProperty(mapFloor2[i], "renderer"), "materials", new object[1]
					{
						0
					});
					object materialColor = UnityRuntimeServices.GetProperty(material, "color");
					RuntimeServices.SetProperty(materialColor, "a", alpha);
					UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[2]
					{
						new UnityRuntimeServices.MemberValueTypeChange(material, "color", materialColor),
						new UnityRuntimeServices.SliceValueTypeChange(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(mapFloor2[i], "renderer"), "materials"), 0, material)
					});
				}
				if (i < mapFloor3.length && RuntimeServices.ToBool(mapFloor3[i]))
				{
					float alpha = 0.25f;
					object material = RuntimeServices.GetSlice(UnityRuntimeServices.GetProperty(mapFloor3[i], "renderer"), "materials", new object[1]
					{
						0
					});
					object materialColor = UnityRuntimeServices.GetProperty(material, "color");
					RuntimeServices.SetProperty(materialColor, "a", alpha);
					UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[2]
					{
						new UnityRuntimeServices.MemberValueTypeChange(material, "color", materialColor),
						new UnityRuntimeServices.SliceValueTypeChange(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(mapFloor3[i], "renderer"), "materials"), 0, material)
					});
				}
				if (i < mapFloor4.length && RuntimeServices.ToBool(mapFloor4[i]))
				{
					float alpha = 0.25f;
					object material = RuntimeServices.GetSlice(UnityRuntimeServices.GetProperty(mapFloor4[i], "renderer"), "materials", new object[1]
					{
						0
					});
					object materialColor = UnityRuntimeServices.GetProperty(material, "color");
					RuntimeServices.SetProperty(materialColor, "a", alpha);
					UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[2]
					{
						new UnityRuntimeServices.MemberValueTypeChange(material, "color", materialColor),
						new UnityRuntimeServices.SliceValueTypeChange(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(mapFloor4[i], "renderer"), "materials"), 0, material)
					});
				}
				if (i < mapFloor5.length && RuntimeServices.ToBool(mapFloor5[i]))
				{
					float alpha = 0.25f;
					object material = RuntimeServices.GetSlice(UnityRuntimeServices.GetProperty(mapFloor5[i], "renderer"), "materials", new object[1]
					{
						0
					});
					object materialColor = UnityRuntimeServices.GetProperty(material, "color");
					RuntimeServices.SetProperty(materialColor, "a", alpha);
					UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[2]
					{
						new UnityRuntimeServices.MemberValueTypeChange(material, "color", materialColor),
						new UnityRuntimeServices.SliceValueTypeChange(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(mapFloor5[i], "renderer"), "materials"), 0, material)
					});
				}
				if (i < mapFloor6.length && RuntimeServices.ToBool(mapFloor6[i]))
				{
					float alpha = 0.25f;
					object material = RuntimeServices.GetSlice(UnityRuntimeServices.GetProperty(mapFloor6[i], "renderer"), "materials", new object[1]
					{
						0
					});
					object materialColor = UnityRuntimeServices.GetProperty(material, "color");
					RuntimeServices.SetProperty(materialColor, "a", alpha);
					UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[2]
					{
						new UnityRuntimeServices.MemberValueTypeChange(material, "color", materialColor),
						new UnityRuntimeServices.SliceValueTypeChange(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(mapFloor6[i], "renderer"), "materials"), 0, material)
					});
				}
			}
		}
		// With showType -1, every piece is set to alpha 0.05, the same level as UpdateFloor's
		// first pass.
		if (showType == -1)
		{
			i = 0;
			for (; i < 25; i++)
			{
				if (i < mapFloor1.length && RuntimeServices.ToBool(mapFloor1[i]))
				{
					float alpha = 0.05f;
					object material = RuntimeServices.GetSlice(UnityRuntimeServices.GetProperty(mapFloor1[i], "renderer"), "materials", new object[1]
					{
						0
					});
					object materialColor = UnityRuntimeServices.GetProperty(material, "color");
					RuntimeServices.SetProperty(materialColor, "a", alpha);
					UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[2]
					{
						new UnityRuntimeServices.MemberValueTypeChange(material, "color", materialColor),
						new UnityRuntimeServices.SliceValueTypeChange(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(mapFloor1[i], "renderer"), "materials"), 0, material)
					});
				}
				if (i < mapFloor2.length && RuntimeServices.ToBool(mapFloor2[i]))
				{
					float alpha = 0.05f;
					object material = RuntimeServices.GetSlice(UnityRuntimeServices.GetProperty(mapFloor2[i], "renderer"), "materials", new object[1]
					{
						0
					});
					object materialColor = UnityRuntimeServices.GetProperty(material, "color");
					RuntimeServices.SetProperty(materialColor, "a", alpha);
					UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[2]
					{
						new UnityRuntimeServices.MemberValueTypeChange(material, "color", materialColor),
						new UnityRuntimeServices.SliceValueTypeChange(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(mapFloor2[i], "renderer"), "materials"), 0, material)
					});
				}
				if (i < mapFloor3.length && RuntimeServices.ToBool(mapFloor3[i]))
				{
					float alpha = 0.05f;
					object material = RuntimeServices.GetSlice(UnityRuntimeServices.GetProperty(mapFloor3[i], "renderer"), "materials", new object[1]
					{
						0
					});
					object materialColor = UnityRuntimeServices.GetProperty(material, "color");
					RuntimeServices.SetProperty(materialColor, "a", alpha);
					UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[2]
					{
						new UnityRuntimeServices.MemberValueTypeChange(material, "color", materialColor),
						new UnityRuntimeServices.SliceValueTypeChange(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(mapFloor3[i], "renderer"), "materials"), 0, material)
					});
				}
				if (i < mapFloor4.length && RuntimeServices.ToBool(mapFloor4[i]))
				{
					float alpha = 0.05f;
					object material = RuntimeServices.GetSlice(UnityRuntimeServices.GetProperty(mapFloor4[i], "renderer"), "materials", new object[1]
					{
						0
					});
					object materialColor = UnityRuntimeServices.GetProperty(material, "color");
					RuntimeServices.SetProperty(materialColor, "a", alpha);
					UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[2]
					{
						new UnityRuntimeServices.MemberValueTypeChange(material, "color", materialColor),
						new UnityRuntimeServices.SliceValueTypeChange(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(mapFloor4[i], "renderer"), "materials"), 0, material)
					});
				}
				if (i < mapFloor5.length && RuntimeServices.ToBool(mapFloor5[i]))
				{
					float alpha = 0.05f;
					object material = RuntimeServices.GetSlice(UnityRuntimeServices.GetProperty(mapFloor5[i], "renderer"), "materials", new object[1]
					{
						0
					});
					object materialColor = UnityRuntimeServices.GetProperty(material, "color");
					RuntimeServices.SetProperty(materialColor, "a", alpha);
					UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[2]
					{
						new UnityRuntimeServices.MemberValueTypeChange(material, "color", materialColor),
						new UnityRuntimeServices.SliceValueTypeChange(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(mapFloor5[i], "renderer"), "materials"), 0, material)
					});
				}
				if (i < mapFloor6.length && RuntimeServices.ToBool(mapFloor6[i]))
				{
					float alpha = 0.05f;
					object material = RuntimeServices.GetSlice(UnityRuntimeServices.GetProperty(mapFloor6[i], "renderer"), "materials", new object[1]
					{
						0
					});
					object materialColor = UnityRuntimeServices.GetProperty(material, "color");
					RuntimeServices.SetProperty(materialColor, "a", alpha);
					UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[2]
					{
						new UnityRuntimeServices.MemberValueTypeChange(material, "color", materialColor),
						new UnityRuntimeServices.SliceValueTypeChange(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(mapFloor6[i], "renderer"), "materials"), 0, material)
					});
				}
			}
		}
		// The background pass has already run, so this overrides it only for the chosen floor.
		// Example: floor 4 raises its 6 pieces to 0.65, and all other pieces keep 0.25 or 0.05. A
		// value outside 1 to 6 leaves every piece at the background level.
		if (currentFloor == 1)
		{
			for (i = 0; i < 25; i++)
			{
				if (i < mapFloor1.length && RuntimeServices.ToBool(mapFloor1[i]))
				{
					// Floor 1's pieces get the strongest alpha this method uses, above both
					// background levels.
					float alpha = 0.65f;
					object material = RuntimeServices.GetSlice(UnityRuntimeServices.GetProperty(mapFloor1[i], "renderer"), "materials", new object[1]
					{
						0
					});
					object materialColor = UnityRuntimeServices.GetProperty(material, "color");
					RuntimeServices.SetProperty(materialColor, "a", alpha);
					UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[2]
					{
						new UnityRuntimeServices.MemberValueTypeChange(material, "color", materialColor),
						new UnityRuntimeServices.SliceValueTypeChange(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(mapFloor1[i], "renderer"), "materials"), 0, material)
					});
				}
			}
		}
		if (currentFloor == 2)
		{
			for (i = 0; i < 25; i++)
			{
				if (i < mapFloor2.length && RuntimeServices.ToBool(mapFloor2[i]))
				{
					// Floor 2 has 19 entries, the most of any list, and all of them fit within the
					// 25-index bound.
					float alpha = 0.65f;
					object material = RuntimeServices.GetSlice(UnityRuntimeServices.GetProperty(mapFloor2[i], "renderer"), "materials", new object[1]
					{
						0
					});
					object materialColor = UnityRuntimeServices.GetProperty(material, "color");
					RuntimeServices.SetProperty(materialColor, "a", alpha);
					UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[2]
					{
						new UnityRuntimeServices.MemberValueTypeChange(material, "color", materialColor),
						new UnityRuntimeServices.SliceValueTypeChange(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(mapFloor2[i], "renderer"), "materials"), 0, material)
					});
				}
			}
		}
		if (currentFloor == 3)
		{
			for (i = 0; i < 25; i++)
			{
				if (i < mapFloor3.length && RuntimeServices.ToBool(mapFloor3[i]))
				{
					// Floor 3 is raised to 0.65 in the same way; null slots are skipped by ToBool.
					float alpha = 0.65f;
					object material = RuntimeServices.GetSlice(UnityRuntimeServices.GetProperty(mapFloor3[i], "renderer"), "materials", new object[1]
					{
						0
					});
					object materialColor = UnityRuntimeServices.GetProperty(material, "color");
					RuntimeServices.SetProperty(materialColor, "a", alpha);
					UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[2]
					{
						new UnityRuntimeServices.MemberValueTypeChange(material, "color", materialColor),
						new UnityRuntimeServices.SliceValueTypeChange(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(mapFloor3[i], "renderer"), "materials"), 0, material)
					});
				}
			}
		}
		if (currentFloor == 4)
		{
			for (i = 0; i < 25; i++)
			{
				if (i < mapFloor4.length && RuntimeServices.ToBool(mapFloor4[i]))
				{
					// Floor 4 is raised to 0.65 in the same way.
					float alpha = 0.65f;
					object material = RuntimeServices.GetSlice(UnityRuntimeServices.GetProperty(mapFloor4[i], "renderer"), "materials", new object[1]
					{
						0
					});
					object materialColor = UnityRuntimeServices.GetProperty(material, "color");
					RuntimeServices.SetProperty(materialColor, "a", alpha);
					UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[2]
					{
						new UnityRuntimeServices.MemberValueTypeChange(material, "color", materialColor),
						new UnityRuntimeServices.SliceValueTypeChange(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(mapFloor4[i], "renderer"), "materials"), 0, material)
					});
				}
			}
		}
		if (currentFloor == 5)
		{
			for (i = 0; i < 25; i++)
			{
				if (i < mapFloor5.length && RuntimeServices.ToBool(mapFloor5[i]))
				{
					// Floor 5 has two entries, so only i = 0 and 1 pass the length check.
					float alpha = 0.65f;
					object material = RuntimeServices.GetSlice(UnityRuntimeServices.GetProperty(mapFloor5[i], "renderer"), "materials", new object[1]
					{
						0
					});
					object materialColor = UnityRuntimeServices.GetProperty(material, "color");
					RuntimeServices.SetProperty(materialColor, "a", alpha);
					UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[2]
					{
						new UnityRuntimeServices.MemberValueTypeChange(material, "color", materialColor),
						new UnityRuntimeServices.SliceValueTypeChange(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(mapFloor5[i], "renderer"), "materials"), 0, material)
					});
				}
			}
		}
		if (currentFloor == 6)
		{
			for (i = 0; i < 25; i++)
			{
				if (i < mapFloor6.length && RuntimeServices.ToBool(mapFloor6[i]))
				{
					// Floor 6 has one entry, so only i = 0 is recolored.
					float alpha = 0.65f;
					object material = RuntimeServices.GetSlice(UnityRuntimeServices.GetProperty(mapFloor6[i], "renderer"), "materials", new object[1]
					{
						0
					});
					object materialColor = UnityRuntimeServices.GetProperty(material, "color");
					RuntimeServices.SetProperty(materialColor, "a", alpha);
					UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[2]
					{
						new UnityRuntimeServices.MemberValueTypeChange(material, "color", materialColor),
						new UnityRuntimeServices.SliceValueTypeChange(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(mapFloor6[i], "renderer"), "materials"), 0, material)
					});
				}
			}
		}
	}
}
