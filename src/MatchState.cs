/// <summary>
/// Six match states, from PrepareGame at 0 to GameFail at 5.
/// </summary>
public enum MatchState
{
    PrepareGame,
    Playing,
    Shuffling,
    BonusTime,
    GameClear,
    GameFail,
}
