using UnityEngine;

/// <summary>
/// Tells whether a full-screen ad is loaded and can be shown now.
/// </summary>
public class AdManager : MonoBehaviour
{
    public static AdManager Instance;

    public bool IsAdReady
    {
        get { return AdMob_Manager.Instance != null && AdMob_Manager.Instance.IsLoaded(); }
    }

    void Awake()
    {
        Instance = this;
    }
}
