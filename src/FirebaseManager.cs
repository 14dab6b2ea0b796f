/*
 * Sends game analytics through a GoogleAnalyticsV4 component. Each LogEvent_ method builds a
 * category, action, label and value and passes them to the private LogEvent, which forwards them
 * to googleAnalytics.LogEvent. Most categories come from GetCategoryStage, which turns a stage
 * number into a zero-padded "Stage_" name. Awake reads the stored "LogScreen" flag and
 * OnApplicationQuit sets it to 1, so screens without a stage are logged only in sessions that
 * began before that flag was stored. Start assigns the A/B group once, from the device UUID.
 */
using System.Runtime.InteropServices;

using UnityEngine;


using UI;
using StageSelectMapDefine;

public class FirebaseManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake only while empty, so the first instance to wake stays the shared one.
    /// </summary>
    public static FirebaseManager Instance;
    /// <summary>
    /// Must be assigned before any log call, because LogEvent and LogScreen call it directly.
    /// </summary>
    public GoogleAnalyticsV4 googleAnalytics;

    /// <summary>
    /// Copy of the stored LogScreen flag, taken in Awake: 0 allows stage-less screen logs and 1
    /// suppresses them. It is not updated when OnApplicationQuit stores 1, so the running session
    /// keeps the value it started with.
    /// </summary>
    private int isLogScreen;
    /// <summary>
    /// A/B group chosen by SetType during Start.
    /// </summary>
    public ABTestType TestType;

    private const string Action_CashItem = "CashItem";

    void Awake()
    {
        if (Instance == null)
            Instance = this;

        isLogScreen = SecurityPlayerPrefs.GetInt("LogScreen", 0);
    }

    void Start()
    {
        SetType();
    }

    void OnApplicationQuit()
    {
        // Stores 1 only on a quit that still sees 0, so every later launch reads 1 in Awake.
        if (isLogScreen == 0)
            SecurityPlayerPrefs.SetInt("LogScreen", 1);
    }

    public string GetCategoryStage(int stage)
    {
        string category = "Stage_";

        // Pads the stage to five digits: 7 becomes "Stage_00007", 123 becomes "Stage_00123", and
        // 12345 or more is appended with no padding.
        if (stage >= 10000)
            category += stage.ToString();
        else if (stage >= 1000)
            category += "0" + stage.ToString();
        else if (stage >= 100)
            category += "00" + stage.ToString();
        else if (stage >= 10)
            category += "000" + stage.ToString();
        else
            category += "0000" + stage.ToString();

        return category;
    }

    public void SetType()
    {
        string uuid = Native_Brige.GetUUID();
        // Indexing a string gives a char, so lastNumber is the character code of the UUID's last
        // character, not its digit value. For digits the parity still matches, because '0' is code
        // 48: '3' (51) gives B and '8' (56) gives A. An empty UUID throws here.
        int lastNumber = uuid[uuid.Length - 1];

        if (lastNumber % 2 == 0)
            TestType = ABTestType.A;
        else
            TestType = ABTestType.B;
    }

    #region NewUser
    public void LogEvent_NewUser(int stage, int clearcnt)
    {
        if (GameManager.Instance.m_GameData.GamePlayFirst)
        {
            if (clearcnt == 1)
            {
            }
        }
    }
    #endregion
    #region Loading 시간
    public void LogEvent_LoadingTime(long time)
    {
        // Uses the fixed category "Info" instead of a stage category, and sends the time unchanged
        // as the value.
        LogEvent("Info", "LoadingTime", "LoadingTime", time);
    }
    #endregion
    #region Begin
    public void LogEvent_Begin(int stage)
    {
        string evnetCategory = GetCategoryStage(stage);
        string eventAction = "Begin";
        string eventLabel = "stage";
        int value = 1;

        LogEvent(evnetCategory, eventAction, eventLabel, value);
    }
    #endregion
    #region Play 횟수
    public void LogEvent_Play(int stage, int playcnt)
    {
        string evnetCategory = GetCategoryStage(stage);
        string eventAction = "Play";
        string eventLabel = "PlayCount_" + playcnt.ToString();
        // The value is 1 for a first play and 2 for any repeat, so the exact count travels only in
        // the label.
        int value = (playcnt == 1 ? 1 : 2);

        LogEvent(evnetCategory, eventAction, eventLabel, value);
    }
    #endregion
    #region Clear
    public void LogEvent_Clear(int stage, int clearcnt, int playcnt)
    {
        string evnetCategory = GetCategoryStage(stage);
        string eventAction = "Clear";
        string eventLabel = "ClearCount_" + clearcnt.ToString();
        // Integer percentage of plays that ended in a clear: 1 clear over 3 plays gives 33. A
        // playcnt of 0 throws DivideByZeroException.
        int value = (clearcnt * 100) / playcnt;

        LogEvent(evnetCategory, eventAction, eventLabel, value);
    }
    #endregion
    #region 실패
    public void LogEvent_Fail(int stage, int failcnt, int playcnt)
    {
        string evnetCategory = GetCategoryStage(stage);
        string eventAction = "Fail";
        string eventLabel = "FailCount_" + failcnt.ToString();
        // Same integer percentage as Clear, but for failures: 2 fails over 5 plays gives 40.
        // playcnt must not be 0.
        int value = (failcnt * 100) / playcnt;

        LogEvent(evnetCategory, eventAction, eventLabel, value);
    }
    #endregion

    #region Score
    public void LogEvent_Score(int stage, int score)
    {
        string evnetCategory = GetCategoryStage(stage);
        string eventAction = "Score";
        string eventLabel = "StageScore";
        int value = score;

        LogEvent(evnetCategory, eventAction, eventLabel, value);
    }
    #endregion

    #region 별갯수
    public void LogEvent_Star(int stage, int starcnt)
    {
        string evnetCategory = GetCategoryStage(stage);
        string eventAction = "Star";
        string eventLabel = "StarCount";
        int value = starcnt;

        LogEvent(evnetCategory, eventAction, eventLabel, value);
    }
    #endregion

    #region 남은 이동
    public void LogEvent_RemainMove(int stage, int movecnt)
    {
        string evnetCategory = GetCategoryStage(stage);
        string eventAction = "Move";
        string eventLabel = "MoveRemain";
        int value = movecnt;

        LogEvent(evnetCategory, eventAction, eventLabel, value);
    }
    #endregion

    #region 클리어시 아이템 사용
    public void LogEvent_CashItem_UseClear(int stage)
    {
        string evnetCategory = GetCategoryStage(stage);
        string eventAction = Action_CashItem;
        string eventLabel = "CashItem_UseClear";

        // The action is the shared CashItem constant and the value is always 1, so each call
        // counts one event for the stage.
        LogEvent(evnetCategory, Action_CashItem, eventLabel, 1);
    }
    #endregion

    #region 클리어하지 못할시 아이템 사용
    public void LogEvent_CashItem_NotUseClear(int stage)
    {
        string evnetCategory = GetCategoryStage(stage);
        string eventAction = Action_CashItem;
        string eventLabel = "CashItem_NotUseClear";

        LogEvent(evnetCategory, Action_CashItem, eventLabel, 1);
    }
    #endregion

    #region 캐쉬아이템(H,B,L) 사용갯수
    public void LogEvent_CashItem_H(int stage, int usecnt)
    {
        string evnetCategory = GetCategoryStage(stage);
        string eventAction = Action_CashItem;
        string eventLabel = "CashItem_H";
        int value = usecnt;

        LogEvent(evnetCategory, Action_CashItem, eventLabel, value);
    }

    public void LogEvent_CashItem_B(int stage, int usecnt)
    {
        string evnetCategory = GetCategoryStage(stage);
        string eventAction = Action_CashItem;
        string eventLabel = "CashItem_B";
        int value = usecnt;

        LogEvent(evnetCategory, Action_CashItem, eventLabel, value);
    }
    public void LogEvent_CashItem_L(int stage, int usecnt)
    {
        string evnetCategory = GetCategoryStage(stage);
        string eventAction = "CashItem_L";
        int value = usecnt;

        // The local named eventAction goes into the label slot, so these events match the H and B
        // methods: action "CashItem", label "CashItem_L".
        LogEvent(evnetCategory, Action_CashItem, eventAction, value);
    }
    #endregion

    #region 랜덤박스 사용종류
    public void LogEvent_CashItem_RandomBox(int stage, int kind)
    {
        string evnetCategory = GetCategoryStage(stage);
        string eventAction = "RandomBox";
        string eventLabel = "RandomBox_" + kind.ToString();

        // Puts the kind in the label, so kind 2 gives "RandomBox_2"; the value is always 1.
        LogEvent(evnetCategory, eventAction, eventLabel, 1);
    }
    #endregion

    #region 이어서하기(Count) 사용
    public void LogEvent_Continue(int stage, int usecnt)
    {
        string evnetCategory = GetCategoryStage(stage);
        string eventAction = "Continue";
        string eventLabel = "CountineCount";
        int value = usecnt;

        LogEvent(evnetCategory, eventAction, eventLabel, value);
    }
    #endregion

    #region 광고위치
    public void LogEvent_AdLocation(int stage, string location)
    {
        string evnetCategory = GetCategoryStage(stage);
        string eventAction = "ADLocation";
        string eventLabel = string.Format("ADLocation_{0}", location);

        LogEvent(evnetCategory, eventAction, eventLabel, 1);
    }
    #endregion

    #region 광고부분
    public void LogEvent_ADChoice(string eventName, string eventAction, int stage = -1)
    {
        // The default stage of -1 gives the category "ADInfo", and stage 3 gives
        // "ADInfo_Stage_00003".
        string evnetCategory = "ADInfo" + (stage != -1 ? "_" + GetCategoryStage(stage) : string.Empty);
        string eventAction_ = "ChoiceEvent";
        // The eventAction argument ends up in the label after an underscore; the action actually
        // sent is always "ChoiceEvent".
        string eventLabel = string.Format("{0}_{1}", eventName, eventAction);
        int value = 1;

        LogEvent(evnetCategory, eventAction_, eventLabel, value);
    }
    #endregion

    public void LogEvent_Collection(string type, int level)
    {
        string evnetCategory = "collection";
        string eventAction = type + "_level";
        // The category is fixed. A type of "A" at level 4 gives the action "A_level" and the label
        // "A_4".
        string eventLabel = type + "_" + level.ToString();

        LogEvent(evnetCategory, eventAction, eventLabel, 1);
    }

    public void LogScreen(string log, int stage = -1)
    {
        // Screens without a stage are skipped once the stored flag is 1; screens with a stage are
        // always logged.
        if (isLogScreen == 1 && stage == -1)
            return;

        string appendText = string.Empty;

        if (stage != -1)
        {
            string _category = GetCategoryStage(stage);
            appendText = _category;
        }

        // The stage category is appended with no separator, so "Result" with stage 12 sends
        // "ResultStage_00012".
        googleAnalytics.LogScreen(log + appendText);
    }

    private void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
    {
        // Single exit point for every event; the int values from the public methods widen to long
        // here.
        googleAnalytics.LogEvent(eventCategory, eventAction, eventLabel, value);
    }
}
