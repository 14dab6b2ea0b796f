/// <summary>
/// Piece colours count from 1 (sprite lists are indexed with colour - 1). None and NONE are the
/// same "no colour" value; Rnd asks for a random colour when a stage is built.
/// </summary>
public enum ColorType
{
    None = 0,
    NONE = None,
    RED = 1,
    YELLOW,
    GREEN,
    BLUE,
    PURPLE,
    ORANGE,
    Rnd,
}
