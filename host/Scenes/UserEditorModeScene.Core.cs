using UnityEngine;

/// <summary>
/// What the editor scene's parts share: the cameras, the uGUI canvas the stage editor draws on,
/// the NGUI root of the preview, and the PanelManager the cells ask what a panel allows.
/// </summary>
public static partial class UserEditorModeScene
{
    static partial void BuildCore()
    {
        Host.Obj("Main Camera").AddComponent<Camera>();
        GameObject canvas = Host.Obj("Canvas");
        canvas.AddComponent<UnityEngine.EventSystems.EventSystem>();
        Host.Obj("UI Root").AddComponent<UIRoot>();
        Host.Obj("PanelManager").AddComponent<PanelManager>();
    }
}
