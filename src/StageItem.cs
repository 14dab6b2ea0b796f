using UnityEngine;
using System.Collections;

/// <summary>
/// A stage button on the world map: number, look (locked "g*" or mission-type "button*"), best
/// stars, gold box and the stars a gateway stage needs. A click on an open button starts the stage.
/// </summary>
public class StageItem : MonoBehaviour
{
    public int StageNumber;
    public int theme;
    public int stagePart;
    public int acquiredStar;
    public int gold;
    public int NeedStar;

    public GoldBox cgoldbox;
    public UISprite m_BG;
    public UILabel m_StageNumber;
    public UISprite[] m_Stars;

    public void StageNumberSetting()
    {
        m_StageNumber.text = (StageNumber + 1).ToString();
        GateWay gateway = Singleton<TableDataManager>.Instance.m_GateWay.Find(r => r.stage == StageNumber + 1);
        NeedStar = gateway != null ? gateway.needstar : 0;
        cgoldbox.gameObject.SetActive(false);
        cgoldbox.OpenGoldBox.gameObject.SetActive(false);
        ShowStars(0);
    }

    public void BGSetting(string spriteName, bool x)
    {
        m_BG.spriteName = spriteName;
    }

    public bool IsLock()
    {
        return !m_BG.spriteName.StartsWith("button");
    }

    public void GoldBoxSetting()
    {
        cgoldbox.gameObject.SetActive(true);
        cgoldbox.OpenGoldBox.gameObject.SetActive(false);
    }

    public void stagestarsetting(int star)
    {
        acquiredStar = star;
        ShowStars(star);
    }

    /// <summary>
    /// The stars of a first clear appear one by one; then the stage's gold box opens or the
    /// character walks on.
    /// </summary>
    public void aquiredStarSetting(int cnt)
    {
        acquiredStar = cnt;
        StartCoroutine(Co_StarAni(cnt));
    }

    IEnumerator Co_StarAni(int cnt)
    {
        for (int i = 1; i <= cnt; i++)
        {
            ShowStars(i);
            Singleton<SoundManager>.Instance.PlayEffect("star", false, 1f);
            yield return new WaitForSeconds(0.3f);
        }
        StageItemManager.Instance.GoldBoxAchive();
    }

    public void DirachiveStarSetting(int star)
    {
        if (star > acquiredStar)
            acquiredStar = star;
        ShowStars(acquiredStar);
    }

    void ShowStars(int star)
    {
        for (int i = 0; i < m_Stars.Length; i++)
            m_Stars[i].gameObject.SetActive(i < star);
    }

    void OnClick()
    {
        StageItemManager sim = StageItemManager.Instance;
        if (!GameManager.Instance.m_isTouch || IsLock())
            return;
        Singleton<SoundManager>.Instance.PlayEffect("button_click", false, 1f);
        sim.stageclickchk = true;
        sim.nowPart = stagePart;
        sim.nowplaystage = StageNumber;
        sim.nextplaychk = StageNumber == sim.TotalnowStage;
        GamePlayConfig.GameMode = GameMode.Stage;
        GameManager.Instance.SetGameState(GAMESTATE.ThreeMatch);
        GameManager.Instance.GameStart(StageNumber + 1);
    }
}
