/*
 * Drives the title screen: it adjusts the layout and title button on wake and tracks a six-step
 * loading bar. When loading ends, it starts music and moves straight on through PlayClick to the
 * world map or a stage. It also logs the loading time from Timechk and then destroys Timechk.
 */
using UnityEngine;

public class UI_Main : UI_Base
{

    public static UI_Main Instance;

    public UISprite Title_BG;
    public GameObject Rabbit;
    public GameObject Particle_Bat;
    public GameObject Particle_Light;
    public UIAnchor Top_Anchor;

    public UISprite titleTxt;
    public UIAnchor Bottom_Anchor;

    public UISprite Progress_bar;
    public UISprite Progress_barbg;
    public UILabel Porcess_txt;

    public UISprite titelbtn;

    public GameObject bg_load_scene;

    int m_Process = 0;
    int m_MaxProcess = 6;

    void Awake()
    {
        Instance = this;
        int langid = SecurityPlayerPrefs.GetInt("CurrenLanguage", -1);
        string langname = Native_Brige.GetLanguage();
        // Japanese art is used when no language is saved (-1) and the device reports ja, or when
        // the saved id is 2.
        if ((langid == -1 && langname.Equals("ja")) || langid == 2)
        {
            titelbtn.spriteName = "titlebtn_jp";
        }

        float ratio = Screen.height / (float)Screen.width;
        // A screen under 1.5 height per width, e.g. 1024×768 at 1.33, gets both anchors shrunk to
        // 0.8 and the title background lowered.
        if (ratio < 1.5)
        {
            Title_BG.transform.localPosition = new Vector3(0, -45, 0);
            Top_Anchor.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            Top_Anchor.relativeOffset = new Vector2(0, 0.01f);
            Bottom_Anchor.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            Bottom_Anchor.relativeOffset = new Vector2(0, 0.1f);


        }
    }



    public void ProgressLoading()
    {
        Progress_bar.fillAmount = 0;
        Progress_bar.gameObject.SetActive(true);
        Progress_barbg.gameObject.SetActive(true);
        Porcess_txt.gameObject.SetActive(false);
        bg_load_scene.SetActive(false);
    }

    public void ProgresstxtDisplay()
    {
        Porcess_txt.gameObject.SetActive(true);
    }
    public void ProgressLoadingEnd()
    {
        Porcess_txt.gameObject.SetActive(false);
        Progress_bar.gameObject.SetActive(false);
        Progress_barbg.gameObject.SetActive(false);
        Singleton<SoundManager>.Instance.PlayBGM("intro_bgm");
        // PlayClick runs here directly, so the game leaves the title as soon as loading finishes.
        PlayClick();

        // Load time in whole seconds since Timechk started is logged only if the app was never
        // paused in between; Timechk is destroyed either way.
        if (Timechk.instance != null)
        {
            //로딩 의심 화면 확인 이벤트.
            if (Timechk.instance.isLoadingChek == true)
                FirebaseManager.Instance.LogEvent_LoadingTime((long)((Time.realtimeSinceStartup - Timechk.instance.LogoTime)));

            Timechk.instance.Destroy();

        }


    }

    public void ProgressState()
    {
        m_Process++;
        // Each call adds one sixth: after three calls the bar is half full, and after six the text
        // appears.
        Progress_bar.fillAmount = (float)m_Process / (float)m_MaxProcess;
        if (m_Process >= m_MaxProcess)
            ProgresstxtDisplay();
    }

    public override void StartUI()
    {
    }

    public override void EndUI()
    {
    }

    public void PlayClick()
    {
        FirebaseManager.Instance.LogEvent_NewUser(0, 1);
        Singleton<SoundManager>.Instance.PlayEffect("play_click");
        StageItemManager.Instance.Init(); // 스테이지 초기화 하지 않으면 맵 로드 버그 생김.
        StageItemManager.Instance.nowPart = StageItemManager.Instance.CurrentPart;
        StageItemManager.Instance.nowplaystage = StageItemManager.Instance.TotalnowStage;
        GameManager.Instance.m_startCarport = true;

        // When GamePlayFirst is false, the world map opens. Otherwise a stage-mode match starts at
        // TotalnowStage + 1, e.g. stage 1 when TotalnowStage is 0.
        if (GameManager.Instance.m_GameData.GamePlayFirst == false)
            GameManager.Instance.SetGameState(GAMESTATE.WorldMap);
        else
        {
            GamePlayConfig.GameMode = GameMode.Stage;
            GameManager.Instance.SetGameState(GAMESTATE.ThreeMatch);
            StageItemManager.Instance.nowplaystage = StageItemManager.Instance.TotalnowStage;
            GameManager.Instance.GameStart(StageItemManager.Instance.TotalnowStage + 1);
            StageItemManager.Instance.nextplaychk = true;
        }
    }

    public void ButtonClick(GameObject obj)
    {
        // The target state is picked from the clicked object's name; any other name does nothing.
        switch (obj.name)
        {
            case "Button 1":
                GameManager.Instance.SetGameState(GAMESTATE.WorldMap);

                break;
            case "Button 2":
                GameManager.Instance.SetGameState(GAMESTATE.ThreeMatch);
                break;
            case "Button 3":
                GameManager.Instance.SetGameState(GAMESTATE.CarPort);

                break;



        }


    }
}
