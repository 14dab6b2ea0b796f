/// <summary>
/// The turns are over (mission met): bonus time and the clear run from MatchManager's coroutines,
/// which wait for matching to come back to this step.
/// </summary>
public class ClearStep : BaseStep
{
}
