/// <summary>
/// Popup_Manager.popup_list indices, compared with Popup_Manager.popup_index.
/// </summary>
public enum POPUP_INDEX
{
    Setting = 1,
    SaveMyData = 39,
    SaveMyData_Load_Successful = 40,
}
