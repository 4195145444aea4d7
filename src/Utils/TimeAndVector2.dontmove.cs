/*
 * Pairs a time with a Vector2 value in a struct that Unity can serialize. Extension methods split
 * an array of pairs into a times array and a values array whose elements are boxed as ValueType,
 * or return the first value.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace peldador.Utils
{
	[Serializable]
	public struct TimeAndVector2
	{
		[SerializeField]
		private float	_time;
		[SerializeField]
		private Vector2	_value;
		
		// Constructors
		public TimeAndVector2 (float time, Vector2 value)
		{
			this._time = time;
			this._value = value;
		}
		
		// Properties
		public float Time
		{
			get { return this._time; }
		}
		
		public Vector2 Value
		{
			get { return this._value; }	
		}
	}

	public static class TimeAndVector2Extensions
	{
		public static float[] GetTimes(this TimeAndVector2[] timeAndValues)
		{
			List<float> times = new List<float>();

			foreach (TimeAndVector2 current in timeAndValues)
			{
				times.Add(current.Time);
			}

			return times.ToArray();
		}

		/// <summary>
		/// Each element is a boxed Vector2, so callers must cast each one back before use.
		/// </summary>
		public static ValueType[] GetValues(this TimeAndVector2[] timeAndValues)
		{
			List<ValueType> vector2s = new List<ValueType>();

			foreach (TimeAndVector2 current in timeAndValues)
			{
				vector2s.Add(current.Value);
			}

			return vector2s.ToArray();
		}

		public static Vector2 GetFirstValue(this TimeAndVector2[] timeAndValues)
		{
			// An empty array throws IndexOutOfRangeException.
			return timeAndValues[0].Value;
		}
	}
}
