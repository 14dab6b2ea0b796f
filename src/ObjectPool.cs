using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the copies made of each prefab: GetObject hands out an inactive copy again (or makes a new
/// one), Restore turns a copy off so it can be handed out later.
/// </summary>
public class ObjectPool : MonoBehaviour
{
    public static ObjectPool Instance;

    private Dictionary<GameObject, List<GameObject>> m_Pool = new Dictionary<GameObject, List<GameObject>>();

    private void Awake()
    {
        Instance = this;
    }

    public GameObject GetObject(GameObject prefab, Transform parent)
    {
        List<GameObject> list;
        if (!m_Pool.TryGetValue(prefab, out list))
        {
            list = new List<GameObject>();
            m_Pool[prefab] = list;
        }
        list.RemoveAll(o => o == null);
        GameObject obj = list.Find(o => !o.activeSelf);
        if (obj == null)
        {
            obj = Instantiate(prefab);
            list.Add(obj);
        }
        obj.transform.SetParent(parent);
        obj.transform.localScale = Vector3.one;
        obj.SetActive(true);
        return obj;
    }

    public T GetObject<T>(GameObject prefab, Transform parent) where T : Component
    {
        return GetObject(prefab, parent).GetComponent<T>();
    }

    public void Restore(GameObject obj)
    {
        if (obj != null)
            obj.SetActive(false);
    }

    /// <summary>
    /// Turns off every copy of the prefab.
    /// </summary>
    public void Restore_Obj(GameObject prefab)
    {
        List<GameObject> list;
        if (prefab == null || !m_Pool.TryGetValue(prefab, out list))
            return;
        foreach (GameObject obj in list)
            Restore(obj);
    }

    public void Restore_All()
    {
        foreach (GameObject prefab in new List<GameObject>(m_Pool.Keys))
            Restore_Obj(prefab);
    }
}
