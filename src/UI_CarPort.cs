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

    public void MoveToWorldMap()
    {
        GameManager.Instance.playstatechk = false;
        GameManager.Instance.gameresultchk = false;
        Popup_Manager.INSTANCE.Init();
        GameManager.Instance.SetGameState(GAMESTATE.WorldMap);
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
