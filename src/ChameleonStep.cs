/// <summary>
/// The chameleon step of the regular game, with time for the colour change to be seen.
/// </summary>
public class ChameleonStep : ChameleonStep_Auto
{
    public ChameleonStep()
    {
        m_Delay = 0.3f;
    }
}
