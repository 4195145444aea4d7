using System;
using peldador.Ads;
using peldador.MedievalToyWars.Analytics;

namespace peldador.MedievalToyWars
{
	/// <summary>
	/// The game's rewarded videos, shown through the AdsMediator.
	/// </summary>
	public static class AdsManager
	{
		/// <summary>
		/// Shows the first video available; a watched one is logged with its scenario. With no
		/// video the handler is not called.
		/// </summary>
		public static void TryShowVideo(VideoScenario videoScenario, VideoResultHandler videoResultHandler)
		{
			AdsMediator.Instance.ShowVideo((VideoResult result, Type provider) =>
				{
					if (result.Success)
					{
						WatchedVideo(videoScenario);
					}
					videoResultHandler(result, provider);
				});
		}

		public static bool IsVideoAndInternetAvailable()
		{
			return AdsMediator.Instance.IsVideoAvailable();
		}

		private static void WatchedVideo(VideoScenario videoScenario)
		{
			AnalyticsController.LogEventWithParameters(new Analytics.WatchedVideo(videoScenario));
		}
	}
}
