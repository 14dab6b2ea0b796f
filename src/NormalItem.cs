using System;

/// <summary>
/// A plain coloured piece (also the look of mission foods and ghosts, which do not match).
/// </summary>
public class NormalItem : Item
{
    public override void Brust(Action Complete)
    {
        base.Brust(Complete);
        if (m_BrustEffect)
            EffectManager.Instance.BrustEffect(m_Board.transform.position, m_Color);
        Complete();
    }
}
