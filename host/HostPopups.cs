using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// The popup part of `show` (the popup stack, top first, with each popup's name and panel depth,
/// and the backdrop) and the `popup N [GRADE]` command, which pushes popup N the way the game's
/// own buttons do (GRADE: the truck grade for the truck info popup 19).
/// </summary>
public static partial class Host
{
    static partial void ShowPopups(StringBuilder sb)
    {
        Popup_Manager pm = Popup_Manager.INSTANCE;
        if (pm == null)
            return;
        sb.Append("popups:");
        if (pm.popup_stack.Count == 0)
            sb.Append(" none");
        foreach (int index in pm.popup_stack)
        {
            GameObject go = pm.popup_list[index];
            BackClickPop pop = go.GetComponent<BackClickPop>();
            MonoBehaviour named = pop != null ? pop : go.GetComponents<MonoBehaviour>().FirstOrDefault(c => !(c is Child_Pop) && !(c is Parent_Pop));
            sb.Append(" [" + index + " " + (named != null ? named.GetType().Name : go.name) + " depth " + go.GetComponent<UIPanel>().depth
                + (go.activeSelf ? "" : " opening") + "]");
        }
        if (pm.popup_bg.activeSelf)
            sb.Append("  backdrop depth " + pm.popup_bg.GetComponent<UIPanel>().depth);
        sb.AppendLine();
    }

    static partial void RegisterPopupCommands()
    {
        Commands["popup"] = (a, sb) =>
        {
            Popup_Manager pm = Popup_Manager.INSTANCE;
            int index = I(a[1]);
            if (pm == null || index < 0 || index >= pm.popup_list.Count)
            {
                sb.AppendLine("no popup " + a[1]);
                return;
            }
            if (a.Length > 2)
                pm.popup_list[19].GetComponent<TruckInfoPop>().truckGrade = I(a[2]);
            pm.popup_index = index;
            pm.Popup_Push();
            EngineHost.StepSeconds(0.25f);
        };
    }
}
