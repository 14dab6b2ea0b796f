/*
 * Shows auto-play test progress and results as text and a progress bar. It lets the user stop the
 * run and return to the editor scene, or toggle the background cover.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class UI_AutoCover : MonoBehaviour
{
    private float m_SuccessRate = 0f;
    private float m_Progress = 0f;
    private int m_LoopCount = 0;
    private int m_SuccessCount = 0;
    private int m_FailureCount = 0;

    [SerializeField] private UILabel m_ProgressText;
    [SerializeField] private UILabel m_PlayText;
    [SerializeField] private UILabel m_SuccessRateText;
    [SerializeField] private UILabel m_FailureRateText;
    [SerializeField] private UILabel m_AverageClearText;
    [SerializeField] private UISprite m_ProgressBar;

    [SerializeField] private GameObject CoverBGObj;
    [SerializeField] private GameObject StopButtonObj;

    void OnEnable()
    {
        // The cover hides itself again at once when there is no auto-play manager.
        this.gameObject.SetActive(AutoPlayManager.Instance != null);

        StopButtonObj.SetActive(true);
    }

    // <이제 어쩔 수 없으니 인자에 다 넣어버립시다..>
    public void Display(int loopCount, int successCount, int failureCount, float autoTime)
    {
        int totalPlayCount = successCount + failureCount;

        m_LoopCount = loopCount;
        m_SuccessCount = successCount;
        m_FailureCount = failureCount;

        // E.g. loopCount 50 with 10 successes and 5 failures gives 30% progress, a 0.3 bar fill,
        // 66.67% success and 33.33% failure.
        m_Progress = ((float)m_SuccessCount + (float)m_FailureCount) / m_LoopCount * 100f;
        // With no plays yet, the success rate is 0, so failure reads 100%.
        m_SuccessRate = totalPlayCount == 0 ? 0f : (float)m_SuccessCount / (float)totalPlayCount * 100f;

        m_ProgressBar.fillAmount = m_Progress * 0.01f;
        m_PlayText.text = string.Format("{0} / {1}", m_SuccessCount + m_FailureCount, m_LoopCount);
        m_ProgressText.text = string.Format("{0}%", m_Progress.ToString("N2"));
        m_SuccessRateText.text = string.Format("{0}%", m_SuccessRate.ToString("N2"));
        m_AverageClearText.text = string.Format("{0:F2}Sec", autoTime);
        m_FailureRateText.text = string.Format("{0}%", (100f - m_SuccessRate).ToString("N2"));
    }

    public void OnClickStop()
    {
        // The static stop flag is set before the scene load begins.
        MatchManager_Auto.IsAutoStop = true;
        SceneManager.LoadScene("UserEditorMode");
    }

    public void OnClickSwitch()
    {
        // The toggle follows the hierarchy state, so the background counts as inactive whenever a
        // parent is hidden.
        CoverBGObj.SetActive(!CoverBGObj.activeInHierarchy);
    }
}
