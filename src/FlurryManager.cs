using UnityEngine;

using FlurrySDK;

public class FlurryManager : MonoBehaviour
{
    private readonly string FLURRY_API_KEY = "YOUR_FLURRY_API_KEY";

    void Start()
    {
        // Here we will send basic start event by passing API Key as a parameter.
        new Flurry.Builder().WithCrashReporting(true).WithLogEnabled(true).WithLogLevel(Flurry.LogLevel.VERBOSE).Build(FLURRY_API_KEY);
    }
}
