using UnityEngine;

/// <summary>
/// Popup 11: the star gate before the next stage, with the stars it needs, the stars and gold the
/// player has, and the way to the shop.
/// </summary>
public class GateWayPop : BackClickPop
{
	public UILabel titletxt;
	public UILabel needstartxt;
	public UILabel mystartxt;
	public UILabel mygoldtxt;

	public void Init()
	{
		titletxt.text = TableDataManager.GetLocalizeText(509);
		needstartxt.text = StageItemManager.Instance.NeedStar.ToString();
		mystartxt.text = GameManager.Instance.m_GameData.MyStar.ToString();
		MyGoldSetting();
	}

	public void MyGoldSetting()
	{
		mygoldtxt.text = GameManager.Instance.m_GameData.MyGold.ToString();
	}

	public void ShopClick()
	{
		Popup_Manager.INSTANCE.popup_index = 2;
		Popup_Manager.INSTANCE.Popup_Push();
	}

	public void ExitClick()
	{
		Popup_Manager.INSTANCE.Popup_Pop();
	}

	public override void BackButtonClick()
	{
		ExitClick();
	}
}
