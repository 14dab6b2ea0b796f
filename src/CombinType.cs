/// <summary>
/// None is -1, so the six combination kinds, Cross to RainbowCombin, take 0 to 5.
/// </summary>
public enum CombinType
{
    None = -1,
    Cross,
    BoubleCross,
    BigCross,
    CBigCross,
    BigBomb,
    RainbowCombin,
}
