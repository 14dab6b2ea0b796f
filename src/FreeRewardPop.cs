using UnityEngine;

/// <summary>
/// Popup 34: shows the free reward just paid by the shop's free coin button. The row is the
/// 11_freecoin row at GameData.FreeRewardnowindex; kind 0 is gold, kinds 1 to 7 are items.
/// </summary>
public class FreeRewardPop : BackClickPop
{
	public UILabel titletxt;
	public UILabel rewardtxt;
	public UISprite rewardicon;

	public static FreeReward NowReward()
	{
		Singleton<TableDataManager>.Instance.Load_FreeCoinReward();
		return Singleton<TableDataManager>.Instance.m_FreeRewardlist[GameManager.Instance.m_GameData.FreeRewardnowindex];
	}

	public static void PayReward(FreeReward reward)
	{
		GameData data = GameManager.Instance.m_GameData;
		if (reward.kind == 0)
		{
			data.MyGold += reward.reward;
			SecurityPlayerPrefs.SetInt("MyGold", data.MyGold);
			WorldMapUI.instance.MyGold.text = data.MyGold.ToString();
		}
		else
		{
			data.MyItemCnt[reward.kind] += reward.reward;
			SecurityPlayerPrefs.SetInt("MyItem" + reward.kind, data.MyItemCnt[reward.kind]);
		}
		SecurityPlayerPrefs.Save();
	}

	public void Init()
	{
		FreeReward reward = NowReward();
		titletxt.text = TableDataManager.GetLocalizeText(522);
		rewardtxt.text = "x" + reward.reward.ToString();
		rewardicon.spriteName = reward.kind == 0 ? "gold" : "item" + reward.kind.ToString();
	}

	public void OkClick()
	{
		Popup_Manager.INSTANCE.Popup_Pop();
	}

	public override void BackButtonClick()
	{
		OkClick();
	}
}
