using UnityEngine;

public class AddUITextList : MonoBehaviour {

    private UITextList m_UITextList;
    private string m_Text = string.Empty;

    void Awake()
    {
        m_UITextList = GetComponent<UITextList>();
        m_Text = m_UITextList.textLabel.text.ToString();
        // Awake adds the text once itself, and every later enable adds it again, so the list grows
        // by one entry each time.
        OnEnable();
    }

    void OnEnable()
    {
        m_UITextList.scrollBar.value = 0;
        m_UITextList.Add(m_Text);
    }
}
