/// <summary>
/// Holds a single member, Focus, which has the value 0.
/// </summary>
public enum EtcType
{
    Focus,
}
