using UnityEngine;

/// <summary>
/// Per-stage tally of repeated auto plays; MinScore stays 0 until a first clear sets it.
/// </summary>
public class AutoPlayResultData  
{
    public int Stage;
    // Plays so far plus one, as MatchManager_Auto's loop checks read it.
    public int TotalCount = 1;
    public int Success;
    public int Failure;
    public float SuccessRate;

    public int MaxScore;
    public int MinScore;
    public int TotalScore;
    public float AverageScore;

    public int TotalStar;
    public float AverageStar;

    public float PlayTimeTotal;
}
