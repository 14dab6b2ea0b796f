using UnityEngine;

/// <summary>
/// Counts what burst pieces report for the stage's mission (OrderN: pieces of given colours,
/// OrderS: special pieces of given MissionKinds, Bear: jelly bears), spends moves and says when the
/// mission is met; m_FailType tells why a stage was lost.
/// </summary>
public class MissionManager : MonoBehaviour
{
    public static MissionManager Instance;

    [HideInInspector]
    public FailType m_FailType = FailType.None;
    [HideInInspector]
    public MissionType m_MissionType = MissionType.OrderN;
    [HideInInspector]
    public int[] m_MissionValue = new int[0];
    [HideInInspector]
    public int[] m_MissionCount = new int[0];
    [HideInInspector]
    public int[] m_MissionNow = new int[0];
    /// <summary>Moves made this stage.</summary>
    [HideInInspector]
    public int m_MoveCount;

    private Stage m_Stage;

    private void Awake()
    {
        Instance = this;
    }

    public void MissionSetting(Stage stage)
    {
        m_Stage = stage;
        m_FailType = FailType.None;
        m_MissionType = stage.missionType;
        m_MissionValue = (int[])stage.missionValue.Clone();
        m_MissionCount = (int[])stage.missionCount.Clone();
        m_MissionNow = new int[m_MissionCount.Length];
        m_MoveCount = 0;
        MissionUpdate();
    }

    public void MissionApply(GameObject obj, MissionType type, MissionKind kind)
    {
        if (type != m_MissionType)
            return;
        for (int i = 0; i < m_MissionCount.Length; i++)
        {
            bool hit = false;
            switch (type)
            {
                case MissionType.OrderN:
                    Item item = obj.GetComponent<Item>();
                    hit = item != null && (int)item.m_Color == m_MissionValue[i];
                    break;
                case MissionType.OrderS:
                    hit = (int)kind == m_MissionValue[i];
                    break;
                case MissionType.Bear:
                    hit = true;
                    break;
            }
            if (hit && m_MissionNow[i] < m_MissionCount[i])
            {
                m_MissionNow[i]++;
                break;
            }
        }
        MissionUpdate();
    }

    public bool IsMissionClear()
    {
        for (int i = 0; i < m_MissionCount.Length; i++)
        {
            if (m_MissionNow[i] < m_MissionCount[i])
                return false;
        }
        return true;
    }

    /// <summary>
    /// Bears the Bear mission still needs (0 for other missions).
    /// </summary>
    public int BearsNeeded()
    {
        if (m_MissionType != MissionType.Bear || m_MissionCount.Length == 0)
            return 0;
        return m_MissionCount[0] - m_MissionNow[0];
    }

    public void MoveLimitApply()
    {
        m_Stage.limit_Move--;
        UI_ThreeMatch.Instance.MoveUpdate(m_Stage.limit_Move);
    }

    public void MissionInterval()
    {
        m_MoveCount++;
    }

    /// <summary>
    /// Bonus time turned a move into a bonus piece: remainMove moves are left.
    /// </summary>
    public void ApplyOfBonusTime(int remainMove)
    {
        m_Stage.limit_Move = remainMove;
        UI_ThreeMatch.Instance.MoveUpdate(remainMove);
    }

    /// <summary>
    /// The mission's name and "done/needed" per target, e.g. "Collect colours: Red 3/15 Blue 0/10"
    /// (target names: text 610 + colour, 620 + MissionKind).
    /// </summary>
    public string MissionText()
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder(MissionPop.MissionText(m_MissionType) + ":");
        for (int i = 0; i < m_MissionCount.Length; i++)
        {
            sb.Append(' ');
            if (m_MissionType == MissionType.OrderN)
                sb.Append(TableDataManager.GetLocalizeText(610 + m_MissionValue[i])).Append(' ');
            else if (m_MissionType == MissionType.OrderS)
                sb.Append(TableDataManager.GetLocalizeText(620 + m_MissionValue[i])).Append(' ');
            sb.Append(m_MissionNow[i]).Append('/').Append(m_MissionCount[i]);
        }
        return sb.ToString();
    }

    private void MissionUpdate()
    {
        if (UI_ThreeMatch.Instance != null)
            UI_ThreeMatch.Instance.MissionUpdate(MissionText());
    }
}
