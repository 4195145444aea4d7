using System;
using UnityEngine;

namespace peldador.Utils.LayerSystem
{
	/// <summary>
	/// An input layer for objects added at run time: each one is parented to the layer, so its
	/// local position is in the layer's space, and a press then release on its collider is a click.
	/// </summary>
	public class DynamicInputReceivable : IInputReceivable
	{
		public override void OnStart()
		{
		}

		public void AddClickableObject(GameObject clickableObject, Action<GameObject> onPress, Action<GameObject> onClick)
		{
			clickableObject.transform.parent = transform;
			RegisterButtonAction(clickableObject.name, onPress, onClick);
		}

		public void RemoveClickableObject(GameObject clickableObject)
		{
			UnregisterButtonAction(clickableObject);
		}

		/// <summary>
		/// Turns the colliders of the child with that name on or off; off, it takes no taps.
		/// </summary>
		public void SetInputStateOnComponent(string objectName, bool enabled)
		{
			Transform child = transform.FindChild(objectName, true);
			if (child == null)
			{
				return;
			}
			foreach (Collider collider in child.GetComponents<Collider>())
			{
				collider.enabled = enabled;
			}
		}
	}
}
