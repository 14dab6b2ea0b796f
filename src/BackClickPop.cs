using UnityEngine;

/// <summary>
/// Base of every popup in Popup_Manager.popup_list: the back key goes to the top popup's
/// BackButtonClick.
/// </summary>
public abstract class BackClickPop : MonoBehaviour
{
	public abstract void BackButtonClick();
}
