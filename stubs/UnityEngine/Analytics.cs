// Stand-in for Unity Analytics (the analytics service): logs each custom event as one line.
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
	public enum AnalyticsResult
	{
		Ok
	}

	public static class Analytics
	{
		public static AnalyticsResult CustomEvent (string customEventName, IDictionary<string, object> eventData)
		{
			List<string> pairs = new List<string> ();
			if (eventData != null)
				foreach (KeyValuePair<string, object> pair in eventData)
					pairs.Add (pair.Key + "=" + pair.Value);
			Debug.Log ("Analytics " + customEventName + " {" + string.Join (", ", pairs) + "}");
			return AnalyticsResult.Ok;
		}
	}
}
