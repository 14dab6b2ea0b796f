using UnityEngine;

/// <summary>
/// Plays the background music and sound effects by clip name.
/// </summary>
public class SoundManager : Singleton<SoundManager>
{
    public string m_BGM = string.Empty;
    public string m_LastEffect = string.Empty;

    public void PlayBGM(string name)
    {
        m_BGM = name;
    }

    public void PlayEffect(string name, bool loop = false, float volume = 1f)
    {
        m_LastEffect = name;
    }
}
