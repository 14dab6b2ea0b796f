/*
 * Fills popup 25 with the truck whose table row matches the player's best grade; OK and back both
 * close it.
 */
using UnityEngine;

/// <summary>
/// Popup 25: the player's best food truck.
/// </summary>
public class MyBestTruckPop : BackClickPop
{
	public UILabel titletxt;
	public CarPortTruck MyTruck;

	public void Init()
	{
		titletxt.text = TableDataManager.GetLocalizeText(517);
		// m_BestGrade is used directly as a list index into m_Foodtruck, so it must be in range.
		MyTruck.SetInfo(Singleton<TableDataManager>.Instance.m_Foodtruck[CarPortManager.Instance.m_BestGrade]);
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
