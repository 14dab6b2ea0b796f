/*
 * Puts together the auto play half of the editor scene under the UI Root that BuildCore made, so
 * Build has to run BuildCore first. MatchParts supplies the auto match manager and the match
 * screen. The screen becomes the current UI of the disabled GameManager, and the UI_AutoCover is
 * handed to the match manager, which is how AutoPlayManager reaches the tally later. The two mode
 * buttons look up their targets only when clicked: one shows the stage editor canvas, the other
 * auto plays EditorManager's CSD.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Auto play of the editor scene: MatchManager_Auto with the board managers, the match screen,
/// AutoPlayManager, the UI_AutoCover tally (Stop and Switch buttons), the playing status button and
/// the mode buttons (edit, auto play of the edited stage). The popups the auto play closes and the
/// analytics it logs come with it; GameManager is there disabled, holding the current screen.
/// </summary>
public static partial class UserEditorModeScene
{
    static partial void BuildAutoPlay()
    {
        GameObject root = Host.Find("UI Root");
        MatchManager_Auto match = MatchParts.BuildManagers<MatchManager_Auto>();
        UI_ThreeMatch ui = MatchParts.BuildScreen(root);
        GameObject collection = Host.Obj("Collection", ui.gameObject);
        collection.SetActive(false);
        ui.m_Collection = collection.AddComponent<UIThreeMatchCollection>();

        GameManager gm = Host.Obj("GameManager").AddComponent<GameManager>();
        gm.enabled = false;
        gm.m_UIThreeMatch = ui;
        // AdMob_Manager reads m_CrruntUI.m_GameState of GameManager when it logs an ad, so the
        // current UI is set here even though the manager stays disabled.
        gm.m_CrruntUI = ui;
        GameObject fbObj = Host.Obj("FirebaseManager");
        fbObj.AddComponent<FirebaseManager>().googleAnalytics = fbObj.AddComponent<GoogleAnalyticsV4>();
        Host.Obj("IGAWorks_Manager").AddComponent<IGAWorks_Manager>();
        Host.Obj("SoundManager").AddComponent<SoundManager>();
        GameObject popups = Host.Obj("Popups", root);
        Popup_Manager pm = popups.AddComponent<Popup_Manager>();
        pm.popup_index = -1;
        pm.popup_bg = Host.Obj("popup_bg", popups);
        pm.popup_bg.AddComponent<UIPanel>();

        AutoPlayManager auto = Host.Obj("AutoPlayManager").AddComponent<AutoPlayManager>();
        GameObject status = Host.Obj("PlayingStatus", root);
        auto.m_StatusButton = status.AddComponent<UIEditorPlayingStatusButton>();
        auto.m_StatusButton.m_GameStatus = new List<GameObject>();
        // The states are added in this order, so m_GameStatus holds 0 Playing, 1 Failure and 2
        // Success. When the match state changes, AutoPlayManager.Update drives the button through
        // OnPlaying and ClearCheck.
        foreach (string name in new[] { "Playing", "Failure", "Success" })
        {
            GameObject state = Shell.Label(name, status, name).gameObject;
            state.SetActive(false);
            auto.m_StatusButton.m_GameStatus.Add(state);
        }

        GameObject coverObj = Host.Obj("AutoCover", root);
        UI_AutoCover cover = coverObj.AddComponent<UI_AutoCover>();
        GameObject bg = Host.Obj("CoverBG", coverObj);
        // These fields are named as strings, so renaming one in UI_AutoCover needs the same change
        // here. The labels start empty until the cover's Display fills them.
        Shell.SetField(cover, "CoverBGObj", bg);
        Shell.SetField(cover, "m_PlayText", Shell.Label("PlayText", bg, ""));
        Shell.SetField(cover, "m_ProgressText", Shell.Label("ProgressText", bg, ""));
        Shell.SetField(cover, "m_SuccessRateText", Shell.Label("SuccessRateText", bg, ""));
        Shell.SetField(cover, "m_FailureRateText", Shell.Label("FailureRateText", bg, ""));
        Shell.SetField(cover, "m_AverageClearText", Shell.Label("AverageClearText", bg, ""));
        Shell.SetField(cover, "m_ProgressBar", Shell.Sprite("ProgressBar", bg, "progress"));
        Shell.SetField(cover, "StopButtonObj", Shell.Button("StopButton", coverObj, cover.OnClickStop).gameObject);
        Shell.Button("SwitchButton", coverObj, cover.OnClickSwitch);
        // AutoPlayManager.ShowLoopCount calls Display on this field at the start of every auto
        // play.
        match.AutoCover = cover;

        GameObject modes = Host.Obj("Modes", root);
        ModeButton(modes, "EditMode", 0, () => Host.Find("Canvas/Editor").SetActive(true));
        ModeButton(modes, "AutoMode", 1, () => AutoPlayManager.Instance.AutoPlay(EditorManager.Instance.CSD));
    }

    static void ModeButton(GameObject parent, string name, int index, System.Action action)
    {
        UIModeButton mode = Host.Obj(name, parent).AddComponent<UIModeButton>();
        mode.modeIndex = index;
        mode.m_activeAction = action;
        // The click reads m_activeAction when it fires rather than capturing action, so
        // reassigning the field later changes what the button does. The sprite is mode_0 or
        // mode_1, by index.
        mode.m_button = Shell.Button("Button", mode.gameObject, () => mode.m_activeAction());
        mode.m_sprite = Shell.Sprite("Sprite", mode.gameObject, "mode_" + index);
    }
}
