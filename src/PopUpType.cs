/// <summary>
/// Two values: parents at 0 and child at 1.
/// </summary>
public enum PopUpType
{
    parents,
    child
}
