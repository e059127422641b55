/*
 * Runs an in-game "Save?" prompt and writes and reads the game's save file. While isReading is
 * set, Update takes mouse, keyboard and gamepad input to move a two-slot cursor between No and
 * Yes, and OnGUI draws the prompt at a scale tied to screen height. Confirming Yes calls DoSave,
 * and then StopRead unpauses the game. DoSave gathers the player pose, power modifier, time zone,
 * six scene controllers' vector arrays, map and icon flags and options into one XML file, and sets
 * the SaveData PlayerPrefs flag to 2; DoLoad reads that file back into fixed-size arrays and hands
 * them to the same controllers. GetVector3Text and GetVector3 define the text format of every
 * vector in the file.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using System.Xml;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class scrSave : MonoBehaviour
{
    /// <summary>
    /// When true, Update runs the prompt's input each frame and OnGUI draws the prompt; StartRead
    /// sets it and StopRead clears it.
    /// </summary>
    public bool isReading;
    public GameObject playerChar;
    public Vector3 playerPos;
    public GUIStyle cantoStyle;
    public GUIStyle cantoBG;
    /// <summary>
    /// Pixels per unit of a 720-pixel-high layout, set in OnGUI and read by Update's hit tests, so
    /// Update uses the value from the last GUI pass; before the first pass it is 0.
    /// </summary>
    public float guiScale;
    /// <summary>
    /// 0 selects No and 1 selects Yes; Update clamps it to that range and OnGUI offsets the pointer
    /// by it.
    /// </summary>
    public int cursorPos;
    /// <summary>
    /// Latch so that a held stick or key moves the cursor only once; a move sets it, and it is
    /// cleared only when every watched axis returns near zero.
    /// </summary>
    public bool controllerCheck;
    public AudioClip sfx_bell1;
    public AudioClip sfx_clock1;
    public AudioClip sfx_menu1;
    public Rect myRect;
    public Texture2D pointerButton;
    /// <summary>
    /// Scratch fields shared by DoSave and DoLoad; temp holds whichever controller object is being
    /// read or written, and i is the loop index for every loop in both methods.
    /// </summary>
    GameObject temp;
    Vector3 tempV3;
    int i;

    public scrSave () {
        myRect = new Rect();
    }

    /// <summary>
    /// Finds the player by tag until one exists; nothing else runs in a frame where playerChar is
    /// still null, so both the prompt and the auto-save wait for it.
    /// </summary>
    public virtual void Update ()
    {
        if (playerChar == null) 
        {
            playerChar = GameObject.FindWithTag("Player");
        }
        else 
        {
            if (isReading)
            {
                // Frees the mouse and holds the game paused on every frame the prompt is open;
                // StopRead releases the pause by setting gamePaused back to 0.
                Screen.showCursor = (bool)true;
                Screen.lockCursor = (bool)false;
                ((scrGameController)(GameObject.Find("GameController").GetComponent(typeof(scrGameController)))).gamePaused = 3;
                // Hit box right of centre for Yes, 100 by 50 scaled units on the bottom band.
                // Mouse y counts from the bottom of the screen while GUI rects count from the top,
                // hence Screen.height minus y. The cursorPos check plays the sound only on
                // entering the box, not on every frame the mouse stays inside it.
                myRect = new Rect(Screen.width / 2 + guiScale * 100, Screen.height - guiScale * 75, guiScale * 100, guiScale * 50);
                if (myRect.Contains(new Vector2(Input.mousePosition.x, (Screen.height - Input.mousePosition.y))) && cursorPos != 1)
                {
                    cursorPos = (int)(1);
                    audio.PlayOneShot(sfx_menu1, (float)(0.7f));
                }

                // Same test for the No box left of centre; at guiScale 1 on a 1280 by 720 screen
                // it spans x 440 to 540 and y 645 to 695.
                myRect = new Rect(Screen.width / 2 - guiScale * 200, Screen.height - guiScale * 75, guiScale * 100, guiScale * 50);
                if (myRect.Contains(new Vector2(Input.mousePosition.x, (Screen.height - Input.mousePosition.y))) && cursorPos != 0)
                {
                    cursorPos = (int)(0);
                    audio.PlayOneShot(sfx_menu1, (float)(0.7f));
                }

                // Any of three horizontal axes past 0.5 moves the cursor right once per push. The
                // sound plays only if the cursor can actually move: from 0 it plays and goes to 1;
                // from 1 it goes to 2 silently and the clamp below brings it back to 1.
                if ((Input.GetAxis("Horizontal") > 0.5f && !controllerCheck) || (Input.GetAxis("Horizontal2") > 0.5f && !controllerCheck) || (Input.GetAxis("Horizontal2 Dpad") > 0.5f && !controllerCheck))
                {
                    if ((cursorPos < 1))
                    {
                        audio.PlayOneShot(sfx_menu1, (float)(0.7f));
                    }
                    ++cursorPos;
                    controllerCheck = (bool)(true);
                }

                // Mirror of the move right: from 1 it plays and goes to 0; from 0 it drops to -1
                // silently and the clamp restores 0.
                if ((Input.GetAxis("Horizontal") < -0.5f && !controllerCheck) || (Input.GetAxis("Horizontal2") < -0.5f && !controllerCheck) || (Input.GetAxis("Horizontal2 Dpad") < -0.5f && !controllerCheck))
                {
                    if ((cursorPos > 0))
                    {
                        audio.PlayOneShot(sfx_menu1, (float)(0.7f));
                    }
                    --cursorPos;
                    controllerCheck = (bool)(true);
                }

                cursorPos = (int)(Mathf.Clamp(cursorPos, 0, ((int)(1))));
                // Clears the latch only when the four second-stick and d-pad axes and both main
                // axes are all within 0.2 of rest, so a push must be released before the next move
                // counts.
                if (Mathf.Abs(Input.GetAxis("Vertical2")) < 0.2f && Mathf.Abs(Input.GetAxis("Horizontal2")) < 0.2f && Mathf.Abs(Input.GetAxis("Vertical2 Dpad")) < 0.2f && Mathf.Abs(Input.GetAxis("Horizontal2 Dpad")) < 0.2f)
                {
                    if (Mathf.Abs(Input.GetAxisRaw("Vertical")) < 0.2f && Mathf.Abs(Input.GetAxis("Horizontal")) < 0.2f)
                    {
                        controllerCheck = (bool)(false);
                    }
                }

                // A confirm acts on whatever cursorPos holds, and a mouse click counts anywhere on
                // the screen, not only on a box. Only Yes saves, but both answers close the prompt
                // and clear the player's lock-on target.
                if (Input.GetKeyDown("return") || Input.GetKeyDown("enter") || Input.GetMouseButtonDown(0) || Input.GetButtonDown ("AButton"))
                {
                    if ((cursorPos == 1))
                    {
                        audio.PlayOneShot(sfx_bell1, (float)(0.5f));
                        DoSave();
                    }
                    StopRead();
                    ((scrCrusader)(playerChar.GetComponent(typeof(scrCrusader)))).lockonTarget = null;
                }

            }

            // Runs apart from the prompt: once the game has run for over 10 seconds, an object
            // placed beyond z 500 saves as soon as the player comes within 2 units, then destroys
            // itself so it saves at most once.
            if ((transform.position.z > 500 && Vector3.Distance(transform.position, playerChar.transform.position) < 2) && Time.time > 10)
            {
                Debug.Log("cocytus saved");
                DoSave();
                UnityEngine.Object.Destroy(gameObject);
            }

        }
    }

    /// <summary>
    /// Writes the whole save file at a relative path and sets the SaveData flag that DoLoad checks.
    /// Elements are opened and closed in strict pairs, and the order of the WriteEndElement calls
    /// sets the nesting: PlayerPos, PlayerRot and PowMod sit inside PlayerChar, each scene array
    /// sits in its SceneObj element, Maps and MapIcons share MapController, and the root closes
    /// last.
    /// </summary>
    public virtual void DoSave ()
    {
        // DoLoad returns at once when this flag is 0 or 1, and goes on to read the file when it is
        // 2.
        PlayerPrefs.SetInt("SaveData", 2);
        XmlWriterSettings xmlSettings = new XmlWriterSettings();
        // These settings only change the layout of the file; the loader finds values by element
        // name, not by position.
        xmlSettings.NewLineOnAttributes = true;
        xmlSettings.Indent = true;
        string filePath = "MalebolgiaSave1.xml";
        System.Xml.XmlWriter xmlWriter = System.Xml.XmlWriter.Create(filePath, xmlSettings);
        xmlWriter.WriteStartElement("MalebolgiaSaveData");
        xmlWriter.WriteStartElement("SaveData");
        xmlWriter.WriteValue(2);
        xmlWriter.WriteEndElement();
        // temp here is the player and is used only for PowMod; the position and rotation written
        // below come from this save object's own transform, not from the player's.
        temp = GameObject.FindWithTag("Player");
        xmlWriter.WriteStartElement("PlayerChar");
        xmlWriter.WriteStartElement("PlayerPos");
        // Spawn point 0.1 up and 0.5 forward in this object's local frame, so a load puts the
        // player just in front of the save point. It is stored at one decimal place, so 3.26 is
        // written as 3.3.
        tempV3 = transform.position + transform.rotation * new Vector3(0, 0.1f, 0.5f);
        xmlWriter.WriteValue(GetVector3Text(tempV3));
        xmlWriter.WriteEndElement();
        xmlWriter.WriteStartElement("PlayerRot");
        // Keeps only the yaw and turns it by half a turn: a save point at yaw 90 writes (0.0,
        // 270.0, 0.0), so the player loads facing back toward an upright save point.
        tempV3 = new Vector3((float)0, (float)(transform.eulerAngles.y+180), (float)0);
        xmlWriter.WriteValue(GetVector3Text(tempV3));
        xmlWriter.WriteEndElement();
        xmlWriter.WriteStartElement("PowMod");
        xmlWriter.WriteValue(((scrCrusader)(temp.GetComponent(typeof(scrCrusader)))).powMod);
        xmlWriter.WriteEndElement();
        xmlWriter.WriteEndElement();
        temp = GameObject.Find("TimeController");
        xmlWriter.WriteStartElement("TimeZone");
        xmlWriter.WriteValue(((scrTimeController)(temp.GetComponent(typeof(scrTimeController)))).timeZone);
        xmlWriter.WriteEndElement();
        temp = GameObject.Find("SceneControllerA");
        xmlWriter.WriteStartElement("SceneObjA");
        // Each scene controller reports a vector array, and each entry gets one child element
        // named by its letter and index, such as SceneArrayA0 and SceneArrayA1; the loader matches
        // the same names. Every entry is written, but DoLoad restores only indices 0 to 9.
        Vector3[] sceneArrayA = (Vector3[])((scrSceneController)(temp.GetComponent(typeof(scrSceneController)))).CheckScene();
        
        
        for (i = 0; i < UnityScript.Lang.Extensions.get_length((System.Array)sceneArrayA); i++)
        {
            xmlWriter.WriteStartElement(RuntimeServices.op_Addition("SceneArrayA", i));
            xmlWriter.WriteValue(GetVector3Text(sceneArrayA[i]));
            xmlWriter.WriteEndElement();
        }
        xmlWriter.WriteEndElement();
        temp = GameObject.Find("SceneControllerB");
        xmlWriter.WriteStartElement("SceneObjB");
        Vector3[] sceneArrayB = (Vector3[])((scrSceneController)(temp.GetComponent(typeof(scrSceneController)))).CheckScene();
        
        
        for (i = 0; i < UnityScript.Lang.Extensions.get_length((System.Array)sceneArrayB); i++)
        {
            xmlWriter.WriteStartElement(RuntimeServices.op_Addition("SceneArrayB", i));
            xmlWriter.WriteValue(GetVector3Text(sceneArrayB[i]));
            xmlWriter.WriteEndElement();
        }
        xmlWriter.WriteEndElement();
        temp = GameObject.Find("SceneControllerC");
        xmlWriter.WriteStartElement("SceneObjC");
        Vector3[] sceneArrayC = (Vector3[])((scrSceneController)(temp.GetComponent(typeof(scrSceneController)))).CheckScene();
        
        
        for (i = 0; i < UnityScript.Lang.Extensions.get_length((System.Array)sceneArrayC); i++)
        {
            xmlWriter.WriteStartElement(RuntimeServices.op_Addition("SceneArrayC", i));
            xmlWriter.WriteValue(GetVector3Text(sceneArrayC[i]));
            xmlWriter.WriteEndElement();
        }
        xmlWriter.WriteEndElement();
        temp = GameObject.Find("SceneControllerD");
        xmlWriter.WriteStartElement("SceneObjD");
        Vector3[] sceneArrayD = (Vector3[])((scrSceneController)(temp.GetComponent(typeof(scrSceneController)))).CheckScene();
        
        for (i = 0; i < UnityScript.Lang.Extensions.get_length((System.Array)sceneArrayD); i++)
        {
            xmlWriter.WriteStartElement(RuntimeServices.op_Addition("SceneArrayD", i));
            xmlWriter.WriteValue(GetVector3Text(sceneArrayD[i]));
            xmlWriter.WriteEndElement();
        }
        xmlWriter.WriteEndElement();
        temp = GameObject.Find("SceneControllerE");
        xmlWriter.WriteStartElement("SceneObjE");
        Vector3[] sceneArrayE = (Vector3[])((scrSceneController)(temp.GetComponent(typeof(scrSceneController)))).CheckScene();
        
        
        for (i = 0; i < UnityScript.Lang.Extensions.get_length((System.Array)sceneArrayE); i++)
        {
            xmlWriter.WriteStartElement(RuntimeServices.op_Addition("SceneArrayE", i));
            xmlWriter.WriteValue(GetVector3Text(sceneArrayE[i]));
            xmlWriter.WriteEndElement();
        }
        xmlWriter.WriteEndElement();
        temp = GameObject.Find("SceneControllerF");
        xmlWriter.WriteStartElement("SceneObjF");
        Vector3[] sceneArrayF = (Vector3[])((scrSceneController)(temp.GetComponent(typeof(scrSceneController)))).CheckScene();
        
        
        for (i = 0; i < UnityScript.Lang.Extensions.get_length((System.Array)sceneArrayF); i++)
        {
            xmlWriter.WriteStartElement(RuntimeServices.op_Addition("SceneArrayF", i));
            xmlWriter.WriteValue(GetVector3Text(sceneArrayF[i]));
            xmlWriter.WriteEndElement();
        }
        xmlWriter.WriteEndElement();
        temp = GameObject.Find("MapController");
        xmlWriter.WriteStartElement("MapController");
        // Map and icon flags both go inside MapController as Maps0, Maps1 and so on and MapIcons0
        // and so on; DoLoad keeps only indices 0 to 29 of each.
        bool[] mapArray = (bool[])((scrMap)(temp.GetComponent(typeof(scrMap)))).CheckMap();
        
        
        for (i = 0; i < UnityScript.Lang.Extensions.get_length((System.Array)mapArray); i++)
        {
            xmlWriter.WriteStartElement(RuntimeServices.op_Addition("Maps", i));
            xmlWriter.WriteValue(mapArray[i]);
            xmlWriter.WriteEndElement();
        }
        bool[] iconArray = (bool[])((scrMapIcons)(temp.GetComponent(typeof(scrMapIcons)))).CheckIcons();
        
        
        for (i = 0; i < UnityScript.Lang.Extensions.get_length((System.Array)iconArray); i++)
        {
            xmlWriter.WriteStartElement(RuntimeServices.op_Addition("MapIcons", i));
            xmlWriter.WriteValue(iconArray[i]);
            xmlWriter.WriteEndElement();
        }
        xmlWriter.WriteEndElement();
        temp = GameObject.Find("GameController");
        xmlWriter.WriteStartElement("Options");
        // Options go in as Options0, Options1 and so on; DoLoad keeps only indices 0 to 9.
        float[] options = (float[])((scrGameController)(temp.GetComponent(typeof(scrGameController)))).GetOptions();
        
        for (i = 0; i < UnityScript.Lang.Extensions.get_length((System.Array)options); i++)
        {
            xmlWriter.WriteStartElement(RuntimeServices.op_Addition("Options", i));
            xmlWriter.WriteValue(options[i]);
            xmlWriter.WriteEndElement();
        }
        xmlWriter.WriteEndElement();
        xmlWriter.WriteEndElement();
        // Close flushes the writer and releases the file so that DoLoad can open it.
        xmlWriter.Close();
    }

    /// <summary>
    /// Restores state from the save file, but only when the SaveData flag is neither 0 nor 1; if
    /// the file is gone, it resets the flag to 0 so later calls return at once. Player and time
    /// controller values are applied as soon as their element is read. Scene, map, icon and option
    /// values are collected first and handed to their controllers only after the whole file has
    /// been read.
    /// </summary>
    public virtual void DoLoad ()
    {
        if (PlayerPrefs.GetInt("SaveData") == 0) return;
        if (PlayerPrefs.GetInt("SaveData") == 1) return;
        
           
                string filePath = "MalebolgiaSave1.xml";
                if (!System.IO.File.Exists(filePath)) PlayerPrefs.SetInt("SaveData", 0);
                
                else 
                {
                    // These sizes set how much can be restored: ten vectors per scene controller,
                    // thirty map flags, thirty icon flags and ten options. An entry missing from
                    // the file leaves its slot at the default, which is a zero vector, false or 0.
                    Vector3[] sceneArrayA = (Vector3[])(new Vector3[10]);
                    Vector3[] sceneArrayB = (Vector3[])(new Vector3[10]);
                    Vector3[] sceneArrayC = (Vector3[])(new Vector3[10]);
                    Vector3[] sceneArrayD = (Vector3[])(new Vector3[10]);
                    Vector3[] sceneArrayE = (Vector3[])(new Vector3[10]);
                    Vector3[] sceneArrayF = (Vector3[])(new Vector3[10]);
                    bool[] mapArray = (bool[])(new bool[30]);
                    bool[] iconArray = (bool[])(new bool[30]);
                    float[] options = (float[])(new float[10]);
                    System.Xml.XmlReader xmlReader = System.Xml.XmlReader.Create(filePath);
                    // Walks every node in document order and matches on the element name alone, so
                    // the nesting that DoSave wrote is not checked.
                    while ((bool)xmlReader.Read())
                    {
                        if (xmlReader.NodeType == System.Xml.XmlNodeType.Element)
                        {
                            if (xmlReader.Name == "PlayerPos") 
                            {
                                temp = GameObject.FindWithTag("Player");
                                // Parsed by GetVector3 from the "(x, y, z)" text and applied
                                // straight to the tagged player.
                                temp.transform.position = GetVector3(xmlReader.ReadElementContentAsString());
                            }
                                                    if (xmlReader.Name == "PlayerRot") 
                            {
                                temp = GameObject.FindWithTag("Player");
                                temp.transform.localEulerAngles = GetVector3(xmlReader.ReadElementContentAsString());
                            }
                            if (xmlReader.Name == "PowMod") 
                            {
                                temp = GameObject.FindWithTag("Player");
                                ((scrCrusader)(temp.GetComponent(typeof(scrCrusader)))).powMod = xmlReader.ReadElementContentAsFloat();
                            }
                            if (xmlReader.Name == "TimeZone") 
                            {
                                temp = GameObject.Find("TimeController");
                                ((scrTimeController)(temp.GetComponent(typeof(scrTimeController)))).timeZone = xmlReader.ReadElementContentAsFloat();
                            }
                            // Tries each of the ten indices against each scene letter, so
                            // SceneArrayC4 fills sceneArrayC[4]; a name with index 10 or higher
                            // matches nothing and is dropped.
                            for (i=0; i<10; i++) 
                            {
                                if (xmlReader.Name == RuntimeServices.op_Addition("SceneArrayA", i)) 
                                {
                                    (sceneArrayA[i]) = GetVector3(xmlReader.ReadElementContentAsString());
                                }
                                if (xmlReader.Name == RuntimeServices.op_Addition("SceneArrayB", i)) 
                                {
                                    (sceneArrayB[i]) = GetVector3(xmlReader.ReadElementContentAsString());
                                }
                                if (xmlReader.Name == RuntimeServices.op_Addition("SceneArrayC", i)) 
                                {
                                    (sceneArrayC[i]) = GetVector3(xmlReader.ReadElementContentAsString());
                                }
                                if (xmlReader.Name == RuntimeServices.op_Addition("SceneArrayD", i)) 
                                {
                                    (sceneArrayD[i]) = GetVector3(xmlReader.ReadElementContentAsString());
                                }
                                if (xmlReader.Name == RuntimeServices.op_Addition("SceneArrayE", i)) 
                                {
                                    (sceneArrayE[i]) = GetVector3(xmlReader.ReadElementContentAsString());
                                }
                                if (xmlReader.Name == RuntimeServices.op_Addition("SceneArrayF", i)) 
                                {
                                    (sceneArrayF[i]) = GetVector3(xmlReader.ReadElementContentAsString());
                                }
                                
                            }
                            
                            // Same matching for map and icon flags over indices 0 to 29, each read
                            // as an XML boolean, the type WriteValue(bool) wrote.
                            for (i=0; i<30; i++) 
                            {
                                if (xmlReader.Name == RuntimeServices.op_Addition("Maps", i)) 
                                {
                                    (mapArray[i]) = xmlReader.ReadElementContentAsBoolean();
                                }
                                if (xmlReader.Name == RuntimeServices.op_Addition("MapIcons", i)) 
                                {
                                    (iconArray[i]) = xmlReader.ReadElementContentAsBoolean();
                                }
                            }
                            for (i=0; i<10; i++) 
                            {
                                if (xmlReader.Name == RuntimeServices.op_Addition("Options", i)) 
                                {
                                    options[i] = xmlReader.ReadElementContentAsFloat();
                                }
                            }
                        }
                    }
                    // Each controller receives its array only after the reader is closed, from the
                    // object found by its fixed name.
                    xmlReader.Close();
                    temp = GameObject.Find("SceneControllerA");
                    ((scrSceneController)(temp.GetComponent(typeof(scrSceneController)))).DoScene((Vector3[])sceneArrayA);
                    temp = GameObject.Find("SceneControllerB");
                    ((scrSceneController)(temp.GetComponent(typeof(scrSceneController)))).DoScene((Vector3[])sceneArrayB);
                    temp = GameObject.Find("SceneControllerC");
                    ((scrSceneController)(temp.GetComponent(typeof(scrSceneController)))).DoScene((Vector3[])sceneArrayC);
                    temp = GameObject.Find("SceneControllerD");
                    ((scrSceneController)(temp.GetComponent(typeof(scrSceneController)))).DoScene((Vector3[])sceneArrayD);
                    temp = GameObject.Find("SceneControllerE");
                    ((scrSceneController)(temp.GetComponent(typeof(scrSceneController)))).DoScene((Vector3[])sceneArrayE);
                    temp = GameObject.Find("SceneControllerF");
                    ((scrSceneController)(temp.GetComponent(typeof(scrSceneController)))).DoScene((Vector3[])sceneArrayF);
                    temp = GameObject.Find("MapController");
                    ((scrMap)(temp.GetComponent(typeof(scrMap)))).DoMap((bool[])mapArray);
                    ((scrMapIcons)(temp.GetComponent(typeof(scrMapIcons)))).DoIcons((bool[])iconArray);
                    temp = GameObject.Find("GameController");
                    ((scrGameController)(temp.GetComponent(typeof(scrGameController)))).SetOptions((float[])options);
                }
    }

    /// <summary>
    /// This writes a vector as the text GetVector3 reads, "(x, y, z)" with one decimal place and
    /// "." as the decimal separator whatever the locale.
    /// </summary>
    public virtual string GetVector3Text (Vector3 sourceVector)
    {
        // For example, (1.26, 2.0, 7.0) is written as "(1.3, 2.0, 7.0)", so a save and load round
        // trip keeps one decimal place.
        return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", sourceVector.x, sourceVector.y, sourceVector.z);
    }

    /// <summary>
    /// This parses the text that GetVector3Text wrote, in the form "(x, y, z)". It strips the
    /// first and last characters, splits on commas and parses each part, so "(1.0, 2.5, -3.0)"
    /// becomes 1.0, 2.5 and -3.0. An empty string gives Vector3.zero. Any other shape with fewer
    /// than three parts fails on the index.
    /// </summary>
    public virtual Vector3 GetVector3 (string sourceString)
    {
        Vector3 result;
        if (UnityScript.Lang.Extensions.get_length(sourceString) <= 0) result = Vector3.zero;
        else {
            string cleanString = null;
            Vector3 resultVector = new Vector3();
            UnityScript.Lang.Array sourceArray = new UnityScript.Lang.Array();
            // Substring from index 1 with a length two shorter than the string drops exactly one
            // character at each end; a one-character string gives a length of -1 and throws.
            cleanString = sourceString.Substring(1, UnityScript.Lang.Extensions.get_length(sourceString) - 2);
            // Splitting on commas keeps the leading space on the second and third parts, " 2.5"
            // and " -3.0", and parseFloat receives them exactly as they are.
            sourceArray = (UnityScript.Lang.Array)(System.Array)cleanString.Split(((char[])(new char[]{(char)","[0]})));
            // parseFloat is called by name through the runtime, and its boxed result is unboxed to
            // a float.
            resultVector.x = (float)RuntimeServices.UnboxSingle(UnityRuntimeServices.Invoke(typeof(UnityBuiltins), "parseFloat", new object[] {sourceArray[0]}, typeof(MonoBehaviour)));
            resultVector.y = (float)RuntimeServices.UnboxSingle(UnityRuntimeServices.Invoke(typeof(UnityBuiltins), "parseFloat", new object[] {sourceArray[1]}, typeof(MonoBehaviour)));
            resultVector.z = (float)RuntimeServices.UnboxSingle(UnityRuntimeServices.Invoke(typeof(UnityBuiltins), "parseFloat", new object[] {sourceArray[2]}, typeof(MonoBehaviour)));
            result = (Vector3)resultVector;
        }
        return result;
    }

    /// <summary>
    /// Opens the prompt with the cursor on No, so an immediate confirm saves nothing.
    /// </summary>
    public virtual void StartRead ()
    {
        isReading = (bool)(true);
        cursorPos = (int)(0);
    }

    /// <summary>
    /// Closes the prompt and unpauses the game; after this, Update no longer drives the menu and
    /// OnGUI no longer draws it.
    /// </summary>
    public virtual void StopRead ()
    {
        isReading = (bool)(false);
        ((scrGameController)(GameObject.Find("GameController").GetComponent(typeof(scrGameController)))).gamePaused = (int)(0);
    }

    /// <summary>
    /// Recomputes guiScale on each GUI pass: a screen 1080 pixels high gives 1.5, so the font sizes
    /// of 30 and 40 become 45 and 60. cantoStyle is shared by the answers and the title, so on
    /// every pass its size is set to 30 before the answers and to 40 before the title.
    /// </summary>
    public virtual void OnGUI ()
    {
        guiScale = (float)(Screen.height * 1f / 720);
        if (isReading)
        {
            cantoStyle.fontSize = (int)((int)(guiScale * 30));
            // Draws the cantoBG style with no content as a band across the whole bottom of the
            // screen, starting 10 pixels off the left edge; the call is made by name through the
            // runtime.
            UnityRuntimeServices.Invoke(typeof(GUI), "Label", new object[] {new Rect(-10, Screen.height - guiScale * 75, Screen.width + 10, guiScale * 50), null, (GUIStyle)cantoBG}, typeof(MonoBehaviour));
            // At cursorPos 0 the pointer sits just left of the No label; at cursorPos 1 it shifts
            // 350 scaled units right, next to Yes.
            GUI.Label(new Rect(Screen.width / 2 - guiScale * 240 + cursorPos * guiScale * 350, Screen.height - guiScale * 67, guiScale * 50, guiScale * 50), (Texture)pointerButton);
            GUI.Label(new Rect(Screen.width / 2 - guiScale * 200, Screen.height - guiScale * 65, guiScale * 100, guiScale * 30), "No", cantoStyle);
            GUI.Label(new Rect(Screen.width / 2 + guiScale * 150, Screen.height - guiScale * 65, guiScale * 100, guiScale * 30), "Yes", cantoStyle);
            cantoStyle.fontSize = (int)((int)(guiScale * 40));
            GUI.Label(new Rect(Screen.width / 2 - guiScale * 50, Screen.height - guiScale * 75, guiScale * 100, guiScale * 30), "Save?", cantoStyle);
        }
    }

    public virtual void Main ()
    {
    }
}
