using UnityEngine;

/// <summary>
/// Popup 45: a message with a picture and OK and Cancel.
/// The caller sets title, info and OnOk before pushing the popup; OK closes it and runs OnOk.
/// </summary>
public class TwoImageButtonPopup : BackClickPop
{
	public string title;
	public string info;
	public System.Action OnOk;
	public string imagename;
	public UISprite image;

	public UILabel titletxt;
	public UILabel infotxt;

	public void Init()
	{
		titletxt.text = title;
		infotxt.text = info;
		image.spriteName = imagename;
	}

	public void OkClick()
	{
		Popup_Manager.INSTANCE.Popup_Pop();
		if (OnOk != null)
			OnOk();
	}

	public void CancelClick()
	{
		Popup_Manager.INSTANCE.Popup_Pop();
	}

	public override void BackButtonClick()
	{
		CancelClick();
	}
}
