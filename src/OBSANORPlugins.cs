using UnityEngine;

/// <summary>
/// IgaworksIOSFolder is built from RootFolder once, at type initialisation.
/// </summary>
public class OBSANORPlugins
{

    public static string RootFolder = "_OBSANOR_Plugins/";
    /// <summary>
    /// Gives "_OBSANOR_Plugins/IgaworksUnityIOS/"; changing RootFolder later does not update it.
    /// </summary>
    public static string IgaworksIOSFolder = RootFolder + "IgaworksUnityIOS/";
}
