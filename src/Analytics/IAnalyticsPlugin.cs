using System.Collections.Generic;

namespace peldador.Analytics {
	/// <summary>
	/// One analytics destination; AnalyticsManager hands every event to each plugin.
	/// </summary>
	public interface IAnalyticsPlugin {
		void LogEvent(string eventName);
		void LogEventWithParameters(string eventName, Dictionary<string, string> parameters);
	}
}
