using System.Collections.Generic;
using System.Text;
using peldador.Analytics;
using peldador.Utils;

namespace peldador.Flurry
{
    /// <summary>
    /// Flurry plugin.
    /// </summary>
    public class FlurryPlugin : IAnalyticsPlugin
    {
        /// <summary>
        /// The collapsed parameters format.
        /// </summary>
        private const string COLLAPSED_PARAMETERS_FORMAT = "{0}: {1}";

        /// <summary>
        /// The collapsed parameter separator.
        /// </summary>
        private const string COLLAPSED_PARAMETER_SEPARATOR = ";";

        /// <summary>
        /// The collapsed parameter key format.
        /// </summary>
        private const string COLLAPSED_PARAMETER_KEY = "Parameter";

        /// <summary>
        /// The collapse parameters.
        /// </summary>
        private bool mCollapseParameters;

        /// <summary>
        /// Initializes a new instance of the <see cref="FlurryPlugin"/> class.
        /// </summary>
        /// <param name="key">Key.</param>
        /// <param name="collapseParameters">If set to <c>true</c> collapse parameters.</param>
        public FlurryPlugin(string key, bool collapseParameters)
        {
            // The session is started as the plugin is constructed, so create it only once.
            this.mCollapseParameters = collapseParameters;
            // The key is passed in the Android slot, the only one that is used.
            FlurryController.StartSession(null, key, null);
        }

        /// <summary>
        /// Logs the event.
        /// </summary>
        /// <param name="eventName">Event name.</param>
        public void LogEvent(string eventName)
        {
            FlurryController.LogEvent(eventName, false);
        }

        /// <summary>
        /// Logs the event with parameters.
        /// </summary>
        /// <param name="eventName">Event name.</param>
        /// <param name="parameters">Parameters.</param>
        public void LogEventWithParameters(string eventName, Dictionary<string, string> parameters)
        {
            // Make a list of parameters
            var parametersList = new List<KeyValuePair<string, string>>();

            // Check if parameters should be collapsed
            if (this.mCollapseParameters)
            {
                // Collapsing packs every pair into one value, for example {a:1, b:2} becomes "a:
                // 1;b: 2" under the key "Parameter".
                var stringBuilder = new StringBuilder();

                var parameterKeys = parameters.Keys.ToArray();
                // Key order follows dictionary enumeration. An empty dictionary gives an empty
                // string, but one pair is still sent.
                for (int i = 0; i < parameterKeys.Length; i++)
                {
                    bool isLastParameter = i == parameterKeys.Length - 1;

                    var parameterKey = parameterKeys[i];
                    stringBuilder.AppendFormat(COLLAPSED_PARAMETERS_FORMAT, parameterKey, parameters[parameterKey]);

                    // No separator is written after the last pair, so the string never ends with
                    // ";".
                    if (!isLastParameter)
                    {
                        stringBuilder.Append(COLLAPSED_PARAMETER_SEPARATOR);
                    }
                }

                // The collapsed string is sent as a single parameter under one key.
                parametersList.Add(new KeyValuePair<string, string>(COLLAPSED_PARAMETER_KEY, stringBuilder.ToString()));
            }
            else
            {
                // Make a pair for each parameter
                foreach (var parameterKey in parameters.Keys)
                {
                    // Uncollapsed, each key becomes its own parameter.
                    parametersList.Add(new KeyValuePair<string, string>(parameterKey, parameters[parameterKey]));
                }
            }

            // Events from this plugin are never timed.
            FlurryController.LogEventWithParameters(eventName, false, parametersList.ToArray());
        }
    }
}
