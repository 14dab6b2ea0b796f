/// <summary>
/// Numbering starts at 1, so Stele_2X1 is 1 and Stele_2X3 is 5.
/// </summary>
public enum SteleType
{
    Stele_2X1 = 1,
    Stele_1X2,
    Stele_2X2,
    Stele_3X2,
    Stele_2X3,
}
