/*
 * Shows the truck won from a random box. Init resets the view, loads the truck row for
 * GameManager.m_randomGrade and starts EffectStart, which lights the star effects one by one and
 * then reveals the bonus lines and the OK button. TruckinfoSetting turns each positive bonus of
 * that row into a localized line and fills the info layout sized for that many lines. Okclick
 * closes the popup and, when the best-grade flag is set, plays the car port's truck change.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RandomBoxTruckPop : BackClickPop
{
	int effect_index = 0;
	public UISprite mybesttruck;
	int truckGrade;

	public List<ParticleSystem> effectstar = new List<ParticleSystem>();
	public List<GameObject> infolist = new List<GameObject>();
	public List<string> infotxtlist;
	public CarPortTruck MyTruck;
	public UILabel titletxt;
	public UISprite truckinfobg;
	public GameObject okbtn;

	public void Init()
	{
		// Emptied first because TruckinfoSetting only appends to this list.
		for(int i=infotxtlist.Count-1;i>=0;i--)
		{
			infotxtlist.RemoveAt(i);
		}
		for(int i=0;i<infolist.Count;i++)
		{
			infolist[i].gameObject.SetActive (false);
		}
		okbtn.SetActive (false);
		truckinfobg.gameObject.SetActive(false);
		effect_index = 0;
		for(int i = 0;i<effectstar.Count;i++)
		{
			effectstar [i].gameObject.SetActive(false);
			effectstar [i].Stop ();
		}
		truckGrade = GameManager.Instance.m_randomGrade;
		FoodTruckinfo info = Singleton<TableDataManager>.Instance.m_Foodtruck[truckGrade];
		MyTruck.SetInfo(info);
		effect_index = 0;
		mybesttruck.gameObject.SetActive(true);
		StartCoroutine(EffectStart ());
		// Example: grade 3 gives the title "4. " followed by localized text 61.
		titletxt.text = (truckGrade+1).ToString ()+". "+TableDataManager.GetLocalizeText (58+truckGrade);
	}
		
	IEnumerator EffectStart()
	{
		// Timing: 0.5 s, then 0.1 s per star, 0.5 s before the info and 0.2 s before the button;
		// with 3 stars the info appears after about 1.3 s.
		yield return new WaitForSeconds (0.5f);
		while(effect_index<effectstar.Count)
		{
			effectstar [effect_index].gameObject.SetActive(true);
			effectstar [effect_index].Play ();
			effect_index++;
			yield return new WaitForSeconds (0.1f);
		}
		yield return new WaitForSeconds (0.5f);
		truckinfobg.gameObject.SetActive(true);
		TruckinfoSetting ();
		yield return new WaitForSeconds (0.2f);
		okbtn.SetActive (true);
	}

	/// <summary>
	/// Shows the info and OK button at once, without the star sequence.
	/// </summary>
	public void mybesttruckinfosetting()
	{
		truckinfobg.gameObject.SetActive(true);
		TruckinfoSetting ();
		okbtn.SetActive (true);
	}

	public void TruckinfoSetting()
	{
		// count ends at the number of positive bonuses minus one and picks infolist[count], the
		// layout for that many lines; moveplus and goldplus positive give count 1, infolist[1] and
		// its labels 0 and 1, and with no positive bonus nothing is shown.
		int count = -1;
		if(Singleton<TableDataManager>.Instance.m_Foodtruck[truckGrade].moveplus>0)
		{
			string temp = TableDataManager.GetLocalizeText(120)+Singleton<TableDataManager>.Instance.m_Foodtruck[truckGrade].moveplus.ToString();
			infotxtlist.Add(temp);
			count++;
		}
		if(Singleton<TableDataManager>.Instance.m_Foodtruck[truckGrade].scoreplus>0)
		{
			string temp = TableDataManager.GetLocalizeText(121)+Singleton<TableDataManager>.Instance.m_Foodtruck[truckGrade].scoreplus.ToString();
			infotxtlist.Add(temp);
			count++;
		}
		if(Singleton<TableDataManager>.Instance.m_Foodtruck[truckGrade].goldplus>0)
		{
			string temp = TableDataManager.GetLocalizeText(122)+Singleton<TableDataManager>.Instance.m_Foodtruck[truckGrade].goldplus.ToString();
			infotxtlist.Add(temp);
			count++;
		}
		if(Singleton<TableDataManager>.Instance.m_Foodtruck[truckGrade].bonusplus>0)
		{
			string temp = TableDataManager.GetLocalizeText(123)+Singleton<TableDataManager>.Instance.m_Foodtruck[truckGrade].bonusplus.ToString();
			infotxtlist.Add(temp);
			count++;
		}
		if(count>=0)
		{
			infolist[count].SetActive(true);
			for (int i = 0; i<infotxtlist.Count; i++)
			{
				infolist [count].GetComponent<truckinfotxt>().infotxt[i].text = infotxtlist [i];
			}
		}
	}

	public void Okclick()
	{
		Popup_Manager.INSTANCE.Popup_Pop ();
		// With m_randombestgrade set, the car port's best truck is shown, animated through
		// TRUCK_CHANGE and renamed, and the flag is cleared so this runs once.
		if(GameManager.Instance.m_randombestgrade)
		{
			CarPortManager.Instance.m_myBestFoodTruck.gameObject.SetActive(true);
			CarPortManager.Instance.m_myBestFoodTruck.GetComponent<Animator>().SetBool("TRUCK_CHANGE", true);
			CarPortManager.Instance.MyfoodTruckNameChange();
			GameManager.Instance.m_randombestgrade = false;
		}
	}
	public override void BackButtonClick()
	{
		Okclick();
	}
}
