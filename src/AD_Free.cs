using UnityEngine;

/// <summary>
/// Popup 7: offers the ad-free purchase. The store decides; a purchase sets AdsFreeChk and the
/// popup closes.
/// </summary>
public class AD_Free : BackClickPop
{
	public UILabel titletxt;
	public UILabel infotxt;

	public void Init()
	{
		titletxt.text = TableDataManager.GetLocalizeText(506);
		infotxt.text = TableDataManager.GetLocalizeText(526);
	}

	public void BuyClick()
	{
		InAppPurchaser.Instance.BuyProduct(ProductKind.free_ads);
		if (GameManager.Instance.m_GameData.AdsFreeChk)
			GetComponent<Child_Pop>().MoveToTop();
	}

	public override void BackButtonClick()
	{
		GetComponent<Child_Pop>().MoveToTop();
	}
}
