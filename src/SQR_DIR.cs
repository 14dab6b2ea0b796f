/// <summary>
/// NONE is 0, the four sides take 1 to 4, and the four corners take 5 to 8.
/// </summary>
public enum SQR_DIR
{
    NONE,
    TOP,
    BOTTOM,
    LEFT,
    RIGHT,
    TOPRIGHT,
    TOPLEFT,
    BOTTOMLEFT,
    BOTTOMRIGHT
}
