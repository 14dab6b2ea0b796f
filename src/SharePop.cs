using UnityEngine;

/// <summary>
/// Popup 38: shares the game on Facebook; FaceBook_Manager pays the share reward.
/// </summary>
public class SharePop : BackClickPop
{
	public UILabel titletxt;

	public void Init()
	{
		titletxt.text = TableDataManager.GetLocalizeText(524);
	}

	public void ShareClick()
	{
		FaceBook_Manager.Instance.ShareLink();
		Popup_Manager.INSTANCE.Popup_Pop();
	}

	public void ExitClick()
	{
		Popup_Manager.INSTANCE.Popup_Pop();
	}

	public override void BackButtonClick()
	{
		ExitClick();
	}
}
