using System.Collections.Generic;
using UnityEngine;


namespace peldador.Analytics
{
    /// <summary>
    /// Unity console plugin.
    /// </summary>
    public class UnityConsolePlugin : IAnalyticsPlugin
    {
        /// <summary>
        /// Logs the event.
        /// </summary>
        /// <param name="eventName">Event name.</param>
        public void LogEvent(string eventName)
        {
            // An event without parameters keeps the same layout and ends with an empty PARAMETERS
            // section, so every console line can be matched by one pattern.
            Debug.Log(string.Format("ANALYTICS:EVENT:{0}:PARAMETERS:{1}", eventName, string.Empty));
        }

        /// <summary>
        /// Logs the event with parameters.
        /// </summary>
        /// <param name="eventName">Event name.</param>
        /// <param name="parameters">Parameters.</param>
        public void LogEventWithParameters(string eventName, Dictionary<string, string> parameters)
        {
            // Each parameter is written as key=value on its own line, so the log entry can span
            // several lines.
            Debug.Log(string.Format("ANALYTICS:EVENT:{0}:PARAMETERS:{1}",
                eventName,
                this.ParametersToString(parameters)));
        }

        /// <summary>
        /// Parameterses to string.
        /// </summary>
        /// <returns>The to string.</returns>
        /// <param name="parameters">Parameters.</param>
        private string ParametersToString(Dictionary<string, string> parameters)
        {
            // Returns an empty string for an empty dictionary; a null dictionary throws.
            var output = string.Empty;
            foreach (var parameterKey in parameters.Keys)
            {
                // Keys come out in dictionary enumeration order, which is not guaranteed to match
                // insertion order.
                output += string.Format("{0}={1}\n", parameterKey, parameters[parameterKey]);
            }
                
            return output;
        }
    }
}
