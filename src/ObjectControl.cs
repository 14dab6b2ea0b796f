/*
 * Reveals a list of objects one after another each time it is enabled and hides them all when
 * disabled. Awake hides them first so the first reveal starts from nothing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ObjectControl : MonoBehaviour {
	public const float m_DelayTime = 0.1f; // 딜레이 시간
	public List<GameObject> m_ListObj;

	void Awake()
	{
		for (int i = 0; i < m_ListObj.Count; i++)
		{
			if (m_ListObj[i] == null) continue;

			m_ListObj[i].SetActive(false);
		}
	}

	void OnEnable()
	{
		StopAllCoroutines();
		StartCoroutine(Co_Active());
	}

	IEnumerator Co_Active()
	{
		for (int i = 0 ; i < m_ListObj.Count ; i++)
		{
			if (m_ListObj[i] == null) continue;

			m_ListObj[i].SetActive(true);
			// Null entries skip the wait, so with three valid objects they appear at 0, 0.1 and
			// 0.2 seconds of scaled time.
			yield return new WaitForSeconds(m_DelayTime);
		}
	}

	void OnDisable()
	{
		StopAllCoroutines();

		for (int i = m_ListObj.Count - 1; i >= 0; i--)
		{
			if (m_ListObj[i] == null) continue;

			m_ListObj[i].SetActive(false);
		}
	}
}
