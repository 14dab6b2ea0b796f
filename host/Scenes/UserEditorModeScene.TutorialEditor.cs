using UnityEngine;

/// <summary>
/// The tutorial editor: TutorialManagerEditor with its piece templates and the root the pieces
/// of a loaded tutorial go under.
/// </summary>
public static partial class UserEditorModeScene
{
    static partial void BuildTutorialEditor()
    {
        GameObject obj = Host.Obj("TutorialEditor");
        TutorialManagerEditor tme = obj.AddComponent<TutorialManagerEditor>();
        tme.m_Root = Host.Obj("Root", obj).transform;
        Host.BuildTutorialPrefabs(tme, obj);
    }
}
