using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

/// <summary>
/// Does the engine's part around the game: registers the scene builders, fills the serialized references a
/// builder left empty, runs typed commands (one per line) and prints what the screen shows.
/// The game, match, popup and editor files add their commands and their piece of `show` through the partial hooks below.
/// </summary>
public static partial class Host
{
    public static readonly Dictionary<string, Action<string[], StringBuilder>> Commands =
        new Dictionary<string, Action<string[], StringBuilder>>(StringComparer.OrdinalIgnoreCase);

    static partial void Touch(int x, int y);
    static partial void Swap(int x1, int y1, int x2, int y2);
    static partial void Pointer(string kind, int x, int y, bool right);
    static partial void ShowGame(StringBuilder sb);
    static partial void ShowPopups(StringBuilder sb);
    static partial void ShowBoard(StringBuilder sb);
    static partial void ShowEditor(StringBuilder sb);
    static partial void RegisterMatchCommands();
    static partial void RegisterGameCommands();
    static partial void RegisterPopupCommands();
    static partial void RegisterEditorCommands();

    static readonly Assembly GameAssembly = typeof(Splash).Assembly;

    public static void RegisterScenes()
    {
        EngineHost.RegisterScene("Splash", () => { SplashScene.Build(); FillPlaceholders(); });
        EngineHost.RegisterScene("Threematch", () => { ThreematchScene.Build(); FillPlaceholders(); });
        EngineHost.RegisterScene("UserEditorMode", () => { UserEditorModeScene.Build(); FillPlaceholders(); });
        RegisterMatchCommands();
        RegisterGameCommands();
        RegisterPopupCommands();
        RegisterEditorCommands();
    }

    /// <summary>A new object named name, under parent (keeping its local position), as a scene file would hold it.</summary>
    public static GameObject Obj(string name, GameObject parent = null)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        return go;
    }

    /// <summary>The object at "Root/Child/Child" (inactive ones too), or null.</summary>
    public static GameObject Find(string path)
    {
        string[] parts = path.Trim('/').Split('/');
        foreach (var root in EngineHost.RootObjects)
        {
            if (root.name != parts[0]) continue;
            var t = parts.Length == 1 ? root.transform : root.transform.Find(string.Join("/", parts.Skip(1)));
            if (t != null) return t.gameObject;
        }
        return null;
    }

    public static string PathOf(GameObject go)
    {
        var names = new List<string>();
        for (var t = go.transform; t != null; t = t.parent) names.Insert(0, t.name);
        return string.Join("/", names);
    }

    /// <summary>
    /// The scene file would hold every serialized reference; the builders set the ones that matter. Each still-empty
    /// public or [SerializeField] field of GameObject/Component type declared by a game type gets the scene's component
    /// of a game type if there is one, else a new blank child object named after the field (arrays and lists stay as built).
    /// </summary>
    static void FillPlaceholders()
    {
        for (int pass = 0; pass < 5; pass++)
        {
            bool changed = false;
            foreach (var go in AllObjects())
                foreach (var c in go.GetComponents<Component>())
                    for (Type t = c.GetType(); t != null && t.Assembly == GameAssembly; t = t.BaseType)
                        foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        {
                            if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.IsDefined(typeof(NonSerializedAttribute)) || f.IsInitOnly || f.IsDefined(typeof(HideInInspector))) continue;
                            Type ft = f.FieldType;
                            if (!typeof(GameObject).IsAssignableFrom(ft) && !typeof(Component).IsAssignableFrom(ft)) continue;
                            if (!ReferenceEquals(f.GetValue(c), null)) continue;
                            object value = null;
                            if (ft.Assembly == GameAssembly) value = AllObjects().SelectMany(g => g.GetComponents(ft)).FirstOrDefault();
                            if (value == null && !ft.IsAbstract && ft != typeof(Component) && ft != typeof(Behaviour) && ft != typeof(MonoBehaviour))
                            {
                                var child = Obj(f.Name, go);
                                value = ft == typeof(GameObject) ? child : ft == typeof(Transform) ? child.transform : (object)child.AddComponent(ft);
                            }
                            if (value == null) continue;
                            f.SetValue(c, value);
                            changed = true;
                        }
            if (!changed) break;
        }
    }

    static IEnumerable<GameObject> AllObjects()
    {
        return EngineHost.RootObjects.SelectMany(r => r.GetComponentsInChildren<Transform>(true)).Select(t => t.gameObject).ToArray();
    }

    /// <summary>Reads commands until the input ends or `quit`, writing what each prints; then the game quits.</summary>
    public static void Run(TextReader input, TextWriter output)
    {
        string line;
        while (!EngineHost.QuitRequested && (line = input.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            output.Write(Do(line));
            output.Flush();
        }
        EngineHost.Quit();
    }

    /// <summary>Runs one typed command and returns what it printed (and any error the game logged meanwhile).</summary>
    public static string Do(string commandLine)
    {
        var sb = new StringBuilder();
        string[] a = commandLine.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (a.Length == 0) return "";
        int errors = EngineHost.Errors.Count;
        try { Run(a, sb); }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) { sb.AppendLine("bad arguments: " + commandLine); }
        catch (Exception e) { sb.AppendLine("error: " + a[0] + " failed: " + e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n')[0].Trim()); }
        foreach (var e in EngineHost.Errors.Skip(errors).ToArray()) sb.AppendLine("error: " + e);
        return sb.ToString();
    }

    static int I(string s) { return int.Parse(s, CultureInfo.InvariantCulture); }

    static void Run(string[] a, StringBuilder sb)
    {
        switch (a[0].ToLowerInvariant())
        {
            case "frames": EngineHost.Step(I(a[1])); break;
            case "wait": EngineHost.StepSeconds(float.Parse(a[1], CultureInfo.InvariantCulture)); break;
            case "click":
                string path = string.Join(" ", a.Skip(1));
                var go = Find(path);
                if (go == null || !go.activeInHierarchy) { sb.AppendLine((go == null ? "no object " : "inactive: ") + path); break; }
                EngineHost.SendMessage(go, "OnClick");
                EngineHost.Step(1);
                break;
            case "key":
                if (!Enum.TryParse(a[1], true, out KeyCode key)) { sb.AppendLine("unknown key: " + a[1]); break; }
                EngineHost.PressKey(key);
                EngineHost.Step(1);
                break;
            case "touch": Touch(I(a[1]), I(a[2])); break;
            case "swap": Swap(I(a[1]), I(a[2]), I(a[3]), I(a[4])); break;
            case "pointer": Pointer(a[1].ToLowerInvariant(), I(a[2]), I(a[3]), a.Length > 4 && a[4].ToLowerInvariant() == "right"); break;
            case "show": Show(sb); break;
            case "quit": EngineHost.Quit(); sb.AppendLine("bye"); break;
            default:
                if (Commands.TryGetValue(a[0], out var cmd)) cmd(a, sb);
                else sb.AppendLine("unknown command: " + a[0]);
                break;
        }
    }

    static void Show(StringBuilder sb)
    {
        sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "scene {0}, time {1:0.00}s, frame {2}", EngineHost.CurrentScene, Time.realtimeSinceStartup, Time.frameCount));
        if (EngineHost.CurrentScene == "Splash") SplashScene.Show(sb);
        ShowGame(sb);
        ShowPopups(sb);
        ShowBoard(sb);
        ShowEditor(sb);
        foreach (var go in AllObjects())
        {
            if (!go.activeInHierarchy) continue;
            foreach (var l in go.GetComponents<UILabel>())
                if (l.enabled && !string.IsNullOrEmpty(l.text)) sb.AppendLine("label " + PathOf(go) + ": " + l.text);
            foreach (var s in go.GetComponents<UISprite>())
                if (s.enabled && !string.IsNullOrEmpty(s.spriteName)) sb.AppendLine("sprite " + PathOf(go) + ": " + s.spriteName + (s.fillAmount < 1f ? string.Format(CultureInfo.InvariantCulture, " fill {0:0.00}", s.fillAmount) : ""));
        }
    }
}
