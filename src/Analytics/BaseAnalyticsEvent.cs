/*
 * Base for events that only supply a name to AnalyticsManager.
 */
namespace peldador.Analytics {
	public abstract class BaseAnalyticsEvent {
		public abstract string EventName { get; }
    }
}
