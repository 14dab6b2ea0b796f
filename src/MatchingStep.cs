/// <summary>
/// Matching of the regular game: as auto play's, with time for the bursts and falls to be seen.
/// </summary>
public class MatchingStep : MatchingStep_Auto
{
    public MatchingStep()
    {
        m_Delay = 0.2f;
    }
}
