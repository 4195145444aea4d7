/*
 * Moves its object back and forth along one axis between limits relative to its parent. Start
 * fixes the absolute limits and a speed in units per second. Each CustomUpdate turns at a reached
 * limit, steps by speed times frame time and clamps.
 */
using peldador.Utils;
using UnityEngine;

namespace peldador.NewToyWars.Movements
{
	/// <summary>
	/// Back and forth on x (Horizontal) or y (Vertical) between the limits, at a speed given in
	/// pixels per second or as the time to travel the range.
	/// </summary>
	[DisallowMultipleComponent]
	public class LinearMovement : LimitedLineMovement
	{
		[SerializeField]
		private LinearMovementDirection _direction;
		[SerializeField]
		private LinearVelocityMode _velocityMode;
		[SerializeField]
		private float _velocity = 1f;

		private bool mIsDisabled;
		private float mMinimumLimit;
		private float mMaximumLimit;
		private float mSpeed;

		public LinearMovementDirection Direction
		{
			get { return _direction; }
		}

		protected override void Start()
		{
			base.Start();

			// Limits are fixed from the parent at Start: parent x 10 with limits -2 and 3 gives 8
			// and 13.
			var origin = Direction == LinearMovementDirection.Horizontal ? transform.parent.position.x : transform.parent.position.y;
			mMinimumLimit = origin + MinimumLimit;
			mMaximumLimit = origin + MaximumLimit;

			if (_velocityMode == LinearVelocityMode.Time)
			{
				// In Time mode _velocity is the seconds to cross the range: range 5 and _velocity
				// 2 give 2.5 units per second.
				mSpeed = (mMaximumLimit - mMinimumLimit) / _velocity;
			}
			else
			{
				var camera = gameObject.GetParentCamera(false);
				// Otherwise _velocity is pixels per second, times the drawing size's y over
				// Screen.height: 100 × 10 / 1000 gives 1 unit per second.
				mSpeed = _velocity * camera.GetOrtographicDrawingSize().y / Screen.height;
			}
		}

		protected override void CustomUpdate()
		{
			var position = transform.position;
			var value = Direction == LinearMovementDirection.Horizontal ? position.x : position.y;

			if (!mIsDisabled)
			{
				if (CurrentWay == LinearMovementWay.ToMaximum && value >= mMaximumLimit)
				{
					CurrentWay = LinearMovementWay.ToMinimum;
				}
				else if (CurrentWay == LinearMovementWay.ToMinimum && value <= mMinimumLimit)
				{
					CurrentWay = LinearMovementWay.ToMaximum;
				}
			}

			var step = mSpeed * Time.deltaTime * (CurrentWay == LinearMovementWay.ToMaximum ? 1 : -1);
			// Once disabled, no clamp applies and the way never changes, so the object leaves the
			// range.
			value = mIsDisabled ? value + step : Mathf.Clamp(value + step, mMinimumLimit, mMaximumLimit);

			transform.position = Direction == LinearMovementDirection.Horizontal
				? new Vector3(value, position.y, position.z)
				: new Vector3(position.x, value, position.z);
		}

		public override void Disable()
		{
			mIsDisabled = true;
		}
	}
}
