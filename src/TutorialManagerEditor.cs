/*
 * Turns a stage's two text assets into live tutorial objects and runs them. Load reads
 * Tutorial/Item_n and Tutorial/Order_n. LoadItems fills m_ListItem with pieces, then LoadOrders
 * adds one TutorialOrder component per JSON entry to the piece whose ID it names and links each
 * order to its next orders. Items must be loaded before orders, because orders are placed only on
 * pieces already in m_ListItem. Co_Play reads m_ListOrder at every step, ResetOrders and Clear
 * undo its work, and TutorialOrder.FindNextOrder reaches m_ListOrder through Instance, so Awake
 * must have run first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using JsonFx.Json;
using UnityEngine;

/// <summary>
/// Builds a tutorial's pieces and orders, plays the orders step by step in Order, resets them and
/// writes them back as TutorialOrderInfo. A piece row is ID|TutorialItemType|ParentID|X|Y|Color
/// (ParentID -1 for the root); each piece is a copy of m_ItemPrefabs[type].
/// </summary>
public class TutorialManagerEditor : MonoBehaviour
{
    public static TutorialManagerEditor Instance;

    public List<GameObject> m_ItemPrefabs = new List<GameObject>();
    public Transform m_Root = null;

    public List<TutorialItem> m_ListItem = new List<TutorialItem>();
    public List<TutorialOrder> m_ListOrder = new List<TutorialOrder>();

    public bool IsPlaying = false;
    public bool isLoop = false;

    void Awake()
    {
        Instance = this;
    }

    public TutorialItem FindIDToItem(int id)
    {
        return m_ListItem.Find(item => item.ID == id);
    }

    public bool Load(int stageIndex)
    {
        TextAsset items = Resources.Load("Tutorial/Item_" + stageIndex, typeof(TextAsset)) as TextAsset;
        TextAsset orders = Resources.Load("Tutorial/Order_" + stageIndex, typeof(TextAsset)) as TextAsset;
        // Both assets must exist. If either is missing, nothing is cleared or built, and the false
        // result lets TutorialManager hide its root again.
        if (items == null || orders == null) return false;

        LoadItems(items.text);
        LoadOrders(orders.text);
        return true;
    }

    public void Clear()
    {
        StopAllCoroutines();
        IsPlaying = false;
        for (int i = 0; i < m_ListItem.Count; i++)
        {
            // Only pieces directly under m_Root are destroyed, since destroying a GameObject also
            // destroys its children; child pieces are simply dropped from the list.
            if (m_ListItem[i].transform.parent == m_Root)
            {
                Destroy(m_ListItem[i].gameObject);
            }
        }
        m_ListItem.Clear();
        m_ListOrder.Clear();
    }

    public void LoadItems(string text)
    {
        // Clear also empties m_ListOrder, so loading items always drops the previous orders, whose
        // components sat on the previous pieces.
        Clear();
        string[] rows = text.Split(new char[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < rows.Length; i++)
        {
            string[] col = rows[i].Split('|');
            TutorialItemType type = (TutorialItemType)int.Parse(col[1]);
            int parentID = int.Parse(col[2]);

            GameObject obj = Instantiate(m_ItemPrefabs[(int)type]);
            obj.name = "Piece_" + col[0];
            // A parent is looked up only among rows already read, so a parent's row must come
            // before its children's rows; an unknown ParentID, including -1, puts the piece under
            // m_Root.
            TutorialItem parent = FindIDToItem(parentID);
            obj.transform.SetParent(parent != null ? parent.transform : m_Root);
            // The coordinates parse with the invariant culture, so "1.5" reads the same whatever
            // the device's locale is.
            obj.transform.localPosition = new Vector3(float.Parse(col[3], System.Globalization.CultureInfo.InvariantCulture),
                float.Parse(col[4], System.Globalization.CultureInfo.InvariantCulture), 0f);
            obj.SetActive(true);

            TutorialItem item = obj.GetComponent<TutorialItem>();
            item.ID = int.Parse(col[0]);
            item.Color = (ColorType)int.Parse(col[5]);
            m_ListItem.Add(item);
        }
    }

    public void LoadOrders(string json)
    {
        SetOrderInfos(JsonReader.Deserialize<List<TutorialOrderInfo>>(json));
    }

    public void SetOrderInfos(List<TutorialOrderInfo> infos)
    {
        StopAllCoroutines();
        IsPlaying = false;
        for (int i = 0; i < m_ListOrder.Count; i++)
        {
            // This destroys only the order components, not the pieces they sit on.
            Destroy(m_ListOrder[i]);
        }
        m_ListOrder.Clear();

        for (int i = 0; i < infos.Count; i++)
        {
            TutorialItem item = FindIDToItem(infos[i].ID);
            Type type = Type.GetType(infos[i].Type);
            // Entries that name a missing piece, or a type that is not a TutorialOrder subclass,
            // are skipped without error; Type.GetType with the bare class name that GetOrderInfo
            // writes finds only types in no namespace of this assembly.
            if (item == null || type == null || !type.IsSubclassOf(typeof(TutorialOrder))) continue;

            TutorialOrder order = (TutorialOrder)item.gameObject.AddComponent(type);
            order.Init(infos[i]);
            m_ListOrder.Add(order);
        }

        // Links are made only after every order exists, because an order's next orders may come
        // later in the list.
        for (int i = 0; i < m_ListOrder.Count; i++)
        {
            m_ListOrder[i].FindNextOrder();
        }
    }

    public List<TutorialOrderInfo> GetOrderInfos()
    {
        List<TutorialOrderInfo> infos = new List<TutorialOrderInfo>();
        for (int i = 0; i < m_ListOrder.Count; i++)
        {
            infos.Add(m_ListOrder[i].GetOrderInfo());
        }
        return infos;
    }

    public string SaveOrders()
    {
        return JsonWriter.Serialize(GetOrderInfos());
    }

    public void Play()
    {
        StopAllCoroutines();
        StartCoroutine(Co_Play());
    }

    /// <summary>
    /// Waits one frame so the orders' Start has caught their start state, then starts each step's
    /// orders together and waits the longest of their times before the next step. Orders marked
    /// isNotUseOrder are left to the orders that name them as next.
    /// </summary>
    IEnumerator Co_Play()
    {
        IsPlaying = true;
        yield return null;

        do
        {
            List<int> steps = new List<int>();
            for (int i = 0; i < m_ListOrder.Count; i++)
            {
                // Steps are the distinct Order values of the orders that are not marked
                // isNotUseOrder; for example, orders with Order 2, 0 and 2 give the steps [0, 2]
                // after the sort.
                if (!m_ListOrder[i].isNotUseOrder && !steps.Contains(m_ListOrder[i].Order))
                {
                    steps.Add(m_ListOrder[i].Order);
                }
            }
            steps.Sort();

            for (int s = 0; s < steps.Count; s++)
            {
                float time = 0f;
                for (int i = 0; i < m_ListOrder.Count; i++)
                {
                    TutorialOrder order = m_ListOrder[i];
                    if (order.isNotUseOrder || order.Order != steps[s]) continue;
                    order.Play();
                    if (order.GetTime() > time)
                    {
                        time = order.GetTime();
                    }
                }
                // The next step waits for the longest order of this one: orders lasting 1 and 2.5
                // seconds make this wait 2.5 seconds.
                yield return new WaitForSeconds(time);
            }

            if (isLoop)
            {
                yield return new WaitForSeconds(1f);
                // Every order is reset before the pass repeats; isLoop is read again at the while,
                // so clearing it ends play after the current pass.
                ResetOrders();
                yield return null;
            }
        }
        while (isLoop);

        IsPlaying = false;
    }

    public void ResetAll()
    {
        StopAllCoroutines();
        IsPlaying = false;
        ResetOrders();
    }

    void ResetOrders()
    {
        for (int i = m_ListOrder.Count - 1; i >= 0; i--)
        {
            m_ListOrder[i].ResetOrder();
        }
    }
}
