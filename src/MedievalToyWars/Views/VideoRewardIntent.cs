using System;
using peldador.Ads;
using peldador.MedievalToyWars.Analytics;
using peldador.NewToyWars.Finance;
using peldador.NewToyWars.Finance.Shopping;
using peldador.Utils;
using peldador.Utils.LayerSystem;
using UnityEngine;

namespace peldador.MedievalToyWars.Views
{
	/// <summary>
	/// Offers a rewarded video when the player lacks the gems for an item; the video gives them.
	/// </summary>
	public class VideoRewardIntent
	{
		private static readonly string DIAMONDS_CURRENCY = TypeOfCurrencies.Diamonds.ToString();

		/// <summary>
		/// How many times a video was offered in this run, for the analytics event.
		/// </summary>
		private static int sQuestionNumber;

		public static VideoRewardIntent Create()
		{
			return new VideoRewardIntent();
		}

		/// <summary>
		/// NO/YES popup with the text. NO (also the back key) closes it with canceled = true; YES shows
		/// a video, and a watched one gives the gems the item lacks and closes with canceled = false.
		/// With no video, YES shows the no-video text and closes with canceled = true. The parent
		/// layer and the last argument are not read.
		/// </summary>
		public void ShowWhenCantPay(IInputReceivable parentLayer, string textKey, string textSession, string itemAlias, Action<bool> onClose, object additionalData)
		{
			int questionNumber = ++sQuestionNumber;
			GameObject popupView = ViewLoader.Instance.LoadView(ViewsNames.PopupView);
			LayerManager.Instance.AddLayerOnTop(popupView, true, new PopupDatapack(PopupType.TwoButtons, PopupSizes.Medium, LocalizationManager.GetText(textSession, textKey), new PopupDatapack.ButtonDefinition[]
			{
				new PopupDatapack.ButtonDefinition(LocalizationManager.GetText("INTERFACE", "NO_TEXT").ToUpperInvariant(), () =>
				{
					LayerManager.Instance.RemoveLayer(popupView, false, true);
					Report(questionNumber, false, itemAlias);
					onClose(true);
				}, true),
				new PopupDatapack.ButtonDefinition(LocalizationManager.GetText("INTERFACE", "YES_TEXT").ToUpperInvariant(), () =>
				{
					LayerManager.Instance.RemoveLayer(popupView, false, true);
					if (!AdsManager.IsVideoAndInternetAvailable())
					{
						ShowNoVideoMessage();
						Report(questionNumber, false, itemAlias);
						onClose(true);
						return;
					}
					AdsManager.TryShowVideo(VideoScenario.InsufficientCoinsOffer, (VideoResult result, Type provider) =>
					{
						if (result.Success)
						{
							GiveMissingDiamonds(itemAlias);
						}
						Report(questionNumber, result.Success, itemAlias);
						onClose(!result.Success);
					});
				}, false)
			}), false, false);
		}

		public static void ShowNoVideoMessage()
		{
			GameObject messageView = ViewLoader.Instance.LoadView(ViewsNames.PopupView);
			LayerManager.Instance.AddLayerOnTop(messageView, true, new PopupDatapack(PopupType.SimpleMessage, PopupSizes.Tiny, LocalizationManager.GetText("INTERFACE", "NO_VIDEO_AVAILABLE_TEXT")), false, false);
		}

		private static void GiveMissingDiamonds(string itemAlias)
		{
			BaseCurrencyType diamonds = CurrencyManager.Instance.GetCurrency<BaseCurrencyType>(DIAMONDS_CURRENCY);
			foreach (Price price in ShoppingManager.GetLocalPrices(itemAlias))
			{
				if (price.CurrencyAlias == DIAMONDS_CURRENCY && price.Amount > diamonds.Value)
				{
					diamonds.AddValue(price.Amount - diamonds.Value);
				}
			}
		}

		private static void Report(int questionNumber, bool watchedVideo, string itemAlias)
		{
			if (VideoOfferedTryingToBuy.CanReport(questionNumber))
			{
				AnalyticsController.LogEventWithParameters(new VideoOfferedTryingToBuy(questionNumber, watchedVideo, itemAlias));
			}
		}
	}
}
