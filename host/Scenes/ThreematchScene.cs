using UnityEngine;

/// <summary>
/// Builds the game scene in code, as the engine would load it. Each part of the scene is built in
/// its own file: core, world map, car port, match board, popups and tutorial.
/// </summary>
public static partial class ThreematchScene
{
    public static void Build()
    {
        BuildCore();
        BuildWorldMap();
        BuildCarPort();
        BuildMatch();
        BuildPopups();
        BuildTutorial();
    }

    static partial void BuildCore();
    static partial void BuildWorldMap();
    static partial void BuildCarPort();
    static partial void BuildMatch();
    static partial void BuildPopups();
    static partial void BuildTutorial();
}
