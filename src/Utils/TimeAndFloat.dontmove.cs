/*
 * Pairs a time with a float value in a struct that Unity can serialize. Extension methods split an
 * array of pairs into a parallel array of times and a parallel array of values, or read the value
 * of the first pair.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace peldador.Utils
{
	[Serializable]
	public struct TimeAndFloat
	{
		[SerializeField]
		private float _time;
		[SerializeField]
		private float _value;

		// Constructors
		public TimeAndFloat (float time, float value)
		{
			this._time = time;
			this._value = value;
		}

		// Properties
		public float Time
		{
			get { return this._time; }
		}

		public float Value
		{
			get { return this._value; }	
		}
	}

	public static class TimeAndFloatExtensions
	{
		public static float[] GetTimes(this TimeAndFloat[] timeAndValues)
		{
			List<float> times = new List<float>();

			foreach (TimeAndFloat current in timeAndValues)
			{
				times.Add(current.Time);
			}

			return times.ToArray();
		}

		/// <summary>
		/// Each float is boxed into a ValueType element, so callers must cast each element back to
		/// float.
		/// </summary>
		public static ValueType[] GetValues(this TimeAndFloat[] timeAndValues)
		{
			List<ValueType> floats = new List<ValueType>();
			
			foreach (TimeAndFloat current in timeAndValues)
			{
				floats.Add(current.Value);
			}

			return floats.ToArray();
		}

		/// <summary>
		/// An empty array throws IndexOutOfRangeException and a null array throws
		/// NullReferenceException.
		/// </summary>
		public static float GetFirstValue(this TimeAndFloat[] timeAndValues)
		{
			return timeAndValues[0].Value;
		}
	}
}
