using UnityEngine;

/// <summary>
/// The world map's top bar: gold and stars, the mission and free-coin countdowns, the buttons to
/// the popups and the car port, and the order of things when the map opens.
/// </summary>
public class WorldMapUI : MonoBehaviour
{
    public static WorldMapUI instance;

    public UILabel MyGold;
    public UILabel MyStar;
    public UILabel dailyrewardgold;
    public Transform mytruckpostion;
    public UILabel missiontime;
    public GameObject freecoinbutton;
    public UILabel freecointime;

    void Awake()
    {
        instance = this;
    }

    public void GoldSetting(int gold)
    {
        GameManager.Instance.m_GameData.MyGold += gold;
        SecurityPlayerPrefs.SetInt("MyGold", GameManager.Instance.m_GameData.MyGold);
        SecurityPlayerPrefs.Save();
        MyGold.text = GameManager.Instance.m_GameData.MyGold.ToString();
        dailyrewardgold.gameObject.SetActive(false);
        GameManager.Instance.m_isTouch = true;
        NextMovechk();
    }

    /// <summary>
    /// Goes on with a walk to the next stage that a gold box or a popup held up: an opened gold box
    /// pays its gold first, then the character walks once no popup is open.
    /// </summary>
    public void NextMovechk()
    {
        StageItemManager sim = StageItemManager.Instance;
        if (sim.goldboxchk)
        {
            sim.goldboxchk = false;
            GoldSetting(sim.Gold);
            return;
        }
        if (GameManager.Instance.newstageclear && sim.nextplaychk && Popup_Manager.INSTANCE.popup_stack.Count == 0)
            sim.NextStageMove();
    }

    /// <summary>
    /// What the map does when it opens: after a first clear the star gate, the rate or ad-free offer,
    /// then the new stars (which open the gold box and walk on); otherwise the ad-free offer, the
    /// daily reward or the super sale, and the mission timer, each when its time has come.
    /// </summary>
    public void WorldmapStart()
    {
        GameManager gm = GameManager.Instance;
        StageItemManager sim = StageItemManager.Instance;
        TimeManager tm = Singleton<TimeManager>.Instance;
        Popup_Manager pm = Popup_Manager.INSTANCE;

        if (gm.newstageclear)
        {
            if (!sim.GateWayChk())
                sim.nextplaychk = false;

            if (gm.m_ratepopchk)
            {
                pm.popup_index = 8;
                pm.Popup_Push();
            }
            else if (pm.addfree_popupchk)
            {
                AdFreeOffer();
            }
            else
            {
                sim.StageSartSetting(sim.rewardstar);
            }
            return;
        }

        if (pm.addfree_popupchk)
        {
            AdFreeOffer();
        }
        else if (tm.DailyCheck())
        {
            pm.popup_index = 0;
            pm.Popup_Push();
        }
        else if (tm.SuperSaleDayChk() && !gm.m_GameData.GamePlayFirst)
        {
            tm.SuperSaleDaySetting();
            tm.SetSaleTimer(0);
            pm.popup_index = 12;
            pm.Popup_Push();
        }

        if (tm.MissionDayChk())
        {
            tm.MissionDaySetting();
            tm.SetSaleTimer(1);
            tm.m_missionremaintime = SecurityPlayerPrefs.GetLong("MissionTime");
            tm.missiontimechk = true;
        }
    }

    /// <summary>
    /// Popup 7, counted and then not offered again before the next day (AddFreeSetting).
    /// </summary>
    void AdFreeOffer()
    {
        GameManager gm = GameManager.Instance;
        gm.m_GameData.AdsFreeDisplayCnt++;
        SecurityPlayerPrefs.SetInt("AdsFreeDisplayCnt", gm.m_GameData.AdsFreeDisplayCnt);
        Singleton<TimeManager>.Instance.AddFreeSetting();
        gm.m_addfreedisplaychk = false;
        Popup_Manager.INSTANCE.popup_index = 7;
        Popup_Manager.INSTANCE.Popup_Push();
    }

    public void missiontimedisplay(string time)
    {
        missiontime.gameObject.SetActive(time != null);
        if (time != null)
            missiontime.text = time;
    }

    public void freecointimedisplay(string time)
    {
        if (time == null)
            return;
        freecoinbutton.SetActive(false);
        freecointime.gameObject.SetActive(true);
        freecointime.text = time;
    }

    public void freecoindisplay()
    {
        freecointime.gameObject.SetActive(false);
        freecoinbutton.SetActive(true);
    }

    public void OptionClick()
    {
        PopupOpen(1);
    }

    public void ShopClick()
    {
        PopupOpen(2);
    }

    public void GameCenterClick()
    {
        PopupOpen(10);
    }

    public void CarPortClick()
    {
        if (!GameManager.Instance.m_isTouch) return;
        StageItemManager.Instance.carportclick = true;
        GameManager.Instance.SetGameState(GAMESTATE.CarPort);
    }

    void PopupOpen(int index)
    {
        if (!GameManager.Instance.m_isTouch) return;
        Popup_Manager.INSTANCE.popup_index = index;
        Popup_Manager.INSTANCE.Popup_Push();
    }
}
