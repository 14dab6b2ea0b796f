/// <summary>
/// Plain record of seven public integer fields with no logic.
/// </summary>
public class FoodTruckinfo
{
    public int index;
    public int grade;
    public int openlevel;
    public int moveplus;
    public int scoreplus;
    public int goldplus;
    public int bonusplus;
}
