/// <summary>
/// The bear jump of the regular game, with time for the jump to be seen.
/// </summary>
public class BearJumpStep : BearJumpStep_Auto
{
    public BearJumpStep()
    {
        m_Delay = 0.3f;
    }
}
