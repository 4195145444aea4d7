using UnityEngine;

namespace peldador.MedievalToyWars.Levels.Elements.Teleportation
{
	/// <summary>
	/// A trigger that sends a Teleportable entering it to the paired portal.
	/// </summary>
	[RequireComponent(typeof(Collider))]
	public class Portal : MonoBehaviour
	{
		[SerializeField]
		private Portal _pairedPortal;

		private bool mDestroyWhenPossible;
		private Teleportable mPassing;

		/// <summary>
		/// Tints the portal's sprites.
		/// </summary>
		public Color Color
		{
			set
			{
				foreach (var sprite in GetComponentsInChildren<tk2dBaseSprite>(true))
				{
					sprite.color = value;
				}
			}
		}

		/// <summary>
		/// Goes away now, or once the object passing through has arrived.
		/// </summary>
		public void DestroyWhenPossible()
		{
			mDestroyWhenPossible = true;
			if (mPassing == null)
			{
				Close();
			}
		}

		private void OnTriggerEnter(Collider other)
		{
			var teleportable = other.GetComponentInParent<Teleportable>();
			if (teleportable == null || teleportable.IsTeleporting || _pairedPortal == null || mDestroyWhenPossible)
			{
				return;
			}

			mPassing = teleportable;
			teleportable.OnEndTeleport += OnPassingEnded;
			teleportable.Teleport(this, _pairedPortal);
			SoundController.PlayPortalEffect();
		}

		private void OnPassingEnded(Teleportable teleportable, bool destroyedPrematurely)
		{
			teleportable.OnEndTeleport -= OnPassingEnded;
			mPassing = null;
			if (mDestroyWhenPossible)
			{
				Close();
			}
		}

		private void Close()
		{
			SoundController.PlayPortalClose();
			Destroy(gameObject);
		}
	}
}
