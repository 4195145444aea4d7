/*
 * Marks a property of a BaseParametrizedEvent as an event parameter.
 */
using System;

namespace peldador.Analytics {
	[AttributeUsage(AttributeTargets.Property)]
	public class EventParameterAttribute : Attribute {
		public EventParameterAttribute() : base() {

		}
	}
}
