using System;
using System.Collections.Generic;
using UnityEngine;

namespace peldador.Utils.LayerSystem
{
	/// <summary>
	/// A layer of the LayerManager: gets its datapack, the layer effects, the back key and the
	/// taps on the buttons it registered. Uses neither Awake nor OnDestroy, which subclasses hide.
	/// </summary>
	public abstract class IInputReceivable : MonoBehaviour
	{
		/// <summary>
		/// A registered button: the press runs on touch down, the release on touch up over it.
		/// </summary>
		internal class ButtonAction
		{
			public GameObject Button;
			public Action<GameObject> OnPress;
			public Action<GameObject> OnRelease;
		}

		private List<ButtonAction> mButtonActions;

		public abstract void OnStart();

		public virtual void OnDataPackReceived(object dataPack)
		{
		}

		public virtual void OnLayerEffectStarted(bool removing)
		{
		}

		public virtual void OnLayerEffectFinished(bool removing)
		{
		}

		/// <summary>
		/// True when the key was handled here.
		/// </summary>
		public virtual bool OnEscapeKeyDown()
		{
			return false;
		}

		/// <summary>
		/// Listens to the taps on the child with that name, searched in the whole view.
		/// </summary>
		protected internal void RegisterButtonAction(string childName, Action<GameObject> onPress, Action<GameObject> onRelease)
		{
			Transform child = transform.name == childName ? transform : transform.FindChild(childName, true);
			if (child == null)
			{
				Debug.LogWarning(name + " has no button " + childName);
				return;
			}
			if (mButtonActions == null)
			{
				mButtonActions = new List<ButtonAction>();
			}
			mButtonActions.Add(new ButtonAction { Button = child.gameObject, OnPress = onPress, OnRelease = onRelease });
		}

		/// <summary>
		/// Stops listening to the taps on that object.
		/// </summary>
		protected internal void UnregisterButtonAction(GameObject button)
		{
			if (mButtonActions != null)
			{
				mButtonActions.RemoveAll(action => action.Button == button);
			}
		}

		/// <summary>
		/// Listens to the taps on a button given by itself, for parts whose buttons share a name
		/// (the cards of a list).
		/// </summary>
		internal void RegisterButtonAction(GameObject button, Action<GameObject> onPress, Action<GameObject> onRelease)
		{
			if (mButtonActions == null)
			{
				mButtonActions = new List<ButtonAction>();
			}
			mButtonActions.Add(new ButtonAction { Button = button, OnPress = onPress, OnRelease = onRelease });
		}

		/// <summary>
		/// The registered actions of the active buttons whose collider holds the screen point, seen
		/// through the button's camera.
		/// </summary>
		internal List<ButtonAction> GetButtonActionsAt(Vector3 screenPoint)
		{
			var hits = new List<ButtonAction>();
			if (mButtonActions == null)
			{
				return hits;
			}
			foreach (ButtonAction action in mButtonActions.ToArray())
			{
				if (action.Button == null || !action.Button.activeInHierarchy)
				{
					continue;
				}
				Vector3 worldPoint = action.Button.GetParentCamera().ScreenToWorldPoint(screenPoint);
				foreach (Collider collider in action.Button.GetComponents<Collider>())
				{
					Bounds bounds = collider.bounds;
					if (collider.enabled && bounds.Contains(new Vector3(worldPoint.x, worldPoint.y, bounds.center.z)))
					{
						hits.Add(action);
						break;
					}
				}
			}
			return hits;
		}
	}
}
