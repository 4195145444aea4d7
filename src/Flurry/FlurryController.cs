using System.Collections.Generic;


namespace peldador.Flurry
{
    /// <summary>
    /// Handler for Flurry API.
    /// </summary>
    public static class FlurryController
    {
        /// <summary>
        /// Calls Flurry API to start a session.
        /// </summary>
        /// <param name="iosKey">Ios key.</param>
        /// <param name="androidKey">Android key.</param>
        /// <param name="windowsPhoneKey">Windows phone key.</param>
        public static void StartSession(string iosKey, string androidKey, string windowsPhoneKey)
        {
            // Only the Android key reaches the plugin; the iOS and Windows Phone keys are accepted
            // but not read.
            Prime31.FlurryAnalytics.startSession(androidKey, false);
        }

        /// <summary>
        /// Logs a Flurry events.
        /// </summary>
        /// <param name="eventName">Event name.</param>
        /// <param name="isTimed">If set to <c>true</c> is timed.</param>
        public static void LogEvent(string eventName, bool isTimed)
        {
            Prime31.FlurryAnalytics.logEvent(eventName, isTimed);
        }

        /// <summary>
        /// Logs a timed Flurry events.
        /// </summary>
        /// <param name="eventName">Event name.</param>
        /// <param name="isTimed">If set to <c>true</c> is timed.</param>
        /// <param name="parameters">Parameters.</param>
        public static void LogEventWithParameters(string eventName, bool isTimed, params KeyValuePair<string, string>[] parameters)
        {
            // A null parameter array gives an empty dictionary, so the plugin always receives a
            // non-null map.
            var parametersDictionary = ParametersToDictionary(parameters);

            Prime31.FlurryAnalytics.logEvent(eventName, parametersDictionary, isTimed);
        }

        /// <summary>
        /// Ends a Flurry timed event.
        /// </summary>
        /// <param name="eventName">Event name.</param>
        public static void EndTimedEvent(string eventName)
        {
            Prime31.FlurryAnalytics.endTimedEvent(eventName);
        }

        /// <summary>
        /// Ends a timed Flurry event.
        /// </summary>
        /// <param name="eventName">Event name.</param>
        /// <param name="parameters">Parameters.</param>
        public static void EndTimeEventWithParameters(string eventName, params KeyValuePair<string, string>[] parameters)
        {
            var parametersDictionary = ParametersToDictionary(parameters);

            // Parameters can be attached when the timed event ends.
            Prime31.FlurryAnalytics.endTimedEvent(eventName, parametersDictionary);
        }

        /// <summary>
        /// Parameterses to dictionary.
        /// </summary>
        /// <returns>The to dictionary.</returns>
        /// <param name="parameters">Parameters.</param>
        private static Dictionary<string, string> ParametersToDictionary(KeyValuePair<string, string>[] parameters)
        {
            // Always returns a new dictionary, even when there are no parameters.
            var parametersDictionary = new Dictionary<string, string>();

            // Check if there are any parameters
            if (parameters != null)
            {
                // Add parameters to a dictionary
                foreach (var parameter in parameters)
                {
                    // A duplicate key throws ArgumentException.
                    parametersDictionary.Add(parameter.Key, parameter.Value);
                }
            }

            return parametersDictionary;
        }
    }
}
