using UnityEngine;

/// <summary>
/// One step of a turn. MatchManager.SetStep calls Step_Init and Step_Play; Step_Process runs every
/// frame while the step is current. m_Delay is the time the regular game leaves for animations
/// after a step changed the board (auto play leaves none).
/// </summary>
public class BaseStep
{
    /// <summary>Set by a move: the per-move steps run once after its matching.</summary>
    public static bool isItemStep = false;

    public MatchManager MatchMgr { get { return MatchManager.Instance; } }

    protected float m_Delay = 0f;
    protected float m_Time = 0f;
    private bool m_Done = false;
    private bool m_Changed = false;

    public virtual void Step_Init()
    {
        m_Time = 0f;
        m_Done = false;
        m_Changed = false;
    }

    public virtual void Step_Play()
    {
    }

    public virtual void Step_Process()
    {
        m_Time += Time.deltaTime;
    }

    /// <summary>
    /// Per-move steps: Work runs on the first frame; the step moves on to next at once when it
    /// changed nothing, else after m_Delay.
    /// </summary>
    protected void ItemStepProcess(StepType next)
    {
        if (!m_Done)
        {
            m_Done = true;
            m_Changed = Work();
            m_Time = 0f;
        }
        if (!m_Changed || m_Time >= m_Delay)
            MatchMgr.SetStep(next);
    }

    protected virtual bool Work()
    {
        return false;
    }
}
