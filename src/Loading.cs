using UnityEngine;

/// <summary>
/// The waiting overlay shown during sign-in and cloud saves: a circle, an icon, or a text.
/// </summary>
public class Loading : MonoBehaviour
{
    public static Loading Instance;

    public GameObject m_Circle;
    public GameObject m_Icon;
    public UILabel m_Text;

    void Awake()
    {
        Instance = this;
    }

    public void SetShow(bool show, LoadingType type, string text)
    {
        m_Circle.SetActive(show && type == LoadingType.Circle);
        m_Icon.SetActive(show && type == LoadingType.Icon);
        m_Text.gameObject.SetActive(show && type == LoadingType.Text);
        m_Text.text = text;
    }
}
