/*
 * Shows exactly one of three status objects (playing, failure or success) by hiding every entry
 * and then activating the one at the Status index.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIEditorPlayingStatusButton : MonoBehaviour
{

    /// <summary>
    /// Values 0 to 2 index m_GameStatus, so the list needs at least three entries in that order;
    /// None is never used as an index here.
    /// </summary>
    public enum Status
    {
        None = -1,
        Playing = 0,
        Failure = 1,
        Success = 2,
    }

    public List<GameObject> m_GameStatus;
    public bool m_isClear;
    public bool m_isPlaying;

    /// <summary>
    /// 게임 플레이중.메소드
    /// </summary>
    public void OnPlaying()
    {
        AllDisible();

        m_GameStatus[(int)Status.Playing].SetActive(true);
    }

    public void ClearCheck(bool isClear)
    {
        AllDisible();

        if(isClear == true)
        {
            m_GameStatus[(int)Status.Success].SetActive(true);
        }
        else
        {
            m_GameStatus[(int)Status.Failure].SetActive(true);
        }
    }

    public void AllDisible()
    {
        for (int i = 0; i < m_GameStatus.Count; i++)
        {
            m_GameStatus[i].SetActive(false);
        }
    }
}
