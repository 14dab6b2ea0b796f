/// <summary>
/// Search axes: ALL is 0, HORIZONTAL is 1 and VERTICAL is 2.
/// </summary>
public enum FIND_DIR
{
    ALL, HORIZONTAL, VERTICAL
}
