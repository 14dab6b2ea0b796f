/*
 * Keeps the player's gold, progress, flags, item counts, upgrade levels and per-stage results, and
 * moves them to and from local storage. Each scalar value and each item count goes through
 * SecurityPlayerPrefs under its own key, while the per-stage results are packed into one string in
 * plain PlayerPrefs by SaveStageData. MyStar is never stored: StarCount rebuilds it from the best
 * stars after a load and after each clear. SSD_GetData creates missing stage entries, so
 * SSD_SetClear and the callers that count plays and fails all write to the same m_ListSSD.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The player's saved data. Public fields so the whole object goes to and from JSON for the cloud
/// save; on the device each value is kept in SecurityPlayerPrefs under its own key.
/// </summary>
public class GameData
{
    public int MyGold;
    public int MyStar;
    public int CurrentPart;
    public int CurrentStage;
    public bool GamePlayFirst = true;
    public bool LoginChk;
    public bool AdsFreeChk;
    public int AdsFreeDisplayCnt;
    public int FreeRewardnowindex;
    public int NowMissionLevel;
    public bool RateRecodeChk;
    /// <summary>
    /// One slot per item kind, with indexes 0 to ItemKinds-1, each saved under the keys "MyItem0"
    /// to "MyItem7".
    /// </summary>
    public int[] MyItemCnt = new int[ItemKinds];
    public int AddMoveLevel;
    public int AddGoldLevel;
    public int AddScoreLevel;
    public List<StageSaveData> m_ListSSD = new List<StageSaveData>();

    public const int ItemKinds = 8;

    /// <summary>
    /// Reads every value back from SecurityPlayerPrefs, which the game writes as values change; the
    /// per-stage results only when loadStageData.
    /// </summary>
    public void LoadData_PlayerPrefs(bool loadStageData)
    {
        MyGold = SecurityPlayerPrefs.GetInt("MyGold", 0);
        // Load and save both use the key "CurrenPart", so the two must stay matched.
        CurrentPart = SecurityPlayerPrefs.GetInt("CurrenPart", 0);
        CurrentStage = SecurityPlayerPrefs.GetInt("CurrentStage", 0);
        GamePlayFirst = SecurityPlayerPrefs.GetBool("GamePlayFirst", true);
        LoginChk = SecurityPlayerPrefs.GetInt("Login", 0) == 1;
        AdsFreeChk = SecurityPlayerPrefs.GetBool("AdsFree", false);
        AdsFreeDisplayCnt = SecurityPlayerPrefs.GetInt("AdsFreeDisplayCnt", 0);
        FreeRewardnowindex = SecurityPlayerPrefs.GetInt("FreeRewardnowindex", 0);
        NowMissionLevel = SecurityPlayerPrefs.GetInt("nowmissionlevel", 0);
        RateRecodeChk = SecurityPlayerPrefs.GetBool("raterecodechk", false);
        for (int i = 0; i < MyItemCnt.Length; i++)
            MyItemCnt[i] = SecurityPlayerPrefs.GetInt("MyItem" + i, 0);
        AddMoveLevel = SecurityPlayerPrefs.GetInt("AddMoveLevel", 0);
        AddGoldLevel = SecurityPlayerPrefs.GetInt("AddGoldLevel", 0);
        AddScoreLevel = SecurityPlayerPrefs.GetInt("AddScoreLevel", 0);

        // When loadStageData is false, m_ListSSD keeps whatever it already holds, and StarCount
        // below still totals it.
        if (loadStageData)
        {
            // One "stage:best:score:play:clear:fail" entry per played stage, separated by ';'.
            m_ListSSD.Clear();
            // An empty store and the trailing ';' each give an empty row with fewer than six
            // parts, which is skipped. A non-numeric part makes int.Parse throw and ends the load.
            foreach (string row in PlayerPrefs.GetString("StageSaveData", string.Empty).Split(';'))
            {
                string[] v = row.Split(':');
                if (v.Length < 6) continue;
                m_ListSSD.Add(new StageSaveData { StageIndex = int.Parse(v[0]), BestStartCnt = int.Parse(v[1]), BestScore = int.Parse(v[2]),
                    PlayCnt = int.Parse(v[3]), ClearCnt = int.Parse(v[4]), FailCnt = int.Parse(v[5]) });
            }
        }
        // Stars are rebuilt from the loaded best counts, for example stage bests of 3 and 2 give
        // MyStar 5.
        StarCount();
    }

    public void SaveData_PlayerPrefs()
    {
        SecurityPlayerPrefs.SetInt("MyGold", MyGold);
        SecurityPlayerPrefs.SetInt("CurrenPart", CurrentPart);
        SecurityPlayerPrefs.SetInt("CurrentStage", CurrentStage);
        SecurityPlayerPrefs.SetBool("GamePlayFirst", GamePlayFirst);
        SecurityPlayerPrefs.SetInt("Login", LoginChk ? 1 : 0);
        SecurityPlayerPrefs.SetBool("AdsFree", AdsFreeChk);
        SecurityPlayerPrefs.SetInt("AdsFreeDisplayCnt", AdsFreeDisplayCnt);
        SecurityPlayerPrefs.SetInt("FreeRewardnowindex", FreeRewardnowindex);
        SecurityPlayerPrefs.SetInt("nowmissionlevel", NowMissionLevel);
        SecurityPlayerPrefs.SetBool("raterecodechk", RateRecodeChk);
        for (int i = 0; i < MyItemCnt.Length; i++)
            SecurityPlayerPrefs.SetInt("MyItem" + i, MyItemCnt[i]);
        SecurityPlayerPrefs.SetInt("AddMoveLevel", AddMoveLevel);
        SecurityPlayerPrefs.SetInt("AddGoldLevel", AddGoldLevel);
        SecurityPlayerPrefs.SetInt("AddScoreLevel", AddScoreLevel);
        SaveStageData();
        SecurityPlayerPrefs.Save();
    }

    public void SaveStageData()
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        foreach (StageSaveData d in m_ListSSD)
            sb.Append(d.StageIndex).Append(':').Append(d.BestStartCnt).Append(':').Append(d.BestScore).Append(':')
              .Append(d.PlayCnt).Append(':').Append(d.ClearCnt).Append(':').Append(d.FailCnt).Append(';');
        // This uses plain PlayerPrefs, matching the read in LoadData_PlayerPrefs. Two stages give,
        // for example, "1:3:1200:2:1:1;2:0:0:1:0:1;".
        PlayerPrefs.SetString("StageSaveData", sb.ToString());
        SecurityPlayerPrefs.Save();
    }

    /// <summary>
    /// The stage's saved result; a stage never played gets a new empty entry.
    /// </summary>
    public StageSaveData SSD_GetData(int stageIndex)
    {
        StageSaveData datum = m_ListSSD.Find(r => r.StageIndex == stageIndex);
        if (datum == null)
        {
            datum = new StageSaveData { StageIndex = stageIndex };
            // The new entry stays in the list, so even a lookup adds the stage to the next save.
            // GetBestStarCount uses Find alone and adds nothing.
            m_ListSSD.Add(datum);
        }
        return datum;
    }

    public int GetBestStarCount(int stage)
    {
        StageSaveData datum = m_ListSSD.Find(r => r.StageIndex == stage);
        return datum == null ? 0 : datum.BestStartCnt;
    }

    /// <summary>
    /// Records a cleared stage: best stars and score, the clear count, the star total. The first
    /// clear of any stage ends the first play.
    /// </summary>
    public void SSD_SetClear(int stage, int star, int score)
    {
        StageSaveData datum = SSD_GetData(stage);
        // The count rises before anything else, so GameResultPop sees ClearCnt == 1 on a stage's
        // first clear.
        datum.ClearCnt++;
        // Bests only rise. A best of 2 stays 2 after a one-star clear.
        if (star > datum.BestStartCnt) datum.BestStartCnt = star;
        if (score > datum.BestScore) datum.BestScore = score;
        GamePlayFirst = false;
        // This runs after the best update, so MyStar includes the new stars before they are
        // reported.
        StarCount();
        SecurityPlayerPrefs.SetBool("GamePlayFirst", GamePlayFirst);
        // Only the stage list and GamePlayFirst are written here. Gold and other values are saved
        // by their own callers.
        SaveStageData();
    }

    public void StarCount()
    {
        MyStar = 0;
        foreach (StageSaveData d in m_ListSSD)
            MyStar += d.BestStartCnt;
    }
}
