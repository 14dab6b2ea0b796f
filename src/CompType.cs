public enum CompType
{
    /// <summary>
    /// Item is 0 and the default.
    /// </summary>
    Item,  //기본 아이템
    Panel, //판때기
    Drop, //생성 위치
    Etc,
}
