/*
 * Animates tk2d text mesh colours through Color keyframes, optionally looping, and replaces the
 * whole colour, alpha included.
 */
using System;
using UnityEngine;
using peldador.Utils;

namespace peldador.tk2d.Animations
{
	/// <summary>
	/// Changes the colour of tk2d text meshes.
	/// </summary>
	public class Tk2dTextColorAnimation : AbstractCodeAnimation
	{
		public Tk2dTextColorAnimation(float[] times, ValueType[] colors, Color firstColor, bool loop)
			: base(times, colors, firstColor, loop)
		{
		}

		protected override ValueType Interpolate(ValueType from, ValueType to, float progress)
		{
			// Progress clamps to 0 to 1; halfway from red to blue gives (0.5,0,0.5,1).
			return Color.Lerp((Color)from, (Color)to, progress);
		}

		protected override void SetValue(object target, ValueType value)
		{
			((tk2dTextMesh)target).color = (Color)value;
		}
	}
}
