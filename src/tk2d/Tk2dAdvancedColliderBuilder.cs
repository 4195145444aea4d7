using UnityEngine;

namespace peldador.tk2d
{
	/// <summary>
	/// Rebuilds the object's box colliders to the shape of the sprite's current frame.
	/// </summary>
	[RequireComponent(typeof(tk2dBaseSprite))]
	public class Tk2dAdvancedColliderBuilder : MonoBehaviour
	{
		/// <summary>
		/// Depth of the built boxes, as the sprites are flat.
		/// </summary>
		private const float COLLIDER_DEPTH = 1f;

		/// <summary>
		/// The old boxes are destroyed and a new one is added, so a trigger box stays a trigger.
		/// </summary>
		public void RefreshAdvancedColliders()
		{
			var lIsTrigger = false;
			foreach (var lCollider in GetComponents<BoxCollider>())
			{
				lIsTrigger = lCollider.isTrigger;
				Destroy(lCollider);
			}

			var lBounds = GetComponent<tk2dBaseSprite>().GetBounds();
			var lBoxCollider = gameObject.AddComponent<BoxCollider>();
			lBoxCollider.isTrigger = lIsTrigger;
			lBoxCollider.center = lBounds.center;
			lBoxCollider.size = new Vector3(lBounds.size.x, lBounds.size.y, COLLIDER_DEPTH);
		}
	}
}
