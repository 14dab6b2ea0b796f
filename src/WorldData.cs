using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The world map's stage list: the mission type of every stage, keyed by stage number (from 1) as
/// text. Rows of Resources/WorldMap/StageList are stage|MissionType name.
/// </summary>
public class WorldData
{
    public Dictionary<string, MissionType> m_DicMissionType = new Dictionary<string, MissionType>();

    public void Load()
    {
        m_DicMissionType.Clear();
        TextAsset textasset = Resources.Load("WorldMap/StageList", typeof(TextAsset)) as TextAsset;
        string[] Val = textasset.text.Split('\n');
        for (int i = 0; i < Val.Length; i++)
        {
            string[] Val2 = Val[i].Trim().Split('|');
            if (Val2.Length < 2)
                continue;
            m_DicMissionType[Val2[0]] = (MissionType)System.Enum.Parse(typeof(MissionType), Val2[1]);
        }
    }
}
