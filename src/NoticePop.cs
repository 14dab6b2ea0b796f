using UnityEngine;

/// <summary>
/// Popup 33: a notice. The caller sets the text with notice_setting before pushing the popup.
/// </summary>
public class NoticePop : BackClickPop
{
	public UILabel titletxt;
	public UILabel noticetxt;

	public void Init()
	{
		titletxt.text = TableDataManager.GetLocalizeText(521);
	}

	public void notice_setting(string text)
	{
		noticetxt.text = text;
	}

	public void OkClick()
	{
		Popup_Manager.INSTANCE.Popup_Pop();
	}

	public override void BackButtonClick()
	{
		OkClick();
	}
}
