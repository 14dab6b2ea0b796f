/*
 * Connects the game to Google Play Games for sign-in, achievements, leaderboards and cloud saves.
 * InitializeGPGS must run first: it enables saved games and activates PlayGamesPlatform, which the
 * other methods then reach through Social and PlayGamesPlatform.Instance. LoginGPGS shows a
 * loading view, and LoginCallBackGPGS finishes every login. It records the result, opens any UI or
 * saved-game action requested before login, fires the one-shot static callbacks and resets the
 * request flags. Saving serializes GameData to UTF-8 text and commits it to the saved game;
 * loading reads the bytes back, replaces GameData and refreshes the game and world map. Results
 * are reported through a notice popup, with a numeric suffix added on failures.
 */
using System;

using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;
using UnityEngine.Networking;

using GooglePlayGames;
using GooglePlayGames.BasicApi;

using CodeStage.AntiCheat.ObscuredTypes;

public class GPGS_Manager : MonoBehaviour
{
    /// <summary>
    /// Overwritten by every Awake, so the most recent instance to wake becomes the shared one.
    /// </summary>
    public static GPGS_Manager Instance = null;

    /// <summary>
    /// Result of the last login callback; InitializeGPGS and LogoutGPGS set it back to false.
    /// </summary>
    public bool bLogin { get; set; }

    /// <summary>
    /// One-shot handlers. After a login result, the handler that ran is invoked and then both are
    /// set to null, so callers must register again before each login.
    /// </summary>
    public static Action LoginSuccess;
    public static Action LoginFailure;

    /// <summary>
    /// None means no saved-game action is waiting for a login. Save or Load is recorded by
    /// OpenSavedGame when it has to sign in first.
    /// </summary>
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

    public void InitializeGPGS()
    {
        bLogin = false;

        // EnableSavedGames turns on the saved-game client that OpenSavedGame and the read and
        // write callbacks use.
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration
            .Builder()
            .EnableSavedGames()
            .Build();

        PlayGamesPlatform.InitializeInstance(config);
        // Activate makes Play Games the Social.Active platform, so the Social.localUser calls in
        // this class go through it. The cast in LogoutGPGS depends on this.
        PlayGamesPlatform.Activate();
        PlayGamesPlatform.DebugLogEnabled = true;
    }

    #region - GPGS-Login/Logout_function -
    public void LoginGPGS(bool showLoadingBar = true)
    {
        if (Social.localUser.authenticated == false)
        {
            // The loading view is shown only when a sign-in actually starts; LoginCallBackGPGS
            // hides it.
            Loading.Instance.SetShow(showLoadingBar, LoadingType.Circle, string.Empty);
            Social.localUser.Authenticate(LoginCallBackGPGS);
        }
    }
    public void LoginCallBackGPGS(bool result)
    {
        bLogin = result;

        if (result)
        {
            GameManager.Instance.m_GameData.LoginChk = true;
            SecurityPlayerPrefs.SetInt("Login", 1);

            // Achievements take precedence: if both flags are set, only the achievements UI opens
            // after PopUpSetting runs on popup_list[10].
            if (GameManager.Instance.m_Achivementloginchk == true)
            {
                Popup_Manager.INSTANCE.popup_list[10].GetComponent<Game_Center>().PopUpSetting();
                ShowAchievementsUI();
            }

            else if (GameManager.Instance.m_LeadBoardloginchk == true)
            {
                Popup_Manager.INSTANCE.popup_list[10].GetComponent<Game_Center>().PopUpSetting();
                ShowLeaderboardUI();
            }

            // A save or load requested before sign-in runs now, always against the "jw_sd" file.
            if (m_SaveGameChk != SaveGameType.None)
            {
                OpenSavedGame("jw_sd", m_SaveGameChk, true);
            }

            // Only the matching handler is checked. On success with LoginSuccess null,
            // LoginFailure stays registered, and the reverse holds on failure.
            if (LoginSuccess != null)
            {
                LoginSuccess();
                LoginSuccess = null;
                LoginFailure = null;
            }
        }
        else
        {
            if (LoginFailure != null)
            {
                LoginFailure();
                LoginFailure = null;
                LoginSuccess = null;
            }
        }

        // The request flags are reset on both outcomes, so a later login does not reopen UI or
        // repeat a save or load.
        GameManager.Instance.m_Achivementloginchk = false;
        GameManager.Instance.m_LeadBoardloginchk = false;

        m_SaveGameChk = SaveGameType.None;

        Loading.Instance.SetShow(false, LoadingType.Circle, string.Empty);
    }


    public void LogoutGPGS()
    {
        // Does nothing when not signed in. The cast assumes InitializeGPGS activated
        // PlayGamesPlatform.
        if (Social.localUser.authenticated == true)
        {
            (Social.Active as PlayGamesPlatform).SignOut();
            bLogin = false;
        }
    }


    /// <summary>
    /// Returns null, not an empty string, when not signed in; the image and name getters below do
    /// the same.
    /// </summary>
    public string GetIDGPGS()
    {
        if (Social.localUser.authenticated == true)
        {
            string _mid = Social.localUser.id;
            return _mid;
        }
        return null;
    }


    public Texture2D GetImageGPGS()
    {
        if (Social.localUser.authenticated == true)
            return Social.localUser.image;
        return null;
    }

    public string GetNameGPGS()
    {
        if (Social.localUser.authenticated == true)
            return Social.localUser.userName;
        return null;
    }


    #endregion

    #region -Achievements_function-
    public void ShowAchievementsUI()
    {
        PlayGamesPlatform.Instance.ShowAchievementsUI();
    }

    /// <summary>
    /// A _value of 100 reports the achievement as complete.
    /// </summary>
    public void ReportProgress(string _id, float _value = 100)
    {
        PlayGamesPlatform.Instance.ReportProgress(
            _id, _value, (bool success) =>
            {
            });
    }

    /// <summary>
    /// Adds _step to an incremental achievement's count; as with the other reports, the success
    /// result is ignored.
    /// </summary>
    public void IncrementAchievement(string _id, int _step)
    {
        PlayGamesPlatform.Instance.IncrementAchievement(
            _id, _step, (bool success) =>
            {
            });
    }
    #endregion

    #region -Leaderboads_function-
    public void ShowLeaderboardUI()
    {
        PlayGamesPlatform.Instance.ShowLeaderboardUI();
    }

    public void ShowLeaderBoardUI_One(string lb_id)
    {
        PlayGamesPlatform.Instance.ShowLeaderboardUI(lb_id);
    }

    public void ReportScore(string _id, long _value)
    {
        // PlayGamesPlatform.ReportScore takes the score before the board id, the reverse of this
        // method's parameters.
        PlayGamesPlatform.Instance.ReportScore(_value, _id, (bool success) =>
        {
        });
    }


    public void loadLeaderboards()
    {
        // Returns at once in the editor, and does nothing when not signed in.
        if (Application.isEditor) return;
        if (Social.localUser.authenticated)
            getHighScoreFromLeaderboard();
    }

    void getHighScoreFromLeaderboard()
    {
    }

    #endregion

    #region -SavedGame_function-
    /// <summary>
    /// The bLogin parameter hides the property of the same name. When not signed in and bLogin is
    /// false, the call does nothing and shows no popup. When it is true, the type is remembered and
    /// LoginCallBackGPGS replays it with the "jw_sd" file.
    /// </summary>
    public void OpenSavedGame(string filename, SaveGameType type, bool bLogin = true, LoadingType loading = LoadingType.Circle)
    {
        if (Social.localUser.authenticated == true)
        {
            Loading.Instance.SetShow(true, loading, string.Empty);
            PlayGamesPlatform.Instance.SavedGame.OpenWithAutomaticConflictResolution(
                filename, DataSource.ReadCacheOrNetwork,
                GooglePlayGames.BasicApi.SavedGame.ConflictResolutionStrategy.UseUnmerged, (status, meta) =>
                {
                    // Any type other than Save, including None, takes the read path.
                    if(type == SaveGameType.Save)
                    {
                        OnSavedGameOpenedToSave(status, meta);
                    }
                    else
                    {
                        OnSavedGameOpenedToRead(status, meta);
                    }
                });
        }
        else if(bLogin == true)
        {
            m_SaveGameChk = type;
            LoginGPGS();
        }
    }

    void OnSavedGameOpenedToSave(GooglePlayGames.BasicApi.SavedGame.SavedGameRequestStatus status, GooglePlayGames.BasicApi.SavedGame.ISavedGameMetadata game)
    {
        if (status == GooglePlayGames.BasicApi.SavedGame.SavedGameRequestStatus.Success && game != null)
        {
            // GameData is reloaded from player prefs first, so the uploaded snapshot matches what
            // is stored locally.
            GameManager.Instance.m_GameData.LoadData_PlayerPrefs(true);

            string saveData = DataManager.Serialize(GameManager.Instance.m_GameData);
            // The played time is DateTime.Now.TimeOfDay, the time since local midnight: a save at
            // 14:30 records 14 hours 30 minutes.
            SaveGameData(game, System.Text.Encoding.UTF8.GetBytes(saveData), System.DateTime.Now.TimeOfDay);
        }
        else
        {
            Loading.Instance.SetShow(false, LoadingType.Circle, string.Empty);

            Popup_Manager.INSTANCE.popup_index = 33;
            // Suffix 1011 marks a failure to open the save for writing; 1012, 1021 and 1022 mark
            // the later write, open-for-read and read failures.
            Popup_Manager.INSTANCE.popup_list[33].GetComponent<NoticePop>().notice_setting(TableDataManager.GetLocalizeText((int)UI_CommenStringFilePath.File_Path.Fail_SaveData) + "1011");
            Popup_Manager.INSTANCE.Popup_Push();
        }
    }

    void SaveGameData(GooglePlayGames.BasicApi.SavedGame.ISavedGameMetadata game, byte[] savedData, TimeSpan totalPlaytime)
    {
        GooglePlayGames.BasicApi.SavedGame.ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;

        GooglePlayGames.BasicApi.SavedGame.SavedGameMetadataUpdate.Builder builder = new GooglePlayGames.BasicApi.SavedGame.SavedGameMetadataUpdate.Builder();
        builder = builder
                .WithUpdatedPlayedTime(totalPlaytime)
                .WithUpdatedDescription("Saved game at " + System.DateTime.Now);

        GooglePlayGames.BasicApi.SavedGame.SavedGameMetadataUpdate updatedMetadata = builder.Build();
        // CommitUpdate writes the bytes and the metadata, and OnSavedGameWritten hides the loading
        // view when it completes.
        savedGameClient.CommitUpdate(game, updatedMetadata, savedData, OnSavedGameWritten);
    }

    void OnSavedGameWritten(GooglePlayGames.BasicApi.SavedGame.SavedGameRequestStatus status, GooglePlayGames.BasicApi.SavedGame.ISavedGameMetadata game)
    {
        Loading.Instance.SetShow(false, LoadingType.Circle, string.Empty);

        if (status == GooglePlayGames.BasicApi.SavedGame.SavedGameRequestStatus.Success)
        {
            // The success notice is skipped while one of the three listed popups is current; the
            // failure branch uses the same test.
            if (Popup_Manager.INSTANCE.popup_index != (int)POPUP_INDEX.Setting && Popup_Manager.INSTANCE.popup_index != (int)POPUP_INDEX.SaveMyData && Popup_Manager.INSTANCE.popup_index != (int)POPUP_INDEX.SaveMyData_Load_Successful)
            {
                Popup_Manager.INSTANCE.popup_index = 33;
                Popup_Manager.INSTANCE.popup_list[33].GetComponent<NoticePop>().notice_setting(TableDataManager.GetLocalizeText((int)UI_CommenStringFilePath.File_Path.Wait_please));
                Popup_Manager.INSTANCE.Popup_Push();
            }
        }
        else
        {
            if (Popup_Manager.INSTANCE.popup_index != (int)POPUP_INDEX.Setting && Popup_Manager.INSTANCE.popup_index != (int)POPUP_INDEX.SaveMyData && Popup_Manager.INSTANCE.popup_index != (int)POPUP_INDEX.SaveMyData_Load_Successful)
            {
                Popup_Manager.INSTANCE.popup_index = 33;
                Popup_Manager.INSTANCE.popup_list[33].GetComponent<NoticePop>().notice_setting(TableDataManager.GetLocalizeText((int)UI_CommenStringFilePath.File_Path.Fail_SaveData) + "1012");
                Popup_Manager.INSTANCE.Popup_Push();
            }
        }
    }

    public void OnSavedGameOpenedToRead(GooglePlayGames.BasicApi.SavedGame.SavedGameRequestStatus status, GooglePlayGames.BasicApi.SavedGame.ISavedGameMetadata game)
    {
        if (status == GooglePlayGames.BasicApi.SavedGame.SavedGameRequestStatus.Success && game != null)
        {
            // Reading takes two steps: the open succeeds here, then ReadBinaryData delivers the
            // bytes to OnSavedGameDataRead.
            LoadGameData(game);
        }
        else
        {
            Loading.Instance.SetShow(false, LoadingType.Circle, string.Empty);

            Popup_Manager.INSTANCE.popup_index = 33;
            Popup_Manager.INSTANCE.popup_list[33].GetComponent<NoticePop>().notice_setting(TableDataManager.GetLocalizeText((int)UI_CommenStringFilePath.File_Path.Fail_LoadData) + "1021");
            Popup_Manager.INSTANCE.Popup_Push();
        }
    }

    void LoadGameData(GooglePlayGames.BasicApi.SavedGame.ISavedGameMetadata game)
    {
        GooglePlayGames.BasicApi.SavedGame.ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;
        savedGameClient.ReadBinaryData(game, OnSavedGameDataRead);
    }

    void OnSavedGameDataRead(GooglePlayGames.BasicApi.SavedGame.SavedGameRequestStatus status, byte[] data)
    {
        // Hidden first, so neither outcome leaves the loading view on screen.
        Loading.Instance.SetShow(false, LoadingType.Circle, string.Empty);

        // An empty payload counts as a failure and reports 1022.
        if (status == GooglePlayGames.BasicApi.SavedGame.SavedGameRequestStatus.Success && data.Length > 0)
        {
            // Replaces the whole GameData object, then writes it to player prefs before
            // GameSetting and the other refreshes use it.
            GameManager.Instance.m_GameData = JsonFx.Json.JsonReader.Deserialize<GameData>(System.Text.Encoding.UTF8.GetString(data));
            GameManager.Instance.m_GameData.SaveData_PlayerPrefs();

            GameManager.Instance.GameSetting();

            // The banner is destroyed only when the loaded data marks ads as removed.
            if(GameManager.Instance.m_GameData.AdsFreeChk)
            {
                AdMob_Manager.Instance.AdMob_Banner_Destory();
            }
            StageItemManager.Instance.Init();
            UI_WorldMap.Instance.MyDataSetting();

            Popup_Manager.INSTANCE.popup_index = 33;
            Popup_Manager.INSTANCE.popup_list[33].GetComponent<NoticePop>().notice_setting(TableDataManager.GetLocalizeText((int)UI_CommenStringFilePath.File_Path.LoadData_Successful));
            Popup_Manager.INSTANCE.Popup_Push();
        }
        else
        {
            Popup_Manager.INSTANCE.popup_index = 33;
            Popup_Manager.INSTANCE.popup_list[33].GetComponent<NoticePop>().notice_setting(TableDataManager.GetLocalizeText((int)UI_CommenStringFilePath.File_Path.Fail_LoadData) + "1022");
            Popup_Manager.INSTANCE.Popup_Push();
        }
    }
    #endregion
}
