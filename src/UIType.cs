/// <summary>
/// Four UI kinds; WorldMap, CarPort and ThreeMatch reuse GAMESTATE names but have different
/// numbers.
/// </summary>
public enum UIType
{
    WorldMap,
    CarPort,
    ThreeMatch,
    Popup
}
