using UnityEngine;

public class UITextLocalize : MonoBehaviour {

    [SerializeField] private int index = 0;//테이블의 문자열 번호. Kind!!

    UILabel m_label;


    /// <summary>
    /// The text is looked up again on every enable. If there is no UILabel or no table manager, the
    /// label is left as it is.
    /// </summary>
    void OnEnable()
    {
        m_label = GetComponent<UILabel>();
        if (m_label == null)return;
        if (Singleton<TableDataManager>.Instance != null)
            m_label.text = TableDataManager.GetLocalizeText(index);//테이블에서 현재의 텍스트 Kind값에 맞는 문자열값을 가져옴.
    }
}
