using UnityEngine;

/// <summary>
/// A bottle cage over a board's piece: the piece cannot be swapped, matched or burst until keys
/// open the cage (one key per point of strength).
/// </summary>
public class BottleCagePanel : MonoBehaviour
{
    [System.NonSerialized]
    public Board m_Board;
    public int m_Defence = 1;

    public void BottleBurst(KeyItem key)
    {
        if (--m_Defence > 0)
            return;
        Board.m_ListBottlePanel.Remove(this);
        if (m_Board != null && m_Board.m_BottleCage == this)
            m_Board.m_BottleCage = null;
        gameObject.SetActive(false);
        Destroy(gameObject);
    }
}
