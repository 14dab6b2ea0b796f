using UnityEngine;

/// <summary>
/// Popup 4: out of moves. Buys addmove more moves for the 8_buyprice "continue" price in gold and
/// plays on; without enough gold it opens the shop. Giving up loses the stage (popup 14).
/// </summary>
public class GameContinuePop : BackClickPop
{
	public int addmove = 5;
	public int price;

	public UILabel titletxt;
	public UILabel movetxt;
	public UILabel pricetxt;
	public UILabel mygoldtxt;

	public void Init()
	{
		price = Singleton<TableDataManager>.Instance.m_buyprice.Find(r => r.type == "continue").buyprice;
		titletxt.text = TableDataManager.GetLocalizeText(503);
		movetxt.text = "+" + addmove.ToString();
		pricetxt.text = price.ToString();
		nowGoldSetting();
	}

	public void nowGoldSetting()
	{
		mygoldtxt.text = GameManager.Instance.m_GameData.MyGold.ToString();
	}

	public void BuyClick()
	{
		GameData data = GameManager.Instance.m_GameData;
		if (data.MyGold < price)
		{
			Popup_Manager.INSTANCE.popup_index = 2;
			Popup_Manager.INSTANCE.Popup_Push();
			return;
		}
		data.MyGold -= price;
		SecurityPlayerPrefs.SetInt("MyGold", data.MyGold);
		SecurityPlayerPrefs.Save();
		GetComponent<Child_Pop>().MoveToTop();
		FirebaseManager.Instance.LogEvent_Continue(MatchManager.Instance.m_StageIndex, 1);
		MatchManager.Instance.ContinueGame(addmove);
	}

	public void ExitClick()
	{
		GameManager.Instance.StageFail(MatchManager.Instance.m_StageIndex);
		GetComponent<Child_Pop>().MoveToTop();
		Popup_Manager.INSTANCE.popup_index = 14;
		Popup_Manager.INSTANCE.Popup_Push();
	}

	public override void BackButtonClick()
	{
		ExitClick();
	}
}
