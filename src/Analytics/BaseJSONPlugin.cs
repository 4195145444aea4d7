/*
 * Analytics plugin base that turns each event into a JSON object holding the event name under
 * "eventName" and, when given, a nested "eventParameters" object. It then hands the object to the
 * subclass through OnEventParsed.
 */
using peldador.Utils.JSON;
using System.Collections.Generic;

namespace peldador.Analytics {
	public abstract class BaseJSONPlugin : IAnalyticsPlugin {
		protected const string EVENT_NAME_KEY = "eventName";
		protected const string EVENT_PARAMETERS_SUBOBJECT_KEY = "eventParameters";

		public void LogEvent(string eventName) {
			JSONClass json = CreateJsonFromEvent(eventName);
			OnEventParsed(json, false);
		}

		public void LogEventWithParameters(string eventName, Dictionary<string, string> parameters) {
			JSONClass json = CreateJsonFromEvent(eventName);
			bool hasParameters = parameters.Count > 0;
			// An empty dictionary adds no "eventParameters" key and passes hasParameters as false.
			// A null dictionary throws at the Count check.
			if (hasParameters) {
				JSONClass parametersJson = new JSONClass();
				foreach (var key in parameters.Keys) {
					parametersJson.Add(key, parameters[key]);
				}
				json.Add(EVENT_PARAMETERS_SUBOBJECT_KEY, parametersJson);
			}

			OnEventParsed(json, hasParameters);
		}

		private JSONClass CreateJsonFromEvent(string eventName) {
			return new JSONClass() {
				{ EVENT_NAME_KEY, eventName }
			};
		}

		protected abstract void OnEventParsed(JSONClass jsonObject, bool hasParameters);
	}
}
