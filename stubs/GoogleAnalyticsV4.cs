// Stand-in for the Google Analytics (v4) component: every hit it is sent is kept, in order, in a static list.
using System.Collections.Generic;
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
	/// <summary>"event CATEGORY/ACTION/LABEL/VALUE" and "screen TITLE", oldest first.</summary>
	public static readonly List<string> Hits = new List<string>();

	static GoogleAnalyticsV4()
	{
		EngineHost.Resetting += Hits.Clear;
	}

	public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
	{
		Hits.Add("event " + eventCategory + "/" + eventAction + "/" + eventLabel + "/" + value);
	}

	public void LogScreen(string title)
	{
		Hits.Add("screen " + title);
	}
}
