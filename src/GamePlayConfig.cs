/// <summary>
/// What the next match plays: the mode and, for a keyed start, the stage key.
/// </summary>
public static class GamePlayConfig
{
    public static GameMode GameMode = GameMode.Stage;
    public static string CrruntStageKey = "1";
}
