using System;
using peldador.MedievalToyWars.Finance.Shopping;
using peldador.MedievalToyWars.Levels;
using peldador.MedievalToyWars.Levels.Elements;
using peldador.NewToyWars.Finance;
using peldador.NewToyWars.Finance.Shopping;
using peldador.tk2d;
using peldador.Utils.LayerSystem;
using peldador.Utils.Typing;
using UnityEngine;

namespace peldador.MedievalToyWars.Views
{
	/// <summary>
	/// The gameplay HUD: the diamond counter the rewards fly to, and the consumables in use.
	/// </summary>
	public class HudGameplayView : IInputReceivable
	{
		/// <summary>
		/// Seconds of flight the complete trajectory shows.
		/// </summary>
		private const float COMPLETE_TRAJECTORY_TIME = 3f;

		[SerializeField]
		private MarqueeBehaviour _diamondsCounter;

		[SerializeField]
		private tk2dTextMesh _diamondsText;

		private BallisticLevelController mLevelController;

		public MarqueeBehaviour DiamondsCurrencyCounter
		{
			get { return _diamondsCounter; }
		}

		private void Awake()
		{
			_diamondsCounter.TargetTextMesh = new Tk2dTextMeshContainer(_diamondsText);
		}

		public override void OnDataPackReceived(object dataPack)
		{
			mLevelController = ((HudGameplayDatapack)dataPack).BallisticLevelController;
		}

		/// <summary>
		/// Shows the diamonds the player has.
		/// </summary>
		public override void OnStart()
		{
			float diamonds = CurrencyManager.Instance.GetCurrency<MonetaryCurrencyType>(TypeOfCurrencies.Diamonds.ToString()).Value;
			_diamondsCounter.StartRunning(diamonds, diamonds, 0.5f);
		}

		/// <summary>
		/// Shield: every shield bearer raises its shield. CompleteProjectileTrajectory: the aim
		/// shows the whole flight.
		/// </summary>
		public void UseConsumable(Consumables consumable)
		{
			switch (consumable)
			{
				case Consumables.Shield:
					foreach (Shielded shielded in FindObjectsOfType<Shielded>())
					{
						shielded.UseShield();
					}
					SoundController.PlayShieldUpSound();
					break;

				case Consumables.CompleteProjectileTrajectory:
					mLevelController.GetComponent<AimListener>().TrajectoryTime = COMPLETE_TRAJECTORY_TIME;
					break;
			}
		}

		/// <summary>
		/// Buys the consumable with diamonds, then uses it. Short of diamonds, a video to offer opens
		/// the consumables video (NoDiamonds), whose video gives them all; else the store offer (as
		/// TryBuyItWithDiamonds), else the default cannot-buy message.
		/// </summary>
		public void TryToUseConsumableBuying(Consumables consumable, bool offerVideo, bool offerStore, Action onUsed)
		{
			string itemAlias = consumable.ToShopPackageAlias().ToString();
			if (offerVideo && !ShoppingManager.CanBuy(itemAlias, TypeOfCurrencies.Diamonds.ToString()) && AdsManager.IsVideoAndInternetAvailable())
			{
				var videoOfferView = ViewLoader.Instance.LoadView(ViewsNames.ConsumablesVideoOfferView);
				LayerManager.Instance.AddLayerOnTop(videoOfferView, true, new ConsumablesVideoOfferDatapack(ConsumablesVideoOfferType.NoDiamonds, watchedVideo =>
				{
					if (watchedVideo)
					{
						onUsed();
					}
				}));
				return;
			}
			this.TryBuyItWithDiamonds(itemAlias, false, offerStore, () =>
			{
				UseConsumable(consumable);
				onUsed();
			}, ShoppingManagerExtensions.ShowDefaultCantBuyMessage);
		}
	}
}
