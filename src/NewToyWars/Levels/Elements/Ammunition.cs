/*
 * Projectile component. Launch gives the object a Rigidbody moving at the given velocity and
 * raises OnLaunch. On each collision, a BaseAmmunitionContactReceiver on the hit object may
 * consume the contact by returning true; otherwise OnCollided is raised. Destroy, for subclasses,
 * removes the body, hands removal to the required BaseObjectDestroyMethod, then raises
 * OnDestroyed.
 */
using peldador.NewToyWars.Destroyer;
using peldador.Utils;
using UnityEngine;

namespace peldador.NewToyWars.Levels.Elements
{
	[DisallowMultipleComponent]
	[RequireComponent(typeof(BaseObjectDestroyMethod))]
	public class Ammunition : MonoBehaviour
	{
		public event AmmunitionLaunchedHandler OnLaunch;
		public event AmmunitionCollidedHandler OnCollided;
		public event AmmunitionDestroyedHandler OnDestroyed;

		private BaseObjectDestroyMethod mObjectDestroyMethod;
		private Vector2 _mLaunchVelocity;
		
		public Vector2 LaunchVelocity
		{
			get { return _mLaunchVelocity; }
		}

		protected virtual void Awake()
		{
			mObjectDestroyMethod = GetComponent<BaseObjectDestroyMethod>();
		}

		private void OnCollisionEnter(Collision collision)
		{
			var collisionResponder = collision.gameObject.GetComponent<BaseAmmunitionContactReceiver>();

			if (collisionResponder == null ||
				!collisionResponder.OnContactReceive(this, collision))
			{
				OnCollided(this, collision);
			}
		}

		/// <summary>
		/// The body is added only here, so before Launch this class gives the object no physics;
		/// continuous dynamic detection keeps a fast shot from passing through thin colliders.
		/// </summary>
		public void Launch(Vector2 launchVelocity)
		{
			_mLaunchVelocity = launchVelocity;

			gameObject.AddComponent<Rigidbody>();
			rigidbody.Set2DMode();
			rigidbody.collisionDetectionMode = CollisionDetectionMode.ContinuousDynamic;
			rigidbody.velocity = LaunchVelocity;

			if (OnLaunch != null)
			{
				OnLaunch(this);
			}
		}

		/// <summary>
		/// Removes the Rigidbody added by Launch before the destroy method runs.
		/// </summary>
		protected void Destroy()
		{
			Destroy(gameObject.rigidbody);
			mObjectDestroyMethod.Destroy();

			if (OnDestroyed != null)
			{
				OnDestroyed(this);
			}
		}

		public delegate void AmmunitionCollidedHandler(Ammunition ammunition, Collision collision);

		public delegate void AmmunitionDestroyedHandler(Ammunition ammunition);

		public delegate void AmmunitionLaunchedHandler(Ammunition ammunition);
	}
}
