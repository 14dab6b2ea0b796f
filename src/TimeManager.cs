/*
 * Tracks cooldowns and countdowns across sessions in two ways. Date gates (free ad, super sale
 * day, mission day, daily reward) store the next allowed time as a string in PlayerPrefs. Their
 * check methods return true once that time has passed or if it is missing or unreadable.
 * Countdowns (super sale, mission, free coin, package) store absolute DateTime ticks in
 * SecurityPlayerPrefs. Init loads these and starts Co_TimeCheck, which each second sends remaining
 * time to the UI and, through RefreshTimer, clears a timer and its related state when it expires.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TimeManager : Singleton<TimeManager> {

    public bool timemanagerInitchk;

    /// <summary>
    /// Whole seconds since the ExitTime saved at the last quit, set in Awake.
    /// </summary>
    public long RestartTime;

    /// <summary>
    /// Expiry moments in DateTime ticks (100 ns units); CheckCoolTime treats 0 or any past value as
    /// expired.
    /// </summary>
    public long m_supersaleremaintime;
    public long m_missionremaintime;
    public long m_freecointime;
    public long m_packageremainTime;
    /// <summary>
    /// Optional hooks. FreeCoinTimeDisplay receives the formatted free coin time each second.
    /// FreeCoinDisplay, when set, replaces the world map and shop calls when the free coin timer
    /// ends.
    /// </summary>
    public static System.Action UpdateTime = null;
    public static System.Action CountDownEnd = null;
    public static System.Action FreeCoinDisplay = null;
    public static System.Action<string> FreeCoinTimeDisplay = null;
    
    /// <summary>
    /// True means Co_TimeCheck refreshes that timer. packagetimechk is the reverse: Init leaves it
    /// true only when no package timer is running, and SetSaleTimer(2) clears it.
    /// </summary>
    public bool supersaletimechk = false;
    public bool missiontimechk = false;
    public bool freecoinchk = false;
    public bool packagetimechk = false;

    public string strTime;
    public UILabel worldmapsaletime;
    public UILabel shopsaletiem;
    /// <summary>
    /// Seconds in one day: timers set by SetSaleTimer last 24 hours, the package one three times that.
    /// </summary>
    private const float duringtime = 86400f;


    void Awake()
    {
        System.DateTime exitTime;
        // If ExitTime is missing or unreadable, TryParse leaves DateTime.MinValue, so the gap
        // becomes tens of billions of seconds.
        System.DateTime.TryParse (PlayerPrefs.GetString ("ExitTime"), out exitTime);
        // The time away since the last exit, in ms.
        float ExitMillisecond = (float)(System.DateTime.Now - exitTime).TotalMilliseconds;
        // The cast truncates: 90,500 ms away gives 90 seconds.
        RestartTime = (long)(ExitMillisecond * 0.001f);
    }

    void Start()
    {

    }

    void OnApplicationQuit()
    {
        // Saved in the same pattern as the gate dates so Awake can parse it on the next launch.
        PlayerPrefs.SetString("ExitTime", System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"));
    }

    /// <summary>
    /// Returns true when no date is stored, it can't be parsed, or it has passed; it stays false
    /// for the day after AddFreeSetting.
    /// </summary>
    public bool AddFreeCheck()
    {
        System.DateTime comparetime = new System.DateTime();
        if (!System.DateTime.TryParse(PlayerPrefs.GetString("AddFreeDate"), out comparetime))
        {
            return true;
        }

        int equalValue = System.DateTime.Compare(comparetime, System.DateTime.Now);
        if (comparetime<System.DateTime.Now)
        {
            return true;
        }
        return false;
    }

    public void AddFreeSetting()
    {
        System.DateTime comparetime = System.DateTime.Now.AddDays(1);
        PlayerPrefs.SetString("AddFreeDate", comparetime.ToString("yyyy/MM/dd HH:mm:ss"));
        // Save writes the prefs to disk at once instead of waiting for the application to quit.
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Same gate against SuperSaleDay, which SuperSaleDaySetting pushes five days ahead; MissionDay
    /// uses three days and the daily reward one day.
    /// </summary>
    public bool SuperSaleDayChk()
    {
        System.DateTime comparetime = new System.DateTime();
        if (!System.DateTime.TryParse(PlayerPrefs.GetString("SuperSaleDay"), out comparetime))
        {
            return true;
        }
        int equalValue = System.DateTime.Compare(comparetime, System.DateTime.Now);
        if (comparetime<System.DateTime.Now)
        {
            return true;
        }
        return false;
    }

    public void SuperSaleDaySetting()
    {
        System.DateTime comparetime = System.DateTime.Now.AddDays(5);
        PlayerPrefs.SetString("SuperSaleDay", comparetime.ToString("yyyy/MM/dd HH:mm:ss"));
        PlayerPrefs.Save();
    }

    public bool MissionDayChk()
    {
        System.DateTime comparetime = new System.DateTime();
        if (!System.DateTime.TryParse(PlayerPrefs.GetString("MissionDay"), out comparetime))
        {
            return true;
        }
        if (comparetime<System.DateTime.Now)
        {
            return true;
        }
        return false;
    }

    public void MissionDaySetting()
    {
        System.DateTime comparetime = System.DateTime.Now.AddDays(3);
        PlayerPrefs.SetString("MissionDay", comparetime.ToString("yyyy/MM/dd HH:mm:ss"));
        PlayerPrefs.Save();
    }

    public bool DailyCheck()
    {
        System.DateTime comparetime = new System.DateTime();
        if (!System.DateTime.TryParse(PlayerPrefs.GetString("dailyRewardDate"), out comparetime))
        {
            return true;
        }
        int equalValue = System.DateTime.Compare(comparetime, System.DateTime.Now);
        if (comparetime<System.DateTime.Now)
        {
            return true;
        }
        return false;
    }

    public void DailySetting()
    {
        System.DateTime comparetime = System.DateTime.Now.AddDays(1);

        PlayerPrefs.SetString("dailyRewardDate", comparetime.ToString("yyyy/MM/dd HH:mm:ss"));
        PlayerPrefs.Save();
    }
    /// <summary>
    /// Mission counting starts only if its expiry is still ahead; free coin counting also needs an
    /// ad to be ready. The super sale flag is never set true here. Each call starts one more
    /// Co_TimeCheck loop alongside any that is already running.
    /// </summary>
    public void Init()
    {
        timemanagerInitchk = true;
        m_supersaleremaintime = SecurityPlayerPrefs.GetLong("SuperSaleTime");

        m_missionremaintime = SecurityPlayerPrefs.GetLong("MissionTime");

        m_freecointime = SecurityPlayerPrefs.GetLong("FreeCoinTime");

        m_packageremainTime = SecurityPlayerPrefs.GetLong("PackageTime");

        supersaletimechk = false;
        missiontimechk = false;
        freecoinchk = false;
        packagetimechk = true;

        if(!CheckCoolTime(m_missionremaintime))
        {
            missiontimechk = true;
        }

        if(!CheckCoolTime(m_freecointime))
        {
            if(AdManager.Instance.IsAdReady)
            {
                freecoinchk = true;
            }
        }

        if (!CheckCoolTime(m_packageremainTime))
        {
            packagetimechk = false;
        }

        StartCoroutine(Co_TimeCheck());
    }

    /// <summary>
    /// Runs forever at about one tick per second; WorldMapUI.instance and the ShopPop popup must
    /// exist while the mission or free coin flag is set.
    /// </summary>
    public IEnumerator Co_TimeCheck()
    {
        while(true)
        {
            if(missiontimechk)
            {
                // The same timer is refreshed more than once per tick. The free coin expiry work
                // runs once because the first call clears freecoinchk and zeroes m_freecointime.
                // Mission expiry only writes the same zeros again.
                RefreshTimer(m_missionremaintime, 1);
                WorldMapUI.instance.missiontimedisplay(RefreshTimer(m_missionremaintime, 1));
            }

			if(freecoinchk)
			{
                if (FreeCoinTimeDisplay != null)
                    FreeCoinTimeDisplay(RefreshTimer(m_freecointime, 3));

				WorldMapUI.instance.freecointimedisplay(RefreshTimer(m_freecointime, 3));
				Popup_Manager.INSTANCE.popup_list[(int)eCommonPopup.ShopPop].GetComponent<ShopPop>().freecointimedisplay(RefreshTimer(m_freecointime, 3));
			}

            if(packagetimechk)
            {
                RefreshTimer(m_packageremainTime, 2);
            }
            yield return new WaitForSeconds (1.0f);
		}
	}

    /// <summary>
    /// Type 0 is super sale, 1 mission and 2 package. Expiry is now plus 86,400 s (864,000,000,000
    /// ticks), or three times that for the package. Only storage is written, so the in-memory tick
    /// fields pick up the value when Init runs again. Any other type saves without changing
    /// anything.
    /// </summary>
    public void SetSaleTimer(int type)
    {
        long saletime = System.DateTime.Now.AddSeconds(duringtime).Ticks;
        switch (type)
        { 
            case 0:
                SecurityPlayerPrefs.SetLong("SuperSaleTime", saletime);
                break;
            case 1:
                SecurityPlayerPrefs.SetLong("MissionTime", saletime);
                break;
            case 2:
                SecurityPlayerPrefs.SetLong("PackageTime", System.DateTime.Now.AddSeconds(duringtime * 3).Ticks);
                packagetimechk = false;
                break;
            default:
                break;
        }
        SecurityPlayerPrefs.Save();
    }

	/// <summary>
	/// Formats seconds left from expiry ticks: 3725 s left gives "01:02:05". Half a second left
	/// still returns "00:00" because expiry means no positive ticks remain. Once expired, it runs
	/// clean-up for the type and returns null.
	/// </summary>
	public string RefreshTimer(long time,int type)
    {
		string str = null;
		System.TimeSpan restTime = new System.TimeSpan(time - System.DateTime.Now.Ticks);
		str = MakeTimeFromSecond((int)restTime.TotalSeconds);
		if (CheckCoolTime(time))
        {
			switch (type)
            {
			case 0:
				break;
			case 1:
				missiontimechk = false;
				// Mission expiry also resets the saved mission level to 0.
				SecurityPlayerPrefs.SetLong("MissionTime", 0);
				SecurityPlayerPrefs.SetInt ("nowmissionlevel", 0);
                break;
            case 2:
                packagetimechk = true;
                SecurityPlayerPrefs.SetLong("PackageTime", 0);
                break;
            case 3:
                // Free coin clean-up runs only while counting. It shows the free coin UI if an ad
                // is ready, with the hook taking priority over the direct calls. It then advances
                // FreeRewardnowindex and wraps it: with 4 rewards, 3 becomes 0.
                if (freecoinchk)
                {
                    if (AdManager.Instance.IsAdReady)
                    {
                        if (FreeCoinDisplay != null)
                        {
                            FreeCoinDisplay();
                        }
                        else
                        {
                            WorldMapUI.instance.freecoindisplay();
                            Popup_Manager.INSTANCE.popup_list[(int)eCommonPopup.ShopPop].GetComponent<ShopPop>().freecoindisplay();
                        }
                    }

                    freecoinchk = false;
                    m_freecointime = 0;
                    SecurityPlayerPrefs.SetLong("FreeCoinTime", 0);
                    GameManager.Instance.m_GameData.FreeRewardnowindex++;
                    if(GameManager.Instance.m_GameData.FreeRewardnowindex>= TableDataManager.Instance.m_FreeRewardlist.Count)
                    {
                        GameManager.Instance.m_GameData.FreeRewardnowindex = 0;
                    }
                    SecurityPlayerPrefs.SetInt("FreeRewardnowindex", GameManager.Instance.m_GameData.FreeRewardnowindex);
                }
                break;
			default:
				break;
			}
			str = null;
		}
		return str;
	}

	/// <summary>
	/// True when the expiry is at or before now, so a stored 0 counts as expired.
	/// </summary>
	private bool CheckCoolTime(long time)
    {
		if(time - System.DateTime.Now.Ticks > 0)
			return false;
		return true;
	}

    /// <summary>
    /// The float overload truncates toward zero before formatting.
    /// </summary>
    public string MakeTimeFromSecond(float Now)
    {
        return MakeTimeFromSecond((int)Now);
    }
    /// <summary>
    /// Under an hour gives mm:ss, otherwise hh:mm:ss: 59 gives "00:59" and 3725 gives "01:02:05".
    /// "00" is only a minimum width, so 100 or more hours shows three digits.
    /// </summary>
    public string MakeTimeFromSecond(int Now)
    {
        int sec = Now;
        int min = sec / 60;
        sec = sec % 60;

        int hour = min / 60;
        if (hour > 0)
        {
            min = min % 60;
            return hour.ToString("00") + ":" + min.ToString("00") + ":" + sec.ToString("00");
        }

        return min.ToString("00") + ":" + sec.ToString("00");
    }
}
