using System;
using TMPro;

/// <summary>
/// A coloured piece that counts down once per move (TimeBombStep); its number is on a child
/// TextMeshPro. At zero the stage fails with FailType.TimeBombOver.
/// </summary>
public class TimeBombItem : Item
{
    public static int m_Count = 0;

    public TextMeshPro m_CountText;

    public override void Init(Board board, ItemType type, ColorType color, int val = 0, bool copy = false)
    {
        base.Init(board, type, color, val > 0 ? val : MatchManager.Instance.m_CSD.TimeBomb_Count, copy);
        ShowCount();
    }

    /// <summary>
    /// One move went by; true when the bomb reached zero.
    /// </summary>
    public bool CountDown()
    {
        if (m_Value > 0)
            m_Value--;
        ShowCount();
        return m_Value <= 0;
    }

    private void ShowCount()
    {
        m_CountText.text = m_Value.ToString();
    }

    public override void Brust(Action Complete)
    {
        base.Brust(Complete);
        if (m_BrustEffect)
            EffectManager.Instance.BrustEffect(m_Board.transform.position, m_Color);
        Complete();
    }

    private void OnEnable() => ++TimeBombItem.m_Count;

    protected override void OnDisable()
    {
        base.OnDisable();
        --TimeBombItem.m_Count;
    }
}
