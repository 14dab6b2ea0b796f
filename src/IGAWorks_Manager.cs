using UnityEngine;

/// <summary>
/// Marketing events: a first-time event is sent once per device (remembered in PlayerPrefs).
/// </summary>
public class IGAWorks_Manager : MonoBehaviour
{
    public static IGAWorks_Manager instance;

    void Awake()
    {
        instance = this;
    }

    public void IGAWorks_Adbrix_FirstTime(string s)
    {
        if (PlayerPrefs.GetInt("Adbrix_" + s, 0) == 1)
            return;
        PlayerPrefs.SetInt("Adbrix_" + s, 1);
    }
}
