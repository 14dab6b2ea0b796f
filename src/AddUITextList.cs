using UnityEngine;

public class AddUITextList : MonoBehaviour {

    private UITextList m_UITextList;
    private string m_Text = string.Empty;

    void Awake()
    {
        m_UITextList = GetComponent<UITextList>();
        // The engine's OnEnable call, right after Awake and on every later enable, adds the text.
        m_Text = m_UITextList.textLabel.text.ToString();
    }

    void OnEnable()
    {
        m_UITextList.scrollBar.value = 0;
        m_UITextList.Add(m_Text);
    }
}
