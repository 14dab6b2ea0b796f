/// <summary>
/// Text-table ids (Resources/Table/Text) of the common notices.
/// </summary>
public class UI_CommenStringFilePath
{
    public enum File_Path
    {
        Wait_please = 300,
        Fail_SaveData = 301,
        Fail_LoadData = 302,
        LoadData_Successful = 303,
    }
}
