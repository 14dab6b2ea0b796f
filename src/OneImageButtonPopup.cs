using UnityEngine;

/// <summary>
/// Popup 44: a message with a picture and OK.
/// The caller sets title, info and OnOk before pushing the popup; OK closes it and runs OnOk.
/// </summary>
public class OneImageButtonPopup : OneButtonPopup
{
	public string imagename;
	public UISprite image;

	public override void Init()
	{
		base.Init();
		image.spriteName = imagename;
	}
}
