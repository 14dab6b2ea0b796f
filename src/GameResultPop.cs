using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Popup 18: the stage result. The result animation plays one clip per star won (animator bools
/// STAR1 to STAR3), then the gold clip (GOLD); their events reach this popup through ResultStarAni.
/// The reward is stargold per star plus the best truck's gold bonus, and on a stage's first clear
/// the gold collection level's reward.
/// </summary>
public class GameResultPop : BackClickPop
{
	public int stargold = 10;
	public int starcnt;
	public int showstar;
	public int rewardgold;

	public UILabel titletxt;
	public UILabel stagetxt;
	public UILabel scoretxt;
	public UILabel goldtxt;
	public List<UISprite> stars = new List<UISprite>();
	public List<ParticleSystem> stareffect = new List<ParticleSystem>();
	public Animator resultani;
	public GameObject playbutton;

	public void Init()
	{
		starcnt = StageItemManager.Instance.rewardstar;
		showstar = 0;
		rewardgold = 0;
		titletxt.text = TableDataManager.GetLocalizeText(514);
		stagetxt.text = GamePlayConfig.CrruntStageKey;
		scoretxt.text = MatchManager.Instance.GameScore.ToString();
		goldtxt.text = "0";
		for (int i = 0; i < stars.Count; i++)
		{
			stars[i].gameObject.SetActive(false);
			stareffect[i].Stop();
			resultani.SetBool("STAR" + (i + 1), false);
		}
		resultani.SetBool("GOLD", false);
		playbutton.SetActive(false);
		resultani.SetBool(starcnt > 0 ? "STAR1" : "GOLD", true);
	}

	public void starEffect()
	{
		stareffect[showstar].Play();
	}

	public void ResultStarNext()
	{
		stars[showstar].gameObject.SetActive(true);
		resultani.SetBool("STAR" + (showstar + 1), false);
		showstar++;
		resultani.SetBool(showstar < starcnt ? "STAR" + (showstar + 1) : "GOLD", true);
	}

	public void RewardGoldSetting()
	{
		resultani.SetBool("GOLD", false);
		rewardgold = starcnt * stargold + Singleton<TableDataManager>.Instance.m_Foodtruck[CarPortManager.Instance.m_BestGrade].goldplus;
		GameData data = GameManager.Instance.m_GameData;
		if (data.SSD_GetData(MatchManager.Instance.m_StageIndex).ClearCnt == 1 && data.AddGoldLevel > 0)
			rewardgold += CollectionPop.m_Collections[(int)UIThreeMatchCollection.Collection.Gold][data.AddGoldLevel].reward;
		GameManager.Instance.m_GameData.MyGold += rewardgold;
		SecurityPlayerPrefs.SetInt("MyGold", GameManager.Instance.m_GameData.MyGold);
		SecurityPlayerPrefs.Save();
		goldtxt.text = rewardgold.ToString();
		playbuttondisplay();
	}

	public void playbuttondisplay()
	{
		playbutton.SetActive(true);
	}

	/// <summary>
	/// Leaves the result for the world map, which then walks on after a first clear.
	/// </summary>
	public void NextClick()
	{
		UI_CarPort.Instance.MoveToWorldMap();
	}

	public override void BackButtonClick()
	{
		NextClick();
	}
}
