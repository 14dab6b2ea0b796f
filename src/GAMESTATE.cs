/// <summary>
/// Four top-level game states, from Main at 0 through CarPort at 3.
/// </summary>
public enum GAMESTATE
{
    Main,
    WorldMap,
    ThreeMatch,
    CarPort,
}
