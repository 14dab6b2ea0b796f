/// <summary>
/// Holds the target market as a compile-time constant, here Google, chosen from MarKet.
/// </summary>
public static class Const_AppInfo
{
    // 구글, 원스토어 일단 이렇게!
    public const MarKet APP_MarKet = MarKet.Google;
}

public enum ABTestType
{
    A,
    B,
}

public enum MarKet
{
    Google,
    OneStore,
    CultureLand,
    Global,
    Cacao,
    Pcmo,
}
