using UnityEngine;

/// <summary>
/// Popup 42: a message and OK.
/// The caller sets title, info and OnOk before pushing the popup; OK closes it and runs OnOk.
/// </summary>
public class OneButtonPopup : BackClickPop
{
	public string title;
	public string info;
	public System.Action OnOk;

	public UILabel titletxt;
	public UILabel infotxt;

	public virtual void Init()
	{
		titletxt.text = title;
		infotxt.text = info;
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
