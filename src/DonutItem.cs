using System;

/// <summary>
/// A donut piece: it does not match and is cleared by a burst next to it. m_Count follows the enabled
/// state, like KeyItem's, and limits how many ItemManager lets in.
/// </summary>
public class DonutItem : Item
{
    public static int m_Count = 0;

    public override void Brust(Action Complete)
    {
        base.Brust(Complete);
        if (m_BrustEffect)
            EffectManager.Instance.BrustEffet_NotPiece(m_Board.transform.position, m_Color);
        Complete();
    }

    private void OnEnable() => ++DonutItem.m_Count;

    protected override void OnDisable()
    {
        base.OnDisable();
        --DonutItem.m_Count;
    }
}
