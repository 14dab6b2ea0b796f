using UnityEngine;
using Xunit;

public class MapAndMatchTests
{
    /// <summary>The world map's collection button fills the collections, so a stage from 20 on shows
    /// the stamps and adds the move level's moves without popup 50 ever being opened.</summary>
    [Fact]
    public void CollectionStamps_ShowInNormalPlayFromTheMap()
    {
        CollectionPop.m_Collections.Clear();
        ShellTest.Start(() => { ShellTest.Returning(); PlayerPrefs.SetInt("CurrenPart", 3); PlayerPrefs.SetInt("CurrentStage", 4); PlayerPrefs.SetInt("AddMoveLevel", 1); });
        ShellTest.StepUntil(() => ShellTest.State == GAMESTATE.WorldMap, 3f);
        Host.Do("play 20");
        EngineHost.StepSeconds(3f);
        Assert.Equal("21", UI_ThreeMatch.Instance.MoveLabel.text);
        Assert.True(UI_ThreeMatch.Instance.m_Collection.Collections[0].gameObject.activeSelf);
        Assert.Empty(EngineHost.Errors);
    }

    /// <summary>Leaving the stage-1 tutorial match through the pause popup ends the match and the tutorial
    /// state, so the map's daily reward shows and pays.</summary>
    [Fact]
    public void LeavingATutorialMatch_EndsTheTutorialSoTheDailyRewardShows()
    {
        ShellTest.Start();
        ShellTest.StepUntil(() => TutorialManager.Instance.IsPlay, 4f);
        Host.Do("key escape");
        Host.Do("popup 17");
        Host.Do("click Popups/Popup17/ExitButton");
        EngineHost.StepSeconds(0.5f);
        Assert.False(TutorialManager.Instance.isTutorial);
        Assert.False(MatchManager.Instance.GameField.activeSelf);
        Assert.Equal(StepType.Wait, MatchManager.Instance.m_StepType);
        Assert.Equal(0, Popup_Manager.INSTANCE.popup_stack.Peek());
        Host.Do("click Popups/Popup0/OkButton");
        Assert.Equal(100, GameManager.Instance.m_GameData.MyGold);
    }
}
