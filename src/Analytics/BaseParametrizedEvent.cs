/*
 * Event base whose parameters are its own public properties marked with EventParameterAttribute.
 * The properties are found once by reflection in the constructor, and GetParameters reads them as
 * strings.
 */
using peldador.Utils;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace peldador.Analytics {
	public abstract class BaseParametrizedEvent : BaseAnalyticsEvent {
		private PropertyInfo[] mProperties;

		public BaseParametrizedEvent() : base() {
			var properties = this.GetType().GetProperties().
				Where(propertyInfo => (propertyInfo.Name != "EventName") && (propertyInfo.GetCustomAttributesImproved(typeof(EventParameterAttribute), true).Count() > 0));
			mProperties = properties.ToArray();
		}

		internal Dictionary<string, string> GetParameters() {
			var dictionary = new Dictionary<string, string>();
			foreach (var prop in mProperties) {
				var obj = prop.GetValue(this, null);
				// Null property values are left out of the dictionary rather than sent as empty
				// strings.
				if (obj != null) {
					dictionary.Add(prop.Name, obj.ToString());
				}
			}
			return dictionary;
		}
	}
}
