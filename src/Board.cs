using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One cell of the 9x9 board (index X + Y * 9, Y growing downward). It holds its piece, the panels
/// on it (floor, block, cage, jam, conveyor, bear marks) and the sides its pieces drop from.
/// </summary>
public class Board : MonoBehaviour
{
    /// <summary>Every closed bottle cage on the board; a key's burst goes to each of them.</summary>
    public static List<BottleCagePanel> m_ListBottlePanel = new List<BottleCagePanel>();

    public int X;
    public int Y;
    public int Index;
    [System.NonSerialized]
    public Item m_Item;
    /// <summary>The cell has a floor, so it can hold a piece.</summary>
    public bool m_IsFloor;
    /// <summary>New pieces are born here (nothing can drop in from its source side).</summary>
    public bool m_IsCreator;
    public bool m_IsJamBoard;
    public bool m_isMatchBrust;
    /// <summary>A swap or a new piece landed here, so a special piece made by a match goes here.</summary>
    public bool m_MatchingCheck;
    /// <summary>A block standing on the cell (no piece while it stands), with its strength.</summary>
    public PanelType? m_Block;
    public int m_BlockDefence;
    /// <summary>An ice or lolly cage over the piece, with its strength.</summary>
    public PanelType? m_Cage;
    public int m_CageDefence;
    [System.NonSerialized]
    public BottleCagePanel m_BottleCage;
    public bool m_IsBearStart;
    public bool m_IsFoodArrive;
    public bool m_IsMagicColor;
    public bool m_IsIceCreamCreator;
    public ConveyerBeltInfo m_Conveyer;
    public DROP_DIR[] m_DropDirs = new DROP_DIR[] { DROP_DIR.U };

    private Board[] m_Around = new Board[9];

    public Board this[SQR_DIR dir] => m_Around[(int)dir];

    public bool IsItemExist => m_Item != null;

    public bool IsNowItemSwitch => m_Item != null && !m_Item.m_IsBrust && !IsCaged && m_Block == null;

    public bool IsCaged => m_BottleCage != null || m_Cage != null;

    public bool CanHoldItem => m_IsFloor && m_Block == null;

    /// <summary>Blocks that nothing breaks.</summary>
    public bool IsFixedBlock => m_Block == PanelType.Fixed_Block || m_Block == PanelType.IceCream_Creator;

    public void Init(int x, int y)
    {
        X = x;
        Y = y;
        Index = x + y * Stage.Width;
    }

    public void SetAround(List<Board> boards)
    {
        m_Around[(int)SQR_DIR.TOP] = Get(boards, X, Y - 1);
        m_Around[(int)SQR_DIR.BOTTOM] = Get(boards, X, Y + 1);
        m_Around[(int)SQR_DIR.LEFT] = Get(boards, X - 1, Y);
        m_Around[(int)SQR_DIR.RIGHT] = Get(boards, X + 1, Y);
        m_Around[(int)SQR_DIR.TOPRIGHT] = Get(boards, X + 1, Y - 1);
        m_Around[(int)SQR_DIR.TOPLEFT] = Get(boards, X - 1, Y - 1);
        m_Around[(int)SQR_DIR.BOTTOMLEFT] = Get(boards, X - 1, Y + 1);
        m_Around[(int)SQR_DIR.BOTTOMRIGHT] = Get(boards, X + 1, Y + 1);
    }

    private static Board Get(List<Board> boards, int x, int y)
    {
        if (x < 0 || y < 0 || x >= Stage.Width || y >= Stage.Height)
            return null;
        return boards[x + y * Stage.Width];
    }

    public bool IsNeighbour(Board other)
    {
        return other != null && Mathf.Abs(other.X - X) + Mathf.Abs(other.Y - Y) == 1;
    }

    /// <summary>
    /// Clears the cell and takes its floor and drop sides from the stage.
    /// </summary>
    public void Setting(Stage stage)
    {
        ItemDestroy();
        m_IsFloor = stage.HasPanel(Index, PanelType.Default_Full);
        m_IsJamBoard = false;
        m_isMatchBrust = false;
        m_MatchingCheck = false;
        m_Block = null;
        m_Cage = null;
        m_BottleCage = null;
        m_IsBearStart = false;
        m_IsFoodArrive = false;
        m_IsMagicColor = false;
        m_IsIceCreamCreator = false;
        m_Conveyer = null;
        DROP_DIR[] dirs = stage.DropDirs[Index];
        m_DropDirs = dirs != null && dirs.Length > 0 ? dirs : new DROP_DIR[] { DROP_DIR.U };
    }

    public void PanelSetting(Stage stage)
    {
        foreach (PanelData data in stage.panels[Index].listinfo)
        {
            switch (data.paneltype)
            {
                case PanelType.Jam:
                    m_IsJamBoard = true;
                    break;
                case PanelType.Fixed_Block:
                case PanelType.Bread_Block:
                case PanelType.Cracker:
                case PanelType.IceCream_Block:
                case PanelType.S_Tree:
                case PanelType.Ring:
                case PanelType.Cake_A:
                case PanelType.Cake_B:
                case PanelType.Cake_C:
                case PanelType.Cake_D:
                case PanelType.JewelTree_A:
                case PanelType.JewelTree_B:
                case PanelType.JewelTree_C:
                case PanelType.JewelTree_D:
                    SetBlock(data.paneltype, data.defence);
                    break;
                case PanelType.IceCream_Creator:
                    SetBlock(data.paneltype, 1);
                    m_IsIceCreamCreator = true;
                    break;
                case PanelType.Ice_Cage:
                case PanelType.Lolly_Cage:
                    m_Cage = data.paneltype;
                    m_CageDefence = data.defence > 0 ? data.defence : 1;
                    break;
                case PanelType.Bottle_Cage:
                    GameObject cage = new GameObject("BottleCage");
                    cage.transform.SetParent(transform);
                    m_BottleCage = cage.AddComponent<BottleCagePanel>();
                    m_BottleCage.m_Board = this;
                    m_BottleCage.m_Defence = data.defence > 0 ? data.defence : 1;
                    m_ListBottlePanel.Add(m_BottleCage);
                    break;
                case PanelType.ConveyerBelt:
                    m_Conveyer = JsonFx.Json.JsonReader.Deserialize<ConveyerBeltInfo>(data.addData);
                    break;
                case PanelType.MagicColor:
                    m_IsMagicColor = true;
                    break;
                case PanelType.JellyBearStart:
                    m_IsBearStart = true;
                    break;
                case PanelType.FoodArrive:
                    m_IsFoodArrive = true;
                    break;
            }
        }
    }

    public void SetBlock(PanelType type, int defence)
    {
        ItemDestroy();
        m_Block = type;
        m_BlockDefence = defence > 0 ? defence : 1;
    }

    /// <summary>
    /// The cell pieces drop in from: the first drop side whose neighbour can hold a piece.
    /// </summary>
    public Board GetDropSource()
    {
        foreach (DROP_DIR dir in m_DropDirs)
        {
            Board src = this[SourceDir(dir)];
            if (src != null && src.CanHoldItem)
                return src;
        }
        return null;
    }

    /// <summary>
    /// The cell pieces go on to from here (the side opposite the first drop side).
    /// </summary>
    public Board GetDropTarget()
    {
        switch (m_DropDirs[0])
        {
            case DROP_DIR.D: return this[SQR_DIR.TOP];
            case DROP_DIR.L: return this[SQR_DIR.RIGHT];
            case DROP_DIR.R: return this[SQR_DIR.LEFT];
        }
        return this[SQR_DIR.BOTTOM];
    }

    public static SQR_DIR SourceDir(DROP_DIR dir)
    {
        switch (dir)
        {
            case DROP_DIR.D: return SQR_DIR.BOTTOM;
            case DROP_DIR.L: return SQR_DIR.LEFT;
            case DROP_DIR.R: return SQR_DIR.RIGHT;
        }
        return SQR_DIR.TOP;
    }

    /// <summary>
    /// A cell is a creator when its first source side is off the board, has no floor or holds a
    /// block nothing breaks.
    /// </summary>
    public void CreatorSetting()
    {
        Board src = this[SourceDir(m_DropDirs[0])];
        m_IsCreator = CanHoldItem && (src == null || !src.m_IsFloor || src.IsFixedBlock);
    }

    /// <summary>
    /// Makes a new piece here from ItemManager's pool, replacing the piece that was here.
    /// </summary>
    public void GenItem(ItemType type, ColorType color, int val, bool copy = false, bool effect = false, bool check = false)
    {
        ItemDestroy();
        GameObject obj = ItemManager.Instance.CreateItem(type);
        Item item = obj.GetComponent<Item>();
        m_Item = item;
        item.Init(this, type, color, val, copy);
        if (effect)
            EffectManager.Instance.BrustEffet_NotPiece(transform.position, color);
        if (check)
            m_MatchingCheck = true;
    }

    /// <summary>
    /// Takes the piece off the cell and back to the pool.
    /// </summary>
    public void ItemDestroy()
    {
        if (m_Item == null)
            return;
        Item item = m_Item;
        m_Item = null;
        if (item.m_Board == this)
            ObjectPool.Instance.Restore(item.gameObject);
    }

    public void MoveItemFrom(Board src)
    {
        m_Item = src.m_Item;
        src.m_Item = null;
        m_Item.m_Board = this;
        m_Item.transform.position = transform.position;
    }

    /// <summary>
    /// Bursts what is on the cell: a block or cage takes a hit, a piece bursts (its kind's ability
    /// included), scores and hits what stands beside it. force bursts a caged piece too.
    /// </summary>
    public void Brust(bool effect, float delay = 0f, bool force = false)
    {
        MatchManager matchMgr = MatchManager.Instance;
        if (delay > 0f)
        {
            matchMgr.m_BrustCnt++;
            StartCoroutine(Co_Brust(effect, delay, force));
            return;
        }
        if (m_Block != null)
        {
            HitBlock();
            return;
        }
        if (!force && m_BottleCage != null)
            return;
        if (!force && m_Cage != null)
        {
            if (--m_CageDefence <= 0)
                m_Cage = null;
            return;
        }
        Item item = m_Item;
        if (item == null || item.m_IsBrust || item is JellyMon)
            return;
        item.m_BrustEffect = effect;
        bool arround = item.m_BrustArround && item.IsMatchable;
        matchMgr.m_BrustCnt++;
        item.Brust(() =>
        {
            matchMgr.m_BrustCnt--;
            if (m_Item == item)
                ItemDestroy();
        });
        matchMgr.ScoreTextShow(item.IsSpecial ? 120 : 60, this, item.m_Color);
        if (arround)
            ArroundBrust(item.m_Color);
    }

    private IEnumerator Co_Brust(bool effect, float delay, bool force)
    {
        yield return new WaitForSeconds(delay);
        MatchManager.Instance.m_BrustCnt--;
        Brust(effect, 0f, force);
    }

    /// <summary>
    /// A burst hits the four cells beside it: blocks crack, spirals and donuts burst, mystery
    /// boxes open and a JellyMon of the burst colour eats.
    /// </summary>
    private void ArroundBrust(ColorType color)
    {
        for (SQR_DIR dir = SQR_DIR.TOP; dir <= SQR_DIR.RIGHT; dir++)
        {
            Board bd = this[dir];
            if (bd == null)
                continue;
            if (bd.m_Block != null)
                bd.HitBlock();
            else if (bd.m_Item is SpiralItem || bd.m_Item is DonutItem)
                bd.Brust(true);
            else if (bd.m_Item is MysteryItem && !bd.m_Item.m_IsBrust)
                ((MysteryItem)bd.m_Item).Open();
            else if (bd.m_Item is JellyMon && bd.m_Item.m_Color == color)
            {
                JellyMon jellyMon = (JellyMon)bd.m_Item;
                jellyMon.EatCount();
                jellyMon.Animation_Eat();
            }
        }
    }

    public void HitBlock()
    {
        if (m_Block == null || IsFixedBlock)
            return;
        if (m_Block == PanelType.IceCream_Block)
            MatchManager.Instance.m_IceCreamBroken = true;
        MatchManager.Instance.ScoreTextShow(60, this, ColorType.None);
        if (--m_BlockDefence <= 0)
            m_Block = null;
    }

    /// <summary>
    /// Both pieces of a swap that CheckCombine accepted burst together: this cell's piece fires the
    /// combination, the other piece of the swap is used up by it.
    /// </summary>
    public void CombineBrust(ItemType type)
    {
        MatchManager matchMgr = MatchManager.Instance;
        Item item = m_Item;
        Item partner = Item.Swap_A == item ? Item.Swap_B : Item.Swap_A;
        if (partner == item || (partner != null && partner.m_ItemType != type))
            partner = null;
        if (partner != null && partner.IsSpecial)
            partner.m_IsBrust = true;
        AbilityManager.Instance.m_CombineBoard = this;
        matchMgr.m_BrustCnt++;
        item.CombineBrust(type, () =>
        {
            matchMgr.m_BrustCnt--;
            if (m_Item == item)
                ItemDestroy();
        });
        matchMgr.ScoreTextShow(240, this, item.m_Color);
        if (partner != null && partner.IsSpecial)
        {
            partner.MissionApply();
            partner.m_Board.ItemDestroy();
        }
    }

    /// <summary>
    /// The boards that make a line (at least count other pieces of this piece's colour in its row
    /// or column) or a 2x2 square with this one, this one first; empty when none does.
    /// </summary>
    public List<Board> FindMatchesAround(int count = 2)
    {
        List<Board> list = new List<Board>();
        if (!IsMatchItem(this, ColorType.None))
            return list;
        ColorType color = m_Item.m_Color;
        List<Board> row = Run(SQR_DIR.LEFT, color);
        row.AddRange(Run(SQR_DIR.RIGHT, color));
        List<Board> column = Run(SQR_DIR.TOP, color);
        column.AddRange(Run(SQR_DIR.BOTTOM, color));
        if (row.Count >= count)
            list.AddRange(row);
        if (column.Count >= count)
            list.AddRange(column);
        SQR_DIR[] sides = { SQR_DIR.LEFT, SQR_DIR.RIGHT };
        SQR_DIR[] ends = { SQR_DIR.TOP, SQR_DIR.BOTTOM };
        foreach (SQR_DIR side in sides)
        {
            foreach (SQR_DIR end in ends)
            {
                Board a = this[side];
                Board b = this[end];
                Board c = a != null ? a[end] : null;
                if (IsMatchItem(a, color) && IsMatchItem(b, color) && IsMatchItem(c, color))
                {
                    foreach (Board bd in new Board[] { a, b, c })
                        if (!list.Contains(bd))
                            list.Add(bd);
                }
            }
        }
        if (list.Count > 0)
            list.Insert(0, this);
        return list;
    }

    private List<Board> Run(SQR_DIR dir, ColorType color)
    {
        List<Board> list = new List<Board>();
        for (Board bd = this[dir]; IsMatchItem(bd, color); bd = bd[dir])
            list.Add(bd);
        return list;
    }

    /// <summary>
    /// A piece that can take part in a match (of colour, unless colour is None).
    /// </summary>
    public static bool IsMatchItem(Board bd, ColorType color)
    {
        if (bd == null || bd.m_Item == null || bd.IsCaged || bd.m_Item.m_IsBrust || !bd.m_Item.IsMatchable)
            return false;
        return color == ColorType.None || bd.m_Item.m_Color == color;
    }

    public void JamPanelCreate(float delay)
    {
        if (delay > 0f)
            StartCoroutine(Co_JamPanelCreate(delay));
        else
            m_IsJamBoard = true;
    }

    private IEnumerator Co_JamPanelCreate(float delay)
    {
        yield return new WaitForSeconds(delay);
        m_IsJamBoard = true;
    }
}
