/// <summary>
/// Four timing values: None at 0, then Up, Down and Any.
/// </summary>
public enum EffectTiming
{
    None,
    Up,
    Down,
    Any,
}
