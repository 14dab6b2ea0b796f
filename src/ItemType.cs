/// <summary>
/// Piece kinds; the numbers are the ones the tables and stage files store.
/// </summary>
public enum ItemType
{
    None = 0,
    Normal,
    Line_X,
    Line_Y,
    Line_C,
    Bomb,
    Rainbow,
    Butterfly,
    BonusBomb,
    BonusCross,
    Spiral,
    Donut,
    JellyBear,
    TimeBomb,
    Mystery,
    Chameleon,
    JellyMon,
    Ghost,
    Key,
    Misson_Food1,
    Misson_Food2,
    Misson_Food3,
    Misson_Food4,
    Misson_Food5,
    Misson_Food6,
}
