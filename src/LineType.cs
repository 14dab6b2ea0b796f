/// <summary>
/// Two straight line kinds, then two crossing kinds named CrossLT and CrossRT.
/// </summary>
public enum LineType
{
    LineX,
    LineY,
    CrossLT,
    CrossRT,
}
