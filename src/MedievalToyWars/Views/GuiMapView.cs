using peldador.Utils.LayerSystem;
using UnityEngine;

namespace peldador.MedievalToyWars.Views
{
	/// <summary>
	/// The map's GUI, the layer under the map's other views: the store and settings buttons, and
	/// the review button while the game asks for it and the player has not gone to review.
	/// </summary>
	public class GuiMapView : IInputReceivable
	{
		[SerializeField]
		private GameObject _storeButton;

		[SerializeField]
		private GameObject _settingsButton;

		[SerializeField]
		private GameObject _reviewButton;

		void Awake()
		{
			RegisterButtonAction(_storeButton.name,
				button => {},
				button => StoreView.BeginShowing(new StoreDatapack(StoreTabs.Hats, OpenStoreIntent.FromGuiMap, null), null));
			RegisterButtonAction(_settingsButton.name,
				button => {},
				button => LayerManager.Instance.AddLayerOnTop(ViewLoader.Instance.LoadView(ViewsNames.SettingsView), true, null));
			RegisterButtonAction(_reviewButton.name,
				button => {},
				button => ReviewDialogCreator.ShowReviewDialog(choice => UpdateReviewButton()));
		}

		public override void OnStart()
		{
			UpdateReviewButton();
		}

		void UpdateReviewButton()
		{
			_reviewButton.SetActive(SaveManagerAdditions.NeedsToShowReviewButton() && !SaveManagerAdditions.ShouldNeverOfferReview());
		}
	}
}
