using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Auto play in the editor scene, started as the host's `autoplay` command starts it.</summary>
public class AutoPlayTests
{
    static string Label(string path) { return Host.Find("UI Root/AutoCover/CoverBG/" + path).GetComponent<UILabel>().text; }

    /// <summary>Stage 1 three times, then stage 2 three times, with no typed swap: each stage gets
    /// its own tally, the cover shows the plays of the stage running, and Stop goes back to the
    /// editor.</summary>
    [Fact]
    public void LoopedAutoPlay_TalliesEachStageAndStopReturnsToTheEditor()
    {
        TestScene.Load("UserEditorMode");
        Host.Do("autoplay 1 3 2");
        MatchManager_Auto auto = (MatchManager_Auto)MatchManager.Instance;
        Assert.Equal(MatchState.Playing, auto.m_MatchState);
        Assert.Equal("0 / 3", Label("PlayText"));

        for (int i = 0; i < 60 * 120 && auto.AutoPlayResultDatas.Count < 2; i++)
            EngineHost.Step(1);

        Assert.Equal(new[] { 1, 2 }, auto.AutoPlayResultDatas.Select(r => r.Stage));
        Assert.All(auto.AutoPlayResultDatas, r => Assert.Equal(3, r.Success + r.Failure));
        Assert.NotSame(auto.AutoPlayResultDatas[0], auto.AutoPlayResultDatas[1]);
        Assert.Equal("3 / 3", Label("PlayText"));
        Assert.Equal("100.00%", Label("ProgressText"));
        Assert.True(auto.AutoPlayResultDatas.All(r => r.Success == 0 || r.AverageScore > 0));
        EngineHost.StepSeconds(2f);
        Assert.True(Host.Find("UI Root/PlayingStatus/Success").activeSelf || Host.Find("UI Root/PlayingStatus/Failure").activeSelf);
        Assert.Equal(2, auto.AutoPlayResultDatas.Count);
        Assert.Empty(EngineHost.Errors);

        Host.Do("click UI Root/AutoCover/StopButton");
        EngineHost.Step(2);
        Assert.True(MatchManager_Auto.IsAutoStop);
        Assert.NotSame(auto, MatchManager.Instance);
        Assert.NotNull(EditorManager.Instance);
    }
}
