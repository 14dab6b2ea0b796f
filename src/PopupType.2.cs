/// <summary>
/// Each popup keeps an explicit, non-consecutive number: Mission 6, Pause 17, GameResult 18,
/// FreeRewardPop 34.
/// </summary>
public enum PopupType
{
    Mission = 6,
    Pause = 17,
    GameResult = 18,
    FreeRewardPop = 34,
}
