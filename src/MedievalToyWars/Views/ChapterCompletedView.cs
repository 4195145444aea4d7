/*
 * End-of-chapter popup that plays particles and shows an aura once it has appeared, and offers
 * close and review buttons. Every way of dismissing it removes the layer and logs exactly one
 * popup analytics event: Closed for the close button or Escape, Rate for the review button.
 * OnClose fires only after the removal effect finishes.
 */
using peldador.MedievalToyWars.Analytics;
using peldador.MedievalToyWars.Analytics.Events;
using peldador.MedievalToyWars.GamingSocialNetwork;
using peldador.MedievalToyWars.InterfaceElements;
using peldador.NewToyWars.Attributes;
using peldador.Utils.Review;
using UnityEngine;
using peldador.Utils;
using peldador.Utils.LayerSystem;

namespace peldador.MedievalToyWars.Views
{
	[RestrictNumberOfUsedCollections(3)]
	public class ChapterCompletedView : IInputReceivable
	{
		[SerializeField]
		private OuterAura _outerAura;
		
		[SerializeField]
		private GameObject _closeButton;
		
		[SerializeField]
		private GameObject _reviewButton;
		
		[SerializeField]
		private ParticleSystem _particleSystem;
		
		public event ChapterCompletedViewHandler OnClose;
		
		void Awake()
		{
			RegisterButtonAction(_closeButton.name,
				button => {},
				button => Close(true));
			
			RegisterButtonAction(_reviewButton.name, 
			                     button => {},
			                     button => 
			                     {
				ReviewManager.OpenIntent();
				// Persisting this flag keeps the review button hidden on every later showing,
				// through the check at the end of Awake.
				SaveManagerAdditions.SetShouldNeverOfferReview(true);
				BroadcastOpenedPopupEvent(OpenedEndgamePopUp.Options.Rate);
				// Passing false avoids logging a Closed event on top of the Rate event.
				Close(false);
			});
			
			// The button is visible only when a review method exists, review is supported and the
			// player has not tapped review before.
			_reviewButton.SetActive(ReviewManager.HasReviewMethod && ReviewManager.SupportsReview() && !SaveManagerAdditions.ShouldNeverOfferReview());
		}
		
		public override void OnStart()
		{

		}
		
		void BroadcastOpenedPopupEvent(OpenedEndgamePopUp.Options option)
		{
			AnalyticsController.LogEventWithParameters(new OpenedEndgamePopUp(option));
		}
		
		void Close(bool broadcastEvent)
		{
			if(broadcastEvent)
			{
				BroadcastOpenedPopupEvent(OpenedEndgamePopUp.Options.Closed);
			}
			LayerManager.Instance.RemoveLayer(gameObject);
		}

		public override void OnLayerEffectFinished(bool removing)
		{
			if(removing)
			{
				if(OnClose != null)
				{
					OnClose(this);
				}
			}
			else
			{
				_particleSystem.Play();
				_outerAura.Show();
			}
		}
		
		public override bool OnEscapeKeyDown()
		{
			Close(true);
			return true;
		}

		public delegate void ChapterCompletedViewHandler(ChapterCompletedView chapterCompletedView);
	}
}
