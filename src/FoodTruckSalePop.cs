using UnityEngine;

/// <summary>
/// Popup 20: points to the truck shop; OK closes it and opens the shop (23).
/// </summary>
public class FoodTruckSalePop : BackClickPop
{
	public UILabel titletxt;
	public UILabel infotxt;

	public void Init()
	{
		titletxt.text = TableDataManager.GetLocalizeText(515);
		infotxt.text = TableDataManager.GetLocalizeText(214);
	}

	public void OkClick()
	{
		GetComponent<Child_Pop>().MoveToTop();
		Popup_Manager.INSTANCE.popup_index = 23;
		Popup_Manager.INSTANCE.Popup_Push();
	}

	public override void BackButtonClick()
	{
		GetComponent<Child_Pop>().MoveToTop();
	}
}
