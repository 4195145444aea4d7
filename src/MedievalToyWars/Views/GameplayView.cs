using peldador.MedievalToyWars.Levels;
using peldador.MedievalToyWars.Levels.Elements;
using peldador.NewToyWars;
using peldador.NewToyWars.Levels.Identification;
using peldador.Utils.LayerSystem;
using UnityEngine;

namespace peldador.MedievalToyWars.Views
{
	/// <summary>
	/// The level scene's view: holds the layer for objects added at run time, opens the HUD
	/// with the scene's level controller and starts the chapter's music. After the retries the
	/// consumable counter asks for, it offers consumables: all for a video when one can be shown,
	/// else one to buy. A lost level counts a retry, a won one clears the retries (they count one
	/// level's retries in a row); an ended one opens the LevelEndedView, and
	/// above it the skins that the level's end unlocked.
	/// </summary>
	public class GameplayView : MonoBehaviour
	{
		[SerializeField]
		private DynamicInputReceivable _dynamicLayer;

		private const string CONSUMABLE_ADVERTISING_COUNTER = "CONSUMABLE_ADVERTISING_COUNTER";
		private const string RETRIES_TO_SHOW_TUTORIAL_COUNTER = "RETRIES_TO_SHOW_TUTORIAL_COUNTER";

		private static GameplayView sInstance;

		private BallisticLevelController mLevelController;

		public static DynamicInputReceivable DynamicLayer
		{
			get { return sInstance._dynamicLayer; }
		}

		private void Awake()
		{
			sInstance = this;
		}

		private void Start()
		{
			mLevelController = FindObjectOfType<BallisticLevelController>();
			var hud = ViewLoader.Instance.LoadView(ViewsNames.HudGameplayView).GetComponent<HudGameplayView>();
			hud.transform.parent = transform;
			hud.OnDataPackReceived(new HudGameplayDatapack(mLevelController));
			hud.OnStart();
			SoundController.PlayGameplayMusic(mLevelController.LevelIdentification);
			mLevelController.OnEndGame += OnEndGame;
			SkinUnlockAnnouncer.Listen(mLevelController);
			OfferConsumables();
		}

		private void OfferConsumables()
		{
			LevelIdentification level = mLevelController.LevelIdentification;
			if (!ConsumableAdvertisingManager.CanMakeAdvertising(level) || !RetryCounters.LevelRetryCounter.IsCounterReached(CONSUMABLE_ADVERTISING_COUNTER, true))
			{
				return;
			}
			if (AdsManager.IsVideoAndInternetAvailable())
			{
				var videoOfferView = ViewLoader.Instance.LoadView(ViewsNames.ConsumablesVideoOfferView);
				LayerManager.Instance.AddLayerOnTop(videoOfferView, true, new ConsumablesVideoOfferDatapack(ConsumablesVideoOfferType.Help, null));
			}
			else
			{
				int numberOfShieldedCharacters = mLevelController.GetComponentsInChildren<Shielded>().Length;
				var advertisingView = ViewLoader.Instance.LoadView(ViewsNames.ConsumableAdvertisingView);
				LayerManager.Instance.AddLayerOnTop(advertisingView, true, new ConsumableAdvertisingDatapack(ConsumableAdvertisingManager.GetConsumableToAdvertise(level, numberOfShieldedCharacters)));
			}
		}

		private void OnEndGame(bool won, NumberOfStars? numberOfStars, LevelIdentification nextLevelToGo)
		{
			LevelIdentification level = mLevelController.LevelIdentification;
			if (!won)
			{
				RetryCounters.LevelRetryCounter.AddCounter(level, RETRIES_TO_SHOW_TUTORIAL_COUNTER);
				RetryCounters.LevelRetryCounter.AddCounter(level, CONSUMABLE_ADVERTISING_COUNTER);
			}
			else
			{
				RetryCounters.LevelRetryCounter.ClearAllCounters();
			}
			var levelEndedView = ViewLoader.Instance.LoadView(ViewsNames.LevelEndedView);
			LayerManager.Instance.AddLayerOnTop(levelEndedView, true, new LevelEndedDatapack(level, won, numberOfStars, nextLevelToGo));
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
