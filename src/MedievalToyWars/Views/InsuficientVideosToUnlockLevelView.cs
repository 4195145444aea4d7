/*
 * Shows the diamond price of the video-lock unlock package and lets the player either buy it or
 * dismiss the view. OnDataPackReceived has to run before any button or Escape is used, because it
 * stores the close callback and the level that Close and Unlock read. The close button and Escape
 * close with false, and the unlock button starts a diamond purchase whose success closes with
 * true.
 */
using System;
using peldador.MedievalToyWars.Finance.Shopping;
using peldador.NewToyWars.Attributes;
using peldador.NewToyWars.Levels.Identification;
using peldador.Utils.LayerSystem;
using peldador.Utils.Text;
using peldador.tk2d;
using UnityEngine;

namespace peldador.MedievalToyWars.Views
{
    /// <summary>
    /// Lets the player pay gems for a level when too few videos were watched; the datapack's
    /// OnClose gets true only after a successful purchase.
    /// </summary>
    [RestrictNumberOfUsedCollections(1)]
    public class InsuficientVideosToUnlockLevelView : IInputReceivable
    {
        //Private fields
        [SerializeField]
        private GameObject _closeButton;
        [SerializeField]
        private tk2dTextMesh _diamondQuantityText;
        [SerializeField]
        private GameObject _unlockLevelButton;

        private Action<bool> mOnClose;
        private LevelIdentification mLevelIdentification;

        /// <summary>
        /// The shop good is named by the enum's name, and this one string drives both the price
        /// shown and the purchase.
        /// </summary>
        private readonly string UNLOCK_VIDEO_LOCK_SHOP_GOOD = ShopPackages.UnlockVideoLock.ToString();
        private readonly string DIAMONDS_CURRENCY = TypeOfCurrencies.Diamonds.ToString();

        public override void OnStart()
        {

            RegisterButtonAction(_closeButton.name, gameobject => { }, gameobject => Close(false));
            RegisterButtonAction(_unlockLevelButton.name, gameobject => { }, gameobject => Unlock());
        }
        
        public override void OnDataPackReceived(object dataPack)
        {
            // A datapack of any other type throws InvalidCastException here.
            var dp = (InsuficientVideosToUnlockLevelDatapack)dataPack;
            mOnClose = dp.OnClose;
            mLevelIdentification = dp.LevelIdentification;

            var priceInDiamonds = UNLOCK_VIDEO_LOCK_SHOP_GOOD.GetPriceInDiamonds();

            // The price is rounded to a whole number for display, half to even (12.5 shows as
            // 12, 13.5 as 14).
            var rounded = Mathf.RoundToInt(priceInDiamonds.Amount);
            var textTemplate = rounded.ToString();

            new Tk2dTextMeshContainer(_diamondQuantityText).FormatTextMeshFollowingTemplate(textTemplate, true);
        }

        void Unlock()
        {
            // On success the view closes with true. On failure the default can't-buy message
            // appears and the view stays open, so the player can try again or close.
            this.TryBuyItWithDiamonds(UNLOCK_VIDEO_LOCK_SHOP_GOOD, false, false, () => Close(true), ShoppingManagerExtensions.ShowDefaultCantBuyMessage, mLevelIdentification);
        }
       

        void Close(bool unlocked)
        {
            // The layer removal starts before the callback is invoked.
            LayerManager.Instance.RemoveLayer(gameObject, closeViewAfterFinished: true);
            mOnClose(unlocked);
        }

        public override bool OnEscapeKeyDown()
        {
            // Escape counts as declining, the same as the close button.
            Close(false);
            return true;
        }
    }
}
