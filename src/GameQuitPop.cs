using UnityEngine;

/// <summary>
/// Popup 13: asks whether to quit the game.
/// </summary>
public class GameQuitPop : BackClickPop
{
	public UILabel titletxt;

	public void Init()
	{
		titletxt.text = TableDataManager.GetLocalizeText(510);
	}

	public void QuitClick()
	{
		Application.Quit();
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
