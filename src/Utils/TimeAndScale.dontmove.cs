/*
 * Pairs a time with a Vector3 scale in a struct that Unity can serialize. LINQ-based extension
 * methods project an array of pairs into its times, its boxed scales or the first scale.
 */
using System;
using UnityEngine;
using System.Linq;

namespace peldador.Utils
{
	[Serializable]
	public struct TimeAndScale
	{
		[SerializeField]
		private float _time;
		[SerializeField]
		private Vector3 _scale;

		// Constructors
		public TimeAndScale (float time, Vector3 scale)
		{
			this._time = time;
			this._scale = scale;
		}

		// Properties
		public float Time
		{
			get { return this._time; }
		}

		public Vector3 Scale
		{
			get { return this._scale; }	
		}
	}

	public static class TimeAndScaleExtensions
	{
		public static float[] GetTimes(this TimeAndScale[] timeAndScales)
		{
			return timeAndScales.Select(timeAndScale => timeAndScale.Time).ToArray();
		}

		public static ValueType[] GetScales(this TimeAndScale[] timeAndScales)
		{
			// The explicit cast boxes each Vector3, so the result is a ValueType array and not a
			// Vector3 array.
			return timeAndScales.Select(timeAndScale => (ValueType) timeAndScale.Scale).ToArray();
		}

		public static Vector3 GetFirstScale(this TimeAndScale[] timeAndScales)
		{
			// An empty array throws IndexOutOfRangeException here.
			return timeAndScales[0].Scale;
		}
	}
}
