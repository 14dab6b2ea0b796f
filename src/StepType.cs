public enum StepType
{
    /// <summary>
    /// 기본 상태입니다. 사용자 입력을 기다립니다.
    /// </summary>
    Wait,
    /// <summary>
    /// 재배열 중
    /// </summary>
    Shuffling,
    /// <summary>
    /// 재배열 완료
    /// </summary>
    Matching,
    /// <summary>
    /// Wait is 0, so a default StepType is the idle waiting state.
    /// </summary>
    TimeBomb,
    IceCream,
    ConveyerBelt,
    Chameleon,
    MagicColor,
    BearJump,
    BearSpawn,
    Mission,
    /// <summary>
    /// 게임 종료, 클리어 원더풀
    /// </summary>
    Clear,
    /// <summary>
    /// 게임 오버
    /// </summary>
    Fail,
    /// <summary>
    /// Waiting for a touch that may swap; ACTION is the same state as the back key reads it.
    /// </summary>
    Move,
    ACTION = Move,
}
