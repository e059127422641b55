/// <summary>
/// Shows an in-game map overlay and lets the player browse it. UpdatePlayerPos places a marker for
/// the player character on the scaled map, works out a floor number from the character's height,
/// and selects the area trigger the character is inside. While game time is stopped, Update reads
/// stick, d-pad and key input, then either moves the selection to a neighbouring trigger through
/// SelectMap or cycles floors through ChangeFloor. UpdatePlayerPos, SelectMap and ChangeFloor each
/// write currentFloor to the scrMapFloor component and call UpdateFloor with the selected trigger's
/// mapObjInt, and SelectMap and UpdatePlayerPos also point the map camera at the selection.
/// CheckMap and DoMap read and reapply the hasChecked flags of the 28 trigger slots, and DoMap also
/// widens the mapLow/mapHigh floor range. OnGUI fades an area-title banner in and out over the time
/// that EnterArea starts, and shows the selected area's name at the top while the map camera is
/// active.
/// </summary>
[System.Serializable]
public class scrMap : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Map-space marker for the player. UpdatePlayerPos and SelectMap set its position, yaw and the
	/// alpha of its first material, so it needs a renderer with at least one material.
	/// </summary>
	public UnityEngine.GameObject playerObj;
	/// <summary>
	/// World character that the marker follows. If it is empty, UpdatePlayerPos fills it with the
	/// first object tagged "Player".
	/// </summary>
	public UnityEngine.GameObject playerChar;
	/// <summary>
	/// Must carry a scrMapCam component, which receives the selected object. Its active flag
	/// decides whether OnGUI draws the selected area's name.
	/// </summary>
	public UnityEngine.GameObject mapCam;
	/// <summary>
	/// Must carry a scrMapFloor component. It gets currentFloor and an UpdateFloor call whenever
	/// the selection or floor changes.
	/// </summary>
	public UnityEngine.GameObject floorObj;
	/// <summary>
	/// Floor shown on the map. UpdatePlayerPos sets it from the character's height, SelectMap
	/// clamps it into the selected trigger's range, and ChangeFloor steps it with wrap-around.
	/// </summary>
	public int currentFloor;
	public int prevFloor;
	public int playerFloor;
	/// <summary>
	/// Upper end of the floor range. ChangeFloor overwrites it with the selected trigger's value,
	/// and DoMap only ever raises it.
	/// </summary>
	public int mapHigh;
	/// <summary>
	/// Lower end of the floor range. ChangeFloor overwrites it from the trigger, and DoMap only
	/// ever lowers it.
	/// </summary>
	public int mapLow;
	/// <summary>
	/// Divisor from world units to map units in UpdatePlayerPos. It must be nonzero, because a zero
	/// gives infinite or NaN marker positions.
	/// </summary>
	public float scaleFactor;
	/// <summary>
	/// Latch that allows one selection move per stick push. A move sets it, and Update clears it
	/// once every axis is back near centre.
	/// </summary>
	public bool controllerCheck;
	/// <summary>
	/// Banner countdown. EnterArea sets it to textTimeDefault, and OnGUI lowers it by 30 per
	/// second, never below 0.
	/// </summary>
	public float textTimer;
	/// <summary>
	/// Full banner length in timer units, and the base for both fade windows. At 30 units per
	/// second, a value of 90 lasts 3 seconds.
	/// </summary>
	public float textTimeDefault;
	/// <summary>
	/// Pair (group, index) that chooses the banner text in OnGUI. Nothing in this class assigns it.
	/// </summary>
	public UnityEngine.Vector2 mapID;
	/// <summary>
	/// Recomputed on every OnGUI call as screen height / 720, so the layout is authored for a
	/// 720-pixel-high screen.
	/// </summary>
	public float guiScale;
	/// <summary>
	/// Text style for both the banner and the top label. OnGUI resets its font size on every call.
	/// </summary>
	public UnityEngine.GUIStyle cantoStyle;
	/// <summary>
	/// Style used to draw the full-width strip behind the banner text.
	/// </summary>
	public UnityEngine.GUIStyle cantoBG;
	public UnityEngine.Vector3 drawPos;
	/// <summary>
	/// Twenty-eight fixed trigger slots, mapObj1 to mapObj28, mapped to array indices 0 to 27 in
	/// CheckMap and DoMap. Any slot may be left empty, and each one that is set must carry
	/// scrMapTrigger.
	/// </summary>
	public UnityEngine.GameObject mapObj1;
	public UnityEngine.GameObject mapObj2;
	public UnityEngine.GameObject mapObj3;
	public UnityEngine.GameObject mapObj4;
	public UnityEngine.GameObject mapObj5;
	public UnityEngine.GameObject mapObj6;
	public UnityEngine.GameObject mapObj7;
	public UnityEngine.GameObject mapObj8;
	public UnityEngine.GameObject mapObj9;
	public UnityEngine.GameObject mapObj10;
	public UnityEngine.GameObject mapObj11;
	public UnityEngine.GameObject mapObj12;
	public UnityEngine.GameObject mapObj13;
	public UnityEngine.GameObject mapObj14;
	public UnityEngine.GameObject mapObj15;
	public UnityEngine.GameObject mapObj16;
	public UnityEngine.GameObject mapObj17;
	public UnityEngine.GameObject mapObj18;
	public UnityEngine.GameObject mapObj19;
	public UnityEngine.GameObject mapObj20;
	public UnityEngine.GameObject mapObj21;
	public UnityEngine.GameObject mapObj22;
	public UnityEngine.GameObject mapObj23;
	public UnityEngine.GameObject mapObj24;
	public UnityEngine.GameObject mapObj25;
	public UnityEngine.GameObject mapObj26;
	public UnityEngine.GameObject mapObj27;
	public UnityEngine.GameObject mapObj28;
	/// <summary>
	/// ID of the selected trigger, copied from its mapID. OnGUI uses it for the top label, and
	/// SelectMap compares it with (2,4) and (2,8) for its two-level jumps.
	/// </summary>
	public UnityEngine.Vector2 mapSelected;
	/// <summary>
	/// Selected object, which carries scrMapTrigger. When it is null, SelectMap and ChangeFloor
	/// return at once. UpdatePlayerPos needs it set, either already or through a trigger the
	/// character is inside.
	/// </summary>
	public UnityEngine.GameObject mapSelectedObj;
	
	/// <summary>
	/// Handles map input only while Time.deltaTime is exactly 0, that is, while time is stopped. On
	/// normal frames it does nothing, and the latch keeps whatever state it had.
	/// </summary>
	public virtual void Update ()
	{
		if (UnityEngine.Time.deltaTime == 0)
		{
			// The latch blocks the stick, d-pad and button checks together. While any axis is
			// still held past the release threshold, q/e/f and the face buttons are ignored too.
			if (!controllerCheck)
			{
				// Up on any of the three vertical axes moves the selection north (dir 1). The
				// checks are separate ifs, so a diagonal push past 0.5 on both axes moves twice in
				// one frame, first vertically and then horizontally.
				if (UnityEngine.Input.GetAxisRaw("Vertical") > 0.5f 
					|| UnityEngine.Input.GetAxisRaw("Vertical2") > 0.5f 
					|| UnityEngine.Input.GetAxisRaw("Vertical2 Dpad") > 0.5f)
				{
					controllerCheck = true;
					SelectMap(1);
				}
				// Down moves south (dir 4). The raw axes read above 0.5 for up and below -0.5 for
				// down.
				if (UnityEngine.Input.GetAxisRaw("Vertical") < -0.5f 
					|| UnityEngine.Input.GetAxisRaw("Vertical2") < -0.5f 
					|| UnityEngine.Input.GetAxisRaw("Vertical2 Dpad") < -0.5f)
				{
					controllerCheck = true;
					SelectMap(4);
				}
				// Right moves east (dir 2).
				if (UnityEngine.Input.GetAxisRaw("Horizontal") > 0.5f 
					|| UnityEngine.Input.GetAxisRaw("Horizontal2") > 0.5f 
					|| UnityEngine.Input.GetAxisRaw("Horizontal2 Dpad") > 0.5f)
				{
					controllerCheck = true;
					SelectMap(2);
				}
				// Left moves west (dir 3). The code for west is 3 and for south is 4, which
				// matches the order of the branches in SelectMap.
				if (UnityEngine.Input.GetAxisRaw("Horizontal") < -0.5f 
					|| UnityEngine.Input.GetAxisRaw("Horizontal2") < -0.5f 
					|| UnityEngine.Input.GetAxisRaw("Horizontal2 Dpad") < -0.5f)
				{
					controllerCheck = true;
					SelectMap(3);
				}
				
				// These are edge-triggered key and button checks, so they fire once per press and
				// do not set the latch. q or Y selects the trigger above (dir 5).
				if (UnityEngine.Input.GetKeyDown("q") || UnityEngine.Input.GetButtonDown("YButton")) {
					SelectMap(5);
				}
				// e or B selects the trigger below (dir 6).
				if (UnityEngine.Input.GetKeyDown("e") || UnityEngine.Input.GetButtonDown("BButton")) {
					SelectMap(6);
				}
				// f or X steps to the next floor of the current selection.
				if (UnityEngine.Input.GetKeyDown("f") || UnityEngine.Input.GetButtonDown("XButton")) {
					ChangeFloor();
				}
			}
			// Releases the latch only when all six axes are inside 0.2. That is tighter than the
			// 0.5 press threshold, so an axis sitting between 0.2 and 0.5 neither moves nor
			// re-arms. The second-stick and d-pad axes use smoothed GetAxis here, so their release
			// can lag a little behind the raw input.
			if (UnityEngine.Mathf.Abs(UnityEngine.Input.GetAxis("Vertical2")) < 0.2f 
				&& UnityEngine.Mathf.Abs(UnityEngine.Input.GetAxis("Horizontal2")) < 0.2f 
				&& UnityEngine.Mathf.Abs(UnityEngine.Input.GetAxis("Vertical2 Dpad")) < 0.2f 
				&& UnityEngine.Mathf.Abs(UnityEngine.Input.GetAxis("Horizontal2 Dpad")) < 0.2f 
				&& UnityEngine.Mathf.Abs(UnityEngine.Input.GetAxisRaw("Vertical")) < 0.2f 
				&& UnityEngine.Mathf.Abs(UnityEngine.Input.GetAxisRaw("Horizontal")) < 0.2f)
			{
				controllerCheck = false;
			}
		}
	}
	
	/// <summary>
	/// Advances currentFloor by one inside the selected trigger's range and wraps to the bottom
	/// past the top. For example, with mapLow 1 and mapHigh 3, a floor of 3 becomes 4 and then 1.
	/// Only the upper bound is checked, so a floor below mapLow is just incremented. It also pushes
	/// the floor and the trigger's mapObjInt to the floor component.
	/// </summary>
	public virtual void ChangeFloor ()
	{
		if (mapSelectedObj == null)		return;
		
		// Overwrites the class-wide mapHigh and mapLow with the trigger's own values, which
		// replaces any range DoMap has widened.
		mapHigh = ((scrMapTrigger)mapSelectedObj.GetComponent(typeof(scrMapTrigger))).mapHigh;
		mapLow = ((scrMapTrigger)mapSelectedObj.GetComponent(typeof(scrMapTrigger))).mapLow;
		
		currentFloor++;
		if (currentFloor > mapHigh)
		{
			currentFloor = mapLow;
		}
		((scrMapFloor)floorObj.GetComponent(typeof(scrMapFloor))).currentFloor = currentFloor;				
		((scrMapFloor)floorObj.GetComponent(typeof(scrMapFloor)))
			.UpdateFloor(((scrMapTrigger)mapSelectedObj.GetComponent(typeof(scrMapTrigger))).mapObjInt);
	}
	
	/// <summary>
	/// Moves the selection to a neighbour of the selected trigger: 1 north, 2 east, 3 west, 4
	/// south, 5 up, 6 down. A move happens only if that neighbour is set and its hasChecked is
	/// true. Otherwise the selection stays, but the camera update, floor clamp, floor push and
	/// marker alpha below still run.
	/// </summary>
	public virtual void SelectMap ( int dir )
	{			
		// A null selection stops everything, including the floor and camera updates.
		if (mapSelectedObj == null)		return;
		
		// The neighbour field passes the test only if it is set and not destroyed. Its hasChecked
		// flag must also be true, so unvisited areas cannot be selected.
		if (dir == 1 && ((scrMapTrigger)mapSelectedObj.GetComponent(typeof(scrMapTrigger))).mapN 
			&& ((scrMapTrigger)((scrMapTrigger)mapSelectedObj.GetComponent(typeof(scrMapTrigger))).mapN
				.GetComponent(typeof(scrMapTrigger))).hasChecked)
				{
					// mapSelected has to be assigned before mapSelectedObj. Its right-hand side
					// reaches the neighbour through the current selection, so reversing the two
					// lines would read the neighbour's own neighbour.
					mapSelected = ((scrMapTrigger)((scrMapTrigger)mapSelectedObj.GetComponent(typeof(scrMapTrigger))).mapN
						.GetComponent(typeof(scrMapTrigger))).mapID;
					mapSelectedObj = ((scrMapTrigger)mapSelectedObj.GetComponent(typeof(scrMapTrigger))).mapN;
				}					
		// East follows the same order rule: ID first, then object.
		if (dir == 2 && ((scrMapTrigger)mapSelectedObj.GetComponent(typeof(scrMapTrigger))).mapE
			&& ((scrMapTrigger)((scrMapTrigger)mapSelectedObj.GetComponent(typeof(scrMapTrigger))).mapE
				.GetComponent(typeof(scrMapTrigger))).hasChecked)
				{
					mapSelected = ((scrMapTrigger)((scrMapTrigger)mapSelectedObj.GetComponent(typeof(scrMapTrigger))).mapE
						.GetComponent(typeof(scrMapTrigger))).mapID;
					mapSelectedObj = ((scrMapTrigger)mapSelectedObj.GetComponent(typeof(scrMapTrigger))).mapE;
				}	
		// West, with the same checks and order as north.
		if (dir == 3 && ((scrMapTrigger)mapSelectedObj.GetComponent(typeof(scrMapTrigger))).mapW
			&& ((scrMapTrigger)((scrMapTrigger)mapSelectedObj.GetComponent(typeof(scrMapTrigger))).mapW
				.GetComponent(typeof(scrMapTrigger))).hasChecked)
				{
					mapSelected = ((scrMapTrigger)((scrMapTrigger)mapSelectedObj.GetComponent(typeof(scrMapTrigger))).mapW
						.GetComponent(typeof(scrMapTrigger))).mapID;
					mapSelectedObj = ((scrMapTrigger)mapSelectedObj.GetComponent(typeof(scrMapTrigger))).mapW;
				}		
		// South, with the same checks and order as north.
		if (dir == 4 && ((scrMapTrigger)mapSelectedObj.GetComponent(typeof(scrMapTrigger))).mapS
			&& ((scrMapTrigger)((scrMapTrigger)mapSelectedObj.GetComponent(typeof(scrMapTrigger))).mapS
				.GetComponent(typeof(scrMapTrigger))).hasChecked)
				{
					mapSelected = ((scrMapTrigger)((scrMapTrigger)mapSelectedObj.GetComponent(typeof(scrMapTrigger))).mapS
						.GetComponent(typeof(scrMapTrigger))).mapID;
					mapSelectedObj = ((scrMapTrigger)mapSelectedObj.GetComponent(typeof(scrMapTrigger))).mapS;
				}	
		// Up has a fallback. If the direct neighbour above is unvisited, the next branch can jump
		// two levels.
		if (dir == 5 && ((scrMapTrigger)mapSelectedObj.GetComponent(typeof(scrMapTrigger))).mapU)
		{
			// This is the usual one-step move onto a visited trigger above.
			if (((scrMapTrigger)((scrMapTrigger)mapSelectedObj.GetComponent(typeof(scrMapTrigger))).mapU
				.GetComponent(typeof(scrMapTrigger))).hasChecked)
				{
					// The ID is read before the object changes, for the same reason as in the
					// north branch.
					mapSelected = ((scrMapTrigger)((scrMapTrigger)mapSelectedObj.GetComponent(typeof(scrMapTrigger))).mapU
						.GetComponent(typeof(scrMapTrigger))).mapID;
					mapSelectedObj = ((scrMapTrigger)mapSelectedObj.GetComponent(typeof(scrMapTrigger))).mapU;
				}			
			else if (mapSelected == new UnityEngine.Vector2 (2, 4)
			&& ((scrMapTrigger)((scrMapTrigger)((scrMapTrigger)mapSelectedObj.GetComponent(typeof(scrMapTrigger)))
				.mapU.GetComponent(typeof(scrMapTrigger))).mapU.GetComponent(typeof(scrMapTrigger))).hasChecked)
				{
					// Only when the selection is (2,4) and the direct upper neighbour is unvisited
					// does the selection jump to that neighbour's own upper neighbour, provided
					// that one is visited. The chain reads mapU.mapU, so the trigger above (2,4)
					// must have its own mapU set.
					mapSelected = ((scrMapTrigger)((scrMapTrigger)((scrMapTrigger)
						mapSelectedObj.GetComponent(typeof(scrMapTrigger))).mapU.GetComponent(typeof(scrMapTrigger))).mapU
						.GetComponent(typeof(scrMapTrigger))).mapID;
					// Replaces the selected object with the two-level target after the ID above
					// was taken from that same target.
					mapSelectedObj = ((scrMapTrigger)((scrMapTrigger)mapSelectedObj.GetComponent(typeof(scrMapTrigger)))
						.mapU.GetComponent(typeof(scrMapTrigger))).mapU;
				}		
		}
		// Down mirrors up, with its own fallback keyed on (2,8).
		if (dir == 6 && ((scrMapTrigger)mapSelectedObj.GetComponent(typeof(scrMapTrigger))).mapD)
		{
			// This is the usual one-step move onto a visited trigger below.
			if (((scrMapTrigger)((scrMapTrigger)mapSelectedObj.GetComponent(typeof(scrMapTrigger))).mapD
				.GetComponent(typeof(scrMapTrigger))).hasChecked)
				{
					mapSelected = ((scrMapTrigger)((scrMapTrigger)mapSelectedObj.GetComponent(typeof(scrMapTrigger))).mapD
						.GetComponent(typeof(scrMapTrigger))).mapID;
					mapSelectedObj = ((scrMapTrigger)mapSelectedObj.GetComponent(typeof(scrMapTrigger))).mapD;
				}
			else if (mapSelected == new UnityEngine.Vector2 (2, 8)
			&& ((scrMapTrigger)((scrMapTrigger)((scrMapTrigger)mapSelectedObj.GetComponent(typeof(scrMapTrigger)))
				.mapD.GetComponent(typeof(scrMapTrigger))).mapD.GetComponent(typeof(scrMapTrigger))).hasChecked)
				{
					// The two-step jump is taken only from (2,8), and the trigger below must have
					// its own mapD set.
					mapSelected = ((scrMapTrigger)((scrMapTrigger)((scrMapTrigger)
						mapSelectedObj.GetComponent(typeof(scrMapTrigger))).mapD.GetComponent(typeof(scrMapTrigger))).mapD
						.GetComponent(typeof(scrMapTrigger))).mapID;
					mapSelectedObj = ((scrMapTrigger)((scrMapTrigger)mapSelectedObj.GetComponent(typeof(scrMapTrigger)))
						.mapD.GetComponent(typeof(scrMapTrigger))).mapD;
				}		
		}
		
		// Update the map
		((scrMapCam)mapCam.GetComponent(typeof(scrMapCam))).mapCenterObj = mapSelectedObj;
		// Clamps the shown floor into the new selection's range. For example, floor 5 with a range
		// of 1..3 becomes 3, and floor 0 with a range of 2..4 becomes 2.
		if (currentFloor > ((scrMapTrigger)mapSelectedObj.GetComponent(typeof(scrMapTrigger))).mapHigh)
		{
			currentFloor = ((scrMapTrigger)mapSelectedObj.GetComponent(typeof(scrMapTrigger))).mapHigh;
		}
		if (currentFloor < ((scrMapTrigger)mapSelectedObj.GetComponent(typeof(scrMapTrigger))).mapLow)
		{
			currentFloor = ((scrMapTrigger)mapSelectedObj.GetComponent(typeof(scrMapTrigger))).mapLow;
		}
		((scrMapFloor)floorObj.GetComponent(typeof(scrMapFloor))).currentFloor = currentFloor;				
		((scrMapFloor)floorObj.GetComponent(typeof(scrMapFloor)))
			.UpdateFloor(((scrMapTrigger)mapSelectedObj.GetComponent(typeof(scrMapTrigger))).mapObjInt);
		
		// The marker is more opaque (0.65) when the selected area is the one whose trigger reports
		// isInside, and fainter (0.25) otherwise.
		if (((scrMapTrigger)mapSelectedObj.GetComponent(typeof(scrMapTrigger))).isInside)
		{
			// Color is a value type, so the material's color is copied, its alpha changed, and the
			// copy assigned back. Setting the alpha on the returned value alone would not reach
			// the material.
			UnityEngine.Color playerColor = playerObj.renderer.materials[0].color;
			playerColor.a = 0.65f;
			playerObj.renderer.materials[0].color = playerColor;
		}
		else
		{
			UnityEngine.Color playerColor = playerObj.renderer.materials[0].color;
			playerColor.a = 0.25f;
			playerObj.renderer.materials[0].color = playerColor;
		}
	}
	
	/// <summary>
	/// Syncs the marker with the character and reselects the area the character is in. It then sets
	/// the camera's camType to 0, points the camera at that area, and pushes currentFloor and the
	/// area's mapObjInt to the floor component.
	/// </summary>
	public virtual void UpdatePlayerPos ()
	{
		// Looked up once and then reused. If no object carries the "Player" tag, the reads below
		// fail.
		if (playerChar == null)
		{
			playerChar = UnityEngine.GameObject.FindWithTag("Player");
		}
		
		// Scales the world position into map units. For example, a character at (20, 4, -10) with
		// scaleFactor 10 gives (2, 0.4, -1), and the next line shifts that by this object's
		// position and 0.25 down.
		playerObj.transform.position = playerChar.transform.position * 1 / scaleFactor;
		playerObj.transform.position = playerObj.transform.position + transform.position + new UnityEngine.Vector3 (0, -0.25f, 0);
		// Only the yaw follows the character, offset by 90 degrees. The marker keeps its own x and
		// z angles.
		UnityEngine.Vector3 playerAngles = playerObj.transform.localEulerAngles;
		playerAngles.y = playerChar.transform.localEulerAngles.y + 90;
		playerObj.transform.localEulerAngles = playerAngles;
		
		// Height bands of 6 units give floors 1 to 5, and the sixth band spans 17 to 26. For
		// example, y = 3 falls in (-1, 5), which is floor 3. The bounds are strict, so a height
		// exactly on a boundary, or outside -13..26, leaves currentFloor unchanged.
		if (playerChar.transform.position.y > -13 && playerChar.transform.position.y < -7)	currentFloor = 1;
		if (playerChar.transform.position.y > -7 && playerChar.transform.position.y < -1)	currentFloor = 2;
		if (playerChar.transform.position.y > -1 && playerChar.transform.position.y < 5)	currentFloor = 3;
		if (playerChar.transform.position.y > 5 && playerChar.transform.position.y < 11)	currentFloor = 4;
		if (playerChar.transform.position.y > 11 && playerChar.transform.position.y < 17)	currentFloor = 5;
		if (playerChar.transform.position.y > 17 && playerChar.transform.position.y < 26)	currentFloor = 6;
		
		// Scans every object tagged "mapTrigger", and each one must carry scrMapTrigger.
		UnityEngine.GameObject[] mapTriggerArray = UnityEngine.GameObject.FindGameObjectsWithTag("mapTrigger"); 
		int	i;
		
		// Later matches overwrite earlier ones, so if several triggers report isInside, the last
		// one in the returned array is selected.
		for (i = 0; i < mapTriggerArray.Length; i++)
		{
			if (((scrMapTrigger)mapTriggerArray[i].GetComponent(typeof(scrMapTrigger))).isInside)
			{
				// Object and ID are taken from the same trigger, which keeps mapSelectedObj and
				// mapSelected consistent.
				mapSelectedObj = mapTriggerArray[i];
				mapSelected = ((scrMapTrigger)mapTriggerArray[i].GetComponent(typeof(scrMapTrigger))).mapID;
			}
		}	
		
		// If no trigger is inside, the previous selection is kept and judged here. The marker gets
		// 0.65 alpha when inside and 0.3 otherwise.
		if (((scrMapTrigger)mapSelectedObj.GetComponent(typeof(scrMapTrigger))).isInside)
		{
			// The color is copied, its alpha changed, and the copy written back to the material.
			UnityEngine.Color playerColor = playerObj.renderer.materials[0].color;
			playerColor.a = 0.65f;
			playerObj.renderer.materials[0].color = playerColor;
		}
		else
		{
			// The alpha for the not-inside case here is 0.3, slightly above SelectMap's 0.25.
			UnityEngine.Color playerColor = playerObj.renderer.materials[0].color;
			playerColor.a = 0.3f;
			playerObj.renderer.materials[0].color = playerColor;
		}
		
		// Update the map
		((scrMapCam)mapCam.GetComponent(typeof(scrMapCam))).camType = 0;
		((scrMapCam)mapCam.GetComponent(typeof(scrMapCam))).mapCenterObj = mapSelectedObj;
		((scrMapFloor)floorObj.GetComponent(typeof(scrMapFloor))).currentFloor = currentFloor;				
		((scrMapFloor)floorObj.GetComponent(typeof(scrMapFloor)))
			.UpdateFloor(((scrMapTrigger)mapSelectedObj.GetComponent(typeof(scrMapTrigger))).mapObjInt);
	}
	
	/// <summary>
	/// Restarts the banner countdown at full length. OnGUI then fades the text in over the first
	/// 20% of the time and out over the last 20%.
	/// </summary>
	public virtual void EnterArea ()
	{
		textTimer = textTimeDefault;
	}
	
	/// <summary>
	/// Snapshots the hasChecked flag of each trigger slot into a new 30-entry array, with slot n at
	/// index n-1. Empty slots stay false, and so do indices 28 and 29, since no slot writes them.
	/// </summary>
	public virtual bool[] CheckMap ()
	{
		bool[] mapArray = new bool[30];
				
		// An unassigned slot fails this check, which leaves the default false and skips
		// GetComponent.
		if (mapObj1)	mapArray[0] = ((scrMapTrigger)mapObj1.GetComponent(typeof(scrMapTrigger))).hasChecked;
		if (mapObj2)	mapArray[1] = ((scrMapTrigger)mapObj2.GetComponent(typeof(scrMapTrigger))).hasChecked;
		if (mapObj3)	mapArray[2] = ((scrMapTrigger)mapObj3.GetComponent(typeof(scrMapTrigger))).hasChecked;
		if (mapObj4)	mapArray[3] = ((scrMapTrigger)mapObj4.GetComponent(typeof(scrMapTrigger))).hasChecked;
		if (mapObj5)	mapArray[4] = ((scrMapTrigger)mapObj5.GetComponent(typeof(scrMapTrigger))).hasChecked;
		if (mapObj6)	mapArray[5] = ((scrMapTrigger)mapObj6.GetComponent(typeof(scrMapTrigger))).hasChecked;
		if (mapObj7)	mapArray[6] = ((scrMapTrigger)mapObj7.GetComponent(typeof(scrMapTrigger))).hasChecked;
		if (mapObj8)	mapArray[7] = ((scrMapTrigger)mapObj8.GetComponent(typeof(scrMapTrigger))).hasChecked;
		if (mapObj9)	mapArray[8] = ((scrMapTrigger)mapObj9.GetComponent(typeof(scrMapTrigger))).hasChecked;
		if (mapObj10)	mapArray[9] = ((scrMapTrigger)mapObj10.GetComponent(typeof(scrMapTrigger))).hasChecked;
		if (mapObj11)	mapArray[10] = ((scrMapTrigger)mapObj11.GetComponent(typeof(scrMapTrigger))).hasChecked;
		if (mapObj12)	mapArray[11] = ((scrMapTrigger)mapObj12.GetComponent(typeof(scrMapTrigger))).hasChecked;
		if (mapObj13)	mapArray[12] = ((scrMapTrigger)mapObj13.GetComponent(typeof(scrMapTrigger))).hasChecked;
		if (mapObj14)	mapArray[13] = ((scrMapTrigger)mapObj14.GetComponent(typeof(scrMapTrigger))).hasChecked;
		if (mapObj15)	mapArray[14] = ((scrMapTrigger)mapObj15.GetComponent(typeof(scrMapTrigger))).hasChecked;
		if (mapObj16)	mapArray[15] = ((scrMapTrigger)mapObj16.GetComponent(typeof(scrMapTrigger))).hasChecked;
		if (mapObj17)	mapArray[16] = ((scrMapTrigger)mapObj17.GetComponent(typeof(scrMapTrigger))).hasChecked;
		if (mapObj18)	mapArray[17] = ((scrMapTrigger)mapObj18.GetComponent(typeof(scrMapTrigger))).hasChecked;
		if (mapObj19)	mapArray[18] = ((scrMapTrigger)mapObj19.GetComponent(typeof(scrMapTrigger))).hasChecked;
		if (mapObj20)	mapArray[19] = ((scrMapTrigger)mapObj20.GetComponent(typeof(scrMapTrigger))).hasChecked;
		if (mapObj21)	mapArray[20] = ((scrMapTrigger)mapObj21.GetComponent(typeof(scrMapTrigger))).hasChecked;
		if (mapObj22)	mapArray[21] = ((scrMapTrigger)mapObj22.GetComponent(typeof(scrMapTrigger))).hasChecked;
		if (mapObj23)	mapArray[22] = ((scrMapTrigger)mapObj23.GetComponent(typeof(scrMapTrigger))).hasChecked;
		if (mapObj24)	mapArray[23] = ((scrMapTrigger)mapObj24.GetComponent(typeof(scrMapTrigger))).hasChecked;
		if (mapObj25)	mapArray[24] = ((scrMapTrigger)mapObj25.GetComponent(typeof(scrMapTrigger))).hasChecked;
		if (mapObj26)	mapArray[25] = ((scrMapTrigger)mapObj26.GetComponent(typeof(scrMapTrigger))).hasChecked;
		if (mapObj27)	mapArray[26] = ((scrMapTrigger)mapObj27.GetComponent(typeof(scrMapTrigger))).hasChecked;
		if (mapObj28)	mapArray[27] = ((scrMapTrigger)mapObj28.GetComponent(typeof(scrMapTrigger))).hasChecked;				
		
		return mapArray;
	}
	
	/// <summary>
	/// Applies a flag array, such as the one CheckMap returns, by calling UpdateMap on each
	/// assigned slot with its own index. The array needs at least 28 entries. Afterwards the floor
	/// range is widened according to which key triggers have been visited.
	/// </summary>
	public virtual void DoMap ( bool[] mapArray )
	{
		// Open the map up
		
		if (mapObj1)	((scrMapTrigger)mapObj1.GetComponent(typeof(scrMapTrigger))).UpdateMap(mapArray[0]);
		if (mapObj2)	((scrMapTrigger)mapObj2.GetComponent(typeof(scrMapTrigger))).UpdateMap(mapArray[1]);
		if (mapObj3)	((scrMapTrigger)mapObj3.GetComponent(typeof(scrMapTrigger))).UpdateMap(mapArray[2]);
		if (mapObj4)	((scrMapTrigger)mapObj4.GetComponent(typeof(scrMapTrigger))).UpdateMap(mapArray[3]);
		if (mapObj5)	((scrMapTrigger)mapObj5.GetComponent(typeof(scrMapTrigger))).UpdateMap(mapArray[4]);
		if (mapObj6)	((scrMapTrigger)mapObj6.GetComponent(typeof(scrMapTrigger))).UpdateMap(mapArray[5]);
		if (mapObj7)	((scrMapTrigger)mapObj7.GetComponent(typeof(scrMapTrigger))).UpdateMap(mapArray[6]);
		if (mapObj8)	((scrMapTrigger)mapObj8.GetComponent(typeof(scrMapTrigger))).UpdateMap(mapArray[7]);
		if (mapObj9)	((scrMapTrigger)mapObj9.GetComponent(typeof(scrMapTrigger))).UpdateMap(mapArray[8]);
		if (mapObj10)	((scrMapTrigger)mapObj10.GetComponent(typeof(scrMapTrigger))).UpdateMap(mapArray[9]);
		if (mapObj11)	((scrMapTrigger)mapObj11.GetComponent(typeof(scrMapTrigger))).UpdateMap(mapArray[10]);
		if (mapObj12)	((scrMapTrigger)mapObj12.GetComponent(typeof(scrMapTrigger))).UpdateMap(mapArray[11]);
		if (mapObj13)	((scrMapTrigger)mapObj13.GetComponent(typeof(scrMapTrigger))).UpdateMap(mapArray[12]);
		if (mapObj14)	((scrMapTrigger)mapObj14.GetComponent(typeof(scrMapTrigger))).UpdateMap(mapArray[13]);
		if (mapObj15)	((scrMapTrigger)mapObj15.GetComponent(typeof(scrMapTrigger))).UpdateMap(mapArray[14]);
		if (mapObj16)	((scrMapTrigger)mapObj16.GetComponent(typeof(scrMapTrigger))).UpdateMap(mapArray[15]);
		if (mapObj17)	((scrMapTrigger)mapObj17.GetComponent(typeof(scrMapTrigger))).UpdateMap(mapArray[16]);
		if (mapObj18)	((scrMapTrigger)mapObj18.GetComponent(typeof(scrMapTrigger))).UpdateMap(mapArray[17]);
		if (mapObj19)	((scrMapTrigger)mapObj19.GetComponent(typeof(scrMapTrigger))).UpdateMap(mapArray[18]);
		if (mapObj20)	((scrMapTrigger)mapObj20.GetComponent(typeof(scrMapTrigger))).UpdateMap(mapArray[19]);
		if (mapObj21)	((scrMapTrigger)mapObj21.GetComponent(typeof(scrMapTrigger))).UpdateMap(mapArray[20]);
		if (mapObj22)	((scrMapTrigger)mapObj22.GetComponent(typeof(scrMapTrigger))).UpdateMap(mapArray[21]);
		if (mapObj23)	((scrMapTrigger)mapObj23.GetComponent(typeof(scrMapTrigger))).UpdateMap(mapArray[22]);
		if (mapObj24)	((scrMapTrigger)mapObj24.GetComponent(typeof(scrMapTrigger))).UpdateMap(mapArray[23]);
		if (mapObj25)	((scrMapTrigger)mapObj25.GetComponent(typeof(scrMapTrigger))).UpdateMap(mapArray[24]);
		if (mapObj26)	((scrMapTrigger)mapObj26.GetComponent(typeof(scrMapTrigger))).UpdateMap(mapArray[25]);
		if (mapObj27)	((scrMapTrigger)mapObj27.GetComponent(typeof(scrMapTrigger))).UpdateMap(mapArray[26]);
		if (mapObj28)	((scrMapTrigger)mapObj28.GetComponent(typeof(scrMapTrigger))).UpdateMap(mapArray[27]);				
		
		// Update the map openings on the floors
		if (mapObj5 && ((scrMapTrigger)mapObj5.GetComponent(typeof(scrMapTrigger))).hasChecked)
		{
			// Each rule only widens the range and never narrows it. For example, with mapObj5
			// visited, mapHigh 2 and mapLow 3, the range becomes 2..3, while a range of 1..4 is
			// left as it is. hasChecked is read after the UpdateMap calls above, so any change
			// they make is counted.
			if (mapHigh < 3)		mapHigh = 3;
			if (mapLow > 2)			mapLow = 2;
		}
		// A visited mapObj7 lifts the top of the range to at least 4.
		if (mapObj7 && ((scrMapTrigger)mapObj7.GetComponent(typeof(scrMapTrigger))).hasChecked
			&& mapHigh < 4)		mapHigh = 4;
		// A visited mapObj9 lowers the bottom of the range to 1.
		if (mapObj9 && ((scrMapTrigger)mapObj9.GetComponent(typeof(scrMapTrigger))).hasChecked
			&& mapLow > 1)		mapLow = 1;	
		// A visited mapObj15 lifts the top to at least 5.
		if (mapObj15 && ((scrMapTrigger)mapObj15.GetComponent(typeof(scrMapTrigger))).hasChecked
			&& mapHigh < 5)		mapHigh = 5;	
		// A visited mapObj16 lifts the top to at least 6. The rules are independent, so the
		// largest applicable value wins whatever order they run in.
		if (mapObj16 && ((scrMapTrigger)mapObj16.GetComponent(typeof(scrMapTrigger))).hasChecked
			&& mapHigh < 6)		mapHigh = 6;	
	}
	
	/// <summary>
	/// Draws two independent overlays. The bottom banner depends on textTimer and mapID, and the
	/// top label depends on the map camera's active flag and mapSelected.
	/// </summary>
	public virtual void OnGUI ()
	{
		// Scales the layout to the screen height. At 1080 pixels high, guiScale is 1.5 and the
		// font size becomes 72.
		guiScale = UnityEngine.Screen.height * 1f / 720;
		cantoStyle.fontSize = (int)(guiScale * 48);
		
		// The countdown runs in OnGUI, which can be called more than once per frame, so each call
		// subtracts 30 × deltaTime again. While time is stopped, deltaTime is 0 and the timer
		// freezes.
		textTimer -= 1 * UnityEngine.Time.deltaTime * 30;
		if (textTimer < 0)	textTimer = 0;
		// The banner is hidden whenever deltaTime is 0, so it never shows while map input is being
		// handled, and it reappears with the remaining time afterwards.
		if (textTimer > 0 && UnityEngine.Time.deltaTime > 0)
		{
			// Fade-in covers the first 20% of the timer. With textTimeDefault 100 and textTimer
			// 90, the alpha is 1 - (90 - 80) / 20 = 0.5.
			if (textTimer > 0.8f * textTimeDefault)
			{
				UnityEngine.Color fadeColor = UnityEngine.GUI.color;
				// Alpha climbs from 0 at the full timer to 1 at 80%. Between 80% and 20% GUI.color
				// is left as it is, so the banner shows at whatever alpha GUI.color already holds.
				fadeColor.a = 1 - (textTimer - 0.8f * textTimeDefault) / (0.2f * textTimeDefault);
				UnityEngine.GUI.color = fadeColor;				
			}
			// Fade-out covers the last 20%. With a default of 100 and a timer of 10, the alpha is
			// 10 / 20 = 0.5.
			if (textTimer < 0.2f * textTimeDefault)
			{
				UnityEngine.Color fadeColor = UnityEngine.GUI.color;
				// GUI.color is not restored in this method, so the faded alpha also applies to the
				// top label drawn later in the same call.
				fadeColor.a = textTimer / (0.2f * textTimeDefault);
				UnityEngine.GUI.color = fadeColor;				
			}			
			
			//For CC
			// - Crypt -
			// - Prince's Quarters -
			// - East Gallery
			// - Library -
			// - Dining Hall -
			// - West Gallery -
			// - Upper Chambers -
			// - Princess's Quarters - 
			// - Entrance Hall -
			// - Ballroom -
			// - Central Hall -
			
			if (mapID.x == -1)
			{
				// The x = -1 group uses a smaller font (40 × guiScale) and a 50-high background
				// strip, where the other groups use 60. Only y = -1 draws anything here.
				cantoStyle.fontSize = (int)(guiScale * 40);
				if (mapID.y == -1)
				{
					// Draws the background strip by invoking GUI.Label at runtime with null
					// content and the cantoBG style. It runs from x = -10 to screen width + 10, so
					// it covers the full width, 150 × guiScale above the bottom edge.
					UnityScript.Lang.UnityRuntimeServices.Invoke(typeof(UnityEngine.GUI), "Label", new System.Object[] {
						new UnityEngine.Rect (-10, UnityEngine.Screen.height - guiScale * 150, UnityEngine.Screen.width + 10, guiScale * 50),
						null,
						cantoBG}, typeof(UnityEngine.MonoBehaviour));
					// The text is placed at screen centre minus a fixed offset times guiScale. For
					// example, at width 1280 and guiScale 1 it starts at x = 640 - 380 = 260.
					UnityEngine.GUI.Label(new UnityEngine.Rect (UnityEngine.Screen.width/2 - guiScale * 380, UnityEngine.Screen.height - guiScale * 150, guiScale * 800, guiScale * 30), 
					"- Leopold's vigor and strength have increased. -", cantoStyle);
				}
			}
			
			// Restores the standard font size after the x = -1 branch may have shrunk it.
			cantoStyle.fontSize = (int)(guiScale * 48);
			// Group 1 banners run from y = 0 to 10. Every branch draws the same strip, with a
			// per-name centring offset. IDs outside the listed pairs draw nothing, but the timer
			// still runs.
			if (mapID.x == 1)
			{
				if (mapID.y == 0)
				{
					UnityScript.Lang.UnityRuntimeServices.Invoke(typeof(UnityEngine.GUI), "Label", new System.Object[] {
						new UnityEngine.Rect (-10, UnityEngine.Screen.height - guiScale * 150, UnityEngine.Screen.width + 10, guiScale * 60),
						null,
						cantoBG}, typeof(UnityEngine.MonoBehaviour));
					// Each branch's offset is a hand-set approximation of half the text's width at
					// the 48-point base size, so changing a string means changing its offset too.
					UnityEngine.GUI.Label(new UnityEngine.Rect (UnityEngine.Screen.width/2 - guiScale * 90, UnityEngine.Screen.height - guiScale * 150, guiScale * 800, guiScale * 30), 
					"- Crypt -", cantoStyle);
				}
				// Each y value below repeats the strip-then-text pair. Only the offset and the
				// string differ.
				if (mapID.y == 1)
				{
					UnityScript.Lang.UnityRuntimeServices.Invoke(typeof(UnityEngine.GUI), "Label", new System.Object[] {
						new UnityEngine.Rect (-10, UnityEngine.Screen.height - guiScale * 150, UnityEngine.Screen.width + 10, guiScale * 60),
						null,
						cantoBG}, typeof(UnityEngine.MonoBehaviour));
					UnityEngine.GUI.Label(new UnityEngine.Rect (UnityEngine.Screen.width/2 - guiScale * 180, UnityEngine.Screen.height - guiScale * 150, guiScale * 800, guiScale * 30), 
					"- Prince's Quarters -", cantoStyle);
				}
				if (mapID.y == 2)
				{
					UnityScript.Lang.UnityRuntimeServices.Invoke(typeof(UnityEngine.GUI), "Label", new System.Object[] {
						new UnityEngine.Rect (-10, UnityEngine.Screen.height - guiScale * 150, UnityEngine.Screen.width + 10, guiScale * 60),
						null,
						cantoBG}, typeof(UnityEngine.MonoBehaviour));
					UnityEngine.GUI.Label(new UnityEngine.Rect (UnityEngine.Screen.width/2 - guiScale * 140, UnityEngine.Screen.height - guiScale * 150, guiScale * 800, guiScale * 30), 
					"- East Gallery -", cantoStyle);
				}
				if (mapID.y == 3)
				{
					UnityScript.Lang.UnityRuntimeServices.Invoke(typeof(UnityEngine.GUI), "Label", new System.Object[] {
						new UnityEngine.Rect (-10, UnityEngine.Screen.height - guiScale * 150, UnityEngine.Screen.width + 10, guiScale * 60),
						null,
						cantoBG}, typeof(UnityEngine.MonoBehaviour));
					UnityEngine.GUI.Label(new UnityEngine.Rect (UnityEngine.Screen.width/2 - guiScale * 120, UnityEngine.Screen.height - guiScale * 150, guiScale * 800, guiScale * 30), 
					"- Library -", cantoStyle);
				}
				if (mapID.y == 4)
				{
					UnityScript.Lang.UnityRuntimeServices.Invoke(typeof(UnityEngine.GUI), "Label", new System.Object[] {
						new UnityEngine.Rect (-10, UnityEngine.Screen.height - guiScale * 150, UnityEngine.Screen.width + 10, guiScale * 60),
						null,
						cantoBG}, typeof(UnityEngine.MonoBehaviour));
					UnityEngine.GUI.Label(new UnityEngine.Rect (UnityEngine.Screen.width/2 - guiScale * 140, UnityEngine.Screen.height - guiScale * 150, guiScale * 800, guiScale * 30), 
					"- Dining Hall -", cantoStyle);
				}
				if (mapID.y == 5)
				{
					UnityScript.Lang.UnityRuntimeServices.Invoke(typeof(UnityEngine.GUI), "Label", new System.Object[] {
						new UnityEngine.Rect (-10, UnityEngine.Screen.height - guiScale * 150, UnityEngine.Screen.width + 10, guiScale * 60),
						null,
						cantoBG}, typeof(UnityEngine.MonoBehaviour));
					UnityEngine.GUI.Label(new UnityEngine.Rect (UnityEngine.Screen.width/2 - guiScale * 140, UnityEngine.Screen.height - guiScale * 150, guiScale * 800, guiScale * 30), 
					"- West Gallery -", cantoStyle);
				}
				if (mapID.y == 6)
				{
					UnityScript.Lang.UnityRuntimeServices.Invoke(typeof(UnityEngine.GUI), "Label", new System.Object[] {
						new UnityEngine.Rect (-10, UnityEngine.Screen.height - guiScale * 150, UnityEngine.Screen.width + 10, guiScale * 60),
						null,
						cantoBG}, typeof(UnityEngine.MonoBehaviour));
					UnityEngine.GUI.Label(new UnityEngine.Rect (UnityEngine.Screen.width/2 - guiScale * 200, UnityEngine.Screen.height - guiScale * 150, guiScale * 800, guiScale * 30), 
					"- Princess's Quarters -", cantoStyle);
				}
				if (mapID.y == 7)
				{
					UnityScript.Lang.UnityRuntimeServices.Invoke(typeof(UnityEngine.GUI), "Label", new System.Object[] {
						new UnityEngine.Rect (-10, UnityEngine.Screen.height - guiScale * 150, UnityEngine.Screen.width + 10, guiScale * 60),
						null,
						cantoBG}, typeof(UnityEngine.MonoBehaviour));
					UnityEngine.GUI.Label(new UnityEngine.Rect (UnityEngine.Screen.width/2 - guiScale * 160, UnityEngine.Screen.height - guiScale * 150, guiScale * 800, guiScale * 30), 
					"- Entrance Hall -", cantoStyle);
				}
				if (mapID.y == 8)
				{
					UnityScript.Lang.UnityRuntimeServices.Invoke(typeof(UnityEngine.GUI), "Label", new System.Object[] {
						new UnityEngine.Rect (-10, UnityEngine.Screen.height - guiScale * 150, UnityEngine.Screen.width + 10, guiScale * 60),
						null,
						cantoBG}, typeof(UnityEngine.MonoBehaviour));
					UnityEngine.GUI.Label(new UnityEngine.Rect (UnityEngine.Screen.width/2 - guiScale * 120, UnityEngine.Screen.height - guiScale * 150, guiScale * 800, guiScale * 30), 
					"- Ballroom -", cantoStyle);
				}
				if (mapID.y == 9)
				{
					UnityScript.Lang.UnityRuntimeServices.Invoke(typeof(UnityEngine.GUI), "Label", new System.Object[] {
						new UnityEngine.Rect (-10, UnityEngine.Screen.height - guiScale * 150, UnityEngine.Screen.width + 10, guiScale * 60),
						null,
						cantoBG}, typeof(UnityEngine.MonoBehaviour));
					UnityEngine.GUI.Label(new UnityEngine.Rect (UnityEngine.Screen.width/2 - guiScale * 160, UnityEngine.Screen.height - guiScale * 150, guiScale * 800, guiScale * 30), 
					"- Central Hall -", cantoStyle);
				}
				// The highest index in group 1 is y = 10, which is listed after the Central Hall
				// branch.
				if (mapID.y == 10)
				{
					UnityScript.Lang.UnityRuntimeServices.Invoke(typeof(UnityEngine.GUI), "Label", new System.Object[] {
						new UnityEngine.Rect (-10, UnityEngine.Screen.height - guiScale * 150, UnityEngine.Screen.width + 10, guiScale * 60),
						null,
						cantoBG}, typeof(UnityEngine.MonoBehaviour));
					UnityEngine.GUI.Label(new UnityEngine.Rect (UnityEngine.Screen.width/2 - guiScale * 180, UnityEngine.Screen.height - guiScale * 150, guiScale * 800, guiScale * 30), 
					"- Upper Chambers -", cantoStyle);
				}
			}
			
			//For TOTA
			// - Senate of Demons -
			// - Senate of Damned -
			// - Grand Stairs -
			// - Giant's Hall -
			// - Throne of the Archduke -
			// - Archduke's Quarters -
			// - Courtyard -
			// - Belltower -
			
			if (mapID.x == 2)
			{
				// Group 2 starts at y = 1. (2,0) has no banner here or in the top label.
				if (mapID.y == 1)
				{
					UnityScript.Lang.UnityRuntimeServices.Invoke(typeof(UnityEngine.GUI), "Label", new System.Object[] {
						new UnityEngine.Rect (-10, UnityEngine.Screen.height - guiScale * 150, UnityEngine.Screen.width + 10, guiScale * 60),
						null,
						cantoBG}, typeof(UnityEngine.MonoBehaviour));
					UnityEngine.GUI.Label(new UnityEngine.Rect (UnityEngine.Screen.width/2 - guiScale * 200, UnityEngine.Screen.height - guiScale * 150, guiScale * 800, guiScale * 30), 
					"- Senate of Demons -", cantoStyle);
				}
				if (mapID.y == 2)
				{
					UnityScript.Lang.UnityRuntimeServices.Invoke(typeof(UnityEngine.GUI), "Label", new System.Object[] {
						new UnityEngine.Rect (-10, UnityEngine.Screen.height - guiScale * 150, UnityEngine.Screen.width + 10, guiScale * 60),
						null,
						cantoBG}, typeof(UnityEngine.MonoBehaviour));
					UnityEngine.GUI.Label(new UnityEngine.Rect (UnityEngine.Screen.width/2 - guiScale * 200, UnityEngine.Screen.height - guiScale * 150, guiScale * 800, guiScale * 30), 
					"- Senate of Damned -", cantoStyle);
				}
				if (mapID.y == 3)
				{
					UnityScript.Lang.UnityRuntimeServices.Invoke(typeof(UnityEngine.GUI), "Label", new System.Object[] {
						new UnityEngine.Rect (-10, UnityEngine.Screen.height - guiScale * 150, UnityEngine.Screen.width + 10, guiScale * 60),
						null,
						cantoBG}, typeof(UnityEngine.MonoBehaviour));
					UnityEngine.GUI.Label(new UnityEngine.Rect (UnityEngine.Screen.width/2 - guiScale * 160, UnityEngine.Screen.height - guiScale * 150, guiScale * 800, guiScale * 30), 
					"- Grand Stairs -", cantoStyle);
				}
				if (mapID.y == 4)
				{
					UnityScript.Lang.UnityRuntimeServices.Invoke(typeof(UnityEngine.GUI), "Label", new System.Object[] {
						new UnityEngine.Rect (-10, UnityEngine.Screen.height - guiScale * 150, UnityEngine.Screen.width + 10, guiScale * 60),
						null,
						cantoBG}, typeof(UnityEngine.MonoBehaviour));
					UnityEngine.GUI.Label(new UnityEngine.Rect (UnityEngine.Screen.width/2 - guiScale * 150, UnityEngine.Screen.height - guiScale * 150, guiScale * 800, guiScale * 30), 
					"- Giant's Hall -", cantoStyle);
				}
				if (mapID.y == 5)
				{
					UnityScript.Lang.UnityRuntimeServices.Invoke(typeof(UnityEngine.GUI), "Label", new System.Object[] {
						new UnityEngine.Rect (-10, UnityEngine.Screen.height - guiScale * 150, UnityEngine.Screen.width + 10, guiScale * 60),
						null,
						cantoBG}, typeof(UnityEngine.MonoBehaviour));
					// The longest name in this group uses the largest offset, 220.
					UnityEngine.GUI.Label(new UnityEngine.Rect (UnityEngine.Screen.width/2 - guiScale * 220, UnityEngine.Screen.height - guiScale * 150, guiScale * 800, guiScale * 30), 
					"- Throne of the Archduke -", cantoStyle);
				}
				if (mapID.y == 6)
				{
					UnityScript.Lang.UnityRuntimeServices.Invoke(typeof(UnityEngine.GUI), "Label", new System.Object[] {
						new UnityEngine.Rect (-10, UnityEngine.Screen.height - guiScale * 150, UnityEngine.Screen.width + 10, guiScale * 60),
						null,
						cantoBG}, typeof(UnityEngine.MonoBehaviour));
					UnityEngine.GUI.Label(new UnityEngine.Rect (UnityEngine.Screen.width/2 - guiScale * 200, UnityEngine.Screen.height - guiScale * 150, guiScale * 800, guiScale * 30), 
					"- Archduke's Quarters -", cantoStyle);
				}
				if (mapID.y == 7)
				{
					UnityScript.Lang.UnityRuntimeServices.Invoke(typeof(UnityEngine.GUI), "Label", new System.Object[] {
						new UnityEngine.Rect (-10, UnityEngine.Screen.height - guiScale * 150, UnityEngine.Screen.width + 10, guiScale * 60),
						null,
						cantoBG}, typeof(UnityEngine.MonoBehaviour));
					UnityEngine.GUI.Label(new UnityEngine.Rect (UnityEngine.Screen.width/2 - guiScale * 120, UnityEngine.Screen.height - guiScale * 150, guiScale * 800, guiScale * 30), 
					"- Courtyard -", cantoStyle);
				}
				if (mapID.y == 8)
				{
					UnityScript.Lang.UnityRuntimeServices.Invoke(typeof(UnityEngine.GUI), "Label", new System.Object[] {
						new UnityEngine.Rect (-10, UnityEngine.Screen.height - guiScale * 150, UnityEngine.Screen.width + 10, guiScale * 60),
						null,
						cantoBG}, typeof(UnityEngine.MonoBehaviour));
					UnityEngine.GUI.Label(new UnityEngine.Rect (UnityEngine.Screen.width/2 - guiScale * 120, UnityEngine.Screen.height - guiScale * 150, guiScale * 800, guiScale * 30), 
					"- Belltower -", cantoStyle);
				}
			}
			
			//For OE
			// - Armory -
			// - Hunting Lodge -
			
			if (mapID.x == 3)
			{
				// Group 3 has only y = 1 and 2.
				if (mapID.y == 1)
				{
					UnityScript.Lang.UnityRuntimeServices.Invoke(typeof(UnityEngine.GUI), "Label", new System.Object[] {
						new UnityEngine.Rect (-10, UnityEngine.Screen.height - guiScale * 150, UnityEngine.Screen.width + 10, guiScale * 60),
						null,
						cantoBG}, typeof(UnityEngine.MonoBehaviour));
					UnityEngine.GUI.Label(new UnityEngine.Rect (UnityEngine.Screen.width/2 - guiScale * 100, UnityEngine.Screen.height - guiScale * 150, guiScale * 800, guiScale * 30), 
					"- Armory -", cantoStyle);
				}
				if (mapID.y == 2)
				{
					UnityScript.Lang.UnityRuntimeServices.Invoke(typeof(UnityEngine.GUI), "Label", new System.Object[] {
						new UnityEngine.Rect (-10, UnityEngine.Screen.height - guiScale * 150, UnityEngine.Screen.width + 10, guiScale * 60),
						null,
						cantoBG}, typeof(UnityEngine.MonoBehaviour));
					UnityEngine.GUI.Label(new UnityEngine.Rect (UnityEngine.Screen.width/2 - guiScale * 160, UnityEngine.Screen.height - guiScale * 150, guiScale * 800, guiScale * 30), 
					"- Hunting Lodge -", cantoStyle);
				}
			}
			
			//For AOS
			// - Forgotten Hall -
			// - Forgotten Hall -
			// - East Archives -
			// - West Archives -
			// - Giant's Grave -
			// - Dark Passage -
			// - Forgotten Hall -
			
			if (mapID.x == 4)
			{
				// In group 4, y = 1, 2 and 7 share one name and one offset, so distinct trigger
				// IDs can show the same banner.
				if (mapID.y == 1)
				{
					UnityScript.Lang.UnityRuntimeServices.Invoke(typeof(UnityEngine.GUI), "Label", new System.Object[] {
						new UnityEngine.Rect (-10, UnityEngine.Screen.height - guiScale * 150, UnityEngine.Screen.width + 10, guiScale * 60),
						null,
						cantoBG}, typeof(UnityEngine.MonoBehaviour));
					UnityEngine.GUI.Label(new UnityEngine.Rect (UnityEngine.Screen.width/2 - guiScale * 160, UnityEngine.Screen.height - guiScale * 150, guiScale * 800, guiScale * 30), 
					"- Forgotten Hall -", cantoStyle);
				}
				if (mapID.y == 2)
				{
					UnityScript.Lang.UnityRuntimeServices.Invoke(typeof(UnityEngine.GUI), "Label", new System.Object[] {
						new UnityEngine.Rect (-10, UnityEngine.Screen.height - guiScale * 150, UnityEngine.Screen.width + 10, guiScale * 60),
						null,
						cantoBG}, typeof(UnityEngine.MonoBehaviour));
					UnityEngine.GUI.Label(new UnityEngine.Rect (UnityEngine.Screen.width/2 - guiScale * 160, UnityEngine.Screen.height - guiScale * 150, guiScale * 800, guiScale * 30), 
					"- Forgotten Hall -", cantoStyle);
				}
				if (mapID.y == 3)
				{
					UnityScript.Lang.UnityRuntimeServices.Invoke(typeof(UnityEngine.GUI), "Label", new System.Object[] {
						new UnityEngine.Rect (-10, UnityEngine.Screen.height - guiScale * 150, UnityEngine.Screen.width + 10, guiScale * 60),
						null,
						cantoBG}, typeof(UnityEngine.MonoBehaviour));
					UnityEngine.GUI.Label(new UnityEngine.Rect (UnityEngine.Screen.width/2 - guiScale * 160, UnityEngine.Screen.height - guiScale * 150, guiScale * 800, guiScale * 30), 
					"- East Archives -", cantoStyle);
				}
				if (mapID.y == 4)
				{
					UnityScript.Lang.UnityRuntimeServices.Invoke(typeof(UnityEngine.GUI), "Label", new System.Object[] {
						new UnityEngine.Rect (-10, UnityEngine.Screen.height - guiScale * 150, UnityEngine.Screen.width + 10, guiScale * 60),
						null,
						cantoBG}, typeof(UnityEngine.MonoBehaviour));
					UnityEngine.GUI.Label(new UnityEngine.Rect (UnityEngine.Screen.width/2 - guiScale * 160, UnityEngine.Screen.height - guiScale * 150, guiScale * 800, guiScale * 30), 
					"- West Archives -", cantoStyle);
				}
				if (mapID.y == 5)
				{
					UnityScript.Lang.UnityRuntimeServices.Invoke(typeof(UnityEngine.GUI), "Label", new System.Object[] {
						new UnityEngine.Rect (-10, UnityEngine.Screen.height - guiScale * 150, UnityEngine.Screen.width + 10, guiScale * 60),
						null,
						cantoBG}, typeof(UnityEngine.MonoBehaviour));
					UnityEngine.GUI.Label(new UnityEngine.Rect (UnityEngine.Screen.width/2 - guiScale * 160, UnityEngine.Screen.height - guiScale * 150, guiScale * 800, guiScale * 30), 
					"- Giant's Grave -", cantoStyle);
				}
				if (mapID.y == 6)
				{
					UnityScript.Lang.UnityRuntimeServices.Invoke(typeof(UnityEngine.GUI), "Label", new System.Object[] {
						new UnityEngine.Rect (-10, UnityEngine.Screen.height - guiScale * 150, UnityEngine.Screen.width + 10, guiScale * 60),
						null,
						cantoBG}, typeof(UnityEngine.MonoBehaviour));
					UnityEngine.GUI.Label(new UnityEngine.Rect (UnityEngine.Screen.width/2 - guiScale * 160, UnityEngine.Screen.height - guiScale * 150, guiScale * 800, guiScale * 30), 
					"- Dark Passage -", cantoStyle);
				}
				if (mapID.y == 7)
				{
					UnityScript.Lang.UnityRuntimeServices.Invoke(typeof(UnityEngine.GUI), "Label", new System.Object[] {
						new UnityEngine.Rect (-10, UnityEngine.Screen.height - guiScale * 150, UnityEngine.Screen.width + 10, guiScale * 60),
						null,
						cantoBG}, typeof(UnityEngine.MonoBehaviour));
					UnityEngine.GUI.Label(new UnityEngine.Rect (UnityEngine.Screen.width/2 - guiScale * 160, UnityEngine.Screen.height - guiScale * 150, guiScale * 800, guiScale * 30), 
					"- Forgotten Hall -", cantoStyle);
				}
			}
		}
			
		// The top label is drawn whenever the map camera's object is active, whatever the timer
		// says. It sits 50 × guiScale from the top with no background strip, and it uses the same
		// names and offsets as the banner, keyed on mapSelected.
		if (mapCam.active)
		{
			// Group 1 mirrors the banner list for y = 0 to 10. Unlike the banner, there is no
			// entry for x = -1.
			if (mapSelected.x == 1)
			{
				if (mapSelected.y == 0)
					UnityEngine.GUI.Label(new UnityEngine.Rect (UnityEngine.Screen.width/2 - guiScale * 90, guiScale * 50, guiScale * 800, guiScale * 30), 
						"- Crypt -", cantoStyle);
				if (mapSelected.y == 1)
					UnityEngine.GUI.Label(new UnityEngine.Rect (UnityEngine.Screen.width/2 - guiScale * 180, guiScale * 50, guiScale * 800, guiScale * 30), 
						"- Prince's Quarters -", cantoStyle);
				if (mapSelected.y == 2)
					UnityEngine.GUI.Label(new UnityEngine.Rect (UnityEngine.Screen.width/2 - guiScale * 140, guiScale * 50, guiScale * 800, guiScale * 30), 
						"- East Gallery -", cantoStyle);
				if (mapSelected.y == 3)
					UnityEngine.GUI.Label(new UnityEngine.Rect (UnityEngine.Screen.width/2 - guiScale * 120, guiScale * 50, guiScale * 800, guiScale * 30), 
						"- Library -", cantoStyle);
				if (mapSelected.y == 4)
					UnityEngine.GUI.Label(new UnityEngine.Rect (UnityEngine.Screen.width/2 - guiScale * 140, guiScale * 50, guiScale * 800, guiScale * 30), 
						"- Dining Hall -", cantoStyle);
				if (mapSelected.y == 5)
					UnityEngine.GUI.Label(new UnityEngine.Rect (UnityEngine.Screen.width/2 - guiScale * 140, guiScale * 50, guiScale * 800, guiScale * 30), 
						"- West Gallery -", cantoStyle);
				if (mapSelected.y == 6)
					UnityEngine.GUI.Label(new UnityEngine.Rect (UnityEngine.Screen.width/2 - guiScale * 200, guiScale * 50, guiScale * 800, guiScale * 30), 
						"- Princess's Quarters -", cantoStyle);
				if (mapSelected.y == 7)
					UnityEngine.GUI.Label(new UnityEngine.Rect (UnityEngine.Screen.width/2 - guiScale * 160, guiScale * 50, guiScale * 800, guiScale * 30), 
						"- Entrance Hall -", cantoStyle);
				if (mapSelected.y == 8)
					UnityEngine.GUI.Label(new UnityEngine.Rect (UnityEngine.Screen.width/2 - guiScale * 120, guiScale * 50, guiScale * 800, guiScale * 30), 
						"- Ballroom -", cantoStyle);
				if (mapSelected.y == 9)
					UnityEngine.GUI.Label(new UnityEngine.Rect (UnityEngine.Screen.width/2 - guiScale * 160, guiScale * 50, guiScale * 800, guiScale * 30), 
						"- Central Hall -", cantoStyle);
				if (mapSelected.y == 10)
					UnityEngine.GUI.Label(new UnityEngine.Rect (UnityEngine.Screen.width/2 - guiScale * 180, guiScale * 50, guiScale * 800, guiScale * 30), 
						"- Upper Chambers -", cantoStyle);
			}
			// Group 2 covers y = 1 to 8, matching the banner branches.
			if (mapSelected.x == 2)
			{
				if (mapSelected.y == 1)
					UnityEngine.GUI.Label(new UnityEngine.Rect (UnityEngine.Screen.width/2 - guiScale * 200, guiScale * 50, guiScale * 800, guiScale * 30), 
						"- Senate of Demons -", cantoStyle);
				if (mapSelected.y == 2)
					UnityEngine.GUI.Label(new UnityEngine.Rect (UnityEngine.Screen.width/2 - guiScale * 200, guiScale * 50, guiScale * 800, guiScale * 30), 
						"- Senate of Damned -", cantoStyle);
				if (mapSelected.y == 3)
					UnityEngine.GUI.Label(new UnityEngine.Rect (UnityEngine.Screen.width/2 - guiScale * 160, guiScale * 50, guiScale * 800, guiScale * 30), 
						"- Grand Stairs -", cantoStyle);
				if (mapSelected.y == 4)
					UnityEngine.GUI.Label(new UnityEngine.Rect (UnityEngine.Screen.width/2 - guiScale * 150, guiScale * 50, guiScale * 800, guiScale * 30), 
						"- Giant's Hall -", cantoStyle);
				if (mapSelected.y == 5)
					UnityEngine.GUI.Label(new UnityEngine.Rect (UnityEngine.Screen.width/2 - guiScale * 220, guiScale * 50, guiScale * 800, guiScale * 30), 
						"- Throne of the Archduke -", cantoStyle);
				if (mapSelected.y == 6)
					UnityEngine.GUI.Label(new UnityEngine.Rect (UnityEngine.Screen.width/2 - guiScale * 200, guiScale * 50, guiScale * 800, guiScale * 30), 
						"- Archduke's Quarters -", cantoStyle);
				if (mapSelected.y == 7)
					UnityEngine.GUI.Label(new UnityEngine.Rect (UnityEngine.Screen.width/2 - guiScale * 120, guiScale * 50, guiScale * 800, guiScale * 30), 
						"- Courtyard -", cantoStyle);			
				if (mapSelected.y == 8)
					UnityEngine.GUI.Label(new UnityEngine.Rect (UnityEngine.Screen.width/2 - guiScale * 120, guiScale * 50, guiScale * 800, guiScale * 30), 
						"- Belltower -", cantoStyle);
			}
			// Group 3 covers y = 1 and 2.
			if (mapSelected.x == 3)
			{
				if (mapSelected.y == 1)
					UnityEngine.GUI.Label(new UnityEngine.Rect (UnityEngine.Screen.width/2 - guiScale * 100, guiScale * 50, guiScale * 800, guiScale * 30), 
						"- Armory -", cantoStyle);
				if (mapSelected.y == 2)
					UnityEngine.GUI.Label(new UnityEngine.Rect (UnityEngine.Screen.width/2 - guiScale * 160, guiScale * 50, guiScale * 800, guiScale * 30), 
						"- Hunting Lodge -", cantoStyle);
			}
			// Group 4 repeats the banner's shared name for y = 1, 2 and 7.
			if (mapSelected.x == 4)
			{
				if (mapSelected.y == 1)
					UnityEngine.GUI.Label(new UnityEngine.Rect (UnityEngine.Screen.width/2 - guiScale * 160, guiScale * 50, guiScale * 800, guiScale * 30), 
						"- Forgotten Hall -", cantoStyle);
				if (mapSelected.y == 2)
					UnityEngine.GUI.Label(new UnityEngine.Rect (UnityEngine.Screen.width/2 - guiScale * 160, guiScale * 50, guiScale * 800, guiScale * 30), 
						"- Forgotten Hall -", cantoStyle);
				if (mapSelected.y == 3)
					UnityEngine.GUI.Label(new UnityEngine.Rect (UnityEngine.Screen.width/2 - guiScale * 160, guiScale * 50, guiScale * 800, guiScale * 30), 
						"- East Archives -", cantoStyle);
				if (mapSelected.y == 4)
					UnityEngine.GUI.Label(new UnityEngine.Rect (UnityEngine.Screen.width/2 - guiScale * 160, guiScale * 50, guiScale * 800, guiScale * 30), 
						"- West Archives -", cantoStyle);
				if (mapSelected.y == 5)
					UnityEngine.GUI.Label(new UnityEngine.Rect (UnityEngine.Screen.width/2 - guiScale * 160, guiScale * 50, guiScale * 800, guiScale * 30), 
						"- Giant's Grave -", cantoStyle);
				if (mapSelected.y == 6)
					UnityEngine.GUI.Label(new UnityEngine.Rect (UnityEngine.Screen.width/2 - guiScale * 160, guiScale * 50, guiScale * 800, guiScale * 30), 
						"- Dark Passage -", cantoStyle);
				if (mapSelected.y == 7)
					UnityEngine.GUI.Label(new UnityEngine.Rect (UnityEngine.Screen.width/2 - guiScale * 160, guiScale * 50, guiScale * 800, guiScale * 30), 
						"- Forgotten Hall -", cantoStyle);
			}				
		}
	}
	
	/// <summary>
	/// Empty body, so calling it has no effect.
	/// </summary>
	public virtual void Main ()
	{
	}
}
