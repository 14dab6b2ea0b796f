public enum FailType
{
    /// <summary>
    /// None is 0, so a default FailType means no failure.
    /// </summary>
    None = 0,
    Limit_Move,      // 스텝 초과
    TimeBombOver,    // 시간폭탄 폭파
    ShufflingOver,   // 재배열폭탄 폭파
}
