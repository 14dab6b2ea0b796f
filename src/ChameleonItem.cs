using System;

/// <summary>
/// A coloured piece that takes another colour every turn (ChameleonStep_Auto).
/// </summary>
public class ChameleonItem : Item
{
    public static int m_Count = 0;

    public override void Brust(Action Complete)
    {
        base.Brust(Complete);
        if (m_BrustEffect)
            EffectManager.Instance.BrustEffect(m_Board.transform.position, m_Color);
        Complete();
    }

    private void OnEnable() => ++ChameleonItem.m_Count;

    protected override void OnDisable()
    {
        base.OnDisable();
        --ChameleonItem.m_Count;
    }
}
