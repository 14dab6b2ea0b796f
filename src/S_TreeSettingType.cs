public enum S_TreeSettingType
{
    Basic,   //기본
    Easy,    //쉬움
    Normal,  //보통
    Hard,    //어려움
    /// <summary>
    /// Last_Test is 4, one past Hard.
    /// </summary>
    Last_Test
}
