/*
 * Static fan-out that forwards each logged event, plain or with string parameters, to every
 * registered analytics plugin in registration order. Parametrized event objects are turned into a
 * name plus a dictionary before dispatch.
 */
using System.Collections.Generic;
using UnityEngine;

namespace peldador.Analytics {
	/// <summary>
	/// Analytics manager. 
	/// </summary>
	public static class AnalyticsManager {
		static List<IAnalyticsPlugin> mPlugins = new List<IAnalyticsPlugin>();

		public static void Initialize(params IAnalyticsPlugin[] plugins) {
			if (plugins != null) {
				// Each call appends, so a plugin passed twice receives every event twice. A null
				// array is ignored.
				mPlugins.AddRange(plugins);
			}
		}

		public static void LogEvent(string eventName) {
			mPlugins.ForEach((IAnalyticsPlugin plugin) => {
				plugin.LogEvent(eventName);
			});
		}

		public static void LogEvent(BaseAnalyticsEvent analyticsEvent) {
			LogEvent(analyticsEvent.EventName);
		}

		public static void LogEventWithParameters(string eventName, Dictionary<string, string> parameters) {
			mPlugins.ForEach((IAnalyticsPlugin plugin) => {
				plugin.LogEventWithParameters(eventName, parameters);
			});
		}

		public static void LogEventWithParameters(BaseParametrizedEvent analyticsEvent) {
			LogEventWithParameters(analyticsEvent.EventName, analyticsEvent.GetParameters());
		}
	}
}
