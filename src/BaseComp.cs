using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One entry of the editor palette. Clicking it makes it the comp the cells paint with.
/// </summary>
public class BaseComp : MonoBehaviour
{
    public CompType m_CompType;
    public Image m_Image = null;

    public void OnClick()
    {
        EditorManager.Instance.SelectComp = this;
    }
}
