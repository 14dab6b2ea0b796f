using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The world map: four parts, each with a path whose z = 0 control points are stages (the last one
/// of a path leads into the next part), the stage button prefab with its gold box, the character
/// and the arrival effect; on the top bar the collection button with its notice sprite.
/// </summary>
public static partial class ThreematchScene
{
    static readonly Vector3[] s_PathPoints =
    {
        new Vector3(0, 0, 0), new Vector3(150, 80, 1), new Vector3(100, 160, 0), new Vector3(-100, 320, 0),
        new Vector3(-150, 400, 1), new Vector3(0, 480, 0), new Vector3(150, 640, 0), new Vector3(0, 800, 0),
    };

    static partial void BuildWorldMap()
    {
        GameObject mapRoot = Host.Obj("WorldMap");
        StageItemManager sim = mapRoot.AddComponent<StageItemManager>();
        sim.m_GameMgr = Host.Find("GameManager").GetComponent<GameManager>();
        sim.speed = 1f;
        sim.worldmap = Host.Obj("worldmap", mapRoot);
        sim.panel = sim.worldmap.AddComponent<UIPanel>();
        sim.part = new GameObject[4];
        sim.motionPath = new MotionPath[4];
        for (int i = 0; i < 4; i++)
        {
            sim.part[i] = Host.Obj("part" + i, sim.worldmap);
            sim.part[i].transform.localPosition = new Vector3(0, 1000 * i, 0);
            sim.motionPath[i] = Host.Obj("path" + i, sim.part[i]).AddComponent<MotionPath>();
            sim.motionPath[i].controlPoints = (Vector3[])s_PathPoints.Clone();
        }
        sim.TestPath = sim.motionPath[0];
        sim.Character = Shell.Sprite("Character", sim.worldmap, "character").gameObject;
        sim.arrivedeffect = Host.Obj("arrivedeffect", sim.worldmap).AddComponent<ParticleSystem>();
        sim.nowworldpostion = Host.Obj("nowworldpostion", sim.worldmap);

        // The stage button prefab: kept inactive outside the map, cloned by StageSetting.
        GameObject prefab = Host.Obj("StageItem", mapRoot);
        StageItem item = prefab.AddComponent<StageItem>();
        item.m_BG = prefab.AddComponent<UISprite>();
        item.m_StageNumber = Shell.Label("Number", prefab, "");
        item.m_Stars = new UISprite[3];
        for (int i = 0; i < 3; i++)
            item.m_Stars[i] = Shell.Sprite("star" + (i + 1), prefab, "star");
        GameObject box = Shell.Sprite("GoldBox", prefab, "goldbox").gameObject;
        box.AddComponent<Animator>();
        item.cgoldbox = box.AddComponent<GoldBox>();
        item.cgoldbox.OpenGoldBox = Shell.Sprite("OpenGoldBox", prefab, "goldbox_open");
        // The box's open clip ends with ChangeGoldBox; the open box's clip ends by paying its gold.
        Shell.ClipEvent open = box.AddComponent<Shell.ClipEvent>();
        open.boolName = "BOX_OPEN";
        open.target = box;
        open.message = "ChangeGoldBox";
        Shell.ClipEvent pay = item.cgoldbox.OpenGoldBox.gameObject.AddComponent<Shell.ClipEvent>();
        pay.length = 0.5f;
        pay.target = Host.Find("UI Root/UI_WorldMap");
        pay.message = "NextMovechk";
        prefab.SetActive(false);
        sim.StageItem = item;
        // The map shows while its screen is up (UI_WorldMap.StartUI / EndUI).
        sim.worldmap.SetActive(false);

        // The collection button opens popup 50; its checker's collectionPop is left to the placeholder
        // filling, which gives it popup 50's CollectionPop.
        GameObject button = Shell.Button("CollectionButton", Host.Find("UI Root/UI_WorldMap"),
            () => { Popup_Manager.INSTANCE.popup_index = 50; Popup_Manager.INSTANCE.Popup_Push(); }).gameObject;
        CollectionEnableChecker checker = button.AddComponent<CollectionEnableChecker>();
        Shell.SetField(checker, "m_NoticeSprite", Shell.Sprite("Notice", button, "notice"));
        Shell.SetField(checker, "m_spriteList", new List<UISprite>());
    }
}
