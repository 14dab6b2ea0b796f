/*
 * Drives the popup stack through the game scene. Each test loads it onto the world map and then
 * steps it with key, click and popup commands. It checks which popup indices are stacked, where
 * the shared backdrop sits in depth, and what gold and items are paid and saved. The helpers read
 * the stack top-first, read panel depths and label text by scene path, and close everything before
 * a test's own steps, so no popup opened on load is left in the way.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PopupTests
{
    static Popup_Manager PM { get { return Popup_Manager.INSTANCE; } }
    static GameData Data { get { return GameManager.Instance.m_GameData; } }
    static TableDataManager Table { get { return TableDataManager.Instance; } }

    /// <summary>Starts the game past its first play, so loading ends on the world map (which opens the daily reward).</summary>
    static void StartOnMap()
    {
        TestScene.Load("Threematch");
        // The first-play flag is cleared both in the saved prefs and in the loaded data, so
        // loading ends on the world map instead of going straight into stage 1.
        SecurityPlayerPrefs.SetBool("GamePlayFirst", false);
        Data.GamePlayFirst = false;
        EngineHost.StepSeconds(3f);
        Assert.Equal(GAMESTATE.WorldMap, GameManager.Instance.m_CrruntUI.m_GameState);
    }

    static void CloseAll()
    {
        // Popup_Pop removes only the top entry, so the loop repeats until the stack is empty; the
        // frame after it lets closed panels settle.
        while (PM.popup_stack.Count > 0)
            PM.Popup_Pop();
        EngineHost.Step(1);
    }

    /// <summary>
    /// The array is top first: after popup 1 and then popup 32 are opened, it reads { 32, 1 }.
    /// </summary>
    static int[] Stack() { return PM.popup_stack.ToArray(); }
    static int Depth(int index) { return PM.popup_list[index].GetComponent<UIPanel>().depth; }
    static int BgDepth() { return PM.popup_bg.GetComponent<UIPanel>().depth; }
    static string Text(string path) { return Host.Find(path).GetComponent<UILabel>().text; }

    [Fact]
    public void Stack_and_back_key()
    {
        StartOnMap();
        // The daily reward, popup 0, is the one popup open on arrival at the map.
        Assert.Equal(new[] { 0 }, Stack());
        TestScene.Do("key escape");
        Assert.Empty(Stack());
        Assert.False(PM.popup_bg.activeSelf);

        // Back on the map with nothing open asks to quit.
        TestScene.Do("key escape");
        EngineHost.StepSeconds(0.3f);
        Assert.Equal(new[] { 13 }, Stack());
        Assert.True(PM.popup_list[13].activeSelf);
        Assert.Equal(Depth(13) - 1, BgDepth());
        TestScene.Do("click Popups/Popup13/CancelButton");
        Assert.Empty(Stack());

        // A popup over a popup: the backdrop sits under the top one and back closes only that.
        TestScene.Do("popup 1");
        // The language button opens popup 32 over popup 1; back closes only 32, and the backdrop
        // drops to just under popup 1.
        TestScene.Do("click Popups/Popup1/LanguageButton");
        EngineHost.StepSeconds(0.3f);
        Assert.Equal(new[] { 32, 1 }, Stack());
        Assert.Equal(Depth(32) - 1, BgDepth());
        TestScene.Do("key escape");
        Assert.Equal(new[] { 1 }, Stack());
        Assert.False(PM.popup_list[32].activeSelf);
        Assert.Equal(Depth(1) - 1, BgDepth());
        TestScene.Do("key escape");
        Assert.Empty(Stack());

        // In a match, back first skips the stage's tutorial, then with nothing open pauses.
        StageItemManager.Instance.NextStagePlay();
        EngineHost.StepSeconds(3f);
        Assert.Equal(GAMESTATE.ThreeMatch, GameManager.Instance.m_CrruntUI.m_GameState);
        Assert.True(TutorialManager.Instance.IsPlay);
        // In a match, the first back press only skips the tutorial and pushes nothing; the second
        // opens popup 17, and the third closes it again.
        TestScene.Do("key escape");
        Assert.False(TutorialManager.Instance.IsPlay);
        Assert.Empty(Stack());
        TestScene.Do("key escape");
        EngineHost.StepSeconds(0.3f);
        Assert.Equal(new[] { 17 }, Stack());
        TestScene.Do("key escape");
        Assert.Empty(Stack());
    }

    [Fact]
    public void Pushing_the_open_popup_again_does_nothing_until_it_is_closed()
    {
        StartOnMap();
        CloseAll();
        TestScene.Do("popup 2");
        // A second push of the open popup 2 leaves a single entry; after a pop, pushing it works
        // again.
        TestScene.Do("popup 2");
        Assert.Equal(new[] { 2 }, Stack());
        PM.Popup_Pop();
        TestScene.Do("popup 2");
        Assert.Equal(new[] { 2 }, Stack());
    }

    [Fact]
    public void Daily_reward_pays_gold_or_items_when_closed()
    {
        StartOnMap();
        // Row 0 pays reward1 as gold. Row 1 pays reward2 items of item kind reward1, for example
        // items + reward2 in MyItemCnt[reward1].
        DailyReward gold = Table.m_DailyReward[0], item = Table.m_DailyReward[1];
        Assert.Equal(0, gold.type);
        Assert.Equal(1, item.type);
        int before = Data.MyGold;
        TestScene.Do("click Popups/Popup0/OkButton");
        Assert.Equal(before + gold.reward1, Data.MyGold);
        Assert.Equal(Data.MyGold, SecurityPlayerPrefs.GetInt("MyGold", 0));
        // Once claimed, DailyCheck is false, so switching from CarPort back to WorldMap does not
        // open popup 0 again.
        Assert.False(TimeManager.Instance.DailyCheck());

        // Showing the map again the same day does not open it again.
        GameManager.Instance.SetGameState(GAMESTATE.CarPort);
        GameManager.Instance.SetGameState(GAMESTATE.WorldMap);
        EngineHost.StepSeconds(0.5f);
        Assert.DoesNotContain(0, Stack());
        CloseAll();

        // The next day's row gives items of its kind.
        int items = Data.MyItemCnt[item.reward1];
        TestScene.Do("popup 0");
        // Closing with back pays the next row's items and leaves the gold from the first claim
        // unchanged.
        TestScene.Do("key escape");
        Assert.Equal(items + item.reward2, Data.MyItemCnt[item.reward1]);
        Assert.Equal(items + item.reward2, SecurityPlayerPrefs.GetInt("MyItem" + item.reward1, 0));
        Assert.Equal(before + gold.reward1, Data.MyGold);
    }

    [Fact]
    public void Daily_reward_taken_through_an_ad_is_not_paid_again()
    {
        StartOnMap();
        int before = Data.MyGold;
        // With the ad-reward flag set, closing pays no gold and the flag is reset.
        GameManager.Instance.m_adsRewardchk = true;
        TestScene.Do("key escape");
        Assert.Equal(before, Data.MyGold);
        Assert.False(GameManager.Instance.m_adsRewardchk);
    }

    /// <summary>Without the price the box opens the shop; with it the gold is spent and saved, and
    /// popup 37 shows the truck rolled (seed 2 rolls grade 3), which becomes the best truck.</summary>
    [Fact]
    public void Random_box_opens_the_shop_without_gold_else_shows_the_truck_won_and_makes_it_the_best()
    {
        StartOnMap();
        CloseAll();
        GameManager.Instance.SetGameState(GAMESTATE.CarPort);
        TestScene.Do("click UI Root/UI_CarPort/TruckShopButton");
        // 4999 is one gold short of the price, so the shop, popup 2, opens over the box, giving {
        // 2, 23 }.
        Data.MyGold = 4999;
        TestScene.Do("click Popups/Popup23/BuyButton");
        Assert.Equal(new[] { 2, 23 }, Stack());
        PM.Popup_Pop();
        Data.MyGold = 5000;
        // Seeding Random makes the roll repeat; seed 2 lands on truck row 3.
        Random.InitState(2);
        TestScene.Do("click Popups/Popup23/BuyButton");
        // The OK button and every info layout stay hidden until the reveal has run; two more
        // seconds start every star effect.
        EngineHost.StepSeconds(0.25f);
        Assert.Equal(new[] { 37 }, Stack());
        Assert.Equal(0, SecurityPlayerPrefs.GetInt("MyGold", -1));
        RandomBoxTruckPop pop = PM.popup_list[37].GetComponent<RandomBoxTruckPop>();
        Assert.False(pop.okbtn.activeSelf);
        Assert.DoesNotContain(pop.infolist, l => l.activeSelf);
        EngineHost.StepSeconds(2f);
        Assert.All(pop.effectstar, e => Assert.True(e.isPlaying));

        FoodTruckinfo row = Table.m_Foodtruck[3];
        // Each expected line is a localized label followed by the row's bonus value, and only
        // bonuses above zero appear. Row 3 has all four, so the layout for four lines,
        // infolist[3], is the one shown.
        var expected = new[] {
            new { id = 120, v = row.moveplus }, new { id = 121, v = row.scoreplus },
            new { id = 122, v = row.goldplus }, new { id = 123, v = row.bonusplus } }
            .Where(b => b.v > 0).Select(b => TableDataManager.GetLocalizeText(b.id) + b.v).ToArray();
        Assert.Equal(4, expected.Length);
        GameObject layout = pop.infolist[expected.Length - 1];
        Assert.True(layout.activeSelf);
        Assert.Equal(expected, layout.GetComponent<truckinfotxt>().infotxt.Select(l => l.text).ToArray());
        Assert.Equal("4. " + TableDataManager.GetLocalizeText(61), pop.titletxt.text);
        Assert.True(pop.okbtn.activeSelf);

        // OK closes popup 37, and the car port's best-truck name then shows the rolled row's
        // title.
        TestScene.Do("click Popups/Popup37/OkButton");
        Assert.Empty(Stack());
        Assert.Equal("4. " + TableDataManager.GetLocalizeText(61), Text("UI Root/UI_CarPort/BestTruck/Name"));
    }

    [Fact]
    public void Truck_info_picks_the_layout_by_line_count_and_shows_the_first_truck_text_without_bonus()
    {
        StartOnMap();
        CloseAll();
        TruckInfoPop pop = PM.popup_list[19].GetComponent<TruckInfoPop>();
        // Opening with argument 0 shows only the first-truck text (string 180) and no bonus
        // layout.
        TestScene.Do("popup 19 0");
        Assert.True(pop.firsttrucklabel.gameObject.activeSelf);
        Assert.Equal(TableDataManager.GetLocalizeText(180), pop.firsttrucklabel.text);
        Assert.DoesNotContain(pop.infolist, l => l.activeSelf);
        TestScene.Do("key escape");
        Assert.Empty(Stack());

        // Opened twice, the lines are not added up.
        for (int i = 0; i < 2; i++)
        {
            // Row 1 has one bonus line, so only the first layout shows, and infotxtlist stays at
            // one entry on a second opening.
            TestScene.Do("popup 19 1");
            Assert.False(pop.firsttrucklabel.gameObject.activeSelf);
            Assert.Equal(new[] { true, false, false, false }, pop.infolist.Select(l => l.activeSelf).ToArray());
            Assert.Equal(TableDataManager.GetLocalizeText(120) + Table.m_Foodtruck[1].moveplus, pop.infolist[0].GetComponent<truckinfotxt>().infotxt[0].text);
            Assert.Single(pop.infotxtlist);
            TestScene.Do("key escape");
        }
    }

    [Fact]
    public void Result_shows_the_stars_won_then_pays_the_gold()
    {
        StartOnMap();
        CloseAll();
        // With two stars won, the first two of three star objects show. The pay is 2 × stargold
        // plus the best truck's goldplus, and the gold label shows that amount.
        StageItemManager.Instance.rewardstar = 2;
        int before = Data.MyGold;
        TestScene.Do("popup 18");
        GameResultPop pop = PM.popup_list[18].GetComponent<GameResultPop>();
        Assert.False(pop.playbutton.activeSelf);
        EngineHost.StepSeconds(2f);
        Assert.Equal(new[] { true, true, false }, pop.stars.Select(s => s.gameObject.activeSelf).ToArray());
        int gold = 2 * pop.stargold + Table.m_Foodtruck[CarPortManager.Instance.m_BestGrade].goldplus;
        Assert.Equal(before + gold, Data.MyGold);
        Assert.Equal(gold.ToString(), pop.goldtxt.text);
        Assert.True(pop.playbutton.activeSelf);
    }

    [Fact]
    public void Back_on_the_car_port_goes_to_the_map_also_from_the_result_after_a_game()
    {
        StartOnMap();
        CloseAll();
        GameManager.Instance.SetGameState(GAMESTATE.CarPort);
        TestScene.Do("key escape");
        Assert.Equal(GAMESTATE.WorldMap, GameManager.Instance.m_CrruntUI.m_GameState);

        CloseAll();
        GameManager.Instance.SetGameState(GAMESTATE.CarPort);
        // With the result flag set, back from popup 18 on the car port also goes to the map,
        // empties the stack and clears the flag.
        GameManager.Instance.gameresultchk = true;
        TestScene.Do("popup 18");
        TestScene.Do("key escape");
        Assert.Equal(GAMESTATE.WorldMap, GameManager.Instance.m_CrruntUI.m_GameState);
        Assert.Empty(Stack());
        Assert.False(GameManager.Instance.gameresultchk);
    }

    [Fact]
    public void Collection_can_be_bought_only_from_its_stage_with_enough_gold()
    {
        StartOnMap();
        CloseAll();
        CollectionPop pop = PM.popup_list[50].GetComponent<CollectionPop>();
        TestScene.Do("popup 50");
        Collection move = Table.m_Collection.First(c => c.type == 0 && c.level == 1);
        // The row for move level 1 is m_Collections[0][1]. Two stages before its own, it cannot be
        // bought even with 100000 gold.
        StageItemManager.Instance.TotalnowStage = move.stage - 2;
        Data.MyGold = 100000;
        Assert.Same(move, CollectionPop.m_Collections[0][1]);
        Assert.False(pop.IsBuyEnableCheck());

        // One stage before move.stage allows buying. Gold of making − 1 is still refused; exactly
        // making is accepted and leaves 0, which is saved and shown on the map.
        StageItemManager.Instance.TotalnowStage = move.stage - 1;
        Data.MyGold = move.making - 1;
        Assert.False(pop.IsBuyEnableCheck());
        Data.MyGold = move.making;
        Assert.True(pop.IsBuyEnableCheck());
        TestScene.Do("click Popups/Popup50/BuyButton1");
        Assert.Equal(1, Data.AddMoveLevel);
        Assert.Equal(0, Data.MyGold);
        Assert.Equal(1, SecurityPlayerPrefs.GetInt("AddMoveLevel", 0));
        Assert.Equal("0", Text("UI Root/UI_WorldMap/MyGold"));
    }
}
