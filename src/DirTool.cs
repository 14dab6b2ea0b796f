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
