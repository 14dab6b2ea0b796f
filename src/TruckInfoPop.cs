/*
 * Shows a truck's bonuses. Init sets localized labels, hides every info panel, shows the truck and
 * the theme background for truckGrade, then calls TruckinfoSetting. TruckinfoSetting builds one
 * "label plus value" line for each positive bonus (move, score, gold, bonus) and shows only the
 * panel that holds that many lines. When there is no bonus it shows the first-truck label instead.
 * The share button sends fixed text through GeneralShare, and back moves the Child_Pop to the top.
 */
using UnityEngine;
using System.Collections.Generic;

public class TruckInfoPop : BackClickPop {
    public List<GameObject> infolist = new List<GameObject>();

    public UILabel titletxt;
    public UILabel sharetxt;
    public UILabel oktxt;

    public CarPortTruck MyTruck;

    public List<string> infotxtlist;

    public int truckGrade;

    public GameObject okbtn;

    public UILabel firsttrucklabel;

    public UISprite truckbg;
    public void Init()
  {
        titletxt.text = TableDataManager.GetLocalizeText(528);
        sharetxt.text = TableDataManager.GetLocalizeText(524);
        oktxt.text = TableDataManager.GetLocalizeText(529);
        // TruckinfoSetting appends to this list, so without the clear a second Init would add
        // lines on top of the old ones.
        infotxtlist.Clear();
        for (int i = 0; i < infolist.Count; ++i)
            infolist[i].SetActive(false);
        firsttrucklabel.gameObject.SetActive(false);
        // truckGrade must be a valid index into m_Foodtruck.
        MyTruck.SetInfo(TableDataManager.Instance.m_Foodtruck[truckGrade]);
        TruckBGSetting();
        TruckinfoSetting();
  }

    public void TruckinfoSetting()
    {
        // Starts at -1 for no bonus and ends at the line count minus one: with move and gold
        // positive it is 1, so infolist[1] shows two lines. infolist therefore needs one panel per
        // possible count, and panel n needs at least n+1 labels.
        int infotxtcount = -1;
        if(TableDataManager.Instance.m_Foodtruck[truckGrade].moveplus > 0)
        {
            string movetxt = TableDataManager.GetLocalizeText(120) + TableDataManager.Instance.m_Foodtruck[truckGrade].moveplus.ToString();
            infotxtlist.Add(movetxt);
            ++infotxtcount;
        }

        if (TableDataManager.Instance.m_Foodtruck[truckGrade].scoreplus > 0)
        {
            string movetxt = TableDataManager.GetLocalizeText(121) + TableDataManager.Instance.m_Foodtruck[truckGrade].scoreplus.ToString();
            infotxtlist.Add(movetxt);
            ++infotxtcount;
        }

        if (TableDataManager.Instance.m_Foodtruck[truckGrade].goldplus > 0)
        {
            string movetxt = TableDataManager.GetLocalizeText(122) + TableDataManager.Instance.m_Foodtruck[truckGrade].goldplus.ToString();
            infotxtlist.Add(movetxt);
            ++infotxtcount;
        }

        if (TableDataManager.Instance.m_Foodtruck[truckGrade].bonusplus > 0)
        {
            string movetxt = TableDataManager.GetLocalizeText(123) + TableDataManager.Instance.m_Foodtruck[truckGrade].bonusplus.ToString();
            infotxtlist.Add(movetxt);
            ++infotxtcount;
        }

        if (infotxtcount>=0)
        {
            infolist[infotxtcount].SetActive(true);
            for (int i = 0; i < infotxtlist.Count; ++i)
            {
                infolist[infotxtcount].GetComponent<truckinfotxt>().infotxt[i].text = infotxtlist[i];
            }
        }

        // Same case as infotxtcount still at -1.
        if(infotxtlist.Count == 0)
        {
            firsttrucklabel.gameObject.SetActive(true);
            firsttrucklabel.text = TableDataManager.GetLocalizeText(180);
        }
    }

    public void TruckBGSetting()
    {
        // Parts count from 0, so CurrentPart 0 gives sprite "Theme1".
        truckbg.spriteName = "Theme" + (StageItemManager.Instance.CurrentPart + 1).ToString();
    }

	public void buttonclick()
	{
        OnShareButton();
	}

    public void OnShareButton()
    {
        GeneralShare share = new GeneralShare();
        share.shareText("MyGameApp", "Message");
    }

	public override void BackButtonClick ()
	{
        Child_Pop chaildpop = GetComponent<Child_Pop>();
        chaildpop.MoveToTop();
	}
}
