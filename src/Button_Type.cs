/// <summary>
/// Three button colours, blue, green and red, numbered 0 to 2.
/// </summary>
public enum Button_Type
{
    BLUE,
    GREEN,
    RED,
}
