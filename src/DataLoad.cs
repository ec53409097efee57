/*
 * Loads level layout data once per run: the Global flag stops later Awakes from parsing again. XML
 * rows are grouped by their level attribute into lists of platforms kept in file order, then
 * handed to GameData.
 */
using UnityEngine;
using System.Collections.Generic;

public class DataLoad : MonoBehaviour {

	private void Awake()
	{
		if(!Global.isLevelDataLoaded)
		{
			LoadAndParseXmlData();
			Global.isLevelDataLoaded = true;
		}
	}

	void LoadAndParseXmlData()
	{
		TextAsset txtAsset =  Resources.Load("XMLData/fatdragondata") as TextAsset;

		Dictionary<string, List<NFNDPlatform>> levelData = new Dictionary<string, List<NFNDPlatform>>();

		// If the resource is missing, an empty dictionary is still passed to GameData.
		if(txtAsset)
		{
			XMLParser parser = new XMLParser();

			XMLNode xNode = parser.Parse(txtAsset.text);

	    	XMLNodeList xNodeList = xNode.GetNodeList("ROOT>0>table");
			
			int len = xNodeList.Count;
		    for(int i = 0; i < len; ++i) {
				// Each row is read by its index path; a level string seen before appends to its
				// existing list.
				string levelNum = xNode.GetValue ("ROOT>0>table>" + i + ">@level");
				string platformType = xNode.GetValue ("ROOT>0>table>" + i + ">@platformType");
				string skillType = xNode.GetValue ("ROOT>0>table>" + i + ">@skillType");
				
				NFNDPlatform newPlatform = new NFNDPlatform ();
				newPlatform.platformType = platformType;
				newPlatform.skillType = skillType;

				if(levelData.ContainsKey(levelNum))
				{
					levelData[levelNum].Add (newPlatform);
				}else{
					List<NFNDPlatform> newLevelData = new List<NFNDPlatform>();
					newLevelData.Add (newPlatform);
					levelData.Add (levelNum, newLevelData);
				}
		    }
		}

		GameData.SetLevelData (levelData);
	}
}
