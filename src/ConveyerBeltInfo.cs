using UnityEngine;

/// <summary>
/// One conveyor cell: the side pieces come in and go out, its place in the chain, and the index of
/// the chain's first cell (WaropIndex), shared by every cell of the chain.
/// </summary>
public class ConveyerBeltInfo
{
    public ConveyerBeltType Type = ConveyerBeltType.Start;
    public ConveyerBeltDir Dir_In = ConveyerBeltDir.Left;
    public ConveyerBeltDir Dir_Out = ConveyerBeltDir.Right;
    public int WaropIndex = 0;

    /// <summary>
    /// The belt sprite is drawn coming in from the left; each side further round turns it a
    /// quarter clockwise.
    /// </summary>
    public Vector3 GetRotation()
    {
        return new Vector3(0f, 0f, (int)Dir_In * -90f);
    }
}
