using UnityEngine;

/// <summary>
/// Popup 27: all special mission levels are cleared. Shows the 7_mission row of the last level
/// (its gold and one count per item kind) and pays it on OK, then goes to the world map.
/// </summary>
public class MissionRewardPop : BackClickPop
{
	public UILabel titletxt;
	public UILabel goldtxt;
	public UILabel itemtxt;
	MissionGold reward;

	public void Init()
	{
		Singleton<TableDataManager>.Instance.Load_MissionGold();
		reward = Singleton<TableDataManager>.Instance.m_missiongold[SpecialMissionPop.MissionCount - 1];
		titletxt.text = TableDataManager.GetLocalizeText(519);
		goldtxt.text = reward.rewardgold.ToString();
		itemtxt.text = string.Join(" ", System.Array.ConvertAll(reward.item, c => c.ToString()));
	}

	public void OkClick()
	{
		GameData data = GameManager.Instance.m_GameData;
		data.MyGold += reward.rewardgold;
		SecurityPlayerPrefs.SetInt("MyGold", data.MyGold);
		for (int i = 0; i < reward.item.Length; i++)
		{
			data.MyItemCnt[i] += reward.item[i];
			SecurityPlayerPrefs.SetInt("MyItem" + i, data.MyItemCnt[i]);
		}
		SecurityPlayerPrefs.Save();
		UI_CarPort.Instance.MoveToWorldMap();
	}

	public override void BackButtonClick()
	{
		OkClick();
	}
}
