using System.Text;
using UnityEngine;

/// <summary>
/// The start scene: the Splash object with its two logos and the Timechk object that outlives the scene.
/// </summary>
public static class SplashScene
{
    public static void Build()
    {
        var camera = Host.Obj("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();

        var splashObj = Host.Obj("Splash");
        var splash = splashObj.AddComponent<Splash>();
        splash.googlelogo = Logo("googlelogo", splashObj);
        splash.companylogo = Logo("companylogo", splashObj);

        var timechk = Host.Obj("Timechk");
        timechk.AddComponent<Timechk>();
        splash.timechk = timechk;
    }

    static SpriteRenderer Logo(string name, GameObject parent)
    {
        var r = Host.Obj(name, parent).AddComponent<SpriteRenderer>();
        r.sprite = new Sprite(name);
        return r;
    }

    /// <summary>The logo on screen.</summary>
    public static void Show(StringBuilder sb)
    {
        var splash = Object.FindObjectOfType<Splash>();
        if (splash == null) return;
        foreach (var r in new[] { splash.googlelogo, splash.companylogo })
            if (r != null && r.gameObject.activeInHierarchy && r.enabled) sb.AppendLine("logo: " + r.sprite.name);
    }
}
