/*
 * Tests the walk across the world map: starting a stage from its button, clearing it and returning
 * to the map, being paid a stage's gold box, and the character walking on to start the next stage.
 * It also covers star gates, moving into the next part, and keeping progress across a restart.
 * PlayFromMap boots a returning player at a given part and stage with chosen best stars, then
 * starts the current stage. StageButton finds a visible map button by its 1-based number.
 * ClearAndReturn records a clear of the running stage and goes back to the map. Progress is read
 * back from PlayerPrefs, game data and the host's show output.
 */
using UnityEngine;
using Xunit;

public class WorldMapTests
{
    /// <summary>A returning player on the map at part/stage, with the best stars given; then that stage is started from its button.</summary>
    static void PlayFromMap(int part, int stage, params int[] stars)
    {
        ShellTest.Start(() =>
        {
            ShellTest.Returning();
            PlayerPrefs.SetInt("CurrenPart", part);
            PlayerPrefs.SetInt("CurrentStage", stage);
            ShellTest.Stars(stars);
        });
        ShellTest.StepUntil(() => ShellTest.State == GAMESTATE.WorldMap, 3f);
        // TotalnowStage counts from 0, so part 0 stage 0 becomes the host's "stage 1".
        Host.Do("stage " + (StageItemManager.Instance.TotalnowStage + 1));
        Assert.Equal(GAMESTATE.ThreeMatch, ShellTest.State);
    }

    static StageItem StageButton(int number)
    {
        foreach (StageItem item in StageItemManager.Instance.GetComponentsInChildren<StageItem>())
            if (item.gameObject.activeSelf && item.StageNumber == number - 1) return item;
        return null;
    }

    /// <summary>What the board and the result popup's next button do after a clear.</summary>
    static void ClearAndReturn(int stars)
    {
        // Records the clear for whichever stage m_StageIndex names, so it must be called while a
        // stage is running; only the star count varies between calls.
        GameManager.Instance.StageClear(MatchManager.Instance.m_StageIndex, stars, 2000, 3);
        UI_CarPort.Instance.MoveToWorldMap();
    }

    [Fact]
    public void ClearingStageOne_PaysItsGoldBoxWalksOnAndStartsStageTwo()
    {
        PlayFromMap(0, 0);
        Assert.Equal(1, MatchManager.Instance.m_StageIndex);
        ClearAndReturn(2);
        Assert.Equal(GAMESTATE.WorldMap, ShellTest.State);

        // Stage 1's box of 100 is counted onto the label before the character walks.
        ShellTest.StepUntil(() => WorldMapUI.instance.MyGold.text == "100", 4f);
        Assert.Equal(2, StageButton(1).acquiredStar);
        Vector3 start = StageItemManager.Instance.Character.transform.position;

        // After the walk stage 2 starts on its own, and CurrentStage moves from 0 to 1.
        ShellTest.StepUntil(() => ShellTest.State == GAMESTATE.ThreeMatch, 4f);
        Assert.Equal(2, MatchManager.Instance.m_StageIndex);
        Assert.NotEqual(start, StageItemManager.Instance.Character.transform.position);
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentStage"));
        Assert.Equal(100, PlayerPrefs.GetInt("MyGold"));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void TwoClearsInARow_WalkOneStageEach()
    {
        PlayFromMap(0, 0);
        ClearAndReturn(3);
        // Waiting for stage index 2 makes sure the first walk has finished before the second
        // clear. That clear moves CurrentStage to 2 while gold stays 100, since stage 2 shows no
        // box.
        ShellTest.StepUntil(() => MatchManager.Instance.m_StageIndex == 2, 5f);
        ClearAndReturn(3);
        EngineHost.StepSeconds(4f);

        Assert.Equal(3, MatchManager.Instance.m_StageIndex);
        Assert.Equal(2, PlayerPrefs.GetInt("CurrentStage"));
        Assert.Equal(100, PlayerPrefs.GetInt("MyGold"));
    }

    /// <summary>Stage 5 cleared and its box paid: after a restart the box stays paid and the gate before stage 6 holds.</summary>
    [Fact]
    public void ProgressStarsAndGold_SurviveARestart()
    {
        // The returned folder is kept, so that after Quit the second Start reopens the same prefs.
        string dir = ShellTest.Start(() => { ShellTest.Returning(); ShellTest.Stars(3, 1, 1, 1, 1); PlayerPrefs.SetInt("CurrentStage", 4); PlayerPrefs.SetInt("MyGold", 340); });
        ShellTest.StepUntil(() => ShellTest.State == GAMESTATE.WorldMap, 3f);
        EngineHost.Quit();

        ShellTest.Start(null, dir);
        ShellTest.StepUntil(() => ShellTest.State == GAMESTATE.WorldMap, 3f);
        string shown = Host.Do("show");
        // Stars add up to 3+1+1+1+1 = 7, short of the 12 the gate before stage 6 needs.
        Assert.Contains("gold 340  stars 7", shown);
        Assert.Contains("1:open*** 2:open* 3:open* 4:open* 5:open* 6:locked[gate 12] 7:locked 8:locked[box 400]", shown);
    }

    [Fact]
    public void StarGate_StopsTheWalkWithPopup11()
    {
        // Stages 1 to 4 with one star each, plus 3 for stage 5, give 7 stars, short of 12. The
        // walk stops at popup 11 and CurrentStage stays 4.
        PlayFromMap(0, 4, 1, 1, 1, 1);
        ClearAndReturn(3);
        EngineHost.StepSeconds(4f);

        Assert.Equal(GAMESTATE.WorldMap, ShellTest.State);
        Assert.Contains(11, Popup_Manager.INSTANCE.popup_stack);
        Assert.Equal(12, StageItemManager.Instance.NeedStar);
        Assert.Equal(4, PlayerPrefs.GetInt("CurrentStage"));
        Assert.Equal(0, PlayerPrefs.GetInt("CurrenPart"));

        // Cleared again behind the gate, then the map is left and shown again: no second box, no replay.
        Host.Do("click Popups/Popup11/ExitButton");
        // Stage 5 is replayed behind the gate, and MoveToWorldMap is called again to show the map
        // a second time. No popup should remain, touch should be enabled, and MyGold is expected
        // at 300.
        Host.Do("stage 5");
        ClearAndReturn(1);
        EngineHost.StepSeconds(2f);
        UI_CarPort.Instance.MoveToWorldMap();
        EngineHost.StepSeconds(1f);
        Assert.Empty(Popup_Manager.INSTANCE.popup_stack);
        Assert.True(GameManager.Instance.m_isTouch);
        Assert.Equal(300, GameManager.Instance.m_GameData.MyGold);
    }

    [Fact]
    public void LastStageOfAPath_WalksIntoTheNextPart()
    {
        // Four stages at 3 stars plus 3 for stage 5 give 15, which passes the gate of 12. The walk
        // crosses into part 1 with CurrentStage 0, and stage 6 starts.
        PlayFromMap(0, 4, 3, 3, 3, 3);
        ClearAndReturn(3);
        ShellTest.StepUntil(() => ShellTest.State == GAMESTATE.ThreeMatch, 6f);

        Assert.Equal(6, MatchManager.Instance.m_StageIndex);
        Assert.Equal(1, PlayerPrefs.GetInt("CurrenPart"));
        Assert.Equal(0, PlayerPrefs.GetInt("CurrentStage"));
        Assert.Equal(300, GameManager.Instance.m_GameData.MyGold);
    }

    [Fact]
    public void LockedStageButtons_DoNotStart_AndOldStagesReplayWithoutWalking()
    {
        PlayFromMap(0, 2, 2, 2, 1);
        // SetGameState returns to the map without a clear. Stage 4 lies past CurrentStage 2 and is
        // locked, so its button leaves the state unchanged.
        GameManager.Instance.SetGameState(GAMESTATE.WorldMap);
        Host.Do("stage 4");
        Assert.Equal(GAMESTATE.WorldMap, ShellTest.State);

        Host.Do("stage 1");
        Assert.Equal(1, MatchManager.Instance.m_StageIndex);
        // Replaying stage 1 raises its best to 3 stars but leaves CurrentStage at 2, with no walk
        // and no new stage started.
        ClearAndReturn(3);
        EngineHost.StepSeconds(3f);
        Assert.Equal(GAMESTATE.WorldMap, ShellTest.State);
        Assert.Equal(3, GameManager.Instance.m_GameData.GetBestStarCount(1));
        Assert.Equal(2, PlayerPrefs.GetInt("CurrentStage"));

        // Stage 3 has stars but was never walked on (the result was left by quitting): its clear walks on.
        Host.Do("stage 3");
        ClearAndReturn(1);
        // CurrentStage reaching 3 shows the walk went on from stage 3.
        ShellTest.StepUntil(() => PlayerPrefs.GetInt("CurrentStage") == 3, 4f);
        Assert.Equal(3, PlayerPrefs.GetInt("CurrentStage"));
    }
}
