/*
 * Plain record of three integer fields and one AchievementType field.
 */
using UnityEngine;

public class GPGSAchivement
{
    public int index;
    public int point;
    public AchievementType type;
    public int value;
}
