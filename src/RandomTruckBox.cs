/*
 * One of three random truck box entries. Init(index) fills its texts and price and unlocks it once
 * the total stage reaches 100, 250 or 450 for index 0, 1 or 2. A click hands the index to the
 * TruckShopPop at popup_list index 23.
 */
using UnityEngine;

public class RandomTruckBox : MonoBehaviour
{
	public int randomboxindex;
	public UILabel infotext1;
	public UILabel infotext2;
	public UILabel pricetext;
	public UILabel opentext;
	public UISprite closebg;

	int[] openlevel = { 100, 250, 450 };
	int[] price = { 5000, 12000, 25000 };
	int[] randomgrade = { 5, 9, 13 };

	/// <summary>
	/// Index must be 0 to 2: other values match no case and the price lookup throws. Example: index
	/// 1 at stage 200 stays locked with text 216 and shows price 12000.
	/// </summary>
	public void Init(int index)
	{
		randomboxindex = index;
		closebg.gameObject.SetActive(true);
		opentext.gameObject.SetActive(true);
		switch(randomboxindex)
		{
		case 0:
			infotext1.text = TableDataManager.GetLocalizeText (211);
			if(StageItemManager.Instance.TotalnowStage >= 100)
			{
				closebg.gameObject.SetActive(false);
				opentext.gameObject.SetActive(false);
			}
			else
			{
				opentext.gameObject.SetActive(true);
				opentext.text = TableDataManager.GetLocalizeText (215);
			}
			break;
		case 1:
			infotext1.text = TableDataManager.GetLocalizeText (212);
			if(StageItemManager.Instance.TotalnowStage >= 250)
			{
				closebg.gameObject.SetActive(false);
				opentext.gameObject.SetActive(false);
			}
			else
			{
				opentext.gameObject.SetActive(true);
				opentext.text = TableDataManager.GetLocalizeText (216);
			}
			break;
		case 2:
			infotext1.text = TableDataManager.GetLocalizeText (213);
			if(StageItemManager.Instance.TotalnowStage >= 450)
			{
				closebg.gameObject.SetActive(false);
				opentext.gameObject.SetActive(false);
			}
			else
			{
				opentext.gameObject.SetActive(true);
				opentext.text = TableDataManager.GetLocalizeText (217);
			}
			break;
		}
		pricetext.text = price [randomboxindex].ToString ();
		infotext2.text = TableDataManager.GetLocalizeText (214);
	}

	public void RandomBoxClick()
	{
		TruckShopPop shop = Popup_Manager.INSTANCE.popup_list[23].GetComponent<TruckShopPop>();
		// The shop reads randomboxindex during RandomBoxClick, so it is set first.
		shop.randomboxindex = randomboxindex;
		shop.RandomBoxClick();
	}
}
