using UnityEngine;

/// <summary>
/// Popup 0: today's row of 4_daily_reward. Rows are taken in turn, one per day the popup is shown.
/// Popup_Manager.MyInfoSetting pays it out when the popup closes: type 0 is reward1 gold, type 1
/// is reward2 items of kind reward1, type 2 gives nothing.
/// </summary>
public class DailyRewardPop : BackClickPop
{
	public int DailyRewardtype;
	public int DailyRewardcnt;
	public int itemtype;
	public int rewardday;

	public UILabel titletxt;
	public UILabel daytxt;
	public UILabel rewardtxt;
	public UISprite rewardicon;

	public void Init()
	{
		TableDataManager table = Singleton<TableDataManager>.Instance;
		rewardday = SecurityPlayerPrefs.GetInt("DailyRewardDay", 0) % table.m_DailyReward.Count;
		DailyReward row = table.m_DailyReward[rewardday];
		DailyRewardtype = row.type;
		DailyRewardcnt = row.type == 1 ? row.reward2 : row.reward1;
		itemtype = row.type == 1 ? row.reward1 : 0;
		SecurityPlayerPrefs.SetInt("DailyRewardDay", rewardday + 1);

		titletxt.text = TableDataManager.GetLocalizeText(500);
		daytxt.text = (rewardday + 1).ToString();
		rewardtxt.text = DailyRewardtype == 2 ? string.Empty : "x" + DailyRewardcnt.ToString();
		rewardicon.spriteName = DailyRewardtype == 0 ? "gold" : "item" + itemtype.ToString();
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
