/*
 * Holds the widgets, animator, click callback and mode index of one mode button; it has no
 * behaviour.
 */
using UnityEngine;

public class UIModeButton : MonoBehaviour
{
    public UIButton     m_button;
    public UISprite     m_sprite;
    public UISprite     m_Cover;
    public UILabel      m_Limit;
    public Animator     m_Animator;
    public System.Action m_activeAction;
    public int modeIndex;
}
