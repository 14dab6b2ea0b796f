/*
 * Builds the popup layer: a Popup_Manager, its backdrop and 59 popup objects, created in index
 * order. BuildPopup gives each popup a UIPanel whose depth comes from its index and from two
 * membership arrays. It then attaches the component for that index, creates the buttons, labels,
 * lists and animation events that component's fields need, and wires the button callbacks to the
 * component's methods. Indices without their own case get a OneButtonPopup with a title label and
 * an OK button. Helper methods build the trucks, the truck info layouts, the AD present box parts
 * and the clip event components.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The popups: Popup_Manager with its backdrop and popup_list, one object per index 0..58, each with
/// a UIPanel, its popup component (slots the code never names get a one-button message popup) and
/// the buttons and lists its fields need. Labels, sprites and single objects are left to the
/// placeholder filling, which names them after the fields.
/// </summary>
public static partial class ThreematchScene
{
    /// <summary>
    /// Popups are indexed 0 to 58, and the loop in BuildPopups builds exactly this many.
    /// </summary>
    public const int PopupCount = 59;

    static partial void BuildPopups()
    {
        GameObject root = Host.Obj("Popups");
        Popup_Manager pm = root.AddComponent<Popup_Manager>();
        pm.popup_bg = Host.Obj("popup_bg", root);
        // Depth 5 is below every popup panel, whose depths start at 20, so the backdrop always
        // draws under the popups.
        pm.popup_bg.AddComponent<UIPanel>().depth = 5;
        pm.popup_bg.AddComponent<UISprite>().spriteName = "popup_bg";
        // Added in index order, so popup_list[i] is the object built for index i.
        for (int i = 0; i < PopupCount; i++)
            pm.popup_list.Add(BuildPopup(root, i));
    }

    // Popups opened over other popups draw above them; child popups above parents.
    static readonly int[] OverPopups = { 2, 10, 14, 32, 33, 34 };
    /// <summary>
    /// The two arrays share no index, and membership in each adds a fixed depth bonus in
    /// BuildPopup.
    /// </summary>
    static readonly int[] ChildPopups = { 3, 4, 5, 6, 7, 8, 12, 15, 19, 20, 22, 23, 24 };

    static GameObject BuildPopup(GameObject root, int index)
    {
        GameObject go = Host.Obj("Popup" + index, root);
        // Depth is 20 + 2 * index, plus 200 for a child popup and 400 for an over popup. Regular
        // popups span 20 to 136 (index 58), child popups 226 (index 3) to 268 (index 24), and over
        // popups 424 (index 2) to 488 (index 34). So every child popup draws above every regular
        // one, and every over popup above every child popup.
        go.AddComponent<UIPanel>().depth = 20 + 2 * index + (System.Array.IndexOf(ChildPopups, index) >= 0 ? 200 : 0)
            + (System.Array.IndexOf(OverPopups, index) >= 0 ? 400 : 0);
        // This check is independent of the switch, so a child index such as 3 gets both Child_Pop
        // and the default OneButtonPopup.
        if (System.Array.IndexOf(ChildPopups, index) >= 0)
            go.AddComponent<Child_Pop>();
        switch (index)
        {
            case 0: { var p = go.AddComponent<DailyRewardPop>(); Shell.Button("OkButton", go, p.OkClick); break; }
            case 1:
                {
                    var p = go.AddComponent<OptionPop>();
                    // The language and game center buttons also carry the UILabels that the popup
                    // writes its texts to.
                    p.languagetxt = Shell.Button("LanguageButton", go, p.LanguageClick).gameObject.AddComponent<UILabel>();
                    p.gamecentertxt = Shell.Button("GameCenterButton", go, p.GameCenterClick).gameObject.AddComponent<UILabel>();
                    Shell.Button("ExitButton", go, p.ExitClick);
                    break;
                }
            case 2:
                {
                    var p = go.AddComponent<ShopPop>();
                    for (int i = 0; i < 5; i++)
                    {
                        // Copying i gives each lambda its own row; capturing i itself would make
                        // every button pass the loop's final value, 5, when clicked.
                        int row = i;
                        GameObject b = Shell.Button("BuyButton" + (i + 1), go, () => p.BuyClick(row)).gameObject;
                        // goldtxt and pricetxt each gain one label per row, so index i in both
                        // lists belongs to BuyButton(i+1).
                        p.goldtxt.Add(Shell.Label("Gold", b, ""));
                        p.pricetxt.Add(Shell.Label("Price", b, ""));
                    }
                    // The sixth row is the ad-free product: a Restore row labelled with text 506.
                    GameObject ads = Shell.Button("BuyButton6", go, () => p.restore.BuyCoinClick()).gameObject;
                    p.restore = ads.AddComponent<Restore>();
                    Shell.Label("Name", ads, "", 506);
                    p.restore.pricetxt = Shell.Label("Price", ads, "");
                    p.freecoinbtn = Shell.Button("FreeCoinButton", go, p.FreeCoinClick).gameObject;
                    p.freecointxt = Shell.Label("freecointxt", p.freecoinbtn, "");
                    Shell.Button("ExitButton", go, p.ExitClick);
                    break;
                }
            case 4: { var p = go.AddComponent<GameContinuePop>(); Shell.Button("BuyButton", go, p.BuyClick); Shell.Button("ExitButton", go, p.ExitClick); break; }
            case 5: { var p = go.AddComponent<GameinfoPop>(); Shell.Button("CloseButton", go, p.BackButtonClick); break; }
            case 6: { var p = go.AddComponent<MissionPop>(); Shell.Button("CloseButton", go, p.BackButtonClick); break; }
            case 7: { var p = go.AddComponent<AD_Free>(); Shell.Button("BuyButton", go, p.BuyClick); Shell.Button("CloseButton", go, p.BackButtonClick); break; }
            case 8: { var p = go.AddComponent<Rate>(); Shell.Button("RateButton", go, p.moveToRate); Shell.Button("ExitButton", go, p.ExitClick); break; }
            case 9: { var p = go.AddComponent<Special_Gift>(); Shell.Button("OkButton", go, p.OkClick); break; }
            case 10:
                {
                    var p = go.AddComponent<Game_Center>();
                    p.loginbtn = Shell.Button("LoginButton", go, p.LoginClick).gameObject;
                    p.logoutbtn = Shell.Button("LogoutButton", go, p.LogoutClick).gameObject;
                    Shell.Button("AchievementButton", go, p.AchievementClick);
                    Shell.Button("LeaderBoardButton", go, p.LeaderBoardClick);
                    Shell.Button("SaveButton", go, p.SaveClick);
                    Shell.Button("LoadButton", go, p.LoadClick);
                    Shell.Button("ExitButton", go, p.ExitClick);
                    break;
                }
            case 11: { var p = go.AddComponent<GateWayPop>(); Shell.Button("ShopButton", go, p.ShopClick); Shell.Button("ExitButton", go, p.ExitClick); break; }
            case 12: { var p = go.AddComponent<SuperSale>(); Shell.Button("BuyButton", go, p.buybuttonclick); Shell.Button("CloseButton", go, p.BackButtonClick); break; }
            case 13: { var p = go.AddComponent<GameQuitPop>(); Shell.Button("QuitButton", go, p.QuitClick); Shell.Button("CancelButton", go, p.CancelClick); break; }
            case 14: { var p = go.AddComponent<GameOverPop>(); Shell.Button("OkButton", go, p.OkClick); break; }
            case 15: { var p = go.AddComponent<ItemBuyPop>(); Shell.Button("BuyButton", go, p.BuyClick); Shell.Button("CloseButton", go, p.BackButtonClick); break; }
            case 16:
                {
                    var p = go.AddComponent<StageClearPop>();
                    for (int i = 0; i < 3; i++)
                        p.effectstar.Add(Host.Obj("effectstar" + (i + 1), go).AddComponent<ParticleSystem>());
                    break;
                }
            case 17: { var p = go.AddComponent<PausePop>(); Shell.Button("ResumeButton", go, p.ResumeClick); Shell.Button("ExitButton", go, p.ExitClick); break; }
            case 18:
                {
                    var p = go.AddComponent<GameResultPop>();
                    for (int i = 0; i < 3; i++)
                    {
                        // stars and stareffect are filled in step, so each star and its effect
                        // share an index.
                        p.stars.Add(Shell.Sprite("star" + (i + 1), go, "result_star"));
                        p.stareffect.Add(Host.Obj("stareffect" + (i + 1), go).AddComponent<ParticleSystem>());
                    }
                    // The result clip's events: per star the effect and the next star, then the gold.
                    GameObject ani = Host.Obj("ResultStarAni", go);
                    p.resultani = ani.AddComponent<Animator>();
                    ani.AddComponent<ResultStarAni>().m_gameresultpop = p;
                    // Each STAR bool gets two events: starEffect at 0.3 and NextSartAni at 0.5.
                    // Each call adds a separate ClipEvent component to the same object, so there
                    // are seven in all once GOLD is added.
                    for (int i = 1; i <= 3; i++)
                    {
                        ClipEvent(ani, "STAR" + i, 0.3f, "starEffect");
                        ClipEvent(ani, "STAR" + i, 0.5f, "NextSartAni");
                    }
                    ClipEvent(ani, "GOLD", 0.5f, "GoldPlusAni");
                    p.playbutton = Shell.Button("PlayButton", go, p.NextClick).gameObject;
                    break;
                }
            case 19:
                {
                    var p = go.AddComponent<TruckInfoPop>();
                    // TruckParts fills p.infolist and sets p.MyTruck through the out parameter;
                    // infotxtlist starts empty.
                    TruckParts(go, p.infolist, out p.MyTruck);
                    p.infotxtlist = new List<string>();
                    Shell.Button("ShareButton", go, p.buttonclick);
                    p.okbtn = Shell.Button("OkButton", go, p.BackButtonClick).gameObject;
                    break;
                }
            case 20: { var p = go.AddComponent<FoodTruckSalePop>(); Shell.Button("OkButton", go, p.OkClick); Shell.Button("CloseButton", go, p.BackButtonClick); break; }
            // Indices 21 and 22 build the same album popup and both get Parent_Pop; 22 is also in
            // ChildPopups, so it carries Child_Pop as well.
            case 21:
            case 22:
                {
                    var p = go.AddComponent<TruckAlbumPop>();
                    go.AddComponent<Parent_Pop>();
                    p.m_scrollView = Host.Obj("ScrollView", go).AddComponent<UIScrollView>();
                    p.m_grid = Host.Obj("Grid", p.m_scrollView.gameObject).AddComponent<UIGrid>();
                    // Builds one truck entry per row of the food car table, named Truck0 upward,
                    // and none when the table is missing.
                    for (int i = 0; i < TruckRows(); i++)
                        Truck(p.m_grid.gameObject, "Truck" + i);
                    Shell.Button("CloseButton", go, p.BackButtonClick);
                    break;
                }
            case 23:
                {
                    var p = go.AddComponent<TruckShopPop>();
                    go.AddComponent<Parent_Pop>();
                    Shell.Button("BuyButton", go, p.RandomBoxClick);
                    Shell.Button("ExitButton", go, p.ExitClick);
                    break;
                }
            case 24: { var p = go.AddComponent<RewardtruckPop>(); p.MyTruck = Truck(go, "MyTruck"); Shell.Button("OkButton", go, p.BackButtonClick); break; }
            case 25: { var p = go.AddComponent<MyBestTruckPop>(); p.MyTruck = Truck(go, "MyTruck"); Shell.Button("OkButton", go, p.OkClick); break; }
            case 26: { var p = go.AddComponent<SpecialMissionPop>(); Shell.Button("OkButton", go, p.OkClick); break; }
            case 27: { var p = go.AddComponent<MissionRewardPop>(); Shell.Button("OkButton", go, p.OkClick); break; }
            case 32:
                {
                    var p = go.AddComponent<LanguagePop>();
                    // Creates one button per entry of LanguagePop.codes, named Language_ plus the
                    // code, and adds its label to languagetxt in the same order; each click passes
                    // that button's own code.
                    foreach (string code in LanguagePop.codes)
                    {
                        string c = code;
                        p.languagetxt.Add(Shell.Button("Language_" + c, go, () => p.LanguageClick(c)).gameObject.AddComponent<UILabel>());
                    }
                    Shell.Button("CloseButton", go, p.BackButtonClick);
                    break;
                }
            case 33: { var p = go.AddComponent<NoticePop>(); Shell.Button("OkButton", go, p.OkClick); break; }
            case 34: { var p = go.AddComponent<FreeRewardPop>(); Shell.Button("OkButton", go, p.OkClick); break; }
            case 35: { var p = go.AddComponent<SpecialItemPop>(); Shell.Button("BuyButton", go, p.BuyClick); Shell.Button("ExitButton", go, p.ExitClick); break; }
            case 36: { var p = go.AddComponent<SpecialItemPop2>(); Shell.Button("BuyButton", go, p.BuyClick); Shell.Button("ExitButton", go, p.ExitClick); break; }
            case 37:
                {
                    var p = go.AddComponent<RandomBoxTruckPop>();
                    TruckParts(go, p.infolist, out p.MyTruck);
                    p.infotxtlist = new List<string>();
                    for (int i = 0; i < 3; i++)
                        p.effectstar.Add(Host.Obj("effectstar" + (i + 1), go).AddComponent<ParticleSystem>());
                    p.okbtn = Shell.Button("OkButton", go, p.Okclick).gameObject;
                    break;
                }
            case 38: { var p = go.AddComponent<SharePop>(); Shell.Button("ShareButton", go, p.ShareClick); Shell.Button("ExitButton", go, p.ExitClick); break; }
            case 43: { var p = go.AddComponent<TwoButtonPopup>(); Shell.Button("OkButton", go, p.OkClick); Shell.Button("CancelButton", go, p.CancelClick); break; }
            case 44: { var p = go.AddComponent<OneImageButtonPopup>(); Shell.Button("OkButton", go, p.OkClick); break; }
            case 45: { var p = go.AddComponent<TwoImageButtonPopup>(); Shell.Button("OkButton", go, p.OkClick); Shell.Button("CancelButton", go, p.CancelClick); break; }
            case 50:
                {
                    var p = go.AddComponent<CollectionPop>();
                    for (int i = 0; i < 3; i++)
                    {
                        int kind = i;
                        GameObject b = Shell.Button("BuyButton" + (i + 1), go, () => p.BuyClick(kind)).gameObject;
                        p.leveltxt.Add(Shell.Label("Level", b, ""));
                        p.pricetxt.Add(Shell.Label("Price", b, ""));
                    }
                    Shell.Button("ExitButton", go, p.ExitClick);
                    break;
                }
            // Index 57 needs enough parts that it is built in its own method.
            case 57: BuildADPresent(go); break;
            default:
                {
                    // 3, 28-31, 39-42, 46-49, 51-56, 58: a message and OK (42 is the one-button popup itself).
                    var p = go.AddComponent<OneButtonPopup>();
                    // The title is empty for index 42, the index name for the two SaveMyData
                    // indices, and otherwise "Popup " plus the number, e.g. "Popup 28".
                    p.titletxt = Shell.Label("titletxt", go, index == 42 ? "" : index == (int)POPUP_INDEX.SaveMyData ? "SaveMyData"
                        : index == (int)POPUP_INDEX.SaveMyData_Load_Successful ? "SaveMyData_Load_Successful" : "Popup " + index);
                    Shell.Button("OkButton", go, p.OkClick);
                    break;
                }
        }
        return go;
    }

    /// <summary>
    /// Adds one Shell.ClipEvent holding a bool name, a time and a message name; no target is set
    /// here.
    /// </summary>
    static void ClipEvent(GameObject go, string boolName, float length, string message)
    {
        var e = go.AddComponent<Shell.ClipEvent>();
        e.boolName = boolName;
        e.length = length;
        e.message = message;
    }

    static int TruckRows()
    {
        // Loaded from Resources; a missing asset, or one that is not a TextAsset, becomes null
        // through the as cast and so counts as 0 rows.
        var table = Resources.Load("Table/6_foodcar", typeof(TextAsset)) as TextAsset;
        // Rows are the pieces the text splits into at newlines, minus one when the text ends in a
        // newline, since Split leaves an empty piece after it: "a\nb\n" gives 3 pieces, so 2 rows.
        return table == null ? 0 : table.text.Split('\n').Length - (table.text.EndsWith("\n") ? 1 : 0);
    }

    /// <summary>
    /// Builds a CarPortTruck with an empty Truck sprite and an empty Name label, both under an
    /// object with the given name.
    /// </summary>
    static CarPortTruck Truck(GameObject parent, string name)
    {
        GameObject go = Host.Obj(name, parent);
        CarPortTruck truck = go.AddComponent<CarPortTruck>();
        truck.m_Truck = Shell.Sprite("Truck", go, "");
        truck.m_Name = Shell.Label("Name", go, "");
        return truck;
    }

    /// <summary>The truck and the four bonus-line layouts; layout k has k+1 labels.</summary>
    static void TruckParts(GameObject go, List<GameObject> infolist, out CarPortTruck truck)
    {
        truck = Truck(go, "MyTruck");
        // Layout k is named info(k+1) and holds k+1 labels, so info1 has line1 and info4 has line1
        // to line4. infolist[k] is that layout, and each layout starts inactive.
        for (int k = 0; k < 4; k++)
        {
            GameObject layout = Host.Obj("info" + (k + 1), go);
            truckinfotxt txt = layout.AddComponent<truckinfotxt>();
            for (int i = 0; i <= k; i++)
                txt.infotxt.Add(Shell.Label("line" + (i + 1), layout, ""));
            layout.SetActive(false);
            infolist.Add(layout);
        }
    }

    /// <summary>
    /// Builds the AD present popup: two item sprites, a gift box with top and bottom parts, three
    /// particle effects, a box button and a skip button.
    /// </summary>
    static void BuildADPresent(GameObject go)
    {
        var p = go.AddComponent<ADPresentPopup>();
        p.object_bg = Host.Obj("object_bg", go);
        p.ui_sprite_items = new UISprite[2];
        for (int i = 0; i < p.ui_sprite_items.Length; i++)
        {
            p.ui_sprite_items[i] = Shell.Sprite("item" + (i + 1), p.object_bg, "");
            // Every tween here starts disabled, so it does not run until the popup enables it.
            p.ui_sprite_items[i].gameObject.AddComponent<TweenPosition>().enabled = false;
        }
        // The giftbox gets rotation and scale tweens. Its top and bottom are built under its
        // transform so they move with it; the top gets position and rotation tweens, the bottom
        // position only.
        p.object_tween_giftbox = BoxPart(p.object_bg, "giftbox", false, true, true);
        p.object_tween_giftbox_top = BoxPart(p.object_tween_giftbox.transform_object.gameObject, "giftbox_top", true, true, false);
        p.object_tween_giftbox_bottom = BoxPart(p.object_tween_giftbox.transform_object.gameObject, "giftbox_bottom", true, false, false);
        p.effect_normal_box = Host.Obj("effect_normal_box", p.object_bg);
        p.effect_shake_box = Host.Obj("effect_shake_box", p.object_bg);
        p.effect_smoke_box = Host.Obj("effect_smoke_box", p.object_bg);
        foreach (GameObject e in new[] { p.effect_normal_box, p.effect_shake_box, p.effect_smoke_box })
            e.AddComponent<ParticleSystem>();
        // The box button sits inside object_bg, while the skip button sits on the popup itself.
        Shell.Button("BoxButton", p.object_bg, p.OnClickBox);
        Shell.Button("SkipButton", go, p.OnClickSkip);
    }

    static ADPresentPopup.objectTween BoxPart(GameObject parent, string name, bool position, bool rotation, bool scale)
    {
        // The name serves as both the object name and the sprite name.
        UISprite sprite = Shell.Sprite(name, parent, name);
        // Only the requested tweens are added and assigned; the others stay unassigned in the
        // returned objectTween.
        var part = new ADPresentPopup.objectTween { transform_object = sprite.transform };
        if (position) { part.tween_position = sprite.gameObject.AddComponent<TweenPosition>(); part.tween_position.enabled = false; }
        if (rotation) { part.tween_rotation = sprite.gameObject.AddComponent<TweenRotation>(); part.tween_rotation.enabled = false; }
        if (scale) { part.tween_scale = sprite.gameObject.AddComponent<TweenScale>(); part.tween_scale.enabled = false; }
        return part;
    }
}
