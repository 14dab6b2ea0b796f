/*
 * Random truck box shop. Init picks a box tier from the total stage count, then sets the box
 * sprite, localized texts and price. A purchase checks gold, deducts and saves it, then rolls a
 * random truck grade limited by the tier and the table size. It flags whether that grade beats the
 * best owned one, closes this popup and pushes result popup 37.
 */
using UnityEngine;

public class TruckShopPop : BackClickPop {
    public UILabel titletxt;

    public int randomboxindex;
    public UILabel infotext1;
    public UILabel infotext2;
    public UILabel pricetext;
    public UISprite RandomBox;

    /// <summary>
    /// price and randomgrade are read by box index; openlevel duplicates the literals in Init.
    /// </summary>
    int[] openlevel = new int[] { 100, 250, 450 };
    int[] price = new int[] { 5000, 12000, 25000 };
    int[] randomgrade = new int[] { 5, 9, 13 };
    public void Init()
    {
        GameManager.Instance.m_randombestgrade = false;
        titletxt.text = TableDataManager.GetLocalizeText(210);

        // Below 100 no branch matches, so randomboxindex keeps its previous value (0 on a fresh
        // object); 300 stages gives tier 1.
        if (StageItemManager.Instance.TotalnowStage >= 100 && StageItemManager.Instance.TotalnowStage < 250)
        {
            randomboxindex = 0;
        }
        else if (StageItemManager.Instance.TotalnowStage >= 250 && StageItemManager.Instance.TotalnowStage < 450)
        {
            randomboxindex = 1;
        }
        else if (StageItemManager.Instance.TotalnowStage >= 450)
        {
            randomboxindex = 2;
        }
        // Tier 1 shows sprite "randombox2" and info text 212.
        RandomBox.spriteName = "randombox" + (randomboxindex + 1).ToString();
        infotext1.text = TableDataManager.GetLocalizeText(211+randomboxindex);
        pricetext.text = price[randomboxindex].ToString();
        infotext2.text = TableDataManager.GetLocalizeText(214);
    }

    public void RandomBoxClick()
    {
        // Without enough gold, popup 2 is pushed and nothing is deducted.
        if (GameManager.Instance.m_GameData.MyGold < price[randomboxindex])
        {
            Popup_Manager.INSTANCE.popup_index = 2;
            Popup_Manager.INSTANCE.Popup_Push();
            return;
        }
        BuyResult(randomboxindex);
    }
	public override void BackButtonClick ()
	{
		ExitClick();
	}

	public void ExitClick()
	{
        Parent_Pop parentpop = GetComponent<Parent_Pop>();
        parentpop.ComeBackGame();
	}

	public void BuyResult(int packageindex)
	{
        GameData data = GameManager.Instance.m_GameData;
        // Gold is deducted and saved before the roll.
        data.MyGold -= price[packageindex];
        SecurityPlayerPrefs.SetInt("MyGold", data.MyGold);
        SecurityPlayerPrefs.Save();
        // Random.Range with ints excludes the max: tier 0 with 20 table rows rolls 0 to 4, and
        // tier 1 (9) with 7 rows rolls 0 to 6.
        GameManager.Instance.m_randomGrade = Random.Range(0, Mathf.Min(randomgrade[packageindex], Singleton<TableDataManager>.Instance.m_Foodtruck.Count));
        // Only a strictly higher grade than the best owned one counts as new.
        GameManager.Instance.m_randombestgrade = GameManager.Instance.m_randomGrade > CarPortManager.Instance.m_BestGrade;
        ExitClick();
        Popup_Manager.INSTANCE.popup_index = 37;
        Popup_Manager.INSTANCE.Popup_Push();
	}
}
