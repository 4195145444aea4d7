using System.Collections.Generic;
using UnityEngine;

namespace peldador.Utils.LayerSystem
{
	/// <summary>
	/// The scene's stack of view layers. Taps on registered buttons and the back key go to the
	/// top layer only. A scene may hold one with a first layer to start; otherwise one is made
	/// when first asked for. Layer effects are instant.
	/// </summary>
	public class LayerManager : MonoBehaviour
	{
		private static LayerManager sInstance;

		/// <summary>
		/// Started as the bottom layer when the scene starts; may be null.
		/// </summary>
		[SerializeField]
		private IInputReceivable _firstLayer = null;

		private readonly List<IInputReceivable> mLayers = new List<IInputReceivable>();
		private List<IInputReceivable.ButtonAction> mPressed = new List<IInputReceivable.ButtonAction>();
		private bool mListenInputs = true;

		/// <summary>
		/// The sound of the layers' buttons, given by the start; none when null.
		/// </summary>
		public static AbstractSoundEffect ButtonSoundEffect { get; set; }

		public static LayerManager Instance
		{
			get
			{
				if (sInstance == null)
				{
					sInstance = FindObjectOfType<LayerManager>() ?? new GameObject("LayerManager").AddComponent<LayerManager>();
				}
				return sInstance;
			}
		}

		/// <summary>
		/// Off: taps and the back key are ignored.
		/// </summary>
		public bool ListenInputs
		{
			get { return mListenInputs; }
			set { mListenInputs = value; }
		}

		/// <summary>
		/// The view on top, or null when there is no layer.
		/// </summary>
		public GameObject TopLayer
		{
			get { return mLayers.Count > 0 ? mLayers[mLayers.Count - 1].gameObject : null; }
		}

		/// <summary>
		/// Adds the view on top: gives it the datapack (if any), starts it, then plays its show
		/// effect. keepLayerBelow and keepInputBelow are not used.
		/// </summary>
		public void AddLayerOnTop(GameObject view, bool withEffect, object dataPack, bool keepLayerBelow = false, bool keepInputBelow = false)
		{
			IInputReceivable layer = view.GetComponent<IInputReceivable>();
			Camera layerCamera = view.GetComponent<Camera>();
			if (layerCamera != null)
			{
				layerCamera.depth = GetCurrentMaxDepth() + 1f;
			}
			mLayers.Add(layer);
			mPressed.Clear();
			view.SetActive(true);
			if (dataPack != null)
			{
				layer.OnDataPackReceived(dataPack);
			}
			layer.OnStart();
			layer.OnLayerEffectStarted(false);
			layer.OnLayerEffectFinished(false);
		}

		/// <summary>
		/// Takes the view out of the stack and plays its removal effect; then the view is destroyed
		/// when closeViewAfterFinished, else hidden.
		/// </summary>
		public void RemoveLayer(GameObject view, bool withEffect = true, bool closeViewAfterFinished = false)
		{
			IInputReceivable layer = view.GetComponent<IInputReceivable>();
			if (!mLayers.Remove(layer))
			{
				return;
			}
			mPressed.Clear();
			layer.OnLayerEffectStarted(true);
			layer.OnLayerEffectFinished(true);
			if (closeViewAfterFinished)
			{
				Destroy(view);
			}
			else
			{
				view.SetActive(false);
			}
		}

		/// <summary>
		/// The highest depth of the layers' cameras and the main camera.
		/// </summary>
		public float GetCurrentMaxDepth()
		{
			float depth = Camera.main != null ? Camera.main.depth : 0f;
			foreach (IInputReceivable layer in mLayers)
			{
				Camera layerCamera = layer.GetComponent<Camera>();
				if (layerCamera != null && layerCamera.depth > depth)
				{
					depth = layerCamera.depth;
				}
			}
			return depth;
		}

		private void Start()
		{
			if (_firstLayer != null)
			{
				AddLayerOnTop(_firstLayer.gameObject, false, null);
			}
		}

		private void Update()
		{
			if (!mListenInputs || mLayers.Count == 0)
			{
				return;
			}
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				// Goes down the stack until a layer handles it.
				for (int i = mLayers.Count - 1; i >= 0 && !mLayers[i].OnEscapeKeyDown(); i--)
				{
				}
				return;
			}
			IInputReceivable top = mLayers[mLayers.Count - 1];
			if (Input.GetMouseButtonDown(Constants.LEFT_MOUSE_BUTTON_INDEX))
			{
				mPressed = top.GetButtonActionsAt(Input.mousePosition);
				foreach (IInputReceivable.ButtonAction action in mPressed)
				{
					PlayButtonEffect(true);
					action.OnPress(action.Button);
				}
			}
			else if (Input.GetMouseButtonUp(Constants.LEFT_MOUSE_BUTTON_INDEX))
			{
				List<IInputReceivable.ButtonAction> pressed = mPressed;
				mPressed = new List<IInputReceivable.ButtonAction>();
				foreach (IInputReceivable.ButtonAction action in top.GetButtonActionsAt(Input.mousePosition))
				{
					if (pressed.Contains(action))
					{
						PlayButtonEffect(false);
						action.OnRelease(action.Button);
					}
				}
			}
		}

		private static void PlayButtonEffect(bool isDown)
		{
			if (ButtonSoundEffect != null)
			{
				ButtonSoundEffect.PlayButtonEffect(isDown);
			}
		}

		private void OnDestroy()
		{
			if (sInstance == this)
			{
				sInstance = null;
			}
		}
	}
}
