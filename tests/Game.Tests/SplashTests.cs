/*
 * Loads the Splash scene by itself and checks that it shows the company logo but not the Google
 * logo and is still there after six frames. By 0.2 s it should have switched to Threematch and
 * destroyed itself, leaving a Timechk whose LogoTime is under 0.1 s.
 */
using UnityEngine;
using Xunit;

public class SplashTests
{
    [Fact]
    public void SplashShowsTheLogoThenLoadsTheGameSceneKeepingTimechk()
    {
        TestScene.Load("Splash", 1);
        Assert.Contains("logo: companylogo", TestScene.Do("show"));
        Assert.DoesNotContain("logo: googlelogo", TestScene.Do("show"));

        TestScene.Do("frames 6");
        Assert.Equal("Splash", EngineHost.CurrentScene);

        TestScene.Do("wait 0.2");
        Assert.Equal("Threematch", EngineHost.CurrentScene);
        Assert.Null(Object.FindObjectOfType<Splash>());
        Assert.True(Timechk.instance);
        Assert.True(Timechk.instance.LogoTime > 0f && Timechk.instance.LogoTime < 0.1f);
    }
}
