/*
 * Stand-in for the Mixpanel analytics client (Ju.Basic.Mixpanel). Not the real client: nothing leaves
 * the machine. Each event (and each profile) is printed as one line:
 *   [Mixpanel] <event name> distinct_id=<id> {key=value, ...}
 * with the event's own properties in insertion order (super properties are kept but not printed).
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Ju.Basic
{
	public static class Mixpanel
	{
		public static string Token;
		public static string DistinctID;
		static readonly Dictionary<string, object> superProperties = new Dictionary<string, object>();

		public static void AddSuperProperty(string key, object value)
		{
			superProperties[key] = value;
		}

		public static void SendEvent(string eventName)
		{
			SendEvent(eventName, null);
		}

		public static void SendEvent(string eventName, Dictionary<string, object> properties)
		{
			Console.WriteLine("[Mixpanel] " + eventName + " distinct_id=" + DistinctID + " " + Format(properties));
		}

		public static void createProfile(Dictionary<string, object> properties)
		{
			Console.WriteLine("[Mixpanel] profile distinct_id=" + DistinctID + " " + Format(properties));
		}

		static string Format(Dictionary<string, object> properties)
		{
			StringBuilder sb = new StringBuilder("{");
			if (properties != null)
			{
				foreach (KeyValuePair<string, object> kv in properties)
				{
					if (sb.Length > 1)
						sb.Append(", ");
					sb.Append(kv.Key).Append('=').Append(kv.Value == null ? "null" : kv.Value.ToString());
				}
			}
			return sb.Append('}').ToString();
		}
	}
}
