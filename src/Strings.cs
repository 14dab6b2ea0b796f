/// <summary>
/// Auto_SQR_DIR matches SQR_DIR member for member, and TokenType lists three token kinds.
/// </summary>
public enum Auto_SQR_DIR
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

public enum TokenType
{
    Comma,
    Quote,
    Value,
}
