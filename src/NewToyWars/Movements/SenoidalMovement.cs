/*
 * Moves an object back and forth along x between two limits set relative to its parent, while y
 * follows a sine wave across that span. Start fixes the limits and a constant horizontal speed.
 * Each CustomUpdate reverses the way at a limit, advances x, clamps it to the limit, and derives y
 * from how far x sits across the span. Disable stops reversal, clamping and y changes, so x keeps
 * drifting in its current way.
 */
using peldador.Utils;
using UnityEngine;

namespace peldador.NewToyWars.Movements
{
    [DisallowMultipleComponent]
    public class SenoidalMovement : LimitedLineMovement
    {
        [SerializeField]
        private float _timeToTravel;
        [SerializeField]
        private float _frequencyMultiplier;
        [SerializeField]
        private float _waveLengthMultiplier;
        [SerializeField]
        private float _yOffset;
        [SerializeField]
        private bool _invertSine;

        private bool mIsDisabled;
        private float mXVelocity;
        private float mMinimumLimit;
        private float mMaximumLimit;
        private float mLimitDifference;

        /// <summary>
        /// Scales the inspector amplitude by 0.3, so a value of 2 gives peaks 0.6 above and below
        /// the wave's centre line.
        /// </summary>
        private float WaveLengthMultiplier
        {
            get { return _waveLengthMultiplier * 0.3f; }
        }

        private float YOffset
        {
            get { return _yOffset + 0.3f; }
        }

        protected override void Start()
        {
            base.Start();

            mIsDisabled = false;

            // The limits are taken from the parent's x only once, here, so later horizontal moves
            // of the parent don't shift them; y, by contrast, reads the parent's position every
            // frame.
            mMinimumLimit = transform.parent.position.x + MinimumLimit;
            mMaximumLimit = transform.parent.position.x + MaximumLimit;
            mLimitDifference = mMaximumLimit - mMinimumLimit;

            // One full crossing of the span takes _timeToTravel seconds: limits of -2 and 3 with
            // 2.5 seconds give 2 units per second.
            mXVelocity = mLimitDifference / _timeToTravel;
        }

        private float GetYPosition(float xPosition, float minimumLimit, float limitDifference, int directionMultiplier)
        {
            // Turns x into a fraction of the span times a full turn: with frequency 1, an x a
            // quarter of the way across gives an angle of π/2 and a sine of 1, the wave's peak.
            var angle = ((xPosition - minimumLimit) / limitDifference) * Mathf.PI * 2f;
            return transform.parent.position.y + YOffset + Mathf.Sin(angle * _frequencyMultiplier) * WaveLengthMultiplier * directionMultiplier;
        }

        private void OnDrawGizmosSelected()
        {
            Camera camera = gameObject.GetParentCamera(false);

            Gizmos.color = Color.magenta;
            Gizmos.DrawCube(new Vector3(camera.transform.position.x + MinimumLimit, transform.position.y, Constants.LINEAR_MOVEMENT_CUBE_Z_POSITION), Constants.LINEAR_MOVEMENT_CUBE_SIZE);
            Gizmos.DrawCube(new Vector3(camera.transform.position.x + MaximumLimit, transform.position.y, Constants.LINEAR_MOVEMENT_CUBE_Z_POSITION), Constants.LINEAR_MOVEMENT_CUBE_SIZE);
        }

        protected override void CustomUpdate()
        {
            bool reviseWay = false;
            var actualX = transform.position.x;
            var actualY = transform.position.y;

            // Verifies is the default way needs to be revised
            switch (CurrentWay)
            {
                case LinearMovementWay.ToMaximum:
                    reviseWay = actualX >= mMaximumLimit;
                    break;

                case LinearMovementWay.ToMinimum:
                    reviseWay = actualX <= mMinimumLimit;
                    break;
            }

            // Needs to revise the current way
            if (reviseWay && !mIsDisabled)
            {
                // Reverses the way
                CurrentWay = (CurrentWay == LinearMovementWay.ToMaximum)
                    ? LinearMovementWay.ToMinimum
                    : LinearMovementWay.ToMaximum;
            }

            // Defines the direction multiplier
            var directionMultiplier = CurrentWay == LinearMovementWay.ToMaximum ? 1 : -1;
            // With _invertSine the wave's sign flips on the way back, tracing a mirrored curve;
            // otherwise both ways follow the same curve.
            var sineMultiplier = _invertSine ? directionMultiplier : 1;

            // Mounts the velocity
            float newX = actualX + mXVelocity * directionMultiplier * Time.deltaTime;

            // Case it's not disabled
            if (!mIsDisabled)
            {
                // Clamping x to the limit lets the next frame find it at the limit and reverse the
                // way.
                if (CurrentWay == LinearMovementWay.ToMaximum && (newX >= mMaximumLimit))
                {
                    newX = mMaximumLimit;
                }
                else if (CurrentWay == LinearMovementWay.ToMinimum && (newX <= mMinimumLimit))
                {
                    newX = mMinimumLimit;
                }

                actualY = GetYPosition(newX, mMinimumLimit, mLimitDifference, sineMultiplier);
            }

            actualX = newX;

            transform.position = new Vector3(actualX, actualY, transform.position.z);
        }
        
        public override void Disable()
        {
            // Disables a change in waypoints and vertical velocity
            mIsDisabled = true;
        }

        private void OnValidate()
        {
            if (_frequencyMultiplier % 0.5f != 0)
            {
                // Keeps multiples of 0.5, such as 2.5, and rounds other values to the nearest
                // whole number, so 1.3 becomes 1.
                _frequencyMultiplier = Mathf.Round(_frequencyMultiplier);
            }
        }
    }
}
