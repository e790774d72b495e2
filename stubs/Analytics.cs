// Stand-in for UnityEngine.Analytics: CustomEvent logs the event and its parameters and answers Ok.
using System.Collections.Generic;
using System.Text;

namespace UnityEngine.Analytics
{
	public enum AnalyticsResult { Ok, NotInitialized, AnalyticsDisabled, TooManyItems, SizeLimitReached, TooManyRequests, InvalidData, UnsupportedPlatform }

	public static class Analytics
	{
		public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			StringBuilder sb = new StringBuilder("[analytics] ").Append(customEventName);
			if (eventData != null)
			{
				string sep = ": ";
				foreach (KeyValuePair<string, object> kv in eventData)
				{
					sb.Append(sep).Append(kv.Key).Append('=').Append(kv.Value);
					sep = ", ";
				}
			}
			Debug.Log(sb.ToString());
			// Always Ok here, with nothing sent; Unity Analytics can answer other results.
			return AnalyticsResult.Ok;
		}
	}
}
