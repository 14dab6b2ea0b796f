/// <summary>
/// What a burst piece reports to the mission: special pieces by kind, combinations and bears.
/// </summary>
public enum MissionKind
{
    Normal,
    Line,
    Cross,
    Bomb,
    Rainbow,
    Butterfly,
    Line_Line,
    Cross_Line,
    Cross_Cross,
    Bear,
}
