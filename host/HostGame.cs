/*
 * Prints the game's overall state for show and registers the map, analytics, social and pause
 * commands. ShowGame reads GameManager and its GameData. It adds the table counts only on the main
 * screen and the map line only on the world map, and prints the ads and timers line whenever a
 * screen exists. The stage command finds a visible map button by its 1-based number, clicks it and
 * runs a frame.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// The game state part of `show` (state, screen, gold, stars, tables, map, ads, timers) and the
/// shell's commands: `stage N` (click the map's stage button N), `events` (analytics sent), `social`
/// (sign-in, achievements, scores), `pause` / `resume` (the app goes to the background and comes back).
/// </summary>
public static partial class Host
{
    static partial void ShowGame(StringBuilder sb)
    {
        GameManager gm = GameManager.Instance;
        // Prints nothing before GameManager has a current screen, or while it is disabled.
        if (gm == null || gm.m_CrruntUI == null || !gm.enabled)
            return;
        GameData data = gm.m_GameData;
        sb.AppendLine("GAMESTATE " + gm.m_CrruntUI.m_GameState + "  screen " + gm.m_CrruntUI.name
            + "  gold " + data.MyGold + "  stars " + data.MyStar + (gm.m_isTouch ? "" : "  (touch off)"));

        TableDataManager table = TableDataManager.Instance;
        if (gm.m_CrruntUI.m_GameState == GAMESTATE.Main)
            sb.AppendLine("tables: Text " + TableDataManager.m_LocalizingData.Count + ", 1_gateway " + table.m_GateWay.Count
                + ", 2_goldbox " + table.m_GoldBoxStage.Count + ", 5_store " + TableDataManager.m_ShopList.Count
                + ", 4_daily_reward " + table.m_DailyReward.Count + ", 6_foodcar " + table.m_Foodtruck.Count
                + ", 7_mission " + table.m_missiongold.Count + ", 8_buyprice " + table.m_buyprice.Count
                + ", 9_gpgs " + table.m_achivement.Count + ", 17_adbonus " + table.m_ADPresents.Count
                + "  language " + TableDataManager.currentLanguage);

        StageItemManager sim = StageItemManager.Instance;
        if (gm.m_CrruntUI.m_GameState == GAMESTATE.WorldMap && sim != null && sim.part != null)
        {
            // Part and stage are printed as the manager holds them, and TotalnowStage is printed
            // plus one to match the button numbers below.
            sb.Append("map: part " + sim.CurrentPart + " stage " + sim.CurrentStage + " (stage " + (sim.TotalnowStage + 1) + ")  ");
            // Only visible buttons are listed, in stage order. Each prints its 1-based number,
            // locked or open, one * per lit star, and any box or star gate.
            foreach (StageItem item in sim.GetComponentsInChildren<StageItem>().Where(i => i.gameObject.activeInHierarchy).OrderBy(i => i.StageNumber))
            {
                sb.Append(" " + (item.StageNumber + 1) + (item.IsLock() ? ":locked" : ":open"));
                int stars = item.m_Stars.Count(s => s.gameObject.activeSelf);
                if (stars > 0) sb.Append(new string('*', stars));
                if (item.cgoldbox.gameObject.activeSelf) sb.Append("[box " + item.gold + "]");
                if (item.cgoldbox.OpenGoldBox.gameObject.activeSelf) sb.Append("[box open]");
                if (item.NeedStar > 0) sb.Append("[gate " + item.NeedStar + "]");
            }
            Vector3 c = sim.Character.transform.position;
            sb.AppendLine();
            // Invariant culture keeps the decimal point a dot whatever the system locale.
            sb.AppendLine("character at (" + c.x.ToString("0.##", CultureInfo.InvariantCulture) + ", " + c.y.ToString("0.##", CultureInfo.InvariantCulture) + ")");
        }

        TimeManager tm = TimeManager.Instance;
        sb.AppendLine("ads: " + (AdManager.Instance.IsAdReady ? "ready" : "not ready") + ", banner " + (AdMob_Manager.Instance.IsBannerShown() ? "on" : "off")
            + ", ad-free " + (data.AdsFreeChk ? "yes" : "no") + ", full ads shown " + GoogleMobileAds.Api.InterstitialAd.ShowCount
            + "  timers: mission " + (tm.missiontimechk ? "running" : "off") + ", free coin " + (tm.freecoinchk ? "running" : "off"));
    }

    static partial void RegisterGameCommands()
    {
        Commands["events"] = (args, sb) =>
        {
            // Prints every recorded analytics hit, one per line.
            foreach (string e in GoogleAnalyticsV4.Hits)
                sb.AppendLine(e);
        };
        Commands["social"] = (args, sb) =>
        {
            sb.AppendLine("signed in " + Social.localUser.authenticated);
            var platform = Social.Active;
            // The call log comes from whichever of the two platform types is active.
            foreach (string call in platform is GooglePlayGames.PlayGamesPlatform ? ((GooglePlayGames.PlayGamesPlatform)platform).Calls : ((UnityEngine.SocialPlatforms.Local)platform).Calls)
                sb.AppendLine(call);
        };
        Commands["stage"] = (args, sb) =>
        {
            // Matches the typed number against StageNumber + 1, looking only at active buttons.
            StageItem item = StageItemManager.Instance.GetComponentsInChildren<StageItem>()
                .FirstOrDefault(i => i.gameObject.activeInHierarchy && i.StageNumber + 1 == I(args[1]));
            if (item == null) { sb.AppendLine("no stage button " + args[1]); return; }
            // Sent as a click message, like a tap on the button, and then one frame runs.
            EngineHost.SendMessage(item.gameObject, "OnClick");
            EngineHost.Step(1);
        };
        // pause and resume only toggle the host's paused flag; no frame is run.
        Commands["pause"] = (args, sb) => EngineHost.SetPaused(true);
        Commands["resume"] = (args, sb) => EngineHost.SetPaused(false);
    }
}
