// Stand-in for namespaces the game's files import but use nothing from (anti-cheat types, helper and JSON libraries, UI and map definitions).
namespace CodeStage.AntiCheat.ObscuredTypes { internal static class NamespaceMarker { } }
namespace Ex { internal static class NamespaceMarker { } }
namespace MSJson { internal static class NamespaceMarker { } }
namespace UI { internal static class NamespaceMarker { } }
namespace StageSelectMapDefine { internal static class NamespaceMarker { } }
