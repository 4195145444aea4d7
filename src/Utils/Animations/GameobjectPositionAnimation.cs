/*
 * Animates GameObjects' world positions through Vector3 keyframes without looping, replacing the
 * whole position with the blended value.
 */
using System;
using UnityEngine;

namespace peldador.Utils.Animations
{
	/// <summary>
	/// Moves GameObjects' world positions.
	/// </summary>
	public class GameobjectPositionAnimation : AbstractCodeAnimation
	{
		public GameobjectPositionAnimation(float[] times, ValueType[] positions, Vector3 startPosition)
			: base(times, positions, startPosition, false)
		{
		}

		protected override ValueType Interpolate(ValueType from, ValueType to, float progress)
		{
			// Vector3.Lerp clamps progress to 0 to 1, so it never goes past either keyframe.
			return Vector3.Lerp((Vector3)from, (Vector3)to, progress);
		}

		protected override void SetValue(object target, ValueType value)
		{
			((GameObject)target).transform.position = (Vector3)value;
		}
	}
}
