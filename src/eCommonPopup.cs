/// <summary>
/// Popup_Manager.popup_list indices of the popups shared by several screens.
/// </summary>
public enum eCommonPopup
{
    DailyRewardPop = 0,
    OptionPop = 1,
    ShopPop = 2,
}
