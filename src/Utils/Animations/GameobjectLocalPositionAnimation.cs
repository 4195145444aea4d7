/*
 * Animates GameObjects' local positions through Vector3 keyframes, writing only the axes set in
 * the Coordinate3D flags: Interpolate blends two keyframes and SetValue copies the chosen
 * components.
 */
using System;
using UnityEngine;

namespace peldador.Utils.Animations
{
	/// <summary>
	/// Moves GameObjects' local positions, on the given axes only.
	/// </summary>
	public class GameobjectLocalPositionAnimation : AbstractCodeAnimation
	{
		private readonly Coordinate3D mAxes;

		public GameobjectLocalPositionAnimation(float[] times, ValueType[] positions, Vector3 startPosition, bool loop, Coordinate3D axes)
			: base(times, positions, startPosition, loop)
		{
			mAxes = axes;
		}

		protected override ValueType Interpolate(ValueType from, ValueType to, float progress)
		{
			return Vector3.Lerp((Vector3)from, (Vector3)to, progress);
		}

		protected override void SetValue(object target, ValueType value)
		{
			var lTransform = ((GameObject)target).transform;
			var lPosition = lTransform.localPosition;
			var lValue = (Vector3)value;
			// Unselected axes keep their current value: with X and Y set, value (1,2,3) on (5,5,5)
			// gives (1,2,5).
			if ((mAxes & Coordinate3D.X) != 0) { lPosition.x = lValue.x; }
			if ((mAxes & Coordinate3D.Y) != 0) { lPosition.y = lValue.y; }
			if ((mAxes & Coordinate3D.Z) != 0) { lPosition.z = lValue.z; }
			lTransform.localPosition = lPosition;
		}
	}
}
