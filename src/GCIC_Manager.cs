/*
 * Wraps Unity's Social API for sign-in, achievements and leaderboards. A successful sign-in
 * records the login in GameData and under the "Login" key. It also opens the achievements UI when
 * GameManager's m_Achivementloginchk flag is set. Progress and score reports ignore their success
 * result. OpenSavedGame starts a coroutine that may show a loading icon and then waits 0.4
 * seconds.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;
using UnityEngine.SceneManagement;

public class GCIC_Manager : MonoBehaviour
{
    public static GCIC_Manager Instance;

    public enum SaveGameType
    {
        None,
        Save,
        Load,
    };
    SaveGameType m_SaveGameChk;

    //-------[ Unity_function ]-------------------------
    void Awake()
    {
        Instance = this;
    }

    #region - GPGS-Login/Logout_function -
    public bool isLogin()
    {
        return Social.localUser.authenticated;
    }
    public void LoginGC()
    {
        if (Social.localUser.authenticated == false)
        {
            // Authenticate runs only when the user is not yet signed in; otherwise no callback
            // fires and nothing changes.
            Social.localUser.Authenticate(LoginCallBackGPGS);
        }
    }
    public void LoginCallBackGPGS(bool result)
    {
        // Counts as success when either the callback reports true or the local user already shows
        // as authenticated.
        if (result || Social.localUser.authenticated)
        {
            GameManager.Instance.m_GameData.LoginChk = true;
            SecurityPlayerPrefs.SetInt("Login", 1);
            if (GameManager.Instance.m_Achivementloginchk == true)
            {
                ShowAchievementsUI();
            }
        }
        else
        {
            
        }
    }


    public void LogoutGPGS()
    {
    }




    #endregion

    #region -Achievements_function-
    public void ShowAchievementsUI()
    {
        Social.ShowAchievementsUI();
    }

    /// <summary>
    /// _value defaults to 100, which Social.ReportProgress treats as full completion.
    /// </summary>
    public void ReportProgress(string _id, float _value = 100)
    {
        Social.ReportProgress(
            _id, _value, (bool success) =>
            {
            });
    }
    #endregion

    #region -Leaderboads_function-
    public void ShowLeaderboardUI()
    {
        Social.ShowLeaderboardUI();
    }


    public void ReportScore(string _id, long _value)
    {
        // Social.ReportScore takes the score first and the board id second, the reverse of this
        // method's parameters.
        Social.ReportScore(_value, _id, (bool success) =>
        {
        });
    }
    #endregion

    #region -SavedGame_function-
    public void OpenSavedGame(SaveGameType type, LoadingType loading = LoadingType.Circle)
    {
        StartCoroutine(OpenSavedGame_iOS(type, loading));
    }

    IEnumerator OpenSavedGame_iOS(SaveGameType type, LoadingType loading = LoadingType.Circle)
    {
        // The loading icon is shown unless the current popup index is one of the three listed
        // values.
        if (Popup_Manager.INSTANCE.popup_index != 2 && Popup_Manager.INSTANCE.popup_index != 35 && Popup_Manager.INSTANCE.popup_index != 7)
        {
            Loading.Instance.SetShow(true, LoadingType.Icon, string.Empty);
        }

        // WaitForSeconds uses scaled time, so this wait does not finish while Time.timeScale is 0.
        yield return new WaitForSeconds(0.4f);
    }
    #endregion
}
