using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Popup 2: the gold packs of 5_store (one gold/price label pair per row, bought through the store),
/// the row after them the ad-free product (the Restore row), and the free coin button, which plays an
/// ad and then starts the 11_freecoin cooldown.
/// </summary>
public class ShopPop : BackClickPop
{
	public UILabel titletxt;
	public List<UILabel> goldtxt = new List<UILabel>();
	public List<UILabel> pricetxt = new List<UILabel>();
	public Restore restore;
	public UILabel mygoldtxt;
	public GameObject freecoinbtn;
	public UILabel freecointxt;
	public UILabel freecointimetxt;

	public void Init()
	{
		Singleton<TableDataManager>.Instance.Load_Shop();
		Singleton<TableDataManager>.Instance.Load_FreeCoinReward();
		titletxt.text = TableDataManager.GetLocalizeText(502);
		for (int i = 0; i < goldtxt.Count; i++)
		{
			bool row = i < TableDataManager.m_ShopList.Count;
			goldtxt[i].gameObject.SetActive(row);
			pricetxt[i].gameObject.SetActive(row);
			if (!row)
				continue;
			ShopList shop = TableDataManager.m_ShopList[i];
			goldtxt[i].text = (shop.gold + shop.salegold).ToString();
			pricetxt[i].text = shop.price;
		}
		ShopList ads = TableDataManager.m_ShopList[goldtxt.Count];
		restore.Init(ads.index);
		restore.PaySetting(ads.price);
		mygoldtxt.text = GameManager.Instance.m_GameData.MyGold.ToString();
		freecointxt.text = "+" + FreeRewardPop.NowReward().reward.ToString();
		if (Singleton<TimeManager>.Instance.freecoinchk)
			freecointimedisplay(Singleton<TimeManager>.Instance.RefreshTimer(Singleton<TimeManager>.Instance.m_freecointime, 3));
		else
			freecoindisplay();
	}

	/// <summary>
	/// index is the row of 5_store, which is the gold product of the same number counting from 1.
	/// </summary>
	public void BuyClick(int index)
	{
		InAppPurchaser.Instance.BuyProduct((ProductKind)(index + 1));
	}

	public void FreeCoinClick()
	{
		if (!AdManager.Instance.IsAdReady)
			return;
		AdMob_Manager.Instance.AdMob_FullAd_Show(FreeCoinReward);
	}

	/// <summary>
	/// After the ad: pays the current free reward (popup 34 shows it) and sets the FreeCoinTime
	/// deadline that TimeManager counts down.
	/// </summary>
	void FreeCoinReward()
	{
		FreeRewardPop.PayReward(FreeRewardPop.NowReward());
		TimeManager tm = Singleton<TimeManager>.Instance;
		tm.m_freecointime = System.DateTime.Now.AddMinutes(FreeRewardPop.NowReward().cooltime).Ticks;
		SecurityPlayerPrefs.SetLong("FreeCoinTime", tm.m_freecointime);
		SecurityPlayerPrefs.Save();
		tm.freecoinchk = true;
		freecointimedisplay(tm.RefreshTimer(tm.m_freecointime, 3));
		mygoldtxt.text = GameManager.Instance.m_GameData.MyGold.ToString();
		Popup_Manager.INSTANCE.popup_index = 34;
		Popup_Manager.INSTANCE.Popup_Push();
	}

	public void freecointimedisplay(string time)
	{
		if (time == null)
			return;
		freecoinbtn.SetActive(false);
		freecointimetxt.gameObject.SetActive(true);
		freecointimetxt.text = time;
	}

	public void freecoindisplay()
	{
		freecointimetxt.gameObject.SetActive(false);
		freecoinbtn.SetActive(true);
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
