/*
 * Keeps a stack of open popups, each an index into popup_list, plus one shared backdrop panel
 * whose depth stays one below the topmost popup. Callers set popup_index and call Popup_Push,
 * which picks the opening delay from the index and starts a coroutine. That coroutine pushes the
 * index, blocks touch for the delay, activates the popup, and runs its component's Init and a
 * sound. Popup_Pop hides the top entry, moves or hides the backdrop, refreshes the popup now
 * revealed and runs cleanup chosen by popup_index. Update routes Escape to the top popup or to a
 * per-screen action, and the remaining methods gate full-screen ads on stage progress and
 * GameManager flags.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Popup_Manager : MonoBehaviour
{
	/// <summary>
	/// Backdrop shared by all popups; its UIPanel depth is moved so it sits directly beneath
	/// whichever popup is on top.
	/// </summary>
	public GameObject popup_bg;
	/// <summary>
	/// Popups addressed by index; every index that is pushed must have an entry here, and most
	/// indices are expected to carry the component whose Init displaypop calls.
	/// </summary>
	public List<GameObject> popup_list = new List<GameObject>();
	/// <summary>
	/// Indices of open popups, topmost last; the same index can appear twice, since the Popup_Push
	/// guard only blocks an immediate repeat.
	/// </summary>
	public Stack<int> popup_stack = new Stack<int>();

	private static Popup_Manager instance;
	/// <summary>
	/// Finds the scene's Popup_Manager on first access and caches it; it stays null while none
	/// exists in the scene.
	/// </summary>
	public static Popup_Manager INSTANCE {
		get {
			if (instance == null)
				instance = FindObjectOfType(typeof(Popup_Manager)) as Popup_Manager;

			return instance;
		}
	}

	/// <summary>
	/// Set by callers before Popup_Push or Popup_Push1; Popup_Pop and MyInfoSetting read it too, so
	/// it still holds the last requested index after that popup closes.
	/// </summary>
	public int popup_index = 0;
	private int before_depth = 0;

	/// <summary>
	/// Chosen in Popup_Push from the index; parents popups wait 0.2 seconds before appearing, child
	/// popups one frame.
	/// </summary>
	public PopUpType m_popuptype = PopUpType.parents;
	public bool salechk = false;
	public bool rewardtruckpopupclose = false;
	public bool shoppopchk = false;
	/// <summary>
	/// Last index sent through Popup_Push; a repeat of it is ignored until Popup_Pop or Init resets
	/// this to -1, so repeated calls with the same index open it once.
	/// </summary>
	public int beforeindex = -1;
	public bool addfree_popupchk;
	public bool add_displaychk;
	public int missioncnt = 1;

	// Use this for initialization
	void Start ()
	{
		Init ();
	}

	public void Init()
	{
		// Null slots are skipped so gaps in the list do not stop the rest from being hidden.
		for(int i=0;i<popup_list.Count;i++){
			if(popup_list[i]==null){
				continue;
			}
			popup_list[i].gameObject.SetActive(false);
		}
		beforeindex = -1;

		// Clearing the stack together with the guard returns the manager to a no-popup state; the
		// backdrop is parked at depth 5 and hidden until the next push.
		popup_stack.Clear ();
		popup_bg.GetComponent<UIPanel> ().depth = 5;
		popup_bg.SetActive (false);
	}

	public void Popup_Push()
	{
		// Example: with beforeindex 2, a second call with popup_index 2 returns at once; after
		// Popup_Pop sets beforeindex to -1 the same index opens again.
		if(beforeindex == popup_index)
			return;
		else
			beforeindex = popup_index;

		// Indices in neither list, such as 25, 28 to 31, 37 and 50 and up, keep m_popuptype from
		// the previous push, so their delay follows whatever opened before.
		switch(popup_index)
		{
		case 0:
		case 1:
		case 2:
		case 9:
		case 10:
		case 11:
		case 13:
		case 16:
		case 17:
		case 18:
		case 21:
		case 26:
		case 27:
		case 32:
		case 33:
		case 34:
		case 35:
		case 36:
		case 38:
		case 39:
		case 40:
		case 41:
		case 42:
		case 43:
		case 44:
		case 45:
		case 46:
		case 47:
		case 48:
		case 49:
			m_popuptype = PopUpType.parents;
			break;
		case 3:
		case 4:
		case 5:
		case 6:
		case 7:
		case 8:
		case 12:
		case 14:
		case 15:
		case 19:
		case 20:
		case 22:
		case 23:
		case 24:
			m_popuptype = PopUpType.child;
			break;
		}
		// StartCoroutine runs displaypop up to its first yield right away, so the index is already
		// on popup_stack when this returns; the popup appears only after the wait.
		StartCoroutine (displaypop (popup_index));
	}

	IEnumerator displaypop(int index)
	{
		int current_index = index;
		popup_stack.Push (current_index);
		// Peek right after Push returns this same index, so the backdrop takes the new popup's
		// depth minus one; a popup at depth 20 puts the backdrop at 19, behind it.
		int bg_depth = popup_stack.Peek();
		popup_bg.GetComponent<UIPanel> ().depth = popup_list [bg_depth].GetComponent<UIPanel> ().depth - 1;
		popup_bg.SetActive (true);

		// Index 29 is pushed like any other popup but shown without the backdrop.
		if (current_index == 29) {
			popup_bg.SetActive(false);
		}

		// Touch stays off through the wait, and Update ignores Escape while it is off, so the
		// popup cannot be closed before it appears.
		GameManager.Instance.m_isTouch = false;
		if (m_popuptype == PopUpType.parents) {
			yield return new WaitForSeconds (0.2f);
		} else {
			yield return null;
		}
		GameManager.Instance.m_isTouch = true;

		popup_list [current_index].gameObject.SetActive (true);

		// Each case calls Init on the component expected at that index and plays a sound; some
		// indices only play a sound, and 3, 39, 40 and unlisted indices are just activated.
		switch (current_index) {
		case 0:
			// During the tutorial this popup is closed again at once through Popup_Pop, which also
			// plays the click sound and clears beforeindex.
			if (!TutorialManager.Instance.isTutorial) {
				popup_list [current_index].GetComponent<DailyRewardPop> ().Init ();
				Singleton<SoundManager>.Instance.PlayEffect("reward",false, 1f);
			}else{
				Popup_Pop ();
			}
			break;
		case 1:
			popup_list [current_index].GetComponent<OptionPop> ().Init ();
			Singleton<SoundManager>.Instance.PlayEffect("popup",false, 1f);
			break;
		case 2:
			popup_list [current_index].GetComponent<ShopPop> ().Init ();
			Singleton<SoundManager>.Instance.PlayEffect("popup",false, 1f);
			break;
		case 4:
			popup_list [current_index].GetComponent<GameContinuePop> ().Init ();
			Singleton<SoundManager>.Instance.PlayEffect("gameover",false, 1f);
			break;
		case 5:
			popup_list [current_index].GetComponent<GameinfoPop> ().Init ();
			Singleton<SoundManager>.Instance.PlayEffect("popup",false, 1f);
			break;
		case 6:
			popup_list [current_index].GetComponent<MissionPop> ().Init ();
			Singleton<SoundManager>.Instance.PlayEffect("popup",false, 1f);
			break;
		case 7:
			popup_list [current_index].GetComponent<AD_Free> ().Init ();
			Singleton<SoundManager>.Instance.PlayEffect("popup",false, 1f);
			break;
		case 8:
			// Same tutorial rule as index 0.
			if (!TutorialManager.Instance.isTutorial) {
				popup_list [current_index].GetComponent<Rate> ().Init ();
				Singleton<SoundManager>.Instance.PlayEffect("popup",false, 1f);
			}else{
				Popup_Pop ();
			}
			break;
		case 9:
			popup_list [current_index].GetComponent<Special_Gift> ().Init ();
			Singleton<SoundManager>.Instance.PlayEffect("reward",false, 1f);
			break;
		case 10:
			popup_list [current_index].GetComponent<Game_Center> ().Init ();
			Singleton<SoundManager>.Instance.PlayEffect("popup",false, 1f);
			break;
		case 11:
			popup_list [current_index].GetComponent<GateWayPop> ().Init ();
			Singleton<SoundManager>.Instance.PlayEffect("popup",false, 1f);
			break;
		case 12:
			popup_list [current_index].GetComponent<SuperSale> ().Init ();
			Singleton<SoundManager>.Instance.PlayEffect("reward",false, 1f);
			break;
		case 13:
			popup_list [current_index].GetComponent<GameQuitPop> ().Init ();
			Singleton<SoundManager>.Instance.PlayEffect("popup",false, 1f);
			break;
		case 14:
			popup_list [current_index].GetComponent<GameOverPop> ().Init ();
			Singleton<SoundManager>.Instance.PlayEffect("popup",false, 1f);
			break;
		case 15:
			popup_list [current_index].GetComponent<ItemBuyPop> ().Init ();
			Singleton<SoundManager>.Instance.PlayEffect("popup",false, 1f);
			break;
		case 16:
			popup_list [current_index].GetComponent<StageClearPop> ().Init ();
			break;
		case 17:
			popup_list [current_index].GetComponent<PausePop> ().Init ();
			Singleton<SoundManager>.Instance.PlayEffect("popup",false, 1f);
			break;
		case 18:
			popup_list [current_index].GetComponent<GameResultPop> ().Init ();
			break;
		case 19:
			popup_list [current_index].GetComponent<TruckInfoPop> ().Init ();
			Singleton<SoundManager>.Instance.PlayEffect("popup",false, 1f);
			break;
		case 20:
			popup_list [current_index].GetComponent<FoodTruckSalePop> ().Init ();
			Singleton<SoundManager>.Instance.PlayEffect("popup",false, 1f);
			break;
		case 21:
			popup_list [current_index].GetComponent<TruckAlbumPop> ().Init ();
			Singleton<SoundManager>.Instance.PlayEffect("popup",false, 1f);
			break;
		case 22:
			popup_list [current_index].GetComponent<TruckAlbumPop> ().Init ();
			Singleton<SoundManager>.Instance.PlayEffect("popup",false, 1f);
			break;
		case 23:
			popup_list [current_index].GetComponent<TruckShopPop> ().Init ();
			Singleton<SoundManager>.Instance.PlayEffect("popup",false, 1f);
			break;
		case 24:
			popup_list [current_index].GetComponent<RewardtruckPop> ().Init ();
			Singleton<SoundManager>.Instance.PlayEffect("reward",false, 1f);
			break;
		case 25:
			popup_list [current_index].GetComponent<MyBestTruckPop> ().Init ();
			Singleton<SoundManager>.Instance.PlayEffect("reward",false, 1f);
			break;
		case 26:
			popup_list [current_index].GetComponent<SpecialMissionPop> ().Init ();
			Singleton<SoundManager>.Instance.PlayEffect("popup",false, 1f);
			break;
		case 27:
			popup_list [current_index].GetComponent<MissionRewardPop> ().Init ();
			Singleton<SoundManager>.Instance.PlayEffect("reward",false, 1f);
			break;
		case 28:
			Singleton<SoundManager>.Instance.PlayEffect("popup",false, 1f);
			break;
		case 29:
			Singleton<SoundManager>.Instance.PlayEffect("popup",false, 1f);
			break;
		case 30:
			Singleton<SoundManager>.Instance.PlayEffect("popup",false, 1f);
			break;
		case 31:
			Singleton<SoundManager>.Instance.PlayEffect("popup",false, 1f);
			break;
		case 32:
			popup_list [current_index].GetComponent<LanguagePop> ().Init ();
			Singleton<SoundManager>.Instance.PlayEffect("popup",false, 1f);
			break;
		case 33:
			popup_list [current_index].GetComponent<NoticePop> ().Init ();
			Singleton<SoundManager>.Instance.PlayEffect("popup",false, 1f);
			break;
		case 34:
			popup_list [current_index].GetComponent<FreeRewardPop> ().Init ();
			Singleton<SoundManager>.Instance.PlayEffect("popup",false, 1f);
			break;
		case 35:
			popup_list [current_index].GetComponent<SpecialItemPop> ().Init ();
			Singleton<SoundManager>.Instance.PlayEffect("popup",false, 1f);
			break;
		case 36:
			popup_list [current_index].GetComponent<SpecialItemPop2> ().Init ();
			Singleton<SoundManager>.Instance.PlayEffect("popup",false, 1f);
			break;
		case 37:
			popup_list [current_index].GetComponent<RandomBoxTruckPop> ().Init ();
			Singleton<SoundManager>.Instance.PlayEffect("popup",false, 1f);
			break;
		case 38:
			popup_list [current_index].GetComponent<SharePop> ().Init ();
			Singleton<SoundManager>.Instance.PlayEffect("popup",false, 1f);
			break;
		case 41:
			Singleton<SoundManager>.Instance.PlayEffect ("popup", false, 1f);
			break;
		case 42:
			popup_list [current_index].GetComponent<OneButtonPopup> ().Init ();
			Singleton<SoundManager>.Instance.PlayEffect("popup",false, 1f);
			break;
		case 43:
			popup_list [current_index].GetComponent<TwoButtonPopup> ().Init ();
			Singleton<SoundManager>.Instance.PlayEffect("popup",false, 1f);
			break;
		case 44:
			popup_list [current_index].GetComponent<OneImageButtonPopup> ().Init ();
			Singleton<SoundManager>.Instance.PlayEffect("popup",false, 1f);
			break;
		case 45:
			popup_list [current_index].GetComponent<TwoImageButtonPopup> ().Init ();
			Singleton<SoundManager>.Instance.PlayEffect("popup",false, 1f);
			break;
		case 46:
			Singleton<SoundManager>.Instance.PlayEffect("popup",false, 1f);
			break;
		case 47:
			Singleton<SoundManager>.Instance.PlayEffect("popup",false, 1f);
			break;
		case 48:
			Singleton<SoundManager>.Instance.PlayEffect("popup",false, 1f);
			break;
		case 49:
			Singleton<SoundManager>.Instance.PlayEffect("popup",false, 1f);
			break;
		case 50:
			popup_list [current_index].GetComponent<CollectionPop> ().Init ();
			Singleton<SoundManager>.Instance.PlayEffect("popup",false, 1f);
			break;
		case 51:
			Singleton<SoundManager>.Instance.PlayEffect("popup",false, 1f);
			break;
		case 52:
			Singleton<SoundManager>.Instance.PlayEffect("popup",false, 1f);
			break;
		case 53:
			Singleton<SoundManager>.Instance.PlayEffect("popup",false, 1f);
			break;
		case 54:
			Singleton<SoundManager>.Instance.PlayEffect("popup",false, 1f);
			break;
		case 55:
			Singleton<SoundManager>.Instance.PlayEffect("popup",false, 1f);
			break;
		case 56:
			Singleton<SoundManager>.Instance.PlayEffect("popup",false, 1f);
			break;
		case 57:
			popup_list [current_index].GetComponent<ADPresentPopup> ().Init ();
			Singleton<SoundManager>.Instance.PlayEffect("popup",false, 1f);
			break;
		case 58:
			Singleton<SoundManager>.Instance.PlayEffect("popup",false, 1f);
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Shows and pushes popup_index at once, with no beforeindex guard, delay, touch blocking, Init
	/// or sound; the backdrop takes the depth of the popup that was on top before this push, and
	/// keeps its depth when the stack was empty.
	/// </summary>
	public void Popup_Push1()
	{
		if (popup_stack.Count > 0) {
			int temp = popup_stack.Peek ();
			popup_bg.GetComponent<UIPanel> ().depth = popup_list [temp].GetComponent<UIPanel> ().depth;
		}
			
		popup_list [popup_index].gameObject.SetActive (true);
		popup_stack.Push (popup_index);

		popup_bg.SetActive (true);
	}

	public void Popup_Pop()
	{
		Singleton<SoundManager>.Instance.PlayEffect("button_click",false, 1f);
		// before_index stays 0 unless a popup remains open, and 0 matches none of the refresh
		// cases below, so nothing is refreshed when the stack empties.
		int before_index = 0;
		// Clearing the guard lets the same index be pushed again right after closing.
		beforeindex = -1;
		if (popup_stack.Count > 0) {
			// Example: with stack [2, 15], popup 15 is hidden, 2 is on top again and the backdrop
			// moves to popup 2's depth minus one.
			int closed_index = popup_stack.Pop ();
			popup_list [closed_index].gameObject.SetActive (false);
			if (popup_stack.Count > 0) {
				before_index = popup_stack.Peek ();
				popup_bg.GetComponent<UIPanel> ().depth = popup_list [before_index].GetComponent<UIPanel> ().depth - 1;
			} else {
				beforeindex = -1;
				popup_bg.gameObject.SetActive (false);
			}
		} else if (popup_stack.Count <= 0) {
			beforeindex = -1;
			popup_bg.SetActive (false);

			if(GameManager.Instance.m_CrruntUI.m_GameState != GAMESTATE.ThreeMatch)
			{
				popup_index = 13;
				Popup_Push();
			}
		}
		// Re-runs setup on the popup now revealed: gold labels for 11 and 4, Init for 1, and for
		// 24 the play button of the result popup at index 18 when gameresultchk is not set.
		switch (before_index) {
		case 11://내가가진 골드
			popup_list [11].GetComponent<GateWayPop> ().MyGoldSetting ();
			break;
		case 4://내가가진 골드
			popup_list [4].GetComponent<GameContinuePop> ().nowGoldSetting ();
			break;
		case 1:
			popup_list [1].GetComponent<OptionPop> ().Init ();
			break;
		case 24:
			if (popup_stack.Count > 0 && !GameManager.Instance.gameresultchk) {
				popup_list [18].GetComponent<GameResultPop> ().playbuttondisplay ();
			}
			break;
		}
		// This switch reads popup_index, the last index a caller requested, not the index just
		// closed; the two match only when the closed popup was the last one requested.
		switch(popup_index)
		{
		case 0:
			// When m_adsRewardchk is set, MyInfoSetting and DailySetting are skipped; the flag is
			// cleared either way, so it affects one close only.
			if(GameManager.Instance.m_adsRewardchk)
			{
			}
			else
			{
				MyInfoSetting ();
				Singleton<TimeManager>.Instance.DailySetting ();
			}
			GameManager.Instance.m_adsRewardchk = false;
			break;
		case 1:
			// Coupon gold is passed to GoldSetting once on closing index 1, and the flag is
			// cleared.
			if (GameManager.Instance.m_coupongoldechk) {
				WorldMapUI.instance.GoldSetting (GameManager.Instance.m_coupongold);
			}
			GameManager.Instance.m_coupongoldechk = false;
			break;
		case 2:
			shoppopchk = false;
			break;
		case 7:
			// Clears the flag AddFreePopSetting raises; with newstageclear set, stage start setup
			// runs with the stored reward star count.
			instance.addfree_popupchk = false;
			if (GameManager.Instance.newstageclear) {
				StageItemManager.Instance.StageSartSetting (StageItemManager.Instance.rewardstar);
			}
			break;
		case 8:
			GameManager.Instance.m_ratepopchk = false;
			if (GameManager.Instance.newstageclear) {
				StageItemManager.Instance.StageSartSetting (StageItemManager.Instance.rewardstar);
			}
			break;
		case 9:
			GameManager.Instance.m_isTouch = false;
			WorldMapUI.instance.dailyrewardgold.gameObject.SetActive(true);
			break;
		case 24:
			if (popup_stack.Count > 0 && !GameManager.Instance.gameresultchk) {
				popup_list [18].GetComponent<GameResultPop> ().playbuttondisplay ();
			}
			break;
		case 33:
			// Once m_specialPopchk is set and saved under "SpecialPopchk", later closes at stage
			// 29 skip this branch.
			if (StageItemManager.Instance.TotalnowStage == 29 && !GameManager.Instance.m_specialPopchk) {
				GameManager.Instance.m_specialPopchk = true;
				SecurityPlayerPrefs.SetBool ("SpecialPopchk", GameManager.Instance.m_specialPopchk);
				WorldMapUI.instance.WorldmapStart ();
			}
			break;
		}
	}
	/// <summary>
	/// Applies the reward held by the DailyRewardPop at popup_index, so popup_index must still name
	/// that popup; Popup_Pop calls this only in its index 0 branch. Type 0 passes DailyRewardcnt to
	/// GoldSetting, type 1 adds it to an item count, type 2 only calls NextMovechk, and any other
	/// type does nothing.
	/// </summary>
	public void MyInfoSetting()
	{
		if(popup_list [popup_index].GetComponent<DailyRewardPop> ().DailyRewardtype == 0)
		{
			int gold = popup_list [popup_index].GetComponent<DailyRewardPop> ().DailyRewardcnt;
			WorldMapUI.instance.GoldSetting (gold);
		}
		else if(popup_list [popup_index].GetComponent<DailyRewardPop> ().DailyRewardtype == 1)
		{
			int itemCount = popup_list [popup_index].GetComponent<DailyRewardPop> ().DailyRewardcnt;
			int itemType = popup_list [popup_index].GetComponent<DailyRewardPop> ().itemtype;
			// Example: itemtype 2 with DailyRewardcnt 3 raises MyItemCnt[2] by 3 and stores the
			// new total under the key "MyItem2".
			GameManager.Instance.m_GameData.MyItemCnt[itemType]+=itemCount;
			SecurityPlayerPrefs.SetInt ("MyItem" + itemType, GameManager.Instance.m_GameData.MyItemCnt[itemType]);
			WorldMapUI.instance.NextMovechk ();
		}else if(popup_list [popup_index].GetComponent<DailyRewardPop> ().DailyRewardtype == 2)
		{
			WorldMapUI.instance.NextMovechk ();
		}
	}

	/// <summary>
	/// Raises addfree_popupchk only from stage 10 on, with ads not removed, m_addfreedisplaychk
	/// set, m_fulladdisplaycnt exactly 2 or 4 and AdsFreeDisplayCnt below 8; it never lowers the
	/// flag, which Popup_Pop clears when index 7 closes.
	/// </summary>
	public void AddFreePopSetting()
	{
		if(StageItemManager.Instance.TotalnowStage < 10)
			return;

		if(!GameManager.Instance.m_GameData.AdsFreeChk && GameManager.Instance.m_addfreedisplaychk)
		{
			if(GameManager.Instance.m_fulladdisplaycnt == 2 || GameManager.Instance.m_fulladdisplaycnt == 4)
			{
				if(GameManager.Instance.m_GameData.AdsFreeDisplayCnt < 8)
				{
					addfree_popupchk = true;
				}
			}
		}
	}
	/// <summary>
	/// Checks run in order and the first match wins: a pending freemovechk or m_ratechk is consumed
	/// with ResumeAdsTimechk and nothing else happens.
	/// </summary>
	public void OnResumePauseChk()
	{
		if(GameManager.Instance.freemovechk)
		{
			GameManager.Instance.ResumeAdsTimechk ();
			GameManager.Instance.freemovechk = false;
			return;
		}
		if(GameManager.Instance.m_ratechk)
		{
			GameManager.Instance.ResumeAdsTimechk ();
			GameManager.Instance.m_ratechk = false;
			return;
		}

		// In a match, index 17 (PausePop) opens only with no popup open, no tutorial playing, the
		// match outside bonus, clear and fail, and GamePlayFirst not set.
		if(GameManager.Instance.m_CrruntUI.m_GameState == GAMESTATE.ThreeMatch)
		{
			if(!TutorialManager.Instance.IsPlay 
				&& MatchManager.Instance.m_MatchState != MatchState.BonusTime
				&& MatchManager.Instance.m_MatchState != MatchState.GameClear
				&& MatchManager.Instance.m_MatchState != MatchState.GameFail
				&& INSTANCE.popup_stack.Count <= 0
				&& !GameManager.Instance.m_GameData.GamePlayFirst)
			{
				INSTANCE.popup_index = 17;
				INSTANCE.Popup_Push();
				GameManager.Instance.OnResumechk = true;
			}
		}
		else
		{
			// Elsewhere a full-screen ad shows from stage 10 on and only with no popup open;
			// m_add_displaychk is consumed, and m_fulladdisplaycnt counts the showing, which is
			// the count AddFreePopSetting tests for 2 or 4.
			if(StageItemManager.Instance.TotalnowStage < 10)
				return;

			if(!GameManager.Instance.m_GameData.AdsFreeChk && GameManager.Instance.m_add_displaychk)
			{
				if(INSTANCE.popup_stack.Count <= 0)
				{
					GameManager.Instance.m_fulladdisplaycnt++;
					GameManager.Instance.m_add_displaychk = false;
					GameManager.Instance.ResumeAdsTimechk ();
					AdMob_Manager.Instance.AdMob_FullAd_Show(null);
				}
			}
		}
	}
	/// <summary>
	/// Same ad path as the non-match branch of OnResumePauseChk, but with no match branch, no
	/// m_ratechk check and no empty-stack requirement.
	/// </summary>
	public void ResumeAdsChk()
	{
		if(GameManager.Instance.freemovechk)
		{
			GameManager.Instance.ResumeAdsTimechk ();
			GameManager.Instance.freemovechk = false;
			return;
		}

		if(StageItemManager.Instance.TotalnowStage < 10)
			return;

		if(!GameManager.Instance.m_GameData.AdsFreeChk && GameManager.Instance.m_add_displaychk)
		{
			GameManager.Instance.m_fulladdisplaycnt++;
			GameManager.Instance.m_add_displaychk = false;
			GameManager.Instance.ResumeAdsTimechk ();
			AdMob_Manager.Instance.AdMob_FullAd_Show(null);
		}
	}

	/// <summary>
	/// Tests the same conditions adddisplaysetting acts on, without changing any flag.
	/// </summary>
	public bool addisplaychk()
	{
		if(StageItemManager.Instance.TotalnowStage < 10)
			return false;

		if(!GameManager.Instance.m_GameData.AdsFreeChk && GameManager.Instance.m_gameresult_add_displaychk)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Consumes m_gameresult_add_displaychk, so one ad shows per raise of that flag, and counts it
	/// in m_fulladdisplaycnt.
	/// </summary>
	public void adddisplaysetting()
	{
		if(StageItemManager.Instance.TotalnowStage < 10)
			return;

		if(!GameManager.Instance.m_GameData.AdsFreeChk && GameManager.Instance.m_gameresult_add_displaychk)
		{
			GameManager.Instance.m_gameresult_add_displaychk = false;
			GameManager.Instance.m_fulladdisplaycnt++;
			GameManager.Instance.GameResultAddChk ();
            AdMob_Manager.Instance.AdMob_FullAd_Show(null);
		}
	}

	/// <summary>
	/// Returns true after skipping a running tutorial, which makes Update drop that Escape press.
	/// </summary>
	bool isTutorialCheck()
	{
		if(TutorialManager.Instance.IsPlay)
		{
			TutorialManager.Instance.OnClick_Skip();
			return true;
		}
		return false;
	}

	// Update is called once per frame
	void Update ()
	{
		// Escape order: a running tutorial is skipped first, then the press is ignored while touch
		// is blocked, then the top popup handles it, and only with no popup open does the current
		// screen act.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (isTutorialCheck())
				return;

			if(!GameManager.Instance.m_isTouch)
				return;
			
			if(popup_stack.Count > 0)
			{
				// On the CarPort screen with playstatechk or gameresultchk set, the result popup
				// at index 18 is not closed by its own back handler; Escape moves to the world map
				// instead.
				if(GameManager.Instance.m_CrruntUI.m_GameState == GAMESTATE.CarPort
					&& (GameManager.Instance.playstatechk || GameManager.Instance.gameresultchk))
				{
					int temp = popup_stack.Peek();
					if(temp != 18)
					{
						// Any popup that can reach the top of the stack needs a BackClickPop
						// component, since the result of GetComponent is used without a check.
						popup_list[temp].GetComponent<BackClickPop>().BackButtonClick();
					}
					if (temp == 18)
					{
						UI_CarPort.Instance.MoveToWorldMap ();
					}
				}else{
					int temp = popup_stack.Peek();
					popup_list[temp].GetComponent<BackClickPop>().BackButtonClick();
				}


			}
			else if (popup_stack.Count <= 0)
			{
				switch (GameManager.Instance.m_CrruntUI.m_GameState)
				{
				case GAMESTATE.CarPort:
					UI_CarPort.Instance.MoveToWorldMap();
					break;
				case GAMESTATE.Main:
					break;
				case GAMESTATE.ThreeMatch:
					// In a match, Escape opens the pause popup at index 17 during the action step
					// or after a clear; other steps ignore it.
					if (MatchManager.Instance.m_StepType == StepType.ACTION)
					{
						popup_index = 17;
						Popup_Push();
					}
					else if (MatchManager.Instance.m_MatchState == MatchState.GameClear)
					{
						popup_index = 17;
						Popup_Push();
					}
					break;
				case GAMESTATE.WorldMap:
					if(!GameManager.Instance.m_isTouch)
						return;
					// On the world map with nothing open, Escape opens index 13.
					popup_index = 13;
					Popup_Push();
					break;
				default:
					break;
				}
			}
		}
	}
}
