using UnityEngine;

/// <summary>
/// Shows a stage's tutorial on the match board: when a stage with tutorial data starts playing,
/// its pieces are built and its orders play over and over until skipped (the skip button or the
/// back key through Popup_Manager).
/// </summary>
public class TutorialManager : MonoBehaviour
{
    public static TutorialManager Instance;

    public bool isTutorial = false;
    public bool IsPlay = false;

    public TutorialManagerEditor m_Tutorial = null;
    public GameObject m_TutorialRoot = null;

    private int m_ShownStage = -1;

    void Awake()
    {
        Instance = this;
    }

    void Update()
    {
        MatchManager matchMgr = MatchManager.Instance;
        if (matchMgr == null) return;

        if (!GameManager.Instance.playstatechk)
        {
            // A cleared, failed or left stage ends its tutorial and shows it again when played once more.
            OnClick_Skip();
            m_ShownStage = -1;
            isTutorial = false;
            return;
        }

        if (IsPlay || matchMgr.m_MatchState != MatchState.Playing || m_ShownStage == matchMgr.m_StageIndex) return;
        if (!matchMgr.GameField.activeInHierarchy) return;

        m_ShownStage = matchMgr.m_StageIndex;
        Show(m_ShownStage);
    }

    public bool Show(int stageIndex)
    {
        m_TutorialRoot.SetActive(true);
        if (!m_Tutorial.Load(stageIndex))
        {
            m_TutorialRoot.SetActive(false);
            return false;
        }

        isTutorial = true;
        IsPlay = true;
        m_Tutorial.isLoop = true;
        m_Tutorial.Play();
        return true;
    }

    public void OnClick_Skip()
    {
        if (!IsPlay) return;

        IsPlay = false;
        m_Tutorial.ResetAll();
        m_Tutorial.Clear();
        m_TutorialRoot.SetActive(false);
    }
}
