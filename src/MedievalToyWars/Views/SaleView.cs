/*
 * Shows a sale offer for a skin store item, priced from its store alias and from the same alias
 * with a _Sale suffix, and buys the sale alias when the buy button is pressed. OnStart subscribes
 * to purchase events and OnDestroy unsubscribes. A successful purchase of the sale alias equips
 * the skin and marks success, and the view closes with true once the purchase flow reports its
 * popup closed. Closing any other way reports false, and CanShow decides beforehand whether an
 * offer can be made.
 */
using peldador.MedievalToyWars.Store;
using peldador.NewToyWars.Attributes;
using peldador.NewToyWars.Finance.Shopping;
using peldador.NewToyWars.Store;
using peldador.Purchasing;
using peldador.tk2d;
using peldador.Utils;
using peldador.Utils.LayerSystem;
using peldador.Utils.Text;
using UnityEngine;

namespace peldador.MedievalToyWars.Views
{
    [RestrictNumberOfUsedCollections(2)]
    public class SaleView : IInputReceivable
    {
        [SerializeField]
        private GameObject _closeButton = null;

        [SerializeField]
        private tk2dTextMesh _saleText = null;

        [SerializeField]
        private tk2dTextMesh _skinTitle = null;

        [SerializeField]
        private tk2dTextMesh _skinNormalPrice = null;

        [SerializeField]
        private tk2dTextMesh _skinSalePrice = null;

        [SerializeField]
        private GameObject _buyButton = null;

        private SkinStoreItem mStoreItem;
        private string mStoreItemAlias;
        private string mPromotionalStoreItemAlias;
        private bool mBoughtWithSuccess;
        private System.Action<bool> mOnClose;

        void Awake()
        {
            RegisterButtonAction(_closeButton.name, (obj) => { }, (obj) =>
            {
                Close(false);
            });
            mBoughtWithSuccess = false;
        }

        /// <summary>
        /// The callback runs right after removal is requested, not after a removal effect.
        /// </summary>
        void Close(bool purchased)
        {
            LayerManager.Instance.RemoveLayer(base.gameObject);
            if(mOnClose != null)
            {
                mOnClose(purchased);
            }
        }

        private const string SALE_ALIAS_FORMAT = "{0}_Sale";

        private static string GetSaleAlias(string storeAlias)
        {
            // For example, the alias Helm becomes Helm_Sale.
            return string.Format(SALE_ALIAS_FORMAT, storeAlias);
        }

        private static void GetPrices(string storeAlias, out string normalPrice, out string salePrice)
        {
            normalPrice = InternalPurchaseManager.GetLocalizedItemPrice(storeAlias);
            salePrice = InternalPurchaseManager.GetLocalizedItemPrice(GetSaleAlias(storeAlias));
        }

        private void OnDestroy()
        {
            PurchaseManager.PurchaseSuccessful -= OnPurchaseSuccessful;
            InternalPurchaseManager.OnClosePopupView -= OnClosePopupView;
        }

        private void OnPurchaseSuccessful(string itemIdentifier)
        {
            // Only the sale alias counts; purchases of any other item, including the full-price
            // alias, are ignored.
            if (itemIdentifier.Equals(mPromotionalStoreItemAlias))
            {
                // The equip sound plays only when UseSkin reports success, but the purchase is
                // marked successful either way.
                if(mStoreItem.UseSkin())
                {
                    SoundController.PlayEquipSound(mStoreItem);
                }
                mBoughtWithSuccess = true;
            }
        }

        private void OnClosePopupView()
        {
            // Without a recorded purchase the offer stays open when the purchase flow closes its
            // popup.
            if(mBoughtWithSuccess)
            {
                Close(true);
            }
        }

        public override void OnStart()
        {
            PurchaseManager.PurchaseSuccessful += OnPurchaseSuccessful;
            InternalPurchaseManager.OnClosePopupView += OnClosePopupView;
        }

        public override bool OnEscapeKeyDown()
        {
            Close(false);
            return true;
        }

        private const string HELM_TITLE_KEY = "HELM_TITLE_TEXT";

        public override void OnDataPackReceived(object dataPack)
        {
            SaleDatapack saleDatapack = (SaleDatapack)dataPack;
            mStoreItem = saleDatapack.StoreItem;

            mOnClose = saleDatapack.OnClose;

            string textKey = null;
            // The title key is set only for hat items.
            if(mStoreItem is HatStoreItem)
            {
                // Is a hat
                textKey = HELM_TITLE_KEY;
            }
            string skinNameTextId = LocalizationManager.GetText("INTERFACE", textKey);

            _saleText.FormatTextMeshFollowingTemplate(LocalizationManager.GetText("INTERFACE", (saleDatapack.IsFirstTime) ? "SALE_FIRST_TIME_TEXT" : "SALE_LAST_TIME_TEXT").ToUpperInvariant());
            // The localized title is a format string whose first placeholder receives the item
            // name.
            _skinTitle.FormatTextMeshFollowingTemplate(string.Format(skinNameTextId, mStoreItem.Name).ToUpperInvariant());

            IBuyableItem buyableItem = mStoreItem;
            mStoreItemAlias = buyableItem.StoreAlias;
            mPromotionalStoreItemAlias = GetSaleAlias(mStoreItemAlias);

            string normalPrice;
            string salePrice;
            GetPrices(mStoreItemAlias, out normalPrice, out salePrice);

            _skinSalePrice.FormatTextMeshFollowingTemplate(salePrice);
            _skinNormalPrice.FormatTextMeshFollowingTemplate(normalPrice);

            RegisterButtonAction(_buyButton.name, (obj) => { }, (obj) =>
            {
                // Buys the sale alias, not the full-price one, so OnPurchaseSuccessful can match
                // it.
                InternalPurchaseManager.BeginPurchasing(mPromotionalStoreItemAlias);
            });
        }

        public static bool CanShow(SaleDatapack saleDatapack)
        {
            IBuyableItem buyableItem = saleDatapack.StoreItem;
            DurableGood durableGood = ShoppingManager.SearchBuyableGood<DurableGood>(buyableItem.StoreAlias);
            // An offer is possible only for a durable good not yet bought whose normal and sale
            // prices both resolve to non-empty strings; every other case returns false.
            if (durableGood != null &&
                !ShoppingManager.IsDurableGoodBuyed(durableGood))
            {
                string normalPrice;
                string salePrice;
                GetPrices(buyableItem.StoreAlias, out normalPrice, out salePrice);

                return !string.IsNullOrEmpty(normalPrice) && !string.IsNullOrEmpty(salePrice);    
            }
            else
            {
                return false;
            }
        }
    }
}
