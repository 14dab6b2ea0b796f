using UnityEngine;

/// <summary>
/// Popup 45: a message with a picture and OK and Cancel.
/// The caller sets title, info and OnOk before pushing the popup; OK closes it and runs OnOk.
/// </summary>
public class TwoImageButtonPopup : OneImageButtonPopup
{
	public void CancelClick()
	{
		Popup_Manager.INSTANCE.Popup_Pop();
	}

	public override void BackButtonClick()
	{
		CancelClick();
	}
}
