using UnityEngine;

/// <summary>
/// The car port screen: the best food truck and the buttons to the truck popups.
/// </summary>
public class UI_CarPort : UI_Base
{
    public static UI_CarPort Instance;

    void Awake()
    {
        Instance = this;
    }

    public override void StartUI()
    {
        CarPortManager.Instance.Init();
    }

    public override void EndUI()
    {
    }

    /// <summary>
    /// Back to the map, also from a stage's result or a left match: the match ends (its board hidden, as
    /// StageItemManager.DirNextStage does), the full-screen ad shows when its time has come, and every
    /// second or fourth one brings the ad-free offer.
    /// </summary>
    public void MoveToWorldMap()
    {
        GameManager gm = GameManager.Instance;
        Popup_Manager.INSTANCE.Init();
        if (gm.gameresultchk)
        {
            Popup_Manager.INSTANCE.adddisplaysetting();
            Popup_Manager.INSTANCE.AddFreePopSetting();
        }
        gm.playstatechk = false;
        gm.gameresultchk = false;
        MatchManager.Instance.GameField.SetActive(false);
        MatchManager.Instance.StepInit();
        gm.SetGameState(GAMESTATE.WorldMap);
    }

    public void TruckShopClick()
    {
        PopupOpen(23);
    }

    public void AlbumClick()
    {
        PopupOpen(21);
    }

    public void TruckInfoClick()
    {
        TruckInfoPop pop = Popup_Manager.INSTANCE.popup_list[19].GetComponent<TruckInfoPop>();
        pop.truckGrade = CarPortManager.Instance.m_BestGrade;
        PopupOpen(19);
    }

    void PopupOpen(int index)
    {
        if (!GameManager.Instance.m_isTouch) return;
        Popup_Manager.INSTANCE.popup_index = index;
        Popup_Manager.INSTANCE.Popup_Push();
    }
}
