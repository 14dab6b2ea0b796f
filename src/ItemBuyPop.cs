using UnityEngine;

/// <summary>
/// Popup 15: buys one item of kind itemindex (set by the caller) for its 8_buyprice "item" price in
/// gold; without enough gold it opens the shop.
/// </summary>
public class ItemBuyPop : BackClickPop
{
	public int itemindex;
	public int price;

	public UILabel titletxt;
	public UILabel pricetxt;
	public UILabel itemcnttxt;
	public UILabel mygoldtxt;
	public UISprite itemicon;

	public void Init()
	{
		price = Singleton<TableDataManager>.Instance.m_buyprice.Find(r => r.type == "item" && r.typeindex == itemindex).buyprice;
		titletxt.text = TableDataManager.GetLocalizeText(512);
		pricetxt.text = price.ToString();
		itemcnttxt.text = GameManager.Instance.m_GameData.MyItemCnt[itemindex].ToString();
		mygoldtxt.text = GameManager.Instance.m_GameData.MyGold.ToString();
		itemicon.spriteName = "item" + itemindex.ToString();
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
		data.MyItemCnt[itemindex]++;
		SecurityPlayerPrefs.SetInt("MyGold", data.MyGold);
		SecurityPlayerPrefs.SetInt("MyItem" + itemindex, data.MyItemCnt[itemindex]);
		SecurityPlayerPrefs.Save();
		GetComponent<Child_Pop>().MoveToTop();
	}

	public override void BackButtonClick()
	{
		GetComponent<Child_Pop>().MoveToTop();
	}
}
