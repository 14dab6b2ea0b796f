/*
 * Buy click starts a purchase only for itemindex 6, buying ProductKind.free_ads; other indices do
 * nothing.
 */
using UnityEngine;

public class Restore : MonoBehaviour
{
	public UISprite m_restorebg;
	public int itemindex;
	public UILabel pricetxt;

	public void Init(int index)
	{
		itemindex = index;
	}

	public void PaySetting(string pay)
	{
		pricetxt.text = pay;
	}
		
	public void BuyCoinClick()
	{
		if (itemindex == 6)
		{
			InAppPurchaser.Instance.BuyProduct (ProductKind.free_ads);
		}
	}
}
