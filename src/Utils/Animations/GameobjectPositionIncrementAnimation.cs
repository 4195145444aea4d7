/*
 * Animates a float y offset added to each GameObject's world position as recorded in OnBegin; only
 * startOffset.y reaches the base, and its x and z are dropped.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace peldador.Utils.Animations
{
	/// <summary>
	/// Raises GameObjects by a y offset over the position each had when the animation started.
	/// </summary>
	public class GameobjectPositionIncrementAnimation : AbstractCodeAnimation
	{
		private readonly Dictionary<object, Vector3> mStartPositions = new Dictionary<object, Vector3>();

		public GameobjectPositionIncrementAnimation(float[] times, ValueType[] yOffsets, Vector3 startOffset)
			: base(times, yOffsets, startOffset.y, false)
		{
		}

		protected override void OnBegin(object target)
		{
			// Kept per target; a new OnBegin on the same target overwrites its start.
			mStartPositions[target] = ((GameObject)target).transform.position;
		}

		protected override ValueType Interpolate(ValueType from, ValueType to, float progress)
		{
			return Mathf.Lerp((float)from, (float)to, progress);
		}

		protected override void SetValue(object target, ValueType value)
		{
			((GameObject)target).transform.position = mStartPositions[target] + new Vector3(0f, (float)value, 0f);
		}
	}
}
