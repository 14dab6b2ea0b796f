/*
 * Drives the loading screen. Init starts a coroutine that loads the static text table and then,
 * within one frame, a fixed series of TableDataManager tables. It advances the progress bar after
 * the first four of these loads. Awake publishes the instance and resets the bar to empty.
 */
using UnityEngine;
using System.Collections;

public class TableLoadManager : MonoBehaviour
{
    int m_Process = 0;
    int m_MaxProcess = 10;

    public static TableLoadManager instans = null;

    public UISprite Progress_bar;
    public UILabel lb_Version;
    public UILabel lb_LoginState;

    public GameObject GRB_ALL;

    bool isStateEnd = false;
    bool isCheckEnd = false;
    float Delaytime = 0f;

    void Awake()
    {
        instans = this;
        Progress_bar.fillAmount = 0;
    }

    public void Init()
    {
        StartCoroutine(Process());
    }

    void Start()
    {

    }

    IEnumerator Process()
    {
        TableDataManager.Load_LocalizingTable();
        yield return StartCoroutine(TableDataLoad());
        
    }

    private void CheckState()
    {
        isStateEnd = true;
    }


    void CheckVersion()
    {
        
    }

    IEnumerator TableDataLoad()
    {
        // All loads run synchronously before the single yield, so every bar change happens within
        // the same frame.
        Singleton<TableDataManager>.Instance.Load_GateWay();
        TableLoadPlus();
        Singleton<TableDataManager>.Instance.Load_GoldBox();
        TableLoadPlus();
        Singleton<TableDataManager>.Instance.Load_Shop();
        TableLoadPlus();
        Singleton<TableDataManager>.Instance.Load_DailyReward();
        TableLoadPlus();
        Singleton<TableDataManager>.Instance.Load_FoodTruck();
        Singleton<TableDataManager>.Instance.Load_MissionGold();
        Singleton<TableDataManager>.Instance.Load_BuyGold();
        Singleton<TableDataManager>.Instance.Load_Achivement();
        Singleton<TableDataManager>.Instance.Load_ADPresent();

        yield return null;
    }

    /// <summary>
    /// Sets the bar to m_Process out of m_MaxProcess. TableDataLoad calls it four times, reaching
    /// 4/10 = 0.4.
    /// </summary>
    public void TableLoadPlus()
    {
        m_Process++;
        Progress_bar.fillAmount = (float)m_Process/(float)m_MaxProcess;
    }

}
