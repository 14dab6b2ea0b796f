using UnityEngine;

/// <summary>
/// Popup 44: a message with a picture and OK.
/// The caller sets title, info and OnOk before pushing the popup; OK closes it and runs OnOk.
/// </summary>
public class OneImageButtonPopup : BackClickPop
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

	public override void BackButtonClick()
	{
		OkClick();
	}
}
