/*
 * Builds the game scene's central objects in code. These are GameManager with three cameras, then
 * the UI root holding the title screen, the table loader, the world map's top bar and the loading
 * indicator, then a set of manager objects. Screens are wired into GameManager's fields as they
 * are made, so later builders and the game can reach them. Shell supplies the widget helpers used
 * throughout, a reflection setter for serialized fields, and ClipEvent, which sends an animation's
 * event message after a set time.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The game scene's core: GameManager with its cameras, the UI root with the title screen, the
/// world map's top bar, the car port screen, and the managers reached through Instance.
/// </summary>
public static partial class ThreematchScene
{
    static partial void BuildCore()
    {
        GameObject gmObj = Host.Obj("GameManager");
        GameManager gm = gmObj.AddComponent<GameManager>();
        // The three cameras are children of the GameManager object and are stored on it directly.
        gm.UICamera = Host.Obj("UICamera", gmObj).AddComponent<Camera>();
        gm.WorldCamera = Host.Obj("WorldCamera", gmObj).AddComponent<Camera>();
        gm.MatchCamera = Host.Obj("MatchCamera", gmObj).AddComponent<Camera>();

        GameObject root = Host.Obj("UI Root");
        root.AddComponent<UIRoot>();
        // FitController gets 3:4 and 9:16 as its two aspect ratios.
        root.AddComponent<FitController>().m_ListPPI_Ratio = new List<Vector2> { new Vector2(3, 4), new Vector2(9, 16) };

        // Title screen.
        GameObject mainObj = Host.Obj("UI_Main", root);
        UI_Main main = mainObj.AddComponent<UI_Main>();
        main.Title_BG = Shell.Sprite("Title_BG", mainObj, "title_bg");
        main.Rabbit = Host.Obj("Rabbit", mainObj);
        main.Particle_Bat = Host.Obj("Particle_Bat", mainObj);
        main.Particle_Light = Host.Obj("Particle_Light", mainObj);
        main.Top_Anchor = Host.Obj("Top_Anchor", mainObj).AddComponent<UIAnchor>();
        // The title text sits under the top anchor; the progress bar, its text and the title
        // button sit under the bottom one.
        main.titleTxt = Shell.Sprite("titleTxt", main.Top_Anchor.gameObject, "title");
        main.Bottom_Anchor = Host.Obj("Bottom_Anchor", mainObj).AddComponent<UIAnchor>();
        main.Progress_barbg = Shell.Sprite("Progress_barbg", main.Bottom_Anchor.gameObject, "progress_bg");
        main.Progress_bar = Shell.Sprite("Progress_bar", main.Bottom_Anchor.gameObject, "progress");
        // Text id 1 also adds a UITextLocalize showing that text.
        main.Porcess_txt = Shell.Label("Porcess_txt", main.Bottom_Anchor.gameObject, "", 1);
        main.titelbtn = Shell.Sprite("titelbtn", main.Bottom_Anchor.gameObject, "titlebtn");
        main.bg_load_scene = Host.Obj("bg_load_scene", mainObj);

        GameObject tableObj = Host.Obj("TableLoadManager", mainObj);
        TableLoadManager tlm = tableObj.AddComponent<TableLoadManager>();
        tlm.Progress_bar = Shell.Sprite("TableProgress", tableObj, "progress");
        tlm.lb_Version = Shell.Label("lb_Version", tableObj, "1.0");
        tlm.lb_LoginState = Shell.Label("lb_LoginState", tableObj, "");
        tlm.GRB_ALL = Host.Obj("GRB_ALL", tableObj);

        // World map top bar (the map itself is built in BuildWorldMap).
        GameObject mapObj = Host.Obj("UI_WorldMap", root);
        // The world map screen and its top bar share one object.
        gm.m_UIWorldMap = mapObj.AddComponent<UI_WorldMap>();
        WorldMapUI hud = mapObj.AddComponent<WorldMapUI>();
        hud.MyGold = Shell.Label("MyGold", mapObj, "0");
        hud.MyStar = Shell.Label("MyStar", mapObj, "0");
        hud.dailyrewardgold = Shell.Label("dailyrewardgold", mapObj, "");
        // The daily reward, mission and free coin timer labels start hidden.
        hud.dailyrewardgold.gameObject.SetActive(false);
        hud.mytruckpostion = Shell.Sprite("mytruckpostion", mapObj, "mytruck").transform;
        hud.missiontime = Shell.Label("missiontime", mapObj, "");
        hud.missiontime.gameObject.SetActive(false);
        // The free coin button calls the same ShopClick as the shop button.
        hud.freecoinbutton = Shell.Button("FreeCoinButton", mapObj, hud.ShopClick).gameObject;
        Shell.Label("Label", hud.freecoinbutton, "", 2);
        hud.freecointime = Shell.Label("freecointime", mapObj, "");
        hud.freecointime.gameObject.SetActive(false);
        Shell.Button("OptionButton", mapObj, hud.OptionClick);
        Shell.Button("ShopButton", mapObj, hud.ShopClick);
        Shell.Button("GameCenterButton", mapObj, hud.GameCenterClick);
        Shell.Button("CarPortButton", mapObj, hud.CarPortClick);

        GameObject loadingObj = Host.Obj("Loading", root);
        Loading loading = loadingObj.AddComponent<Loading>();
        loading.m_Circle = Shell.Sprite("Circle", loadingObj, "loading_circle").gameObject;
        loading.m_Icon = Shell.Sprite("Icon", loadingObj, "loading_icon").gameObject;
        loading.m_Text = Shell.Label("Text", loadingObj, "");
        // The loading indicator is hidden from the start.
        loading.SetShow(false, LoadingType.Circle, string.Empty);

        // The title screen is assigned to GameManager after the rest of the UI is built.
        gm.m_UIMain = main;

        // Managers reached through Instance.
        Host.Obj("TableDataManager").AddComponent<TableDataManager>();
        // TimeManager's two sale timer labels are children of its own object.
        TimeManager tm = Host.Obj("TimeManager").AddComponent<TimeManager>();
        tm.worldmapsaletime = Shell.Label("worldmapsaletime", tm.gameObject, "");
        tm.shopsaletiem = Shell.Label("shopsaletiem", tm.gameObject, "");
        Host.Obj("SoundManager").AddComponent<SoundManager>();
        GameObject fbObj = Host.Obj("FirebaseManager");
        // The analytics component lives on the same object and is handed to the manager.
        fbObj.AddComponent<FirebaseManager>().googleAnalytics = fbObj.AddComponent<GoogleAnalyticsV4>();
        Host.Obj("GPGS_Manager").AddComponent<GPGS_Manager>();
        Host.Obj("GCIC_Manager").AddComponent<GCIC_Manager>();
        Host.Obj("FaceBook_Manager").AddComponent<FaceBook_Manager>();
        Host.Obj("FlurryManager").AddComponent<FlurryManager>();
        Host.Obj("AdManager").AddComponent<AdManager>();
        Host.Obj("AdMob_Manager").AddComponent<AdMob_Manager>();
        Host.Obj("InAppPurchaser").AddComponent<InAppPurchaser>();
        Host.Obj("IGAWorks_Manager").AddComponent<IGAWorks_Manager>();
    }
}

/// <summary>
/// Small builders for the placeholder widgets of the game scene's shell parts.
/// </summary>
public static class Shell
{
    /// <summary>
    /// Adds a UISprite on a new child object and sets its sprite by name.
    /// </summary>
    public static UISprite Sprite(string name, GameObject parent, string spriteName)
    {
        UISprite sprite = Host.Obj(name, parent).AddComponent<UISprite>();
        sprite.spriteName = spriteName;
        return sprite;
    }

    /// <summary>A label; with a text id it also gets UITextLocalize showing that text.</summary>
    public static UILabel Label(string name, GameObject parent, string text, int textId = 0)
    {
        UILabel label = Host.Obj(name, parent).AddComponent<UILabel>();
        label.text = text;
        // A textId of 0 means no localization component. Any other id is written to
        // UITextLocalize's index field by reflection, which reaches the field even if it is
        // private.
        if (textId != 0)
            SetField(label.gameObject.AddComponent<UITextLocalize>(), "index", textId);
        return label;
    }

    public static UIButton Button(string name, GameObject parent, EventDelegate.Callback onClick)
    {
        UIButton button = Host.Obj(name, parent).AddComponent<UIButton>();
        // The callback is added to the button's onClick list.
        EventDelegate.Add(button.onClick, onClick);
        return button;
    }

    /// <summary>Sets a serialized field, private ones too, as the engine does when it loads a scene.</summary>
    public static void SetField(object target, string field, object value)
    {
        // Private fields of base classes aren't found. A name that matches no field makes GetField
        // return null and SetValue throw, and a value of the wrong type is rejected.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }

    /// <summary>
    /// Plays the end of an animation clip: once the Animator's bool has been on for length seconds
    /// (or, with no bool, length seconds after the object is enabled) the clip's event message is
    /// sent to target (this object when null).
    /// </summary>
    public class ClipEvent : MonoBehaviour
    {
        /// <summary>
        /// The Animator bool to watch; when it is empty or null, the clip counts as playing
        /// whenever the object is enabled.
        /// </summary>
        public string boolName;
        /// <summary>
        /// Seconds of playing before the message is sent.
        /// </summary>
        public float length = 1f;
        public GameObject target;
        public string message;
        /// <summary>
        /// m_Time sums frame times while playing, and m_Sent limits the message to one send per
        /// run.
        /// </summary>
        float m_Time;
        bool m_Sent;

        void OnEnable()
        {
            // Re-enabling the object starts the timer over.
            m_Time = 0f;
            m_Sent = false;
        }

        void Update()
        {
            // A named bool needs an Animator on this object.
            bool playing = string.IsNullOrEmpty(boolName) || GetComponent<Animator>().GetBool(boolName);
            if (!playing)
            {
                // Turning the bool off rearms the event, so the next time it turns on the message
                // is sent again.
                m_Time = 0f;
                m_Sent = false;
                return;
            }
            m_Time += Time.deltaTime;
            // With length 1 at 60 frames per second, the message goes out on about the 60th
            // playing frame and not again until reset.
            if (!m_Sent && m_Time >= length)
            {
                m_Sent = true;
                // A null target sends the message to this object.
                EngineHost.SendMessage(target != null ? target : gameObject, message);
            }
        }
    }
}
