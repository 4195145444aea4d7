/*
 * Implements the interstitial-network and network contracts with empty cache, show and initialize
 * bodies. Its private handlers only relay to the close and fail events, which InterstitialManager
 * subscribes to.
 */
using System;
using UnityEngine;
using peldador.Ads;

namespace peldador.Admob
{
	public class AdmobNetwork : IInterstitialNetwork, INetwork
	{
		#region IInterstitialNetwork implementation
		public event Action OnCloseInterstitial;

		public event Action OnFailToGetInterstitialAd;

		private void OnDismissingOverlayEvent()
		{
			OnCloseInterstitial();
		}

		private void OnInterstitialFailedToReceiveAdEvent(string obj)
		{
			OnFailToGetInterstitialAd();
		}

		public void CacheInterstitial(string information, bool isTesting)
		{
		}

		public void ShowInterstitial(string information, bool isTesting)
		{
		}
		#endregion

		#region INetwork implementation
		public void Initialize()
		{
		}
		#endregion
	}
}
