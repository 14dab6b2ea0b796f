/// <summary>
/// The bear spawn of the regular game, with time for the bear's arrival to be seen.
/// </summary>
public class BearSpawnStep : BearSpawnStep_Auto
{
    public BearSpawnStep()
    {
        m_Delay = 0.3f;
    }
}
