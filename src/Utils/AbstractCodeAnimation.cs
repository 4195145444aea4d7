using System;
using UnityEngine;

namespace peldador.Utils
{
	/// <summary>
	/// An animation run from code by CodeAnimationManager: boxed key values at ascending times
	/// from the start, interpolated from a start value at time 0 and written to its targets.
	/// </summary>
	public abstract class AbstractCodeAnimation
	{
		public class AnimationEndedEventArgs : EventArgs
		{
		}

		private readonly float[] mTimes;
		private readonly ValueType[] mValues;
		private readonly ValueType mStartValue;
		private readonly bool mLoop;
		private object[] mTargets;
		private float mElapsedTime;

		public event EventHandler<AnimationEndedEventArgs> AnimationEnded;

		protected AbstractCodeAnimation(float[] times, ValueType[] values, ValueType startValue, bool loop)
		{
			mTimes = times;
			mValues = values;
			mStartValue = startValue;
			mLoop = loop;
		}

		/// <summary>
		/// Restarts from the start value on the given targets.
		/// </summary>
		internal void Begin(object[] targets)
		{
			mTargets = targets;
			mElapsedTime = 0f;
			foreach (var lTarget in mTargets)
			{
				if (IsAlive(lTarget))
				{
					OnBegin(lTarget);
				}
			}
			Apply(mStartValue);
		}

		/// <summary>
		/// Moves the animation on; true once a non-looping animation has reached its last value.
		/// </summary>
		internal bool Advance(float deltaTime)
		{
			var lLastTime = mTimes[mTimes.Length - 1];
			mElapsedTime += deltaTime;
			if (mElapsedTime >= lLastTime)
			{
				if (!mLoop)
				{
					Apply(mValues[mValues.Length - 1]);
					return true;
				}
				mElapsedTime = lLastTime > 0f ? mElapsedTime % lLastTime : 0f;
			}

			var lPreviousTime = 0f;
			var lPreviousValue = mStartValue;
			for (var i = 0; i < mTimes.Length; i++)
			{
				if (mElapsedTime < mTimes[i])
				{
					var lSpan = mTimes[i] - lPreviousTime;
					var lProgress = lSpan > 0f ? (mElapsedTime - lPreviousTime) / lSpan : 1f;
					Apply(Interpolate(lPreviousValue, mValues[i], lProgress));
					break;
				}
				lPreviousTime = mTimes[i];
				lPreviousValue = mValues[i];
			}
			return false;
		}

		internal void RaiseAnimationEnded()
		{
			if (AnimationEnded != null)
			{
				AnimationEnded(this, new AnimationEndedEventArgs());
			}
		}

		private void Apply(ValueType value)
		{
			foreach (var lTarget in mTargets)
			{
				if (IsAlive(lTarget))
				{
					SetValue(lTarget, value);
				}
			}
		}

		private static bool IsAlive(object target)
		{
			var lObject = target as UnityEngine.Object;
			return ReferenceEquals(lObject, null) ? target != null : lObject != null;
		}

		/// <summary>
		/// Called on each target when the animation starts, before the start value is set.
		/// </summary>
		protected virtual void OnBegin(object target)
		{
		}

		protected abstract ValueType Interpolate(ValueType from, ValueType to, float progress);

		protected abstract void SetValue(object target, ValueType value);
	}
}
