/// <summary>
/// Five collection kinds numbered 0 to 4, from AddMove to Gold.
/// </summary>
public enum eCollectionType
{
    AddMove,
    AddGold,
    AddScore,
    Panel,
    Gold,
}
