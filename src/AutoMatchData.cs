/// <summary>
/// A swap the auto player found: swapping SwapA with SwapB makes a match.
/// </summary>
public class AutoMatchData
{
    public Item SwapA;
    public Item SwapB;
}
