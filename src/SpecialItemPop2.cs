using UnityEngine;

/// <summary>
/// Popup 36: the package of 12_specialitem row 1 (items, gold, price), bought through the store as
/// package_2.
/// </summary>
public class SpecialItemPop2 : BackClickPop
{
	public UILabel titletxt;
	public UILabel itemcnttxt;
	public UILabel goldtxt;
	public UILabel pricetxt;

	public void Init()
	{
		Singleton<TableDataManager>.Instance.Load_PackageItem();
		Packageitem package = Singleton<TableDataManager>.Instance.m_packageitem[1];
		titletxt.text = TableDataManager.GetLocalizeText(523);
		itemcnttxt.text = "x" + package.itemcnt.ToString();
		goldtxt.text = package.glodcnt.ToString();
		pricetxt.text = package.price;
	}

	public void BuyClick()
	{
		InAppPurchaser.Instance.BuyProduct(ProductKind.package_2);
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
