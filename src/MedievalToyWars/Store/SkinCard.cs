using System;
using peldador.MedievalToyWars.Finance.Shopping;
using peldador.MedievalToyWars.Views;
using peldador.NewToyWars.Finance.Shopping;
using peldador.Utils.LayerSystem;
using UnityEngine;

namespace peldador.MedievalToyWars.Store
{
    /// <summary>
    /// A hat or cannon card: its name and price, a buy control while selling, an equip control
    /// once unlocked; in unlock mode only the price and a control that opens the store.
    /// </summary>
    public abstract class SkinCard<TSkinStoreItem> : BasePoolableStoreItemView<TSkinStoreItem>
        where TSkinStoreItem : SkinStoreItem
    {
        [SerializeField]
        private tk2dTextMesh _nameText;

        [SerializeField]
        private tk2dTextMesh _priceText;

        [SerializeField]
        private GameObject _buyButton;

        [SerializeField]
        private GameObject _equipButton;

        [SerializeField]
        private GameObject _equippedMark;

        [SerializeField]
        private GameObject _storeButton;

        private bool mIsShowingUnlockMode;
        private IInputReceivable mParentLayer;
        private Action<SkinCard<TSkinStoreItem>> mOnStoreClick;
        private Action<StoreView> mOnStoreOpened;

        public bool IsShowingUnlockMode
        {
            set
            {
                mIsShowingUnlockMode = value;
                Refresh();
            }
        }

        public SkinCardMode Mode
        {
            get
            {
                if (mIsShowingUnlockMode)
                {
                    return SkinCardMode.UnlockedShowingCoins;
                }
                if (ActualSkin == StoreItem.Alias)
                {
                    return SkinCardMode.Equipped;
                }
                return IsAvailable ? SkinCardMode.Unlocked : SkinCardMode.Selling;
            }
        }

        /// <summary>
        /// The store tab of the card's kind.
        /// </summary>
        protected abstract StoreTabs Tab { get; }

        protected abstract string ActualSkin { get; }

        protected abstract bool IsAvailable { get; }

        /// <summary>
        /// Registers the card's controls on the layer that shows it, once per layer. The two
        /// middle arguments are unused.
        /// </summary>
        public void RegisterInputs(IInputReceivable parentLayer, object unusedFirst, object unusedSecond, Action<SkinCard<TSkinStoreItem>> onStoreClick, Action<StoreView> onStoreOpened)
        {
            mOnStoreClick = onStoreClick;
            mOnStoreOpened = onStoreOpened;
            if (mParentLayer == parentLayer)
            {
                return;
            }
            mParentLayer = parentLayer;
            parentLayer.RegisterButtonAction(_buyButton, button => { }, button => Buy());
            parentLayer.RegisterButtonAction(_equipButton, button => { }, button => Equip());
            parentLayer.RegisterButtonAction(_storeButton, button => { }, button => OpenStore());
        }

        protected override void OnStoreItemBound()
        {
            _nameText.text = StoreItem.Name;
            _nameText.Commit();
            Refresh();
        }

        protected override void OnDestroy()
        {
            mIsShowingUnlockMode = false;
        }

        private Price GetPrice()
        {
            return ShoppingManager.GetLocalPrices(StoreItem.StoreAlias)[0];
        }

        private void Refresh()
        {
            if (StoreItem == null)
            {
                return;
            }
            SkinCardMode mode = Mode;
            _priceText.text = Mathf.RoundToInt(GetPrice().Amount).ToString();
            _priceText.Commit();
            _priceText.gameObject.SetActive(mode == SkinCardMode.Selling || mode == SkinCardMode.UnlockedShowingCoins);
            _buyButton.SetActive(mode == SkinCardMode.Selling);
            _equipButton.SetActive(mode == SkinCardMode.Unlocked);
            _equippedMark.SetActive(mode == SkinCardMode.Equipped);
            _storeButton.SetActive(mode == SkinCardMode.UnlockedShowingCoins);
        }

        /// <summary>
        /// Buys the skin with the currency of its price when it covers it, and equips it; the
        /// package's durable makes it available. Else shows the default cannot-buy message.
        /// </summary>
        private void Buy()
        {
            Price price = GetPrice();
            if (!ShoppingManager.CanBuy(StoreItem.StoreAlias, price.CurrencyAlias))
            {
                ShoppingManagerExtensions.ShowDefaultCantBuyMessage();
                return;
            }
            ShoppingManager.Buy(StoreItem.StoreAlias, price.CurrencyAlias, false, null);
            Equip();
        }

        /// <summary>
        /// Refreshes every card of the tab, so the card equipped before shows it no more.
        /// </summary>
        private void Equip()
        {
            StoreItem.UseSkin();
            foreach (SkinCard<TSkinStoreItem> card in transform.parent.GetComponentsInChildren<SkinCard<TSkinStoreItem>>())
            {
                card.Refresh();
            }
        }

        private void OpenStore()
        {
            if (mOnStoreClick != null)
            {
                mOnStoreClick(this);
            }
            StoreView.BeginShowing(new StoreDatapack(Tab, OpenStoreIntent.FromSkinCard, null), mOnStoreOpened);
        }
    }
}
