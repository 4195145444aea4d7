/*
 * Shows a loading screen that animates its text colour while the object is enabled. Show stops
 * layer input and puts its camera above the current layers. Close turns input back on and hands
 * the object to its destroy component.
 */
using UnityEngine;
using peldador.Utils;
using peldador.Utils.LayerSystem;
using peldador.NewToyWars.Destroyer;
using peldador.NewToyWars.Loading;
using peldador.tk2d.Animations;

namespace peldador.MedievalToyWars.Views {
	[PoolElementDescriptorAttribute("Prefabs/Views/LoadingView", 1, null)]
	public class LoadingView : MonoBehaviour, ILoadingView {
		[SerializeField]
		private tk2dTextMesh _loadingTextMesh;

		private Tk2dTextColorAnimation mTextColorAnimation;
		private BaseObjectDestroyMethod mDestroyMethod;

		public GameObject GameObject{
			get{ return gameObject; }
		}

		private void Awake(){
			// Built once, so OnEnable and OnDisable pass the same instance and the stop call can
			// find it.
			mTextColorAnimation = new Tk2dTextColorAnimation(GameConstants.LOADING_TEXT_ANIMATION_COLORS.GetTimes(), GameConstants.LOADING_TEXT_ANIMATION_COLORS.GetValues(), GameConstants.LOADING_TEXT_ANIMATION_COLORS.GetFirstValue(), true);
			mDestroyMethod = GetComponent<BaseObjectDestroyMethod>();
		}

		private void OnEnable(){
			CodeAnimationManager.Instance.ActivateAnimation(mTextColorAnimation, new tk2dTextMesh[]{ _loadingTextMesh }, false);
		}

		private void OnDisable(){
			CodeAnimationManager.Instance.StopAndRemoveAnimation(mTextColorAnimation);
		}

		public void Show () {
			LayerManager.Instance.ListenInputs = false;
			// Unity draws cameras with higher depth later. If the current maximum is 3, this
			// camera gets depth 4 and is drawn on top.
			camera.depth = LayerManager.Instance.GetCurrentMaxDepth() + 1f;
		}
		
		public void Close () {
			LayerManager.Instance.ListenInputs = true;
			// Input is turned back on before the destroy call.
			mDestroyMethod.Destroy();
		}
	}
}
