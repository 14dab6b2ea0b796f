/*
 * Super sale popup that fills its labels in Init from localized text by fixed ids. buybuttonclick
 * and BackButtonClick both call MoveToTop on this object's Child_Pop, which must be present.
 */
using UnityEngine;

public class SuperSale : BackClickPop 
{
    public UILabel title;
    public UILabel beforeprice;
    public UILabel saleprice;
    public UILabel goldlabel;
    public UILabel info;
    public UILabel Button;

    public void Init()
    {
        title.text = TableDataManager.GetLocalizeText(15);
        // The sale and original prices are localized strings, not numbers computed here.
        saleprice.text = TableDataManager.GetLocalizeText(101);
        beforeprice.text = TableDataManager.GetLocalizeText(102);
        info.text = TableDataManager.GetLocalizeText(17);
        Button.text = TableDataManager.GetLocalizeText(113);
    }

    public void buybuttonclick()
    {
        GetComponent<Child_Pop>().MoveToTop();
    }

	public override void BackButtonClick ()
	{
		GetComponent<Child_Pop>().MoveToTop();
	}
}
