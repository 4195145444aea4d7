using peldador.NewToyWars.Levels.Elements;
using UnityEngine;

namespace peldador.MedievalToyWars.Levels
{
	/// <summary>
	/// Turns a drag into the cannon's aim and shot: press starts aiming, the drag from the press
	/// point gives the launch velocity, release fires while shooting is allowed.
	/// </summary>
	public class AimListener : MonoBehaviour
	{
		[SerializeField]
		private float _velocityPerUnit = 1f;

		[SerializeField]
		private float _maximumVelocity = 3.74f;

		private Cannon mCannon;
		private bool mAiming;
		private bool mHasTarget;
		private Vector3 mPressPoint;

		public bool CanShoot { get; set; }

		private void Awake()
		{
			mCannon = GetComponentInChildren<Cannon>();
			CanShoot = true;
		}

		private void Update()
		{
			if (Input.GetMouseButtonDown(0) && CanShoot)
			{
				mAiming = true;
				mHasTarget = false;
				mPressPoint = MouseWorldPoint();
				mCannon.StartAiming();
				SoundController.PlayCannonStartAiming(PoolAmmunitionGenerator.AmmunitionToGenerate);
			}

			if (!mAiming)
			{
				return;
			}

			var drag = (Vector2)(MouseWorldPoint() - mPressPoint) * _velocityPerUnit;
			if (drag.sqrMagnitude > 0f)
			{
				mHasTarget = mCannon.SetTurretTarget(Vector3.ClampMagnitude(drag, _maximumVelocity), -UnityEngine.Physics.gravity.y) || mHasTarget;
			}

			if (Input.GetMouseButtonUp(0))
			{
				mAiming = false;
				if (mHasTarget && CanShoot)
				{
					var ammunition = PoolAmmunitionGenerator.Instance.CreateAmmunition();
					mCannon.Fire(ammunition);
					SoundController.PlayCannonShot(ammunition);
				}

				mCannon.EndAiming();
			}
		}

		private Vector3 MouseWorldPoint()
		{
			return Camera.main.ScreenToWorldPoint(Input.mousePosition);
		}
	}
}
