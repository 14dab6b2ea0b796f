/// <summary>
/// Saved result of one stage (stage numbers count from 1).
/// </summary>
public class StageSaveData
{
    public int StageIndex;
    public int BestStartCnt;
    public int BestScore;
    public int PlayCnt;
    public int ClearCnt;
    public int FailCnt;
}
