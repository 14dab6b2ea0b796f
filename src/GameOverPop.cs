using UnityEngine;

/// <summary>
/// Popup 14: the stage is lost; OK goes back to the world map.
/// </summary>
public class GameOverPop : BackClickPop
{
	public UILabel titletxt;
	public UILabel stagetxt;

	public void Init()
	{
		titletxt.text = TableDataManager.GetLocalizeText(511);
		stagetxt.text = GamePlayConfig.CrruntStageKey;
	}

	public void OkClick()
	{
		UI_CarPort.Instance.MoveToWorldMap();
	}

	public override void BackButtonClick()
	{
		OkClick();
	}
}
