/// <summary>
/// Names five achievement categories, numbered 0 to 4 in order.
/// </summary>
public enum AchievementType
{
    Stage,
    Star,
    Combo,
    Score,
    LevelupCollection,
}
