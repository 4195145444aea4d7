/*
 * Fades tk2d sprites by animating a float alpha between keyframes, never looping.
 */
using System;
using UnityEngine;
using peldador.Utils;

namespace peldador.tk2d.Animations
{
	/// <summary>
	/// Fades tk2d sprites by their colour's alpha.
	/// </summary>
	public class Tk2dSpriteAlphaAnimation : AbstractCodeAnimation
	{
		public Tk2dSpriteAlphaAnimation(float[] times, ValueType[] alphas, float startAlpha)
			: base(times, alphas, startAlpha, false)
		{
		}

		protected override ValueType Interpolate(ValueType from, ValueType to, float progress)
		{
			return Mathf.Lerp((float)from, (float)to, progress);
		}

		protected override void SetValue(object target, ValueType value)
		{
			var lSprite = (tk2dBaseSprite)target;
			// Color is a struct, so it is copied, changed and assigned back; RGB keeps the
			// sprite's current value.
			var lColor = lSprite.color;
			lColor.a = (float)value;
			lSprite.color = lColor;
		}
	}
}
