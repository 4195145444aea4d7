using peldador.MedievalToyWars.Levels.TrajectoryDrawers;
using peldador.NewToyWars.Levels.Elements;
using peldador.NewToyWars.Levels.TrajectoryDrawers;
using peldador.Utils;
using peldador.Utils.LayerSystem;
using UnityEngine;

namespace peldador.MedievalToyWars.Levels
{
	/// <summary>
	/// Turns a drag into the cannon's aim and shot: press starts aiming, the drag from the press
	/// point gives the launch velocity, release fires while shooting is allowed. While aiming it
	/// draws the first seconds of the shell's path. Only the level's own layer takes the drag: no
	/// view over it, and no button of it under the press.
	/// </summary>
	public class AimListener : MonoBehaviour
	{
		[SerializeField]
		private float _velocityPerUnit = 1f;

		[SerializeField]
		private float _maximumVelocity = 3.74f;

		/// <summary>
		/// Seconds of flight the trajectory shows.
		/// </summary>
		[SerializeField]
		private float _trajectoryTime = 0.4f;

		private const int TRAJECTORY_SEGMENTS = 20;

		private Cannon mCannon;
		private TexturedLineRendererTrajectoryDrawer mTrajectoryDrawer;
		private bool mAiming;
		private bool mHasTarget;
		private Vector3 mPressPoint;

		public bool CanShoot { get; set; }

		/// <summary>
		/// Seconds of flight the trajectory shows; the HUD lengthens it for the complete trajectory.
		/// </summary>
		public float TrajectoryTime
		{
			get { return _trajectoryTime; }
			set { _trajectoryTime = value; }
		}

		private void Awake()
		{
			mCannon = GetComponentInChildren<Cannon>();
			CanShoot = true;

			// Before the controller's Awake, which selects the first shell. The trajectory
			// components come before this one on the object, so they are awake already.
			var controller = GetComponent<BallisticLevelController>();
			mTrajectoryDrawer = GetComponentInChildren<TexturedLineRendererTrajectoryDrawer>();
			mTrajectoryDrawer.Initialize(controller);
			GetComponentInChildren<TrajectorySizeModifier>().Initialize(controller);
			GetComponentInChildren<TrajectoryColorModifier>().Initialize(mCannon);
			GetComponentInChildren<TrajectoryAnimationModifier>().Initialize(controller, mCannon);
		}

		private void Update()
		{
			if (Input.GetMouseButtonDown(Constants.LEFT_MOUSE_BUTTON_INDEX) && CanShoot && IsLevelOnTop() && GetComponent<IInputReceivable>().GetButtonActionsAt(Input.mousePosition).Count == 0)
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

			if (mHasTarget)
			{
				var exit = new Vector3(mCannon.BombExitPosition.x, mCannon.BombExitPosition.y, mCannon.transform.position.z);
				mTrajectoryDrawer.Draw(new TrajectoryPayload(exit, mCannon.LaunchVelocity, -UnityEngine.Physics.gravity.y, _trajectoryTime, TRAJECTORY_SEGMENTS), CanShoot);
			}

			if (Input.GetMouseButtonUp(Constants.LEFT_MOUSE_BUTTON_INDEX))
			{
				mAiming = false;
				if (mHasTarget && CanShoot && IsLevelOnTop())
				{
					var ammunition = PoolAmmunitionGenerator.Instance.CreateAmmunition();
					mCannon.Fire(ammunition);
					SoundController.PlayCannonShot(ammunition);
				}

				mCannon.EndAiming();
				mTrajectoryDrawer.Clear();
			}
		}

		private bool IsLevelOnTop()
		{
			return LayerManager.Instance.ListenInputs && LayerManager.Instance.TopLayer == gameObject;
		}

		private Vector3 MouseWorldPoint()
		{
			return Camera.main.ScreenToWorldPoint(Input.mousePosition);
		}
	}
}
