/*
 * Base for screen UIs tied to a game state; its default OnDestroy calls EndUI.
 */
using UnityEngine;

public abstract class UI_Base : MonoBehaviour
{
    public GAMESTATE m_GameState;
    public abstract void StartUI();
    public abstract void EndUI();

    public virtual void OnDestroy()
    {
        EndUI();
    }
}
