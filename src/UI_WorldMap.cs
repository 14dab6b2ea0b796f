using UnityEngine;

/// <summary>
/// The world map screen: lays out the stage buttons from the saved progress, places the character
/// and the camera, and starts the map's sequence.
/// </summary>
public class UI_WorldMap : UI_Base
{
    public static UI_WorldMap Instance;

    void Awake()
    {
        Instance = this;
    }

    public override void StartUI()
    {
        StageItemManager sim = StageItemManager.Instance;
        // Progress is written to SecurityPlayerPrefs as it changes, so it is read back first. After a
        // first clear the buttons stay as they are: the new stars, the gold box and the walk follow.
        GameManager.Instance.m_GameData.LoadData_PlayerPrefs(false);
        sim.worldmap.SetActive(true);
        if (!GameManager.Instance.newstageclear)
            sim.Init();
        MyDataSetting();
        sim.EnterWorldMap();
        sim.MyPostionSetting();
        sim.stageclickchk = false;
        WorldMapUI.instance.WorldmapStart();
    }

    public override void EndUI()
    {
        if (StageItemManager.Instance != null && StageItemManager.Instance.worldmap != null)
            StageItemManager.Instance.worldmap.SetActive(false);
    }

    public void MyDataSetting()
    {
        GameData data = GameManager.Instance.m_GameData;
        data.StarCount();
        WorldMapUI.instance.MyGold.text = data.MyGold.ToString();
        WorldMapUI.instance.MyStar.text = data.MyStar.ToString();
    }
}
