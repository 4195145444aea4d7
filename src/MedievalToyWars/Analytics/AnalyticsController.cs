namespace peldador.MedievalToyWars.Analytics
{
    using peldador.Analytics;

    /// <summary>
    /// The game's analytics calls, handed to the AnalyticsManager's plugins.
    /// </summary>
    public static class AnalyticsController
    {
        public static void LogEventWithParameters(BaseParametrizedEvent analyticsEvent)
        {
            AnalyticsManager.LogEventWithParameters(analyticsEvent);
        }
    }
}
