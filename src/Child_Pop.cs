using UnityEngine;

/// <summary>
/// On a child popup (one opened over another popup): closes it, leaving the popup under it on top.
/// </summary>
public class Child_Pop : MonoBehaviour
{
	public void MoveToTop()
	{
		Popup_Manager.INSTANCE.Popup_Pop();
	}
}
