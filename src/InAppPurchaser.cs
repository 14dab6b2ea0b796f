/*
 * Runs store purchases for the ProductKind values. BuyProduct shows the circle overlay and asks
 * StoreService to buy the kind by its enum name. OnPurchase hides the overlay, and only a Paid
 * result grants anything. The granted goods come from the shop and package tables that Init loads,
 * so Init must run before any purchase completes.
 */
using UnityEngine;
using Billing;

/// <summary>
/// Sells the products through the store: free_ads removes the ads, the gold products add their
/// 5_store gold, the packages their 12_specialitem gold and items. Nothing is granted unless paid.
/// </summary>
public class InAppPurchaser : MonoBehaviour
{
    public static InAppPurchaser Instance;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// The package and shop rows that OnPurchase looks up come from these two loads.
    /// </summary>
    public void Init()
    {
        Singleton<TableDataManager>.Instance.Load_Shop();
        Singleton<TableDataManager>.Instance.Load_PackageItem();
    }

    public void BuyProduct(ProductKind kind)
    {
        Loading.Instance.SetShow(true, LoadingType.Circle, string.Empty);
        // The product id is the enum name, and OnPurchase turns it back with Enum.Parse, which
        // throws for a name not in ProductKind.
        StoreService.Purchase(kind.ToString(), OnPurchase);
    }

    void OnPurchase(string productId, PurchaseResult result)
    {
        Loading.Instance.SetShow(false, LoadingType.Circle, string.Empty);
        // Any other result only hides the overlay.
        if (result != PurchaseResult.Paid)
            return;

        GameData data = GameManager.Instance.m_GameData;
        ProductKind kind = (ProductKind)System.Enum.Parse(typeof(ProductKind), productId);
        if (kind == ProductKind.free_ads)
        {
            data.AdsFreeChk = true;
            SecurityPlayerPrefs.SetBool("AdsFree", true);
            SecurityPlayerPrefs.Save();
            AdMob_Manager.Instance.AdMob_Banner_Destory();
        }
        else if (kind >= ProductKind.package_1)
        {
            // Package rows are numbered from 1 in enum order, so package_1 finds index 1 and
            // package_3 finds index 3.
            Packageitem package = Singleton<TableDataManager>.Instance.m_packageitem.Find(r => r.index == kind - ProductKind.package_1 + 1);
            // Each of the first three item slots gets the package's itemcnt, and each is saved
            // under its own "MyItem" key.
            for (int i = 0; i < 3; i++)
            {
                data.MyItemCnt[i] += package.itemcnt;
                SecurityPlayerPrefs.SetInt("MyItem" + i, data.MyItemCnt[i]);
            }
            WorldMapUI.instance.GoldSetting(package.glodcnt);
        }
        else
        {
            // Shop rows are keyed by the enum's integer value.
            ShopList row = TableDataManager.m_ShopList.Find(r => r.index == (int)kind);
            WorldMapUI.instance.GoldSetting(row.gold);
        }
    }
}
