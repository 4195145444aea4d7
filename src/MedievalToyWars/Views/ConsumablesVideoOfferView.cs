/*
 * Offers a rewarded video in place of consumables, titled by offer type, with physics paused while
 * the offer is fully shown. A successful video uses each consumable through the gameplay HUD and
 * closes with true; the close button and Escape close with false. Closing removes the layer, logs
 * the event matching the offer type and then passes the watched flag to the caller's callback.
 */
using peldador.Ads;
using peldador.MedievalToyWars.Analytics;
using peldador.NewToyWars.Attributes;
using peldador.tk2d;
using System;
using peldador.Utils;
using peldador.Utils.LayerSystem;
using peldador.Utils.Pause;
using peldador.Utils.Text;
using UnityEngine;

namespace peldador.MedievalToyWars.Views
{
	[RestrictNumberOfUsedCollections]
	public class ConsumablesVideoOfferView : IInputReceivable
	{
		[SerializeField]
		private GameObject _closeButton;
		
		[SerializeField]
		private tk2dTextMesh _title;
		
		[SerializeField]
		private GameObject _watchVideoButton;
		
		/// <summary>
		/// Kept from the data pack because Close needs it to choose the analytics event.
		/// </summary>
		private ConsumablesVideoOfferType mConsumableVideoOfferType;
		private Action<bool> mOnClose;
		
		void Awake()
		{
			RegisterButtonAction(_closeButton.name,
				button => {},
				button => Close(false));
			
			RegisterButtonAction(_watchVideoButton.name,
				button => {},
				button => WatchVideo());
		}

		public override void OnStart()
		{
			
		}

		public override void OnLayerEffectFinished(bool removing)
		{
			if(!removing)
			{
				PhysicsPauseManager.Instance.Pause();
			}
		}

		public override void OnLayerEffectStarted(bool removing)
		{
			if(removing)
			{
				PhysicsPauseManager.Instance.Resume();
			}
		}
		
		void UseAllConsumables()
		{
			// Walks every value of the Consumables enum, so a newly added consumable is used here
			// too.
			HudGameplayView hudGameplayView = FindObjectOfType<HudGameplayView>();
			
			foreach(var consumable in Enum.GetValues(typeof(Consumables)).Cast<Consumables>())
			{
				hudGameplayView.UseConsumable(consumable);
			}
		}
		
		void WatchVideo()
		{
			AdsManager.TryShowVideo(VideoScenario.ConsumablesOffer, delegate(VideoResult result, Type provider) 
				{
					// An unsuccessful result does nothing, so the offer stays open.
					if(result.Success)
					{
						UseAllConsumables();
						Close(true);
					}
				});
		}
		
		void Close(bool watchedVideo)
		{
			LayerManager.Instance.RemoveLayer(gameObject);
			
			switch(mConsumableVideoOfferType)
			{
				case ConsumablesVideoOfferType.Help:
					AnalyticsController.LogEventWithParameters(new VideoOfferedForConsumables(watchedVideo));
					break;
					
				case ConsumablesVideoOfferType.NoDiamonds:
					AnalyticsController.LogEventWithParameters(new VideoOfferedTryingToBuyConsumable(watchedVideo));
					break;
			}
			
			// The callback runs after the layer removal has been requested and the analytics event
			// logged.
			if(mOnClose != null)
			{
				mOnClose(watchedVideo);
			}
		}
		
		public override bool OnEscapeKeyDown()
		{
			Close(false);
			return true;
		}

		public override void OnDataPackReceived(object dataPack)
		{
			ConsumablesVideoOfferDatapack consumablesVideoOfferDatapack = (ConsumablesVideoOfferDatapack)dataPack;
			mConsumableVideoOfferType = consumablesVideoOfferDatapack.OfferType;
			mOnClose = consumablesVideoOfferDatapack.OnClose;
			
			string titleKey = null;
			switch(mConsumableVideoOfferType)
			{
				case ConsumablesVideoOfferType.Help:
					titleKey = "NEED_HELP_TEXT";
					break;
					
				case ConsumablesVideoOfferType.NoDiamonds:
					titleKey = "INSUFICIENT_GEMS_TEXT";
					break;
			}
			
			// Title text is upper-cased with the invariant culture before formatting.
			_title.FormatTextMeshFollowingTemplate(LocalizationManager.GetText("INTERFACE", titleKey).ToUpperInvariant());
		}
	}
}
