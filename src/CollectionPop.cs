/*
 * Init loads the collection table, rebuilds the shared m_Collections index and fills the labels.
 * BuyClick checks IsBuyEnable, takes the gold, raises one GameData level, saves, logs and then
 * runs Init again so the labels show the new level and price. Level maps kind 0 to moves, 1 to
 * gold and any other kind to score, and NextLevel reads the row one above that level.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Popup 50: the collections that add moves, gold and score in a match. m_Collections holds the
/// 15_collection rows by kind (UIThreeMatchCollection.Collection order) and then by level, so
/// m_Collections[kind][level] is that level's row. The next level is bought for its "making" gold
/// once the total stage reaches its "stage".
/// </summary>
public class CollectionPop : BackClickPop
{
	public static List<List<Collection>> m_Collections = new List<List<Collection>>();

	public UILabel titletxt;
	public List<UILabel> leveltxt = new List<UILabel>();
	public List<UILabel> pricetxt = new List<UILabel>();
	public UILabel mygoldtxt;

	public void Init()
	{
		TableDataManager table = Singleton<TableDataManager>.Instance;
		table.Load_Collection();
		// The list is static and Init runs again after every purchase, so it is emptied before the
		// rebuild.
		m_Collections.Clear();
		foreach (Collection row in table.m_Collection)
		{
			// Both loops grow the lists so the row's type and level are valid indexes; e.g. a
			// first row of type 2, level 3 adds three kind lists and four level slots, and slots
			// no row fills stay null.
			while (m_Collections.Count <= row.type)
				m_Collections.Add(new List<Collection>());
			List<Collection> levels = m_Collections[row.type];
			while (levels.Count <= row.level)
				levels.Add(null);
			levels[row.level] = row;
		}

		titletxt.text = TableDataManager.GetLocalizeText(525);
		mygoldtxt.text = GameManager.Instance.m_GameData.MyGold.ToString();
		for (int i = 0; i < leveltxt.Count && i < m_Collections.Count; i++)
		{
			Collection next = NextLevel(i);
			leveltxt[i].text = Level(i).ToString();
			// MAX shows once the current level is the last row of that kind.
			pricetxt[i].text = next == null ? "MAX" : next.making.ToString();
		}
	}

	int Level(int kind)
	{
		GameData data = GameManager.Instance.m_GameData;
		return kind == 0 ? data.AddMoveLevel : kind == 1 ? data.AddGoldLevel : data.AddScoreLevel;
	}

	Collection NextLevel(int kind)
	{
		int level = Level(kind) + 1;
		// Null past the end: with rows for levels 0 to 4 and current level 4, level 5 is not below
		// the count of 5.
		return level < m_Collections[kind].Count ? m_Collections[kind][level] : null;
	}

	bool IsBuyEnable(int kind)
	{
		Collection next = NextLevel(kind);
		return next != null && StageItemManager.Instance.TotalnowStage + 1 >= next.stage
			&& GameManager.Instance.m_GameData.MyGold >= next.making;
	}

	public bool IsBuyEnableCheck()
	{
		for (int i = 0; i < m_Collections.Count; i++)
		{
			if (IsBuyEnable(i))
				return true;
		}
		return false;
	}

	public void BuyClick(int kind)
	{
		if (!IsBuyEnable(kind))
			return;
		GameData data = GameManager.Instance.m_GameData;
		// NextLevel is read before the level rises, so the price paid is that of the level being
		// bought.
		data.MyGold -= NextLevel(kind).making;
		if (kind == 0)
			data.AddMoveLevel++;
		else if (kind == 1)
			data.AddGoldLevel++;
		else
			data.AddScoreLevel++;
		data.SaveData_PlayerPrefs();
		WorldMapUI.instance.MyGold.text = data.MyGold.ToString();
		FirebaseManager.Instance.LogEvent_Collection(((UIThreeMatchCollection.Collection)kind).ToString(), Level(kind));
		GameManager.Instance.AchievementChk(AchievementType.LevelupCollection, Level(kind));
		// Running Init again refreshes the gold label and every price after the purchase.
		Init();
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
