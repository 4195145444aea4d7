/*
 * Pairs a time with a Vector3 value in a struct that Unity can serialize. Extension methods split
 * an array of pairs into a times array and a values array whose elements are boxed as ValueType,
 * or return the first value.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace peldador.Utils
{
	[Serializable]
	public struct TimeAndVector3
	{
		[SerializeField]
		private float 	_time;
		[SerializeField]
		private Vector3 _value;

		// Constructors
		public TimeAndVector3 (float time, Vector3 value)
		{
			this._time = time;
			this._value = value;
		}

		// Properties
		public float Time
		{
			get { return this._time; }
		}

		public Vector3 Value
		{
			get { return this._value; }	
		}
	}

	public static class TimeAndVector3Extensions
	{
		public static float[] GetTimes(this TimeAndVector3[] timeAndValues)
		{
			List<float> times = new List<float>();

			foreach (TimeAndVector3 current in timeAndValues)
			{
				times.Add(current.Time);
			}

			return times.ToArray();
		}

		/// <summary>
		/// Each element is a boxed Vector3, so callers must cast each one back before use.
		/// </summary>
		public static ValueType[] GetValues(this TimeAndVector3[] timeAndValues)
		{
			List<ValueType> vector3s = new List<ValueType>();

			foreach (TimeAndVector3 current in timeAndValues)
			{
				vector3s.Add(current.Value);
			}

			return vector3s.ToArray();
		}

		public static Vector3 GetFirstValue(this TimeAndVector3[] timeAndValues)
		{
			// An empty array throws IndexOutOfRangeException.
			return timeAndValues[0].Value;
		}
	}
}
