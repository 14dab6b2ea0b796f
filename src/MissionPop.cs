/*
 * Fills the popup with the current stage's number and mission name: the stage key is parsed as a
 * number, its mission type is looked up in world data, and that type picks a localized text.
 */
using UnityEngine;

/// <summary>
/// Popup 6: the mission of the stage being played (texts 530 on, one per MissionType).
/// </summary>
public class MissionPop : BackClickPop
{
	public UILabel titletxt;
	public UILabel stagetxt;
	public UILabel missiontxt;

	public static string MissionText(int stage)
	{
		MissionType type;
		// Stages missing from the dictionary are shown as OrderN.
		if (!GameManager.Instance.m_WorldData.m_DicMissionType.TryGetValue(stage.ToString(), out type))
			type = MissionType.OrderN;
		return MissionText(type);
	}

	public static string MissionText(MissionType type)
	{
		// The enum value is an offset, so a type with value 2 reads text 532.
		return TableDataManager.GetLocalizeText(530 + (int)type);
	}

	public void Init()
	{
		int stage = int.Parse(GamePlayConfig.CrruntStageKey);
		titletxt.text = TableDataManager.GetLocalizeText(505);
		stagetxt.text = stage.ToString();
		missiontxt.text = MissionText(stage);
	}

	public override void BackButtonClick()
	{
		GetComponent<Child_Pop>().MoveToTop();
	}
}
