/*
 * Shows one row of the package table and buys its store product. PackageRow and Product are
 * virtual, so a subclass can point at another row and product. Init loads the package table before
 * it reads the row.
 */
using UnityEngine;

/// <summary>
/// Popup 35: the package of 12_specialitem row 0 (items, gold, price), bought through the store as
/// package_1.
/// </summary>
public class SpecialItemPop : BackClickPop
{
	public UILabel titletxt;
	public UILabel itemcnttxt;
	public UILabel goldtxt;
	public UILabel pricetxt;

	protected virtual int PackageRow { get { return 0; } }

	protected virtual ProductKind Product { get { return ProductKind.package_1; } }

	public void Init()
	{
		Singleton<TableDataManager>.Instance.Load_PackageItem();
		// PackageRow must be a valid index of m_packageitem after loading.
		Packageitem package = Singleton<TableDataManager>.Instance.m_packageitem[PackageRow];
		titletxt.text = TableDataManager.GetLocalizeText(523);
		itemcnttxt.text = "x" + package.itemcnt.ToString();
		goldtxt.text = package.glodcnt.ToString();
		pricetxt.text = package.price;
	}

	public void BuyClick()
	{
		InAppPurchaser.Instance.BuyProduct(Product);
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
