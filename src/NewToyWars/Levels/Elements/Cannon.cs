/*
 * Aims and fires ammunition from a tk2d turret sprite. SetTurretTarget turns the turret toward a
 * requested launch velocity, corrects the vertical part for the height between the turret pivot
 * and the bomb exit marker, stores the result and raises OnAim. Fire then places the ammunition at
 * the marker and launches it with that stored velocity. StartAiming and EndAiming only raise their
 * events. The marker is a turret child created in Awake, so it turns with the turret, and
 * BombExitOffset can only be set after Awake.
 */
using peldador.Physics;
using peldador.Utils;
using UnityEngine;

namespace peldador.NewToyWars.Levels.Elements
{
	[DisallowMultipleComponent]
	public class Cannon : MonoBehaviour
	{
		public event CannonHandler OnStartAiming;
		public event CannonTargetSetHandler OnAim;
		public event CannonFireHandler OnFire;
		public event CannonHandler OnEndAiming;

		[SerializeField]
		private tk2dBaseSprite _turret;

		[SerializeField]
		private float _turretStartingAngle = Mathf.Deg2Rad * 90;
		
		private GameObject mBombExitMarker;
		private Vector2 _mLaunchVelocity;
		private Vector2 _mBombExitOffset;

		public Vector2 BombExitOffset
		{
			get { return _mBombExitOffset; }
			set
			{
				_mBombExitOffset = value;
				mBombExitMarker.transform.localPosition = value;
			}
		}

		public Vector2 TurretPosition
		{
			get { return _turret.transform.position; }
		}

		public Vector2 BombExitPosition
		{
			get { return mBombExitMarker.transform.position; }
		}

		public Vector2 LaunchVelocity
		{
			get { return _mLaunchVelocity; }
		}

		private void Awake()
		{
			mBombExitMarker = new GameObject("BombExitMarker");
			mBombExitMarker.transform.parent = _turret.transform;
			mBombExitMarker.transform.localPosition = Vector3.zero;
		}

		public void StartAiming()
		{
			if (OnStartAiming != null)
			{
				OnStartAiming(this);
			}
		}

		public void EndAiming()
		{
			if (OnEndAiming != null)
			{
				OnEndAiming(this);
			}
		}

		/// <summary>
		/// Returns false without raising OnAim when the angle falls outside 0 to π radians or the
		/// helper yields NaN; in the NaN case the turret has already turned to the requested angle
		/// and LaunchVelocity keeps its earlier value.
		/// </summary>
		public bool SetTurretTarget(Vector2 launchVelocity, float gravity)
		{
			// Notice that the angle rotation has -90 to put the turret properly (90 deg is right in the first angle + 90 to say the 0 is the X axis)
			float thetaAngle = launchVelocity.GetAngle();

			if (thetaAngle < 0 ||
				thetaAngle > Mathf.PI)
			{
				return false;
			}

			_turret.transform.rotation = Quaternion.Euler(0, 0, (thetaAngle - _turretStartingAngle) * Mathf.Rad2Deg);

			// Positive when the marker sits above the pivot; Torricelli's relation then gives the
			// vertical speed left at the marker's height, so the stored velocity starts where the
			// ammunition does.
			var distanceY = BombExitPosition.y - TurretPosition.y; // Delta Y
			var finalY = SimulatedPhysicsHelper.CalculateFinalVelocityTorricelli(launchVelocity.y, gravity, distanceY);

			if (float.IsNaN(finalY))
			{
				return false;
			}
			
			_mLaunchVelocity = new Vector2(launchVelocity.x, finalY);

			// Setting turret rotation

			thetaAngle = _mLaunchVelocity.GetAngle();
			// Turned a second time because the corrected vertical speed changes the angle.
			_turret.transform.rotation = Quaternion.Euler(0, 0, (thetaAngle - _turretStartingAngle) * Mathf.Rad2Deg);

			if (OnAim != null)
			{
				OnAim(this, LaunchVelocity);
			}

			return true;
		}
		
		/// <summary>
		/// Uses the velocity from the last successful SetTurretTarget, or zero if there was none;
		/// the ammunition moves under the cannon's parent and keeps the cannon's z.
		/// </summary>
		public void Fire(Ammunition ammunition)
		{
			ammunition.transform.parent = transform.parent;
			ammunition.transform.position = new Vector3(BombExitPosition.x, BombExitPosition.y, transform.position.z);
			ammunition.Launch(_mLaunchVelocity);

			if (OnFire != null)
			{
				OnFire(this, _mLaunchVelocity, ammunition);
			}
		}

		public delegate void CannonFireHandler(Cannon cannon, Vector2 velocity, Ammunition ammunition);

		public delegate void CannonHandler(Cannon cannon);

		public delegate void CannonTargetSetHandler(Cannon cannon, Vector2 velocity);
	}
}
