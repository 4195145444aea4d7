using System;
using UnityEngine;
using System.Collections.Generic;

namespace peldador.Utils
{
	/// <summary>
	/// A serializable time/Color pair whose fields are set only by the constructor and read
	/// through properties.
	/// </summary>
	[Serializable]
	public struct TimeAndColor
	{
		[SerializeField]
		private float 	_time;
		[SerializeField]
		private Color _value;

		// Constructors
		public TimeAndColor (float time, Color value)
		{
			this._time = time;
			this._value = value;
		}

		// Properties
		public float Time
		{
			get { return this._time; }
		}

		public Color Value
		{
			get { return this._value; }	
		}
	}

	public static class TimeAndColorExtensions
	{
		public static float[] GetTimes(this TimeAndColor[] timeAndValues)
		{
			List<float> times = new List<float>();

			foreach (TimeAndColor current in timeAndValues)
			{
				times.Add(current.Time);
			}

			return times.ToArray();
		}

		/// <summary>
		/// Each Color is boxed into ValueType, giving the same return shape as the other
		/// time-pair extension classes.
		/// </summary>
		public static ValueType[] GetValues(this TimeAndColor[] timeAndValues)
		{
			List<ValueType> colors = new List<ValueType>();

			foreach (TimeAndColor current in timeAndValues)
			{
				colors.Add(current.Value);
			}

			return colors.ToArray();
		}

		/// <summary>
		/// Indexes element zero, so an empty array throws and a null array throws
		/// NullReferenceException.
		/// </summary>
		public static Color GetFirstValue(this TimeAndColor[] timeAndValues)
		{
			return timeAndValues[0].Value;
		}
	}
}
