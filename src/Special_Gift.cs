using UnityEngine;

/// <summary>
/// Popup 9: a gift; closing it lets the world map's reward gold fly in (Popup_Manager.Popup_Pop).
/// </summary>
public class Special_Gift : BackClickPop
{
	public UILabel titletxt;
	public UILabel infotxt;

	public void Init()
	{
		titletxt.text = TableDataManager.GetLocalizeText(507);
		infotxt.text = TableDataManager.GetLocalizeText(527);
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
