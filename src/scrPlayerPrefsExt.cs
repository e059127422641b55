/*
 * Saves and restores game state as an XML file in the working directory when the u or o key is
 * pressed. SaveGame finds the player, time, scene, map and game controllers by tag or name, asks
 * each for its state and writes it under a MalebolgiaSaveData root, with arrays flattened into
 * elements whose names end in their index. LoadGame streams the same file, matches elements by
 * name into fixed-size local arrays, and only after the reader is closed hands those arrays to
 * DoScene, DoMap, DoIcons and SetOptions. Vectors travel as "(x, y, z)" text built by
 * GetVector3Text and parsed by GetVector3. The temp and i fields are scratch state reused by both
 * methods.
 */
using System;
using UnityEngine;
using System.Globalization;
using System.Xml;

[System.Serializable]
public class scrPlayerPrefsExt : MonoBehaviour
{
	
	GameObject temp;
	Vector3 tempV3 = Vector3.zero;


	int i;
	
	
	
	public virtual void Update ()
	{
		// GetKeyDown is true only in the frame the key goes down, so holding a key saves or loads
		// once.
		if (Input.GetKeyDown("u")) SaveGame();
		
		if (Input.GetKeyDown("o")) LoadGame();

	}
	
	
	public virtual void SaveGame ()
	{
		
		XmlWriterSettings xmlSettings = new XmlWriterSettings();

		xmlSettings.NewLineOnAttributes = true;
		xmlSettings.Indent = true;		

		// Opens a new file at this relative path, replacing any earlier save; NewLineOnAttributes
		// and Indent only affect layout.
		XmlWriter xmlw = XmlWriter.Create("MalebolgiaSave1.xml",xmlSettings);

		xmlw.WriteStartElement("MalebolgiaSaveData");

		xmlw.WriteStartElement("SaveFile");
		xmlw.WriteValue(2);
		xmlw.WriteEndElement();

		
		// The object tagged Player must carry scrCrusader, which supplies powMod below.
		temp = GameObject.FindWithTag("Player");
		xmlw.WriteStartElement("PlayerChar");
		
		xmlw.WriteStartElement("PlayerPos");
	
		tempV3 = temp.transform.position;
		// GetVector3Text gives "(x, y, z)" with one decimal place, so saved positions and angles
		// are rounded, e.g. 12.345 is written as 12.3.
		xmlw.WriteValue(GetVector3Text(tempV3));
	
		xmlw.WriteEndElement();
	
		xmlw.WriteStartElement("PlayerRot");
	
		tempV3 = temp.transform.localEulerAngles;
		xmlw.WriteValue(GetVector3Text(tempV3));
	
		xmlw.WriteEndElement();
		xmlw.WriteStartElement("PowMod");
		// WriteValue on a float uses XML's invariant number format, which
		// ReadElementContentAsFloat in LoadGame reads back.
		xmlw.WriteValue(temp.GetComponent<scrCrusader>().powMod);
		xmlw.WriteEndElement();
		
		xmlw.WriteEndElement();
		

		temp = GameObject.Find("TimeController");
		xmlw.WriteStartElement("TimeZone");
		xmlw.WriteValue(temp.GetComponent<scrTimeController>().timeZone);
		xmlw.WriteEndElement();
		


	//Scene Control A*********************************
		temp = GameObject.Find("SceneControllerA");
		xmlw.WriteStartElement("SceneObjA");

		Vector3[] tempFoo = temp.GetComponent<scrSceneController>().CheckScene();

		for (i = 0; i < tempFoo.Length; i++)
		{
			// Each entry gets its own element, e.g. index 3 of controller A becomes SceneArrayA3;
			// LoadGame matches indices 0 to 9 into a ten-slot array.
			xmlw.WriteStartElement("SceneArrayA" + i);
			xmlw.WriteValue(GetVector3Text(tempFoo[i]));
			xmlw.WriteEndElement();
		}
		
		xmlw.WriteEndElement();




	//Scene Control B*********************************

		temp = GameObject.Find("SceneControllerB");
		xmlw.WriteStartElement("SceneObjB");
		
		Vector3[] tempFoo1 = temp.GetComponent<scrSceneController>().CheckScene();
		
		for (i = 0; i < tempFoo1.Length; i++)
		{
			xmlw.WriteStartElement("SceneArrayB" + i);
			xmlw.WriteValue(GetVector3Text(tempFoo1[i]));
			xmlw.WriteEndElement();
		}
		
		xmlw.WriteEndElement();




	//Scene Control C*********************************

		temp = GameObject.Find("SceneControllerC");
		xmlw.WriteStartElement("SceneObjC");
		
		Vector3[] tempFoo2 = temp.GetComponent<scrSceneController>().CheckScene();
		
		for (i = 0; i < tempFoo2.Length; i++)
		{
			xmlw.WriteStartElement("SceneArrayC" + i);
			xmlw.WriteValue(GetVector3Text(tempFoo2[i]));
			xmlw.WriteEndElement();
		}
		
		xmlw.WriteEndElement();
		
		
		
		
	//Scene Control D*********************************

		temp = GameObject.Find("SceneControllerD");
		xmlw.WriteStartElement("SceneObjD");
		
		Vector3[] tempFoo3 = temp.GetComponent<scrSceneController>().CheckScene();
		
		for (i = 0; i < tempFoo3.Length; i++)
		{
			xmlw.WriteStartElement("SceneArrayD" + i);
			xmlw.WriteValue(GetVector3Text(tempFoo3[i]));
			xmlw.WriteEndElement();
		}
		
		xmlw.WriteEndElement();
		
		
		
		
	//Scene Control E*********************************

		temp = GameObject.Find("SceneControllerE");
		xmlw.WriteStartElement("SceneObjE");
		
		Vector3[] tempFoo4 = temp.GetComponent<scrSceneController>().CheckScene();
		
		for (i = 0; i < tempFoo4.Length; i++)
		{
			xmlw.WriteStartElement("SceneArrayE" + i);
			xmlw.WriteValue(GetVector3Text(tempFoo4[i]));
			xmlw.WriteEndElement();
		}
		
		xmlw.WriteEndElement();




	//Scene Control F*********************************

		temp = GameObject.Find("SceneControllerF");
		xmlw.WriteStartElement("SceneObjF");
		
		Vector3[] tempFoo5 = temp.GetComponent<scrSceneController>().CheckScene();
		
		for (i = 0; i < tempFoo5.Length; i++)
		{
			xmlw.WriteStartElement("SceneArrayF" + i);
			xmlw.WriteValue(GetVector3Text(tempFoo5[i]));
			xmlw.WriteEndElement();
		}
		
		xmlw.WriteEndElement();







	//Map Controller*********************************
		temp = GameObject.Find("MapController");
		xmlw.WriteStartElement("MapController");
	
	
		// Map flags become Maps0, Maps1 and so on, read back into thirty slots.
		bool[] tempFoo6 = temp.GetComponent<scrMap>().CheckMap();
	
		for (i = 0; i < tempFoo6.Length; i++)
		{
			xmlw.WriteStartElement("Maps" + i);
			xmlw.WriteValue(tempFoo6[i]);
			xmlw.WriteEndElement();
		}
		
		bool[] tempFoo7 = temp.GetComponent<scrMapIcons>().CheckIcons();
		for (i = 0; i < tempFoo7.Length; i++)
		{
			// LoadGame sizes icons at 30, the same as CheckIcons, and reads indices 0 to 29 back.
			xmlw.WriteStartElement("MapIcons" + i);
			xmlw.WriteValue(tempFoo7[i]);
			xmlw.WriteEndElement();
		}
		
		xmlw.WriteEndElement();	




	//Game Controller*********************************
	temp = GameObject.Find("GameController");
	// The outer element is named Options and the entries Options0 onward; LoadGame compares
	// against "Options" plus an index, so only the entries match.
	xmlw.WriteStartElement("Options");

	float[] tempFoo8 = temp.GetComponent<scrGameController>().GetOptions();

	for (i = 0; i < tempFoo8.Length; i++)
	{
		xmlw.WriteStartElement("Options" + i);
		xmlw.WriteValue(tempFoo8[i]);
		xmlw.WriteEndElement();
	}
	
	xmlw.WriteEndElement();
		
		xmlw.WriteEndElement();
		// Close flushes buffered output and releases the file so LoadGame can open it.
		xmlw.Close();

	}
	
	
	public virtual void LoadGame ()
	{
		
		// Slots with no matching element in the file keep their defaults, Vector3.zero, false or
		// 0, and are still passed to the controllers.
		Vector3[] loadsceneA = new Vector3[10];
		Vector3[] loadsceneB = new Vector3[10];
		Vector3[] loadsceneC = new Vector3[10];
		Vector3[] loadsceneD = new Vector3[10];
		Vector3[] loadsceneE = new Vector3[10];
		Vector3[] loadsceneF = new Vector3[10];

		bool[] loadmaps = new bool[30];
		bool[] loadicons = new bool[30];
		
		float[] loadoptions = new float[10];
		
	XmlReader xmlr = XmlReader.Create("MalebolgiaSave1.xml");
		// Reads node by node; only element nodes are examined, and each branch picks one by its
		// exact name.
		while (xmlr.Read())
		{
			if(xmlr.NodeType == XmlNodeType.Element)
			{
				if (xmlr.Name == "PlayerPos")
				{
					// ReadElementContentAs calls consume the whole element and leave the reader on
					// the node after it, so the later name checks in this same pass test that next
					// node.
					string loadloadplayerpos = xmlr.ReadElementContentAsString();
					temp = GameObject.FindWithTag("Player");
					temp.transform.position = GetVector3(loadloadplayerpos);
				}
				
				if (xmlr.Name == "PlayerRot")
				{
					string loadplayer = xmlr.ReadElementContentAsString();
					temp = GameObject.FindWithTag("Player");
					temp.transform.localEulerAngles = GetVector3(loadplayer);
				}
				
				if (xmlr.Name == "PowMod")
				{
					temp = GameObject.FindWithTag("Player");
					temp.GetComponent<scrCrusader>().powMod = xmlr.ReadElementContentAsFloat();
				}
				
				
				if (xmlr.Name == "TimeZone")
				{
					temp = GameObject.Find("TimeController");
					temp.GetComponent<scrTimeController>().timeZone = xmlr.ReadElementContentAsFloat();
				}

		// Tries every index 0 to 9 against every scene letter, e.g. SceneArrayC4 lands in
		// loadsceneC[4].
		for (i = 0; i < 10; i++)
		{
				if (xmlr.Name == "SceneArrayA" + i)
				{
					string loadscenea = xmlr.ReadElementContentAsString();
					loadsceneA[i] = GetVector3(loadscenea);
				}
				if (xmlr.Name == "SceneArrayB" + i)
				{
					string loadsceneb = xmlr.ReadElementContentAsString();
					loadsceneB[i] = GetVector3(loadsceneb);
				}
				if (xmlr.Name == "SceneArrayC" + i)
				{
					string loadscenec = xmlr.ReadElementContentAsString();
					loadsceneC[i] = GetVector3(loadscenec);
				}
				if (xmlr.Name == "SceneArrayD" + i)
				{
					string loadscened = xmlr.ReadElementContentAsString();
					loadsceneD[i] = GetVector3(loadscened);
				}
				if (xmlr.Name == "SceneArrayE" + i)
				{
					string loadscenee = xmlr.ReadElementContentAsString();
					loadsceneE[i] = GetVector3(loadscenee);
				}
				if (xmlr.Name == "SceneArrayF" + i)
				{
					string loadscenef = xmlr.ReadElementContentAsString();
					loadsceneF[i] = GetVector3(loadscenef);
				}
		}

		for (i = 0; i < 30; i++)
		{
			if (xmlr.Name == "Maps" + i)
			{
				loadmaps[i] = xmlr.ReadElementContentAsBoolean();
			}
			if (xmlr.Name == "MapIcons" + i)
			{
				loadicons[i] = xmlr.ReadElementContentAsBoolean();
			}
		}
		for (i = 0; i < 10; i++)
		{
			if (xmlr.Name == "Options" + i)
			{
				loadoptions[i] = xmlr.ReadElementContentAsFloat();
			}
		}

			}

	}
	xmlr.Close();
	


	// Applied only after the whole file is read and closed; each controller's object must be
	// findable by this exact name.
	temp = GameObject.Find("SceneControllerA");
	temp.GetComponent<scrSceneController>().DoScene(loadsceneA);

	temp = GameObject.Find("SceneControllerB");
	temp.GetComponent<scrSceneController>().DoScene(loadsceneB);

	temp = GameObject.Find("SceneControllerC");
	temp.GetComponent<scrSceneController>().DoScene(loadsceneC);

	temp = GameObject.Find("SceneControllerD");
	temp.GetComponent<scrSceneController>().DoScene(loadsceneD);

	temp = GameObject.Find("SceneControllerE");
	temp.GetComponent<scrSceneController>().DoScene(loadsceneE);

	temp = GameObject.Find("SceneControllerF");
	temp.GetComponent<scrSceneController>().DoScene(loadsceneF);
	
	temp = GameObject.Find("MapController");
	temp.GetComponent<scrMap>().DoMap(loadmaps);
	temp.GetComponent<scrMapIcons>().DoIcons(loadicons);
	
	temp = GameObject.Find("GameController");
	temp.GetComponent<scrGameController>().SetOptions(loadoptions);
	
	}
	
	
	// Writes "(x, y, z)" with "." as the decimal separator whatever the locale, as GetVector3 reads it.
	public virtual string GetVector3Text (Vector3 sourceVector)
	{
		return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", sourceVector.x, sourceVector.y, sourceVector.z);
	}
	
	public virtual Vector3 GetVector3 (string sourceString)
	{
		// An empty string gives Vector3.zero instead of reaching the Substring call.
		if (sourceString.Length <= 0)
		{
			return Vector3.zero;
		}
		string newName1 = System.String.Empty;
		Vector3 newVector = Vector3.zero;
		string[] tempSplit;
		// Strips the first and last characters, the parentheses GetVector3Text adds.
		newName1 = sourceString.Substring(1, sourceString.Length - 2);
		// ","[0] is the char ','. Worked: "(1.5, 2.0, -3.0)" becomes "1.5, 2.0, -3.0" and splits
		// into "1.5", " 2.0" and " -3.0"; float.Parse's default style accepts the leading spaces.
		tempSplit = newName1.Split(","[0]);
		// Invariant culture matches the "." decimal separator that GetVector3Text writes.
		newVector.x = float.Parse(tempSplit[0], CultureInfo.InvariantCulture);
		newVector.y = float.Parse(tempSplit[1], CultureInfo.InvariantCulture);
		newVector.z = float.Parse(tempSplit[2], CultureInfo.InvariantCulture);
		return newVector;
	}
	
}
