using UnityEngine;

/// <summary>
/// Popup 43: a message and OK and Cancel.
/// The caller sets title, info and OnOk before pushing the popup; OK closes it and runs OnOk.
/// </summary>
public class TwoButtonPopup : OneButtonPopup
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
