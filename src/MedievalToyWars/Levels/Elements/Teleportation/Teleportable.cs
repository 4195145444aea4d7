using System;
using System.Collections;
using UnityEngine;

namespace peldador.MedievalToyWars.Levels.Elements.Teleportation
{
	/// <summary>
	/// Lets a Portal move this object to its paired portal. A passage lasts PASSAGE_TIME; while it
	/// lasts, a clone (when allowed) stays at the entry.
	/// </summary>
	public class Teleportable : MonoBehaviour
	{
		private const float PASSAGE_TIME = 0.2f;

		public event TeleportableHandler OnClone;
		public event TeleportableHandler OnBeginTeleport;
		public event TeleportableEndHandler OnEndTeleport;

		private Func<bool> mCanClone;
		private GameObject mClone;
		private bool mTeleporting;

		public bool IsTeleporting
		{
			get { return mTeleporting; }
		}

		public void Initialize(Func<bool> canClone)
		{
			mCanClone = canClone;
		}

		/// <summary>
		/// Moves the object by the offset between the two portals.
		/// </summary>
		internal void Teleport(Portal entry, Portal exit)
		{
			mTeleporting = true;
			if (OnBeginTeleport != null)
			{
				OnBeginTeleport(this);
			}

			if (mCanClone != null && mCanClone())
			{
				mClone = (GameObject)Instantiate(gameObject, transform.position, transform.rotation);
				mClone.transform.parent = transform.parent;
				mClone.GetComponent<Teleportable>().RaiseOnClone();
			}

			var offset = exit.transform.position - entry.transform.position;
			transform.position += new Vector3(offset.x, offset.y, 0);
			StartCoroutine(EndTeleport());
		}

		private void RaiseOnClone()
		{
			if (OnClone != null)
			{
				OnClone(this);
			}
		}

		private IEnumerator EndTeleport()
		{
			yield return new WaitForSeconds(PASSAGE_TIME);

			Finish(false);
		}

		private void OnDisable()
		{
			if (mTeleporting)
			{
				Finish(true);
			}
		}

		private void Finish(bool destroyedPrematurely)
		{
			mTeleporting = false;
			if (mClone != null)
			{
				Destroy(mClone);
			}

			if (OnEndTeleport != null)
			{
				OnEndTeleport(this, destroyedPrematurely);
			}
		}

		public delegate void TeleportableHandler(Teleportable teleportable);

		public delegate void TeleportableEndHandler(Teleportable teleportable, bool destroyedPrematurely);
	}
}
