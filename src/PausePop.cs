using UnityEngine;

/// <summary>
/// Popup 17: the match is paused; resume closes it, exit leaves the match for the world map.
/// </summary>
public class PausePop : BackClickPop
{
	public UILabel titletxt;
	public UILabel stagetxt;

	public void Init()
	{
		titletxt.text = TableDataManager.GetLocalizeText(513);
		stagetxt.text = GamePlayConfig.CrruntStageKey;
	}

	public void ResumeClick()
	{
		Popup_Manager.INSTANCE.Popup_Pop();
	}

	public void ExitClick()
	{
		UI_CarPort.Instance.MoveToWorldMap();
	}

	public override void BackButtonClick()
	{
		ResumeClick();
	}
}
