/*
 * Wraps the ShoppingManager's price and purchase calls with the diamond currency singled out.
 * Prices are split into the diamond price and all others by comparing each price's CurrencyAlias
 * with the enum name held in DIAMONDS_CURRENCY. Diamond purchases go through a CanBuy check before
 * Buy. TryBuyItWithDiamonds turns a failed attempt into a rewarded-video prompt or a gem store
 * offer, then retries the purchase once that flow ends. The popup helpers load the popup view and
 * push it onto the LayerManager's top layer.
 */
namespace peldador.MedievalToyWars.Finance.Shopping
{
    using peldador.MedievalToyWars.Views;
    using peldador.NewToyWars.Finance.Shopping;
    using peldador.Utils;
    using peldador.Utils.LayerSystem;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public static class ShoppingManagerExtensions
    {
        /// <summary>
        /// Currency aliases are compared against this enum name, so a price's CurrencyAlias must
        /// match the name of TypeOfCurrencies.Diamonds exactly.
        /// </summary>
        private static readonly string DIAMONDS_CURRENCY = TypeOfCurrencies.Diamonds.ToString();

        #region Internal methods

        /// <summary>
        /// Returns false without calling Buy when CanBuy refuses, so true means Buy was called with
        /// the diamond currency.
        /// </summary>
        private static bool BuyWithDiamonds(string itemAlias, object additionalData)
        {
            if (ShoppingManager.CanBuy(itemAlias, DIAMONDS_CURRENCY))
            {
                ShoppingManager.Buy(itemAlias, DIAMONDS_CURRENCY, false, additionalData);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the first local price in diamonds, or null when the item has none.
        /// </summary>
        private static Price? GetPriceInDiamondsInternal(string itemAlias)
        {
            Price[] prices = ShoppingManager.GetLocalPrices(itemAlias);
            foreach (Price price in prices)
            {
                if (price.CurrencyAlias == DIAMONDS_CURRENCY)
                {
                    return price;
                }
            }
            return null;
        }

        #endregion

        #region Static methods

        public static Price[] GetNonGemPrices(string itemAlias)
        {
            Price[] prices = ShoppingManager.GetLocalPrices(itemAlias);
            List<Price> valids = new List<Price>();
            foreach (var price in prices)
            {
                if (price.CurrencyAlias != DIAMONDS_CURRENCY)
                {
                    valids.Add(price);
                }
            }
            return valids.ToArray();
        }

        public static bool HasNonGemPrice(string itemAlias)
        {
            var prices = GetNonGemPrices(itemAlias);
            return prices.Length > 0;
        }

        /// <summary>
        /// Takes the first non-diamond price in the order GetLocalPrices returned them;
        /// HasNonGemPrice tells beforehand whether one exists.
        /// </summary>
        public static Price GetNonGemPrice(this string itemAlias)
        {
            var prices = GetNonGemPrices(itemAlias);
            return prices.First();
        }

        public static bool HasPriceInDiamonds(string itemAlias)
        {
            return GetPriceInDiamondsInternal(itemAlias).HasValue;
        }

        /// <summary>
        /// Reading Value on an empty nullable throws InvalidOperationException, so this needs an
        /// item for which HasPriceInDiamonds is true.
        /// </summary>
        public static Price GetPriceInDiamonds(this string itemAlias)
        {
            return GetPriceInDiamondsInternal(itemAlias).Value;
        }

        public static void ShowDefaultCantBuyMessage()
        {
            GameObject messageView = ViewLoader.Instance.LoadView(ViewsNames.PopupView);
            LayerManager.Instance.AddLayerOnTop(messageView, true, new PopupDatapack(PopupType.SimpleMessage, PopupSizes.Tiny, LocalizationManager.GetText("INTERFACE", "INSUFICIENT_GEMS_TEXT")), false, false);
        }

        public static void ShowStoreOfferMessage(Action onCloseStore, Action onCancel)
        {
            GameObject popupView = ViewLoader.Instance.LoadView(ViewsNames.PopupView);
            
            // Both buttons use this so that each closes the same popup instance.
            Action hidePopupAction = () =>
            {
                LayerManager.Instance.RemoveLayer(popupView, false, true);
            };

            LayerManager.Instance.AddLayerOnTop(popupView, true, new PopupDatapack(PopupType.TwoButtons, PopupSizes.Medium,
                                                                                   LocalizationManager.GetText("INTERFACE", "INSUFICIENT_GEMS_OFFERING_TEXT"), new PopupDatapack.ButtonDefinition[]
            {
                new PopupDatapack.ButtonDefinition(LocalizationManager.GetText("INTERFACE", "NO_TEXT").ToUpperInvariant(), () =>
                {
                    hidePopupAction();
                    if (onCancel != null)
                    {
                        onCancel();
                    }
                }, true),
                new PopupDatapack.ButtonDefinition(LocalizationManager.GetText("INTERFACE", "YES_TEXT").ToUpperInvariant(), () =>
                {
                    // The store opens before the popup is removed, and onCloseStore is handed to
                    // the store to run when it closes.
                    StoreView.BeginShowing(new StoreDatapack(StoreTabs.Gems, OpenStoreIntent.FromInsuficientCoinsButton, onCloseStore), null);
                    hidePopupAction();
                }, false)
            }), false, false);
        }

        /// <summary>
        /// Tries an immediate diamond purchase, then falls back to the first allowed option: a
        /// rewarded video (only when ads report video and internet available), the store offer, or
        /// onFail.
        /// </summary>
        public static void TryBuyItWithDiamonds(this IInputReceivable parentLayer, string itemAlias, bool offerVideo, bool offerStore, Action onBuy, Action onFail, object additionalData = null)
        {

            // Retries the purchase after a fallback flow; onBuy runs only if this second attempt
            // succeeds, and onFail is never called on these paths.
            Action<Action> tryToBuyItemAction = (lOnBuy) =>
            {
                bool done = BuyWithDiamonds(itemAlias, additionalData);
                if (done)
                {
                    lOnBuy();
                }
            };

            if (BuyWithDiamonds(itemAlias, additionalData))
            {
                onBuy();
            }
            else if (offerVideo && AdsManager.IsVideoAndInternetAvailable())
            {
                VideoRewardIntent.Create().ShowWhenCantPay(parentLayer, "INSUFICIENT_GEMS_WITH_VIDEO_TEXT", "INTERFACE", itemAlias, (bool canceled) =>
                {
                    // A canceled video ends the flow with neither callback called.
                    if (!canceled)
                    {
                        tryToBuyItemAction(onBuy);
                    }
                }, null);
            }
            else if (offerStore)
            {
                ShowStoreOfferMessage(() =>
                {
                    tryToBuyItemAction(onBuy);
                }, null);
            }
            else
            {
                onFail();
            }
        }

        /// <summary>
        /// For each shop package, buys it with the first non-diamond currency that CanBuy accepts;
        /// the break stops after that purchase, so each package is bought at most once per call,
        /// and packages with a null price list are skipped.
        /// </summary>
        public static void TryToBuyAllDurablePackages()
        {
            string[] shopItems = ShoppingManager.GetShopPackages();
            foreach (string itemAlias in shopItems)
            {
                Price[] prices = ShoppingManager.GetLocalPrices(itemAlias);
                if (prices != null)
                {
                    foreach (Price p in prices)
                    {
                        string currencyAlias = p.CurrencyAlias;
                        if (currencyAlias != DIAMONDS_CURRENCY)
                        {
                            if (ShoppingManager.CanBuy(itemAlias, currencyAlias))
                            {
                                ShoppingManager.Buy(itemAlias, currencyAlias, true, null);
                                break;
                            }
                        }
                    }
                }
            }
        }

        #endregion
    }
}
