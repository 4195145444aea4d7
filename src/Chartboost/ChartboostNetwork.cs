using System;
using peldador.Ads;

namespace peldador.Chartboost
{
    /// <summary>
    /// Chartboost interstitial network.
    /// </summary>
    public class ChartboostNetwork : IInterstitialNetwork, INetwork
    {
        /// <summary>
        /// The application identifier.
        /// </summary>
        private string mAppId;

        /// <summary>
        /// The application signature.
        /// </summary>
        private string mAppSignature;

        /// <summary>
        /// Occurs when the interstitial is closed.
        /// </summary>
        public event Action OnCloseInterstitial;

        /// <summary>
        /// Occurs when no interstitial ad could be obtained.
        /// </summary>
        public event Action OnFailToGetInterstitialAd;

        /// <summary>
        /// Initializes a new instance of the <see cref="ChartboostNetwork"/> class.
        /// </summary>
        /// <param name="appId">App identifier.</param>
        /// <param name="appSignature">App signature.</param>
        public ChartboostNetwork(string appId, string appSignature)
        {
            // The id and signature are stored, but no method reads them.
            this.mAppId = appId;
            // Stored alongside the app id.
            this.mAppSignature = appSignature;
        }

        /// <summary>
        /// Handles the did finish interstitial event.
        /// </summary>
        /// <param name="obj">Object.</param>
        private void DidFinishInterstitialEvent(string obj)
        {
            // Throws when no handler is subscribed, because the event is invoked without a null
            // check.
            this.OnCloseInterstitial();
        }

        /// <summary>
        /// Handles the did fail to cache interstitial event.
        /// </summary>
        /// <param name="obj">Object.</param>
        private void DidFailToCacheInterstitialEvent(string obj)
        {
            // Same as above: throws when no handler is subscribed.
            this.OnFailToGetInterstitialAd();
        }

        /// <summary>
        /// Caches the interstitial.
        /// </summary>
        /// <param name="information">Information.</param>
        /// <param name="isTesting">If set to <c>true</c> is testing.</param>
        public void CacheInterstitial(string information, bool isTesting)
        {
        }

        /// <summary>
        /// Shows the interstitial.
        /// </summary>
        /// <param name="information">Information.</param>
        /// <param name="isTesting">If set to <c>true</c> is testing.</param>
        public void ShowInterstitial(string information, bool isTesting)
        {
        }

        /// <summary>
        /// Initializes the network.
        /// </summary>
        public void Initialize()
        {
        }
    }
}
