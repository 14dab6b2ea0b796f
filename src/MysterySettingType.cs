public enum MysterySettingType
{
    /// <summary>
    /// Mystery_Last_Test is 9, one past Mystery_Bear.
    /// </summary>
    Mystery_Basic,   //기본
    Mystery_Easy,    //쉬움
    Mystery_Normal, //보통
    Mystery_Hard,    //어려움
    Mystery_Candy,   //캔디팡
    Mystery_Special, //특수효과
    Mystery_Icecream, //아이스크림
    Mystery_IceCreamCreator, //아이스크림 생성기
    Mystery_Bear,   //젤리곰
    Mystery_Last_Test
}
