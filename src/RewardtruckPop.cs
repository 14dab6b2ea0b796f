using UnityEngine;

/// <summary>
/// Popup 24: the newest food truck the player's progress has opened (the 6_foodcar row with the
/// highest openlevel not above the total stage).
/// </summary>
public class RewardtruckPop : BackClickPop
{
	public UILabel titletxt;
	public CarPortTruck MyTruck;

	public void Init()
	{
		FoodTruckinfo reward = null;
		foreach (FoodTruckinfo info in Singleton<TableDataManager>.Instance.m_Foodtruck)
		{
			if (info.openlevel <= StageItemManager.Instance.TotalnowStage && (reward == null || info.openlevel >= reward.openlevel))
				reward = info;
		}
		titletxt.text = TableDataManager.GetLocalizeText(516);
		MyTruck.SetInfo(reward);
	}

	public override void BackButtonClick()
	{
		GetComponent<Child_Pop>().MoveToTop();
	}
}
