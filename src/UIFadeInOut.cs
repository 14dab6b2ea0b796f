/*
 * Drives a screen fade through two alpha tweens, reachable via the static instance set in Awake.
 * It runs a mid-fade callback and an optional end callback.
 */
using UnityEngine;

public class UIFadeInOut : MonoBehaviour
{
    public static UIFadeInOut instance = null;

    public System.Action m_Method;
    public System.Action m_EndMethod;

    public TweenAlpha fadeIn;
    public TweenAlpha fadeOut;




    void Awake()
    {
        instance = this;
    }

    public void OnFade()
    {
        // There is no null check, so m_Method must be set before OnFade runs.
        m_Method();
    }

    public void StartAnimation()
    {
        fadeIn.ResetToBeginning();
        fadeOut.ResetToBeginning();
        fadeIn.PlayForward();
        fadeOut.PlayForward();
        gameObject.SetActive(true);
    }

    public void EndAnimation()
    {
        if (m_EndMethod != null)
        {
            m_EndMethod();
        }
        // Clearing both callbacks stops a later fade from rerunning this fade's actions.
        m_Method = null;
        m_EndMethod = null;
        gameObject.SetActive(false);
    }
}
