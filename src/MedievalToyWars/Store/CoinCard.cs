using peldador.MedievalToyWars.Analytics;
using peldador.MedievalToyWars.Views;
using peldador.NewToyWars.Finance.Shopping;
using peldador.Purchasing;
using peldador.Utils;
using peldador.Utils.LayerSystem;
using UnityEngine;

namespace peldador.MedievalToyWars.Store
{
    /// <summary>
    /// The card of a gems package: its name, its billing price and a buy control that begins the
    /// real-money purchase. The free gems card offers a rewarded video instead.
    /// </summary>
    public class CoinCard : BasePoolableStoreItemView<CoinStoreItem>
    {
        private static readonly string FREE_GEMS = ShopPackages.FreeGems.ToString();

        [SerializeField]
        private tk2dTextMesh _nameText;

        [SerializeField]
        private tk2dTextMesh _priceText;

        [SerializeField]
        private GameObject _buyButton;

        private IInputReceivable mParentLayer;

        /// <summary>
        /// The free gems once a level allowed the video reward; a paid pack once billing has its price.
        /// </summary>
        public static bool IsOffered(CoinStoreItem coinStoreItem)
        {
            return coinStoreItem.Alias == FREE_GEMS ? SaveManagerAdditions.CanShowVideoReward() : InternalPurchaseManager.GetLocalizedItemPrice(coinStoreItem.Alias) != "";
        }

        public void RegisterInputs(IInputReceivable parentLayer)
        {
            if (mParentLayer != parentLayer)
            {
                mParentLayer = parentLayer;
                parentLayer.RegisterButtonAction(_buyButton, button => { }, button => Buy());
            }
        }

        protected override void OnStoreItemBound()
        {
            _nameText.text = LocalizationManager.GetText(LocalizationReferences.Sessions.COIN_PACKS, StoreItem.LocalizedNameKey);
            _nameText.Commit();
            _priceText.text = StoreItem.Alias == FREE_GEMS ? LocalizationManager.GetText("INTERFACE", "WATCH_VIDEO_REWARD") : InternalPurchaseManager.GetLocalizedItemPrice(StoreItem.Alias);
            _priceText.Commit();
        }

        protected override void OnDestroy()
        {
        }

        /// <summary>
        /// Begins a paid pack's purchase. The free gems log whether a video could be watched, and
        /// a watched one gives the package.
        /// </summary>
        private void Buy()
        {
            if (StoreItem.Alias != FREE_GEMS)
            {
                InternalPurchaseManager.BeginPurchasing(StoreItem.Alias);
                return;
            }
            bool hadVideoToWatch = AdsManager.IsVideoAndInternetAvailable();
            AnalyticsController.LogEventWithParameters(new VideoWatchedOnTheStore(hadVideoToWatch));
            if (!hadVideoToWatch)
            {
                VideoRewardIntent.ShowNoVideoMessage();
                return;
            }
            AdsManager.TryShowVideo(VideoScenario.Store, (result, provider) =>
            {
                if (result.Success)
                {
                    ShoppingManager.Buy(FREE_GEMS, null, false, null);
                }
            });
        }
    }
}
