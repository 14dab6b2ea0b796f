using UnityEngine;

/// <summary>
/// Times one auto play on the engine's clock: Stop returns the seconds since Start.
/// </summary>
public static class StopWatch
{
    private static float m_StartTime = 0f;

    public static void Start()
    {
        m_StartTime = Time.realtimeSinceStartup;
    }

    public static float Stop()
    {
        return Time.realtimeSinceStartup - m_StartTime;
    }
}
