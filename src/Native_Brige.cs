using UnityEngine;

/// <summary>
/// Device information the native side would give: language code and a device id kept in PlayerPrefs.
/// </summary>
public static class Native_Brige
{
    public static string GetLanguage()
    {
        return System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
    }

    public static string GetUUID()
    {
        string uuid = PlayerPrefs.GetString("UUID", string.Empty);
        if (uuid == string.Empty)
        {
            uuid = System.Guid.NewGuid().ToString("N");
            PlayerPrefs.SetString("UUID", uuid);
        }
        return uuid;
    }
}
