using UnityEngine;

/// <summary>
/// The match board's tutorial: TutorialManager, the TutorialManagerEditor that builds and plays a
/// stage's pieces, and the root they show under (hidden until a tutorial stage starts).
/// </summary>
public static partial class ThreematchScene
{
    static partial void BuildTutorial()
    {
        GameObject obj = Host.Obj("Tutorial");
        TutorialManager tm = obj.AddComponent<TutorialManager>();
        tm.m_Tutorial = obj.AddComponent<TutorialManagerEditor>();
        tm.m_TutorialRoot = Host.Obj("Root", obj);
        tm.m_TutorialRoot.SetActive(false);
        tm.m_Tutorial.m_Root = tm.m_TutorialRoot.transform;
        UIButton skip = Host.Obj("Skip", tm.m_TutorialRoot).AddComponent<UIButton>();
        EventDelegate.Add(skip.onClick, tm.OnClick_Skip);
        Host.BuildTutorialPrefabs(tm.m_Tutorial, obj);
    }
}
