/*
 * In-game offer for one consumable, showing its icon and rounded local price. Physics is paused
 * while the offer is fully shown and resumed as soon as removal starts. Buying goes through the
 * gameplay HUD, which closes the dialog on completion, while closing by button or Escape logs the
 * offer as not bought. Each close logs an analytics event only for the trajectory and shield
 * consumables.
 */
using peldador.MedievalToyWars.Analytics;
using peldador.MedievalToyWars.Analytics.Events;
using peldador.NewToyWars.Attributes;
using peldador.NewToyWars.Finance.Shopping;
using peldador.NewToyWars.Levels.Identification;
using UnityEngine;
using peldador.Utils;
using peldador.Utils.LayerSystem;
using peldador.Utils.Pause;

namespace peldador.MedievalToyWars.Views
{
	[RestrictNumberOfUsedCollections]
	public class ConsumableAdvertisingView : IInputReceivable
	{
		[SerializeField]
		private GameObject _closeButton;
		
		[SerializeField]
		private tk2dBaseSprite _consumableArt;
		
		[SerializeField]
		private tk2dTextMesh _consumablePrice;
		
		[SerializeField]
		private GameObject _buyButton;
		
		/// <summary>
		/// Set from the data pack and read again on close to pick the analytics event.
		/// </summary>
		Consumables mConsumableToAdvertise;
		
		void Awake()
		{
			RegisterButtonAction(_closeButton.name,
				button => {},
				button => CloseDialog(false));
			
			RegisterButtonAction(_buyButton.name,
				button => {},
				button => BuyConsumable());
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

		public override void OnDataPackReceived(object dataPack)
		{
			var datapack = (ConsumableAdvertisingDatapack)dataPack;
			mConsumableToAdvertise = datapack.ConsumableToAdvertise;
			
			Price priceForConsumable = ShoppingManager.GetLocalPrices(mConsumableToAdvertise.ToShopPackageAlias().ToString()).First();
			// Only the first local price is shown, rounded to a whole number, so 4.6 displays as
			// 5.
			_consumablePrice.text = Mathf.RoundToInt(priceForConsumable.Amount).ToString();
			
			ConsumableAdvertisingIcon iconForConsumable = default(ConsumableAdvertisingIcon);
			
			switch(mConsumableToAdvertise)
			{
				case Consumables.CompleteProjectileTrajectory:
					iconForConsumable = ConsumableAdvertisingIcon.CompleteProjectileTrajectory;
					break;
					
				case Consumables.Shield:
					iconForConsumable = ConsumableAdvertisingIcon.Shield;
					break;
			}
			
			// The icon enum's integer value is used directly as the sprite id, so its values must
			// line up with the sprite collection. Consumables other than the two cases keep the
			// enum's default value.
			_consumableArt.spriteId = (int)iconForConsumable;
		}
		
		public override bool OnEscapeKeyDown()
		{
			CloseDialog(false);
			return true;
		}
		
		void CloseDialog(bool bought)
		{
			LayerManager.Instance.RemoveLayer(gameObject);
			
			switch(mConsumableToAdvertise)
			{
				case Consumables.CompleteProjectileTrajectory:
					AnalyticsController.LogEventWithParameters(new OfferedTrajectory(LevelNameProcessor.GetCurrentLevelIdentification(), bought));
					break;
					
				case Consumables.Shield:
					AnalyticsController.LogEventWithParameters(new OfferedShield(LevelNameProcessor.GetCurrentLevelIdentification(), bought));
					break;
			}
		}
		
		void BuyConsumable()
		{
			HudGameplayView hudGameplayView = FindObjectOfType<HudGameplayView>();
			// The dialog closes with bought = true only through the HUD's completion callback.
			hudGameplayView.TryToUseConsumableBuying(mConsumableToAdvertise, true, true, () => CloseDialog(true));
		}
	}
}
