using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Auto play in the editor scene, started as the host's `autoplay` command starts it.</summary>
public class AutoPlayTests
{
    static string Label(string path) { return Host.Find("UI Root/AutoCover/CoverBG/" + path).GetComponent<UILabel>().text; }

    static void PlayTwoStages(MatchManager_Auto auto)
    {
        for (int i = 0; i < 60 * 120 && auto.AutoPlayResultDatas.Count < 2; i++)
            EngineHost.Step(1);
    }

    /// <summary>Stage 1 three times, then stage 2 three times, typed before the scene's first frame,
    /// with no typed swap: each stage gets its own tally, the cover shows the plays of the stage
    /// running. A second auto play of one loop starts its own tally and ends; Stop goes back to
    /// the editor.</summary>
    [Fact]
    public void LoopedAutoPlay_TalliesEachStageAndStopReturnsToTheEditor()
    {
        TestScene.Load("UserEditorMode", 0);
        Host.Do("autoplay 1 3 2");
        MatchManager_Auto auto = (MatchManager_Auto)MatchManager.Instance;
        Assert.Equal(MatchState.Playing, auto.m_MatchState);
        Assert.Equal("0 / 3", Label("PlayText"));

        PlayTwoStages(auto);
        Assert.Equal(new[] { 1, 2 }, auto.AutoPlayResultDatas.Select(r => r.Stage));
        // These easy stages are cleared every time, each with a score.
        Assert.All(auto.AutoPlayResultDatas, r => Assert.Equal(3, r.Success));
        Assert.All(auto.AutoPlayResultDatas, r => Assert.True(r.MinScore > 0 && r.AverageScore == r.TotalScore / 3f));
        Assert.NotSame(auto.AutoPlayResultDatas[0], auto.AutoPlayResultDatas[1]);
        Assert.Equal("3 / 3", Label("PlayText"));
        Assert.Equal("100.00%", Label("ProgressText"));
        // The average time of a play divides the time of all three by three.
        Assert.Equal((auto.AutoPlayResultDatas[1].PlayTimeTotal / 3).ToString("F2") + "Sec", Label("AverageClearText"));

        Host.Do("autoplay 5 1 2");
        PlayTwoStages(auto);
        Assert.Equal(new[] { 5, 6 }, auto.AutoPlayResultDatas.Select(r => r.Stage));
        Assert.All(auto.AutoPlayResultDatas, r => Assert.Equal(1, r.Success + r.Failure));
        Assert.Equal("1 / 1", Label("PlayText"));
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
