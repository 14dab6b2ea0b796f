using UnityEngine;
using System.Collections;

/// <summary>
/// Holds the save data and the world data, switches the screens, starts the game scene (tables,
/// timers, sign-in, ads) and starts stages.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager Instance;

    public GameData m_GameData;
    public WorldData m_WorldData;
    public UI_Base m_CrruntUI;

    public UI_Main m_UIMain;
    public UI_WorldMap m_UIWorldMap;
    public UI_ThreeMatch m_UIThreeMatch;
    public UI_CarPort m_UICarPort;

    public Camera UICamera;
    public Camera WorldCamera;
    public Camera MatchCamera;

    public bool m_isTouch = true;
    public bool newstageclear;
    public bool playquitchk;
    public bool playstatechk;
    public bool gameresultchk;
    public bool freemovechk;
    public bool OnResumechk;
    public bool m_startCarport;

    public bool m_Achivementloginchk;
    public bool m_LeadBoardloginchk;

    public bool m_ratechk;
    public bool m_ratepopchk;
    public bool m_specialPopchk;
    public bool m_specialmissionchk;
    public bool m_specialmissionstart;
    public bool m_coupongoldechk;
    public int m_coupongold;
    public bool m_adsRewardchk;
    public bool m_randombestgrade;
    public int m_randomGrade;

    // Full-screen ads: one on return to the app and one after a result, each at most once per delay.
    public int m_fulladdisplaycnt;
    public bool m_add_displaychk;
    public bool m_gameresult_add_displaychk;
    public bool m_addfreedisplaychk;
    public float m_ResumeAdsDelay = 120f;
    public float m_ResultAdsDelay = 60f;
    Coroutine m_ResumeAdsTimer;
    Coroutine m_ResultAdsTimer;

    void Awake()
    {
        Instance = this;
        // The saved language; a first run takes the device's, or English when there is no text for it.
        int language = SecurityPlayerPrefs.GetInt("CurrenLanguage", -1);
        TableDataManager.currentLanguage = language == -1 ? TableDataManager.Language.EN : (TableDataManager.Language)language;
        if (language == -1)
            Singleton<TableDataManager>.Instance.LocalTextSetting(Native_Brige.GetLanguage());
        m_GameData = new GameData();
        m_GameData.LoadData_PlayerPrefs(true);
        m_specialPopchk = SecurityPlayerPrefs.GetBool("SpecialPopchk", false);
        m_WorldData = new WorldData();
        m_WorldData.Load();
    }

    void Start()
    {
        SetGameState(GAMESTATE.Main);
        StartCoroutine(Co_GameLoading());
    }

    /// <summary>
    /// The title screen's loading: each step fills one sixth of UI_Main's bar, then Play follows.
    /// </summary>
    IEnumerator Co_GameLoading()
    {
        UI_Main.Instance.ProgressLoading();
        yield return new WaitForSeconds(0.2f);

        TableLoadManager.instans.Init();
        yield return null;
        UI_Main.Instance.ProgressState();
        yield return new WaitForSeconds(0.2f);

        AdMob_Manager.Instance.Init();
        InAppPurchaser.Instance.Init();
        UI_Main.Instance.ProgressState();
        yield return new WaitForSeconds(0.2f);

        GPGS_Manager.Instance.InitializeGPGS();
        if (m_GameData.LoginChk)
            GPGS_Manager.Instance.LoginGPGS(false);
        UI_Main.Instance.ProgressState();
        yield return new WaitForSeconds(0.2f);

        Singleton<TableDataManager>.Instance.Load_FreeCoinReward();
        Singleton<TimeManager>.Instance.Init();
        UI_Main.Instance.ProgressState();
        yield return new WaitForSeconds(0.2f);

        GameSetting();
        ResumeAdsTimechk();
        GameResultAddChk();
        UI_Main.Instance.ProgressState();
        yield return new WaitForSeconds(0.2f);

        StageItemManager.Instance.Init();
        UI_Main.Instance.ProgressState();
        yield return new WaitForSeconds(0.5f);

        UI_Main.Instance.ProgressLoadingEnd();
    }

    /// <summary>
    /// Applies the loaded save data: the banner and the ad-free offer follow AdsFreeChk.
    /// </summary>
    public void GameSetting()
    {
        m_addfreedisplaychk = !m_GameData.AdsFreeChk && Singleton<TimeManager>.Instance.AddFreeCheck();
        if (m_GameData.AdsFreeChk)
            AdMob_Manager.Instance.AdMob_Banner_Destory();
        else
            AdMob_Manager.Instance.AdMob_Banner_Show();
    }

    /// <summary>
    /// Ends the current screen, hides every other one, then shows and starts the screen of state.
    /// </summary>
    public void SetGameState(GAMESTATE state)
    {
        UI_Base[] screens = { m_UIMain, m_UIWorldMap, m_UIThreeMatch, m_UICarPort };
        if (m_CrruntUI != null)
            m_CrruntUI.EndUI();
        for (int i = 0; i < screens.Length; i++)
        {
            if (i != (int)state && screens[i] != null)
                screens[i].gameObject.SetActive(false);
        }
        m_CrruntUI = screens[(int)state];
        m_CrruntUI.m_GameState = state;
        m_CrruntUI.gameObject.SetActive(true);
        m_CrruntUI.StartUI();
        FirebaseManager.Instance.LogScreen(state.ToString());
    }

    /// <summary>
    /// Starts a stage (numbers count from 1) on the match board.
    /// </summary>
    public void GameStart(int stage, int mode = 0)
    {
        GamePlayConfig.CrruntStageKey = stage.ToString();
        StageSaveData datum = m_GameData.SSD_GetData(stage);
        datum.PlayCnt++;
        m_GameData.SaveStageData();
        playstatechk = true;
        gameresultchk = false;

        FirebaseManager.Instance.LogEvent_Begin(stage);
        FirebaseManager.Instance.LogEvent_Play(stage, datum.PlayCnt);
        FirebaseManager.Instance.LogScreen("Stage", stage);

        MatchManager.Instance.StartGame(stage, mode);
    }

    /// <summary>
    /// The match board reports a cleared stage: its stars and score are saved, and a clear of the
    /// current stage, also when it already has stars, makes the map walk on (newstageclear, rewardstar).
    /// The moves left are logged by the board itself when its bonus time starts.
    /// </summary>
    public void StageClear(int stage, int star, int score, int remainMove)
    {
        bool first = stage == StageItemManager.Instance.TotalnowStage + 1;
        m_GameData.SSD_SetClear(stage, star, score);
        StageSaveData datum = m_GameData.SSD_GetData(stage);
        newstageclear = first;
        StageItemManager.Instance.rewardstar = star;
        playstatechk = false;
        gameresultchk = true;

        FirebaseManager.Instance.LogEvent_Clear(stage, datum.ClearCnt, datum.PlayCnt);
        FirebaseManager.Instance.LogEvent_Score(stage, score);
        FirebaseManager.Instance.LogEvent_Star(stage, star);
        FirebaseManager.Instance.LogEvent_NewUser(stage, datum.ClearCnt);

        AchievementChk(AchievementType.Stage, stage);
        AchievementChk(AchievementType.Star, m_GameData.MyStar);
        AchievementChk(AchievementType.Score, score);
        GPGS_Manager.Instance.ReportScore(GPGSIds.leaderboard_high_score, score);
        GPGS_Manager.Instance.ReportScore(GPGSIds.leaderboard_star_collect, m_GameData.MyStar);
        GPGS_Manager.Instance.ReportScore(GPGSIds.leaderboard_best_stage, stage);
    }

    public void StageFail(int stage)
    {
        StageSaveData datum = m_GameData.SSD_GetData(stage);
        datum.FailCnt++;
        m_GameData.SaveStageData();
        playstatechk = false;
        gameresultchk = true;
        FirebaseManager.Instance.LogEvent_Fail(stage, datum.FailCnt, datum.PlayCnt);
    }

    /// <summary>
    /// Reports, once signed in, every 9_gpgs achievement of that type whose value is reached. The
    /// table's index picks the id in GPGSIds' order.
    /// </summary>
    public void AchievementChk(AchievementType type, int value)
    {
        if (!Social.localUser.authenticated)
            return;
        TableDataManager table = Singleton<TableDataManager>.Instance;
        foreach (GPGSAchivement row in table.m_achivement)
        {
            if (row.type == type && value >= row.value && row.index < AchievementIds.Length)
                GPGS_Manager.Instance.ReportProgress(AchievementIds[row.index]);
        }
    }

    static readonly string[] AchievementIds = {
        GPGSIds.achievement_2, GPGSIds.achievement_3, GPGSIds.achievement_4, GPGSIds.achievement_5,
        GPGSIds.achievement__20, GPGSIds.achievement__30, GPGSIds.achievement__50,
        GPGSIds.achievement_5000, GPGSIds.achievement_10000, GPGSIds.achievement_6, GPGSIds.achievement_7,
        GPGSIds.achievement__100, GPGSIds.achievement__200,
    };

    /// <summary>
    /// The return-to-app ad is allowed again m_ResumeAdsDelay seconds from now.
    /// </summary>
    public void ResumeAdsTimechk()
    {
        m_add_displaychk = false;
        if (m_ResumeAdsTimer != null)
            StopCoroutine(m_ResumeAdsTimer);
        m_ResumeAdsTimer = StartCoroutine(Co_AdsTimer(m_ResumeAdsDelay, true));
    }

    /// <summary>
    /// The after-result ad is allowed again m_ResultAdsDelay seconds from now.
    /// </summary>
    public void GameResultAddChk()
    {
        m_gameresult_add_displaychk = false;
        if (m_ResultAdsTimer != null)
            StopCoroutine(m_ResultAdsTimer);
        m_ResultAdsTimer = StartCoroutine(Co_AdsTimer(m_ResultAdsDelay, false));
    }

    IEnumerator Co_AdsTimer(float delay, bool resume)
    {
        yield return new WaitForSecondsRealtime(delay);
        if (resume)
            m_add_displaychk = true;
        else
            m_gameresult_add_displaychk = true;
    }

    void OnApplicationPause(bool pause)
    {
        if (pause)
            SecurityPlayerPrefs.Save();
        else if (Popup_Manager.INSTANCE != null)
            Popup_Manager.INSTANCE.OnResumePauseChk();
    }

    void OnApplicationQuit()
    {
        SecurityPlayerPrefs.Save();
    }
}
