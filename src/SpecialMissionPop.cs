using UnityEngine;

/// <summary>
/// Popup 26: a special mission level was cleared; shows how many of the five are done. OK goes to
/// the world map.
/// </summary>
public class SpecialMissionPop : BackClickPop
{
	public const int MissionCount = 5;

	public UILabel titletxt;
	public UILabel leveltxt;

	public void Init()
	{
		titletxt.text = TableDataManager.GetLocalizeText(518);
		leveltxt.text = GameManager.Instance.m_GameData.NowMissionLevel.ToString() + " / " + MissionCount.ToString();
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
