/*
 * Animates Vector3 factors that multiply, axis by axis, the local scale each GameObject had at
 * OnBegin, never looping.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace peldador.Utils.Animations
{
	/// <summary>
	/// Scales GameObjects relative to the local scale each had when the animation started.
	/// </summary>
	public class GameobjectRelativeScaleAnimation : AbstractCodeAnimation
	{
		private readonly Dictionary<object, Vector3> mStartScales = new Dictionary<object, Vector3>();

		public GameobjectRelativeScaleAnimation(float[] times, ValueType[] scales, Vector3 firstScale)
			: base(times, scales, firstScale, false)
		{
		}

		protected override void OnBegin(object target)
		{
			mStartScales[target] = ((GameObject)target).transform.localScale;
		}

		protected override ValueType Interpolate(ValueType from, ValueType to, float progress)
		{
			return Vector3.Lerp((Vector3)from, (Vector3)to, progress);
		}

		protected override void SetValue(object target, ValueType value)
		{
			((GameObject)target).transform.localScale = Vector3.Scale(mStartScales[target], (Vector3)value);
		}
	}
}
