using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A piece on the board. Brust starts the burst (mission report); each kind calls Complete when
/// its burst is over, and the board then takes the piece off. A touch on a piece and a drag onto a
/// neighbour starts MatchManager.Switching.
/// </summary>
public class Item : MonoBehaviour
{
    /// <summary>The two pieces of the swap being made (touch or auto player).</summary>
    public static Item Swap_A = null;
    public static Item Swap_B = null;
    /// <summary>True while a swap is being played out.</summary>
    public static bool SwitchingTouch = false;

    public ItemType m_ItemType = ItemType.Normal;
    public ColorType m_Color = ColorType.None;
    public int m_Value = 0;
    [System.NonSerialized]
    public Board m_Board;
    [HideInInspector]
    public bool m_IsBrust = false;
    [HideInInspector]
    public bool m_BrustEffect = true;
    [HideInInspector]
    public bool m_BrustSound = true;
    [HideInInspector]
    public bool m_BrustArround = true;
    [HideInInspector]
    public ItemType m_Conbinetype = ItemType.None;
    /// <summary>One sprite per colour (colour 1 first).</summary>
    public List<Sprite> m_Sprites = new List<Sprite>();

    [System.NonSerialized]

    public MatchManager m_MatchMgr;
    [System.NonSerialized]
    public UI_ThreeMatch m_UIMgr;
    [System.NonSerialized]
    public AbilityManager m_AbilityMgr;
    protected SpriteRenderer m_Renderer;

    public virtual MissionKind GetMissionKind => MissionKind.Normal;

    public virtual MissionType GetMissionType => MissionType.OrderN;

    /// <summary>Pieces that make lines with pieces of their colour.</summary>
    public bool IsMatchable
    {
        get { return m_ItemType != ItemType.JellyMon && MatchManager.HasColor(m_ItemType) && m_Color != ColorType.None; }
    }

    /// <summary>Pieces bonus time bursts at the end.</summary>
    public bool IsSpecial => m_ItemType >= ItemType.Line_X && m_ItemType <= ItemType.BonusCross;

    public virtual void Awake()
    {
        m_MatchMgr = MatchManager.Instance;
        m_UIMgr = UI_ThreeMatch.Instance;
        m_AbilityMgr = AbilityManager.Instance;
        m_Renderer = GetComponent<SpriteRenderer>();
    }

    protected virtual void OnDisable()
    {
        DG.Tweening.DOTween.Kill(transform);
    }

    public virtual void Init(Board board, ItemType type, ColorType color, int val = 0, bool copy = false)
    {
        m_MatchMgr = MatchManager.Instance;
        m_UIMgr = UI_ThreeMatch.Instance;
        m_AbilityMgr = AbilityManager.Instance;
        m_Board = board;
        m_ItemType = type;
        m_Value = val;
        m_IsBrust = false;
        m_BrustEffect = true;
        m_BrustSound = true;
        m_BrustArround = true;
        m_Conbinetype = ItemType.None;
        transform.position = board.transform.position;
        transform.localScale = Vector3.one;
        SetColor(color);
    }

    public void SetColor(ColorType color)
    {
        m_Color = color;
        SetSprite(color > ColorType.None && color < ColorType.Rnd ? (int)color - 1 : 0);
    }

    public virtual void SetSprite(int index)
    {
        if (m_Renderer != null && index < m_Sprites.Count)
            m_Renderer.sprite = m_Sprites[index];
    }

    public ColorType GetColorRandom()
    {
        List<ColorType> colors = MatchManager.Instance.m_AppearColor;
        return colors[UnityEngine.Random.Range(0, colors.Count)];
    }

    public void SetColorRandomOther()
    {
        List<ColorType> colors = MatchManager.Instance.m_AppearColor.FindAll(c => c != m_Color);
        if (colors.Count > 0)
            SetColor(colors[UnityEngine.Random.Range(0, colors.Count)]);
    }

    /// <summary>
    /// Marks the piece as bursting and reports it to the mission; the kind calls Complete.
    /// </summary>
    public virtual void Brust(Action Complete)
    {
        m_IsBrust = true;
        MissionApply();
    }

    /// <summary>
    /// Burst as one half of a combination with a piece of combinetype.
    /// </summary>
    public virtual void CombineBrust(ItemType combinetype, Action Complete)
    {
        m_Conbinetype = combinetype;
        m_IsBrust = true;
        MissionApply();
    }

    public virtual bool CheckCombine(ItemType combinetype)
    {
        return false;
    }

    public virtual void MissionApply()
    {
        MissionManager.Instance.MissionApply(gameObject, GetMissionType, GetMissionKind);
    }

    public void OnMouseDown()
    {
        if (!MatchManager.Instance.IsTouchable())
            return;
        Swap_A = this;
        Swap_B = null;
    }

    /// <summary>
    /// The drag reached this piece: a neighbour of the touched piece is swapped with it.
    /// </summary>
    public void OnMouseEnter()
    {
        if (Swap_A == null || Swap_A == this || SwitchingTouch || !MatchManager.Instance.IsTouchable())
            return;
        if (!Swap_A.m_Board.IsNeighbour(m_Board))
            return;
        Swap_B = this;
        MatchManager.Instance.Switching(Swap_A, Swap_B);
    }

    public virtual void OnMouseUp()
    {
        if (MatchManager.Instance.m_TouchState == TouchState.JellyMonDrop && JellyMon.m_BurstJellyMon != null && m_Board != null)
            JellyMon.JellyMonDrop(m_Board);
        if (!SwitchingTouch)
            Swap_A = null;
    }
}
