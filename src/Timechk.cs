/*
 * Survives scene loads as a static instance that records the real time at Start and clears its
 * loading flag once the app is paused. UI_Main reads both values and then destroys it.
 */
using UnityEngine;

public class Timechk : MonoBehaviour {

    public static Timechk instance;

    public float LogoTime;
    public bool isLoadingChek = true;

    private void Awake()
    {
        DontDestroyOnLoad(this);
        instance = this;
    }
    // Use this for initialization
    void Start () {


        LogoTime = Time.realtimeSinceStartup;

    }
	
    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus == true)
            isLoadingChek = false;
    }

    // Destroy gameObject
    public void Destroy()
    {
        // This resolves to the engine's Object.Destroy, because this parameterless method can't
        // take an argument.
        Destroy(this.gameObject);
    }
}
