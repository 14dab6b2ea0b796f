public enum MissionType
{
    /// <summary>
    /// OrderN is 0 and the default.
    /// </summary>
    OrderN,  //n모드
    OrderS,  //s모드
    Wafer,   //웨이퍼
    Food,    //식빵
    Bear,    //젤리곰
    IceCream,//아이스크림
    Jam,     //딸기잼
    Stele,   //석판
}
