/*
 * On wake, sets the UI root to fit screen width. It switches to fit height only when the screen's
 * width-to-height ratio exactly equals one of the listed x/y ratios, e.g. 16/9 for a 1920×1080
 * screen.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(UIRoot))]
public class FitController : MonoBehaviour {
	public List<Vector2> m_ListPPI_Ratio;

	UIRoot uiroot;

	void Awake()
	{
		uiroot = transform.GetComponent<UIRoot>();
		uiroot.fitWidth = true;
		uiroot.fitHeight = false;

		float _f_ScreenRatio = ((float)Screen.width / (float)Screen.height);
		float _f_ResolutionRatio = 0.0f;
		for (int i = 0; i < m_ListPPI_Ratio.Count; i++)
		{
			_f_ResolutionRatio = m_ListPPI_Ratio[i].x / m_ListPPI_Ratio[i].y;
			if (_f_ScreenRatio == _f_ResolutionRatio)
			{
				uiroot.fitWidth = false;
				uiroot.fitHeight = true;
				break;
			}
		}
	}
}
