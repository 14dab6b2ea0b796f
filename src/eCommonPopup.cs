/// <summary>
/// Popup_Manager.popup_list indices of the popups shared by several screens.
/// </summary>
public enum eCommonPopup
{
    ShopPop = 2,
}
