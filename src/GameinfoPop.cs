using UnityEngine;

/// <summary>
/// Popup 5: the stage being played, its mission and its best stars and score.
/// </summary>
public class GameinfoPop : BackClickPop
{
	public UILabel titletxt;
	public UILabel stagetxt;
	public UILabel missiontxt;
	public UILabel besttxt;

	public void Init()
	{
		int stage = int.Parse(GamePlayConfig.CrruntStageKey);
		StageSaveData datum = GameManager.Instance.m_GameData.SSD_GetData(stage);
		titletxt.text = TableDataManager.GetLocalizeText(504);
		stagetxt.text = stage.ToString();
		missiontxt.text = MissionPop.MissionText(stage);
		besttxt.text = datum.BestStartCnt.ToString() + " / " + datum.BestScore.ToString();
	}

	public override void BackButtonClick()
	{
		GetComponent<Child_Pop>().MoveToTop();
	}
}
