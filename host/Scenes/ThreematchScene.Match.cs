/*
 * Builds the match board's objects and components in code and wires their fields together.
 * BuildMatch first calls MatchParts.BuildManagers, which creates the inactive MatchPrefabs holder,
 * the MatchManager with its GameField and the piece prefabs. It then looks those objects up by
 * name to attach the stage clear character, the combo text prefab and the match screen. MatchParts
 * is generic over the manager type, and BuildScreen returns the screen for the caller to finish.
 * The finished screen is left inactive and handed to GameManager.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

/// <summary>
/// The match board of the game scene: MatchManager with its GameField, ItemManager with one piece
/// prefab per ItemType, MissionManager, AbilityManager, ObjectPool, EffectManager, the stage clear
/// character and the match screen UI_ThreeMatch with its labels and collection stamps.
/// </summary>
public static partial class ThreematchScene
{
    static partial void BuildMatch()
    {
        // Must run first, because the lookups of MatchManager and MatchPrefabs below find objects
        // that only BuildManagers creates.
        MatchParts.BuildManagers<MatchManager>();

        GameObject clearObj = Host.Obj("StageClearCharacter", Host.Find("UI Root"));
        clearObj.AddComponent<Animator>();
        StageClearCharacter clear = clearObj.AddComponent<StageClearCharacter>();
        clear.clear_ani = Host.Obj("clear_ani", clearObj);
        clear.clear_ani.AddComponent<Animator>();
        // The character and its clear_ani child each carry their own Animator, and both start
        // inactive.
        clear.clear_ani.SetActive(false);
        clearObj.SetActive(false);
        // The manager is found again by name rather than taken from the return value of
        // BuildManagers; this works because BuildManagers named its object MatchManager.
        MatchManager match = Host.Find("MatchManager").GetComponent<MatchManager>();
        match.m_ClearCharacter = clear;

        // Parented under the inactive MatchPrefabs, the combo text stays hidden and serves as the
        // template assigned to m_ComboTextPrefab.
        GameObject combo = Host.Obj("ComboText", Host.Find("MatchPrefabs"));
        Text_Ani text = combo.AddComponent<Text_Ani>();
        // text_spr receives the four sprites in this order, so index 0 is good and index 3 is
        // wonderful; anything that picks a sprite by position relies on this order.
        foreach (string name in new[] { "good", "great", "excellent", "wonderful" })
            text.text_spr.Add(Shell.Sprite(name, combo, "combo_" + name));
        match.m_ComboTextPrefab = combo;

        UI_ThreeMatch ui = MatchParts.BuildScreen(Host.Find("UI Root"));
        UIThreeMatchCollection collection = Host.Obj("Collection", ui.gameObject).AddComponent<UIThreeMatchCollection>();
        collection.Collections = new List<UISprite>();
        collection.CollectionEffects = new List<GameObject>();
        // Collections and CollectionEffects are filled in step, so index 0 is Move, 1 is Gold and
        // 2 is Score in both lists; every stamp and effect starts inactive.
        foreach (string kind in new[] { "Move", "Gold", "Score" })
        {
            UISprite stamp = Shell.Sprite("Stamp" + kind, collection.gameObject, "");
            stamp.gameObject.SetActive(false);
            collection.Collections.Add(stamp);
            GameObject effect = Host.Obj("StampEffect" + kind, collection.gameObject);
            effect.SetActive(false);
            collection.CollectionEffects.Add(effect);
        }
        collection.cover_collection_gold = Shell.Sprite("cover_collection_gold", collection.gameObject, "cover_collection_gold");
        // Set by field name through Shell.SetField instead of plain assignment; the collection
        // item template sits under the inactive MatchPrefabs.
        Shell.SetField(collection, "PF_GetCollectionItem", Host.Obj("CollectionItem", Host.Find("MatchPrefabs")));
        ui.m_Collection = collection;
        // The screen stays hidden until shown, and an object named GameManager must already exist
        // for the lookup on the next line.
        ui.gameObject.SetActive(false);
        Host.Find("GameManager").GetComponent<GameManager>().m_UIThreeMatch = ui;
    }
}

/// <summary>
/// The match parts both scenes hold (the game scene's regular board, the editor scene's auto play).
/// </summary>
public static class MatchParts
{
    /// <summary>The component each ItemType's prefab carries.</summary>
    static Type ItemClass(ItemType type)
    {
        // Sixteen ItemTypes map to their own component; any value not listed falls through to
        // NormalItem at the end.
        switch (type)
        {
            case ItemType.Line_X: return typeof(LineXItem);
            case ItemType.Line_Y: return typeof(LineYItem);
            case ItemType.Line_C: return typeof(LineCItem);
            case ItemType.Bomb: return typeof(BombItem);
            case ItemType.Rainbow: return typeof(RainbowItem);
            case ItemType.Butterfly: return typeof(ButterflyItem);
            case ItemType.BonusBomb: return typeof(BonusBombItem);
            case ItemType.BonusCross: return typeof(BonusCrossItem);
            case ItemType.Spiral: return typeof(SpiralItem);
            case ItemType.Donut: return typeof(DonutItem);
            case ItemType.JellyBear: return typeof(JellyBearItem);
            case ItemType.TimeBomb: return typeof(TimeBombItem);
            case ItemType.Mystery: return typeof(MysteryItem);
            case ItemType.Chameleon: return typeof(ChameleonItem);
            case ItemType.JellyMon: return typeof(JellyMon);
            case ItemType.Key: return typeof(KeyItem);
        }
        return typeof(NormalItem);
    }

    /// <summary>
    /// The board managers: T (MatchManager or MatchManager_Auto) with its GameField, ItemManager with
    /// the piece prefabs (under the inactive MatchPrefabs), MissionManager, AbilityManager,
    /// ObjectPool and EffectManager.
    /// </summary>
    public static T BuildManagers<T>() where T : MatchManager
    {
        // Deactivated before anything is parented to it, so the pieces and effects built below sit
        // inside an inactive hierarchy and stay hidden as templates.
        GameObject prefabs = Host.Obj("MatchPrefabs");
        prefabs.SetActive(false);

        GameObject matchObj = Host.Obj("MatchManager");
        // T decides whether MatchManager or a subclass is attached, and this same instance is
        // returned.
        T match = matchObj.AddComponent<T>();
        match.GameField = Host.Obj("GameField", matchObj);

        ItemManager items = Host.Obj("ItemManager").AddComponent<ItemManager>();
        items.List_Item = new List<ItemObj>();
        // Enum.GetValues yields each ItemType value, so List_Item holds one ItemObj per value,
        // each paired with a newly built prefab.
        foreach (ItemType type in Enum.GetValues(typeof(ItemType)))
            items.List_Item.Add(new ItemObj { m_ItemType = type, m_ItemObj = ItemPrefab(type, prefabs) });

        Host.Obj("MissionManager").AddComponent<MissionManager>();
        Host.Obj("AbilityManager").AddComponent<AbilityManager>();
        Host.Obj("ObjectPool").AddComponent<ObjectPool>();
        EffectManager effects = Host.Obj("EffectManager").AddComponent<EffectManager>();
        // The three effect templates are also parented under the inactive MatchPrefabs.
        effects.m_BrustEffect = Host.Obj("BrustEffect", prefabs);
        effects.m_NotPieceEffect = Host.Obj("NotPieceEffect", prefabs);
        effects.m_CollectionEffect = Host.Obj("CollectionEffect", prefabs);
        return match;
    }

    /// <summary>
    /// Builds one piece template named "Item_" plus the type name, e.g. Item_Bomb, with a
    /// SpriteRenderer and the component ItemClass picks; TimeBombItem and JellyMon also get the
    /// child parts their fields reference.
    /// </summary>
    static GameObject ItemPrefab(ItemType type, GameObject prefabs)
    {
        GameObject go = Host.Obj("Item_" + type, prefabs);
        go.AddComponent<SpriteRenderer>();
        // AddComponent with a Type returns a plain Component, so the type checks below are how the
        // type-specific fields get filled.
        Component item = go.AddComponent(ItemClass(type));
        if (item is TimeBombItem bomb)
            bomb.m_CountText = Host.Obj("Count", go).AddComponent<TextMeshPro>();
        if (item is JellyMon mon)
        {
            mon.m_Body = Host.Obj("Body", go);
            mon.m_FullBody = Host.Obj("FullBody", go);
            mon.m_FullBody.AddComponent<Animator>();
            mon.m_FullBodyList = new List<SpriteRenderer>();
            // Four SpriteRenderers, Part0 to Part3, go under FullBody and into m_FullBodyList in
            // that order.
            for (int i = 0; i < 4; i++)
                mon.m_FullBodyList.Add(Host.Obj("Part" + i, mon.m_FullBody).AddComponent<SpriteRenderer>());
            mon.m_FullBody.SetActive(false);
            Host.Obj("EatAnimation", go).AddComponent<UI2DSpriteAnimation>();
            Host.Obj("TouchEffect", go).AddComponent<ParticleSystem>();
            // Six eat lists of three entries and three full lists of six, all holding nulls from
            // Sprites, so each list has its size even without art.
            mon.List_EatSprite_1 = Sprites(3);
            mon.List_EatSprite_2 = Sprites(3);
            mon.List_EatSprite_3 = Sprites(3);
            mon.List_EatSprite_4 = Sprites(3);
            mon.List_EatSprite_5 = Sprites(3);
            mon.List_EatSprite_6 = Sprites(3);
            mon.List_FullHead = Sprites(6);
            mon.List_FullBody = Sprites(6);
            mon.List_FullArm = Sprites(6);
        }
        return go;
    }

    /// <summary>
    /// Returns a list of count null entries, e.g. Sprites(3) gives three nulls; a count of 0 or
    /// less gives an empty list.
    /// </summary>
    static List<Sprite> Sprites(int count)
    {
        List<Sprite> list = new List<Sprite>();
        for (int i = 0; i < count; i++)
            list.Add(null);
        return list;
    }

    /// <summary>
    /// The match screen with its labels and the JellyMon selection mark.
    /// </summary>
    public static UI_ThreeMatch BuildScreen(GameObject root)
    {
        GameObject screen = Host.Obj("UI_ThreeMatch", root);
        UI_ThreeMatch ui = screen.AddComponent<UI_ThreeMatch>();
        // Five labels start with empty text, and the JellyMon selection mark below starts hidden.
        ui.StageLabel = Shell.Label("StageLabel", screen, "");
        ui.MoveLabel = Shell.Label("MoveLabel", screen, "");
        ui.ScoreLabel = Shell.Label("ScoreLabel", screen, "");
        ui.MissionLabel = Shell.Label("MissionLabel", screen, "");
        ui.InfoLabel = Shell.Label("InfoLabel", screen, "");
        ui.m_JellyMonSelect = Shell.Sprite("JellyMonSelect", screen, "jellymon_select").gameObject;
        ui.m_JellyMonSelect.SetActive(false);
        return ui;
    }
}
