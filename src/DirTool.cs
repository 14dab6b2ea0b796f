using UnityEngine;

/// <summary>
/// Clockwise from Left, so adding 2 and wrapping at 4 gives the opposite side, as Left 0 becomes
/// Right 2.
/// </summary>
public enum ConveyerBeltDir
{
    Left,
    Top,
    Right,
    Bottom,
}
public enum ConveyerBeltType
{
    Start,
    Mid,
    End,
}

/// <summary>
/// Turns a conveyor side round the four sides in the enum's clockwise order.
/// </summary>
public static class DirTool
{
    public static ConveyerBeltDir Next(this ConveyerBeltDir dir)
    {
        return (ConveyerBeltDir)(((int)dir + 1) % 4);
    }

    public static ConveyerBeltDir Before(this ConveyerBeltDir dir)
    {
        return (ConveyerBeltDir)(((int)dir + 3) % 4);
    }
}
