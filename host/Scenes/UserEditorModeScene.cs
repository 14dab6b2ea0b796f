using UnityEngine;

/// <summary>
/// Builds the editor scene in code: stage editor, auto play, tutorial editor and stage preview.
/// </summary>
public static partial class UserEditorModeScene
{
    public static void Build()
    {
        BuildCore();
        BuildEditor();
        BuildAutoPlay();
        BuildTutorialEditor();
        BuildPreview();
    }

    static partial void BuildCore();
    static partial void BuildEditor();
    static partial void BuildAutoPlay();
    static partial void BuildTutorialEditor();
    static partial void BuildPreview();
}
