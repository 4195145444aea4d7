/*
 * Explodes on its first unconsumed collision: it makes an explosion of _explosionRadius through
 * ExplosionManager, calls the subclass's OnExplode, then destroys itself. OnEnable clears the
 * flag, so a re-enabled object can explode again.
 */
using UnityEngine;

namespace peldador.NewToyWars.Levels.Elements
{
	[DisallowMultipleComponent]
	public abstract class ExplosiveAmmunition : Ammunition
	{
		[SerializeField]
		private float _explosionRadius;

		private bool mAlreadyExploded = false;

		protected abstract void OnExplode();

		protected override void Awake()
		{
			base.Awake();

			OnCollided += AmmunitionOnCollided;
		}

		private void OnEnable()
		{
			mAlreadyExploded = false;
		}

		private void AmmunitionOnCollided(Ammunition ammunition, Collision collision)
		{
			if (!mAlreadyExploded)
			{
				mAlreadyExploded = true;

				var minX = collision.contacts[0].point.x;
				var maxX = minX;
				var minY = collision.contacts[0].point.y;
				var maxY = minY;

				for (int i = 1; i < collision.contacts.Length; i++)
				{
					minX = Mathf.Min(minX, collision.contacts[i].point.x);
					maxX = Mathf.Max(maxX, collision.contacts[i].point.x);
					minY = Mathf.Min(minY, collision.contacts[i].point.y);
					maxY = Mathf.Max(maxY, collision.contacts[i].point.y);
				}

				// The contacts' bounding-box centre, averaged below with the ammunition position:
				// contacts (0,0) and (2,4) give (1,2), and ammunition at (3,2) puts the explosion
				// at (2,2).
				var collisionPoint = new Vector3((minX + maxX)/2, (minY + maxY)/2, transform.position.z);

				ExplosionManager.Make((transform.position + collisionPoint)/2, _explosionRadius);

				OnExplode();

				Destroy();
			}
		}
	}
}
