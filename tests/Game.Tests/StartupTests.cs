/*
 * Provides ShellTest, the shared helper that boots the game scene over a fresh data folder with
 * chosen PlayerPrefs, plus tests of a run's opening. Start resets the engine on a new temporary
 * folder, or on a given one to model a restart. It then runs the prefs callback, registers scenes
 * and loads Threematch. Returning and Stars write prefs, and StepUntil waits for a condition in
 * simulated frames. The tests cover first play going straight to stage 1, a returning player
 * reaching the map, switching languages, and the first run picking its language from the device
 * culture.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>Starts the game scene the way a run of the program does, with PlayerPrefs a previous run left.</summary>
public static class ShellTest
{
    /// <summary>
    /// Prefs are written after Reset and before LoadScene, so the scene sees them when it starts.
    /// Passing a returned folder back in reopens the same saved data.
    /// </summary>
    public static string Start(Action prefs = null, string dir = null)
    {
        dir = dir ?? Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        EngineHost.Reset(dir);
        if (prefs != null) prefs();
        Host.RegisterScenes();
        EngineHost.LoadScene("Threematch");
        return dir;
    }

    /// <summary>A player past the first play, with today's daily reward, sale and mission already seen.</summary>
    public static void Returning()
    {
        PlayerPrefs.SetInt("GamePlayFirst", 0);
        PlayerPrefs.SetInt("CurrenLanguage", 1);
        // Dates one day ahead, in yyyy/MM/dd HH:mm:ss format, mark the daily reward, the super
        // sale and the mission as already seen today.
        string later = DateTime.Now.AddDays(1).ToString("yyyy/MM/dd HH:mm:ss");
        PlayerPrefs.SetString("dailyRewardDate", later);
        PlayerPrefs.SetString("SuperSaleDay", later);
        PlayerPrefs.SetString("MissionDay", later);
    }

    /// <summary>Best stars of stages 1..n (stars[i] for stage i + 1).</summary>
    public static void Stars(params int[] stars)
    {
        string s = "";
        // Writes one record per stage, with stars in the second field and the other fields fixed.
        // For example, Stars(3, 1) writes "1:3:1000:1:1:0;2:1:1000:1:1:0;".
        for (int i = 0; i < stars.Length; i++) s += (i + 1) + ":" + stars[i] + ":1000:1:1:0;";
        PlayerPrefs.SetString("StageSaveData", s);
    }

    public static void StepUntil(Func<bool> done, float seconds)
    {
        // Steps one frame at a time at 60 frames per simulated second and stops once done holds; 3
        // seconds allows at most 180 frames. done is checked once more afterwards so that a
        // timeout fails with a message. It may be called many times, so it must tolerate repeats.
        for (int i = 0; i < seconds * 60 && !done(); i++) EngineHost.Step(1);
        Assert.True(done(), "timed out");
    }

    /// <summary>
    /// Reads through GameManager.Instance, so it works only after the scene has created it.
    /// </summary>
    public static GAMESTATE State { get { return GameManager.Instance.m_CrruntUI.m_GameState; } }
}

public class StartupTests
{
    [Fact]
    public void FirstPlay_LoadsTablesWithTheBarThenStartsStageOne()
    {
        ShellTest.Start();
        // At 0.7 s loading is still under way: the state is Main, the bar is between 10% and 90%,
        // and the localization table is already filled.
        EngineHost.StepSeconds(0.7f);
        Assert.Equal(GAMESTATE.Main, ShellTest.State);
        float fill = UI_Main.Instance.Progress_bar.fillAmount;
        Assert.InRange(fill, 0.1f, 0.9f);
        Assert.NotEmpty(TableDataManager.m_LocalizingData);

        // Without returning-player prefs, the run skips the map and opens stage 1 with the main UI
        // hidden.
        ShellTest.StepUntil(() => ShellTest.State != GAMESTATE.Main, 3f);
        Assert.Equal(GAMESTATE.ThreeMatch, ShellTest.State);
        Assert.Equal("1", GamePlayConfig.CrruntStageKey);
        Assert.False(UI_Main.Instance.gameObject.activeSelf);
        Assert.NotEmpty(TableDataManager.Instance.m_GoldBoxStage);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void ReturningPlayer_PlayOpensTheWorldMap()
    {
        ShellTest.Start(ShellTest.Returning);
        ShellTest.StepUntil(() => ShellTest.State != GAMESTATE.Main, 3f);
        Assert.Equal(GAMESTATE.WorldMap, ShellTest.State);
        string shown = Host.Do("show");
        // Stage 1 is open with a 100 box, and stage 3 is locked with a 200 box.
        Assert.Contains("map: part 0 stage 0 (stage 1)   1:open[box 100] 2:locked 3:locked[box 200]", shown);
        Assert.DoesNotContain("UI_Main", shown);
    }

    [Fact]
    public void LanguageChoice_ChangesTheTextsShown()
    {
        ShellTest.Start(ShellTest.Returning);
        ShellTest.StepUntil(() => ShellTest.State == GAMESTATE.WorldMap, 3f);
        Assert.Contains("FreeCoinButton/Label: Free", Host.Do("show"));

        // Labels already on screen change at once.
        foreach (var (code, free, name) in new[] { ("ja", "無料", "日本語"), ("de", "Gratis", "Deutsch") })
        {
            // Opens the options popup, then the language list, and picks a language by its code.
            Host.Do("click UI Root/UI_WorldMap/OptionButton");
            Host.Do("wait 0.5");
            Host.Do("click Popups/Popup1/LanguageButton");
            Host.Do("wait 0.5");
            Host.Do("click Popups/Popup32/Language_" + code);
            // The list closes; the options under it show the new text.
            Assert.Equal(new[] { 1 }, Popup_Manager.INSTANCE.popup_stack.ToArray());
            // The options button names the chosen language in that language, and the title is
            // re-read from localize key 501.
            Assert.Equal(name, Host.Find("Popups/Popup1/LanguageButton").GetComponent<UILabel>().text);
            Assert.Equal(TableDataManager.GetLocalizeText(501), Host.Find("Popups/Popup1/titletxt").GetComponent<UILabel>().text);
            Host.Do("click Popups/Popup1/ExitButton");
            Assert.Contains("FreeCoinButton/Label: " + free, Host.Do("show"));
        }
        // German, the last pick, stays current for the rest of the test.
        Assert.Equal(TableDataManager.Language.DE, TableDataManager.currentLanguage);

        Host.Do("click UI Root/UI_WorldMap/CarPortButton");
        // Texts built after the change, such as truck names, stage labels and mission lines, also
        // come out in German.
        Assert.Contains("BestTruck/Name: 1. Eiswagen", Host.Do("show"));
        Host.Do("click UI Root/UI_CarPort/BackButton");
        Host.Do("play 2");
        string show = Host.Do("show");
        Assert.Contains("StageLabel: Level 2", show);
        Assert.Contains("MissionLabel: Farben sammeln: Blau 0/15", show);
    }

    [Fact]
    public void FirstRun_TakesTheDeviceLanguageOrEnglish()
    {
        // The UI culture is shared by the whole process, so it is restored in finally for the
        // tests that follow.
        CultureInfo culture = CultureInfo.CurrentUICulture;
        try
        {
            CultureInfo.CurrentUICulture = new CultureInfo("fr-FR");
            ShellTest.Start();
            Assert.Equal(TableDataManager.Language.FR, TableDataManager.currentLanguage);
            Assert.Equal("C'est parti !", TableDataManager.GetLocalizeText(1));

            // A language past the first five reads its own column too.
            CultureInfo.CurrentUICulture = new CultureInfo("ru-RU");
            ShellTest.Start();
            Assert.Equal(TableDataManager.Language.RU, TableDataManager.currentLanguage);
            // Each Start is a first play, so stage 1 opens and its label shows in Russian.
            ShellTest.StepUntil(() => ShellTest.State == GAMESTATE.ThreeMatch, 4f);
            Assert.Contains("StageLabel: Уровень 1", Host.Do("show"));

            // A culture the game does not map falls back to English.
            CultureInfo.CurrentUICulture = new CultureInfo("sv-SE");
            ShellTest.Start();
            Assert.Equal(TableDataManager.Language.EN, TableDataManager.currentLanguage);
        }
        finally
        {
            CultureInfo.CurrentUICulture = culture;
        }
    }
}
