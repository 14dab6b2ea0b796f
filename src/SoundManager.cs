using UnityEngine;

/// <summary>
/// Background music and sound effects by clip name; nothing is heard here, the last effect played is kept.
/// </summary>
public class SoundManager : Singleton<SoundManager>
{
    public string m_LastEffect = string.Empty;

    public void PlayBGM(string name)
    {
    }

    public void PlayEffect(string name, bool loop = false, float volume = 1f)
    {
        m_LastEffect = name;
    }
}
