using UnityEngine;

/// <summary>
/// On a parent popup (one opened from a screen): closes it and gives the screen back.
/// </summary>
public class Parent_Pop : MonoBehaviour
{
	public void MoveToBottom()
	{
		Popup_Manager.INSTANCE.Popup_Pop();
	}

	public void ComeBackGame()
	{
		Popup_Manager.INSTANCE.Popup_Pop();
		GameManager.Instance.m_isTouch = true;
	}
}
