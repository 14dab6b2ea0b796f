/// <summary>
/// U, D, L and R take 0 to 3, and List takes 4.
/// </summary>
public enum DROP_DIR
{
    U, D, L, R, List
}
