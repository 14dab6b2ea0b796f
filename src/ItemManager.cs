/*
 * Holds the prefab table for board items and decides whether one of six special item kinds may
 * spawn on a given board: Spiral, Donut, TimeBomb, Mystery, Chameleon or Key. Each kind has three
 * counters: an interval that grows on each IntervalApply call, a created flag, and a spawn count.
 * An IsCreate check compares these counters and the live instance count against limits in
 * MatchManager's m_CSD. When the check passes it records the spawn, so the next IntervalApply call
 * restarts the cycle. Awake publishes the static Instance and Start caches MatchManager.Instance,
 * so the IsCreate checks only work after Start has run. The class also maps item types to sprite
 * names and localization text ids.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemManager : MonoBehaviour
{
    /// <summary>
    /// Every kind uses the same trio. _Interval counts IntervalApply calls since the last granted
    /// spawn. _Create marks that a spawn was granted since the previous IntervalApply. _SpawnCnt
    /// counts spawns granted since the last reset.
    /// </summary>
    private int Chameleon_Interval = 0;
    private bool Chameleon_Create = false;
    private int Chameleon_SpawnCnt = 0;
    private int Donut_Interval = 0;
    private bool Donut_Create = false;
    private int Donut_SpawnCnt = 0;
    private int Key_Interval = 0;
    private bool Key_Create = false;
    private int Key_SpawnCnt = 0;
    /// <summary>
    /// Cached in Start; every IsCreate method reads spawn limits and match state through it.
    /// </summary>
    private MatchManager MatchMgr;
    private int Mystery_Interval = 0;
    private bool Mystery_Create = false;
    private int Mystery_SpawnCnt = 0;
    private int Spiral_Interval = 0;
    private bool Spiral_Create = false;
    private int Spiral_SpawnCnt = 0;
    private int TimeBomb_Interval = 0;
    private bool TimeBomb_Create = false;
    private int TimeBomb_SpawnCnt = 0;
    /// <summary>
    /// Assigned in Awake; if several ItemManagers wake, the last one to wake is the one reached
    /// through Instance.
    /// </summary>
    public static ItemManager Instance;
    public MysteryData m_MysteryData = null;
    public S_TreeData m_S_TreeData = null;
    /// <summary>
    /// Prefab table keyed by item type; CreateItem and GetItem both use the first entry whose type
    /// matches.
    /// </summary>
    public List<ItemObj> List_Item;

    private void Awake()
    {
        ItemManager.Instance = this;
    }

    private void Start() => this.MatchMgr = MatchManager.Instance;

    /// <summary>
    /// Only the Spiral, Donut and TimeBomb interval and spawn counters are zeroed here. The
    /// Mystery, Chameleon and Key counters and all created flags keep their values. Mystery and
    /// tree data load from slot 0 only when not yet present, so repeated calls keep the existing
    /// objects and their totals.
    /// </summary>
    public void Init()
    {
        this.Spiral_Interval = 0;
        this.Spiral_SpawnCnt = 0;
        this.Donut_Interval = 0;
        this.Donut_SpawnCnt = 0;
        this.TimeBomb_Interval = 0;
        this.TimeBomb_SpawnCnt = 0;
        if (this.m_MysteryData == null)
        {
            this.m_MysteryData = DataManager.LoadMysteryData(0);
            this.m_MysteryData.InitTotal();
        }
        // Returning early once tree data exists means InitTotal runs only on the first load.
        if (this.m_S_TreeData != null)
            return;
        this.m_S_TreeData = DataManager.LoadSTreeData(0);
        this.m_S_TreeData.InitTotal();
    }

    /// <summary>
    /// Takes the prefab of the first matching entry from the object pool, parented under the game
    /// field. Returns null when no entry has the requested type.
    /// </summary>
    public GameObject CreateItem(ItemType type)
    {
        GameObject item = null;
        for (int index = 0; index < this.List_Item.Count; ++index)
        {
            if (this.List_Item[index].m_ItemType == type)
            {
                item = ObjectPool.Instance.GetObject(this.List_Item[index].m_ItemObj, MatchManager.Instance.GameField.transform);
                break;
            }
        }
        return item;
    }

    public GameObject GetItem(ItemType type)
    {
        // Find returns the first match; with no match it yields default(ItemObj), and m_ItemObj is
        // then read from that.
        return this.List_Item.Find(temp => temp.m_ItemType == type).m_ItemObj;
    }

    /// <summary>
    /// Hands back to the pool only the first entry whose type is None, then stops.
    /// </summary>
    public void Init_ObjectPool_Item()
    {
        for (int index = 0; index < this.List_Item.Count; ++index)
        {
            if (this.List_Item[index].m_ItemType == ItemType.None)
            {
                ObjectPool.Instance.Restore_Obj(this.List_Item[index].m_ItemObj);
                break;
            }
        }
    }

    /// <summary>
    /// Called once per spawn step. If the previous IsCreateSpiral granted a spawn, the interval and
    /// spawn count restart at zero before the increment, so right after a spawn the interval reads
    /// 1.
    /// </summary>
    public void Spiral_IntervalApply()
    {
        if (this.Spiral_Create)
        {
            this.Spiral_Create = false;
            this.Spiral_Interval = 0;
            this.Spiral_SpawnCnt = 0;
        }
        ++this.Spiral_Interval;
    }

    /// <summary>
    /// Records a granted spawn; the flag makes the next Spiral_IntervalApply restart the cycle.
    /// </summary>
    public void Spiral_ItemCreateApply()
    {
        this.Spiral_Create = true;
        ++this.Spiral_SpawnCnt;
    }

    /// <summary>
    /// The column must be enabled in SpiralSpawnLine and, when gravity is used, the row in
    /// SpiralSpawnLineY; passing istop as false skips this placement check. A spawn is then refused
    /// in three cases: live spirals have reached Spiral_MaxExist; fewer IntervalApply calls have
    /// passed than Spiral_Interval; or live spirals number at least Spiral_MinExist and this cycle
    /// already granted Spiral_SpawnCnt spawns. While below the minimum, the spawn-count cap does
    /// not apply.
    /// </summary>
    public bool IsCreateSpiral(Board bd, bool istop = true)
    {
        if (!this.MatchMgr.m_CSD.SpiralSpawnLine[bd.X] || this.MatchMgr.m_CSD.isUseGravity && !this.MatchMgr.m_CSD.SpiralSpawnLineY[bd.Y])
        {
            if (istop)
                return false;
        }
        // Example with Interval 3, MinExist 1, MaxExist 3 and SpawnCnt 1. After three
        // IntervalApply calls the local interval is 3, so with SpiralItem.m_Count at 0 a spawn is
        // granted and the local count becomes 1. A second check with m_Count at 1 fails on the
        // count cap, and the next IntervalApply resets the interval to 1.
        if (this.MatchMgr.m_CSD.Spiral_MaxExist <= SpiralItem.m_Count || this.MatchMgr.m_CSD.Spiral_Interval > this.Spiral_Interval || this.MatchMgr.m_CSD.Spiral_MinExist <= SpiralItem.m_Count && this.MatchMgr.m_CSD.Spiral_SpawnCnt <= this.Spiral_SpawnCnt)
            return false;
        this.Spiral_ItemCreateApply();
        return true;
    }

    /// <summary>
    /// Donut counterpart of Spiral_IntervalApply, with the same reset-then-increment order.
    /// </summary>
    public void Donut_IntervalApply()
    {
        if (this.Donut_Create)
        {
            this.Donut_Create = false;
            this.Donut_Interval = 0;
            this.Donut_SpawnCnt = 0;
        }
        ++this.Donut_Interval;
    }

    public void Donut_ItemCreateApply()
    {
        this.Donut_Create = true;
        ++this.Donut_SpawnCnt;
    }

    /// <summary>
    /// Same rules as IsCreateSpiral, except that the spawn-line checks always apply because there
    /// is no istop parameter.
    /// </summary>
    public bool IsCreateDonut(Board bd)
    {
        if (!this.MatchMgr.m_CSD.DonutSpawnLine[bd.X] || this.MatchMgr.m_CSD.isUseGravity && !this.MatchMgr.m_CSD.DonutSpawnLineY[bd.Y] || (this.MatchMgr.m_CSD.Donut_MaxExist <= DonutItem.m_Count || this.MatchMgr.m_CSD.Donut_Interval > this.Donut_Interval) || (this.MatchMgr.m_CSD.Donut_MinExist <= DonutItem.m_Count && this.MatchMgr.m_CSD.Donut_SpawnCnt <= this.Donut_SpawnCnt))
            return false;
        this.Donut_ItemCreateApply();
        return true;
    }

    public void TimeBomb_IntervalApply()
    {
        if (this.TimeBomb_Create)
        {
            this.TimeBomb_Create = false;
            this.TimeBomb_Interval = 0;
            this.TimeBomb_SpawnCnt = 0;
        }
        ++this.TimeBomb_Interval;
    }

    public void TimeBomb_ItemCreateApply()
    {
        this.TimeBomb_Create = true;
        ++this.TimeBomb_SpawnCnt;
    }

    /// <summary>
    /// Same checks as IsCreateSpiral; in addition, no time bomb is granted while the match is in
    /// BonusTime.
    /// </summary>
    public bool IsCreateTimeBomb(Board bd, bool istop = true)
    {
        if (!this.MatchMgr.m_CSD.TimeBombSpawnLine[bd.X] || this.MatchMgr.m_CSD.isUseGravity && !this.MatchMgr.m_CSD.TimeBombSpawnLineY[bd.Y])
        {
            if (istop)
                return false;
        }
        if (this.MatchMgr.m_CSD.TimeBomb_MaxExist <= TimeBombItem.m_Count || this.MatchMgr.m_CSD.TimeBomb_Interval > this.TimeBomb_Interval || (this.MatchMgr.m_CSD.TimeBomb_MinExist <= TimeBombItem.m_Count && this.MatchMgr.m_CSD.TimeBomb_SpawnCnt <= this.TimeBomb_SpawnCnt) || this.MatchMgr.m_MatchState == MatchState.BonusTime)
            return false;
        this.TimeBomb_ItemCreateApply();
        return true;
    }

    public void Mystery_IntervalApply()
    {
        if (this.Mystery_Create)
        {
            this.Mystery_Create = false;
            this.Mystery_Interval = 0;
            this.Mystery_SpawnCnt = 0;
        }
        ++this.Mystery_Interval;
    }

    public void Mystery_ItemCreateApply()
    {
        this.Mystery_Create = true;
        ++this.Mystery_SpawnCnt;
    }

    /// <summary>
    /// Same checks as IsCreateDonut, always checking spawn lines, and refused during BonusTime.
    /// </summary>
    public bool IsCreateMystery(Board bd)
    {
        if (!this.MatchMgr.m_CSD.MysterySpawnLine[bd.X] || this.MatchMgr.m_CSD.isUseGravity && !this.MatchMgr.m_CSD.MysterySpawnLineY[bd.Y] || (this.MatchMgr.m_CSD.Mystery_MaxExist <= MysteryItem.m_Count || this.MatchMgr.m_CSD.Mystery_Interval > this.Mystery_Interval) || (this.MatchMgr.m_CSD.Mystery_MinExist <= MysteryItem.m_Count && this.MatchMgr.m_CSD.Mystery_SpawnCnt <= this.Mystery_SpawnCnt) || this.MatchMgr.m_MatchState == MatchState.BonusTime)
            return false;
        this.Mystery_ItemCreateApply();
        return true;
    }

    public void Chameleon_IntervalApply()
    {
        if (this.Chameleon_Create)
        {
            this.Chameleon_Create = false;
            this.Chameleon_Interval = 0;
            this.Chameleon_SpawnCnt = 0;
        }
        ++this.Chameleon_Interval;
    }

    public void Chameleon_ItemCreateApply()
    {
        this.Chameleon_Create = true;
        ++this.Chameleon_SpawnCnt;
    }

    /// <summary>
    /// Same checks as IsCreateMystery, applied to the Chameleon limits and counters.
    /// </summary>
    public bool IsCreateChameleon(Board bd)
    {
        if (!this.MatchMgr.m_CSD.ChameleonSpawnLine[bd.X] || this.MatchMgr.m_CSD.isUseGravity && !this.MatchMgr.m_CSD.ChameleonSpawnLineY[bd.Y] || (this.MatchMgr.m_CSD.Chameleon_MaxExist <= ChameleonItem.m_Count || this.MatchMgr.m_CSD.Chameleon_Interval > this.Chameleon_Interval) || (this.MatchMgr.m_CSD.Chameleon_MinExist <= ChameleonItem.m_Count && this.MatchMgr.m_CSD.Chameleon_SpawnCnt <= this.Chameleon_SpawnCnt) || this.MatchMgr.m_MatchState == MatchState.BonusTime)
            return false;
        this.Chameleon_ItemCreateApply();
        return true;
    }

    public void Key_IntervalApply()
    {
        if (this.Key_Create)
        {
            this.Key_Create = false;
            this.Key_Interval = 0;
            this.Key_SpawnCnt = 0;
        }
        ++this.Key_Interval;
    }

    public void Key_ItemCreateApply()
    {
        this.Key_Create = true;
        ++this.Key_SpawnCnt;
    }

    /// <summary>
    /// Like IsCreateTimeBomb, but it also requires at least one panel in Board.m_ListBottlePanel,
    /// the list a key acts on when it bursts.
    /// </summary>
    public bool IsCreateKey(Board bd, bool istop = true)
    {
        if (!this.MatchMgr.m_CSD.KeySpawnLine[bd.X] || this.MatchMgr.m_CSD.isUseGravity && !this.MatchMgr.m_CSD.KeySpawnLineY[bd.Y])
        {
            if (istop)
                return false;
        }
        if (Board.m_ListBottlePanel.Count <= 0 || this.MatchMgr.m_CSD.Key_MaxExist <= KeyItem.m_Count || this.MatchMgr.m_CSD.Key_Interval > this.Key_Interval || (this.MatchMgr.m_CSD.Key_MinExist <= KeyItem.m_Count && this.MatchMgr.m_CSD.Key_SpawnCnt <= this.Key_SpawnCnt) || this.MatchMgr.m_MatchState == MatchState.BonusTime)
            return false;
        this.Key_ItemCreateApply();
        return true;
    }

    /// <summary>
    /// Returns the sprite name for an item type; any type not listed returns an empty string.
    /// </summary>
    public string getSpriteName(ItemType type)
    {
        string str = string.Empty;
        switch (type)
        {
            case ItemType.Rainbow:
                str = "item_rainbow";
                break;
            case ItemType.Line_X:
                str = "item_01_line_x";
                break;
            case ItemType.Line_Y:
                str = "item_01_line_y";
                break;
            case ItemType.Line_C:
                str = "item_01_line_c";
                break;
            case ItemType.Bomb:
                str = "item_01_bomb";
                break;
            case ItemType.Butterfly:
                str = "item_butterfly1_01";
                break;
            case ItemType.Donut:
                str = "item_donut";
                break;
            case ItemType.Spiral:
                str = "item_spiral";
                break;
            case ItemType.JellyBear:
                str = "item_jellybear_01";
                break;
            case ItemType.TimeBomb:
                str = "item_timebomb_01";
                break;
            case ItemType.Mystery:
                str = "item_Mystery_01";
                break;
            case ItemType.Chameleon:
                str = "item_Chameleon1_01";
                break;
            case ItemType.JellyMon:
                str = "item_jellymon1_01";
                break;
            case ItemType.Ghost:
                str = "item_ghost";
                break;
            case ItemType.Key:
                str = "item_key_01";
                break;
            case ItemType.Misson_Food1:
                str = "Food_01";
                break;
            case ItemType.Misson_Food2:
                str = "Food_02";
                break;
            case ItemType.Misson_Food3:
                str = "Food_03";
                break;
            case ItemType.Misson_Food4:
                str = "Food_04";
                break;
            case ItemType.Misson_Food5:
                str = "Food_05";
                break;
            case ItemType.Misson_Food6:
                str = "Food_06";
                break;
            case ItemType.Normal:
                str = "item_01";
                break;
        }
        return str;
    }

    /// <summary>
    /// Returns the localization text id for an item type, or -1 for any type not listed. The six
    /// mission food types all share id 527.
    /// </summary>
    public int getLocalizeTextId(ItemType type)
    {
        int localizeTextId = -1;
        switch (type)
        {
            case ItemType.Rainbow:
                localizeTextId = 517;
                break;
            case ItemType.Line_X:
                localizeTextId = 513;
                break;
            case ItemType.Line_Y:
                localizeTextId = 514;
                break;
            case ItemType.Line_C:
                localizeTextId = 515;
                break;
            case ItemType.Bomb:
                localizeTextId = 516;
                break;
            case ItemType.Butterfly:
                localizeTextId = 512;
                break;
            case ItemType.Donut:
                localizeTextId = 518;
                break;
            case ItemType.Spiral:
                localizeTextId = 519;
                break;
            case ItemType.JellyBear:
                localizeTextId = 520;
                break;
            case ItemType.TimeBomb:
                localizeTextId = 521;
                break;
            case ItemType.Mystery:
                localizeTextId = 522;
                break;
            case ItemType.Chameleon:
                localizeTextId = 523;
                break;
            case ItemType.JellyMon:
                localizeTextId = 524;
                break;
            case ItemType.Ghost:
                localizeTextId = 525;
                break;
            case ItemType.Key:
                localizeTextId = 526;
                break;
            case ItemType.Misson_Food1:
                localizeTextId = 527;
                break;
            case ItemType.Misson_Food2:
                localizeTextId = 527;
                break;
            case ItemType.Misson_Food3:
                localizeTextId = 527;
                break;
            case ItemType.Misson_Food4:
                localizeTextId = 527;
                break;
            case ItemType.Misson_Food5:
                localizeTextId = 527;
                break;
            case ItemType.Misson_Food6:
                localizeTextId = 527;
                break;
            case ItemType.Normal:
                localizeTextId = 511;
                break;
        }
        return localizeTextId;
    }
}
