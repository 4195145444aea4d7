/*
 * Shows a popup for a newly unlocked hat or cannon skin. OnDataPackReceived builds a store card
 * for the skin, writes a localized two-line title, fills in a price when the item is buyable, and
 * places the card under an anchor. The close button, Escape and the card's store click all go
 * through Close, which records whether the store was chosen and asks LayerManager to remove this
 * view's layer. When that removal effect finishes, OnClose is raised with the recorded flag. When
 * the entry effect finishes, the outer aura is shown instead.
 */
#region Namespace

namespace peldador.MedievalToyWars.Views
{

#endregion

#region Imports

    using System;
    using MedievalToyWars.InterfaceElements;
    using MedievalToyWars.Store;
    using NewToyWars.Attributes;
    using UnityEngine;
    using peldador.NewToyWars.Store;
    using Utils;
    using Utils.LayerSystem;
    using Utils.Text;
    using tk2d;
    using MedievalToyWars.Finance.Shopping;
    using MedievalToyWars.Finance.Shopping.Durables;
    using NewToyWars.Finance.Shopping;

#endregion

[RestrictNumberOfUsedCollections(3)]
public class SkinUnlockView : IInputReceivable
{
#region Embedded Types

    /// <summary>
    /// wentToTheStore is true only when the view was closed through the card's store click.
    /// </summary>
    public delegate void SkinUnlockViewCloseHandler(SkinUnlockView skinUnlockView, bool wentToTheStore);

    public delegate void SkinUnlockViewOpenStoreHandler(SkinUnlockView skinUnlockView, StoreView storeView);

#endregion

    public event SkinUnlockViewCloseHandler OnClose;

    public event SkinUnlockViewOpenStoreHandler OnStoreOpened;

    #region Fields

    [SerializeField] private GameObject _skinCardAnchor;
    [SerializeField] private GameObject _closeButton;
    [SerializeField] private OuterAura _outerAura;
    [SerializeField] private GameObject _skinValueContainer;
    [SerializeField] private tk2dBaseSprite _currencyIcon;
    [SerializeField] private tk2dTextMesh _currencyValue;
    [SerializeField] private tk2dTextMesh _unlockedTitle;

    /// <summary>
    /// Written by Close and read only when the removal effect finishes, so OnClose reports the
    /// value from the latest Close call.
    /// </summary>
    private bool mWentToTheStore = false;

    #endregion

    #region Methods

    private void Awake()
    {
        // The first callback is empty; only the second one closes the view, without the store
        // flag.
        this.RegisterButtonAction(this._closeButton.name, gameobject =>
        {
        }, gameobject => { this.Close(false); });
    }

    public override void OnStart()
    {
    }

    public override void OnLayerEffectFinished(bool removing)
    {
        // True means the exit effect has finished, so listeners are notified and the aura is
        // skipped.
        if (removing)
        {
            if (this.OnClose != null) this.OnClose(this, this.mWentToTheStore);
            return;
        }

        this._outerAura.Show();
    }

    public override void OnDataPackReceived(object dataPack)
    {
        // A pack of any other type makes this cast throw InvalidCastException.
        var skinData = (SkinUnlockDatapack) dataPack;
        Type skinStoreItemType = skinData.SkinStoreItemType;

        GameObject skinCard = null;
        IBuyableItem buyableItem = null;

        string textSkin = null;
        string textUnlocked = null;

        // New Hat
        if (skinStoreItemType.Equals(typeof(HatStoreItem)))
        {
            // The card is built in unlock mode. Its store click closes this view with the store
            // flag set, and its store-view callback is passed on through OnStoreOpened.
            var hatCard = StoreConfiguration.HAT_STORE_BUILDER.Build(StoreConfiguration.HATS_ITEMS[skinData.SkinAlias]);
            hatCard.IsShowingUnlockMode = true;
            hatCard.RegisterInputs(this, null, null, storeCard => this.StoreOnClick(), storeView => this.StoreOpened(storeView));
            skinCard = hatCard.gameObject;

            // Only buyable items get a price later on.
            if (hatCard.StoreItem is IBuyableItem)
                buyableItem = hatCard.StoreItem;

            textSkin = "NEW_HAT_TEXT";
            textUnlocked = "HAT_TEXT";
        }
        // New Cannon
        else if (skinStoreItemType.Equals(typeof(CannonStoreItem)))
        {
            var cannonCard = StoreConfiguration.CANNON_STORE_BUILDER.Build(StoreConfiguration.CANNONS_ITEMS[skinData.SkinAlias]);
            cannonCard.IsShowingUnlockMode = true;
            cannonCard.RegisterInputs(this, null, null, storeCard => this.StoreOnClick(), storeView => this.StoreOpened(storeView));
            skinCard = cannonCard.gameObject;

            if (cannonCard.StoreItem is IBuyableItem)
                buyableItem = cannonCard.StoreItem;

            textSkin = "NEW_CANNON_TEXT";
            textUnlocked = "CANNON_TEXT";
        }

        // Titles
        var title = LocalizationManager.GetText("INTERFACE", textSkin).ToUpperInvariant();
        // The subtitle is the unlocked text with the exclamation text appended, both in upper
        // case.
        var subtitle = LocalizationManager.GetText("INTERFACE", textUnlocked).ToUpperInvariant() + LocalizationManager.GetText("INTERFACE", "EXCLAMATION_TEXT").ToUpperInvariant();

        // Title and subtitle are joined across lines and formatted together in a single text mesh.
        new Tk2dTextMeshContainer(this._unlockedTitle).FormatTextMeshFollowingTemplate(title.ConcatenateWithLineBreaks(subtitle), true);

        // Price
        if (buyableItem != null)
        {
            // Only the non-gem price is shown, with the icon and text colour taken from its
            // currency.
            Price buyableItemPrice = buyableItem.StoreAlias.GetNonGemPrice();
            string iconAlias = buyableItemPrice.CurrencyAlias.GetIconAlias();
            this._currencyIcon.SetSprite(iconAlias);

            // The amount is rounded to a whole number, so 249.6 is shown as "250".
            var currencyValue = Mathf.RoundToInt(buyableItemPrice.Amount).ToString();
			new Tk2dTextMeshContainer(this._currencyValue).FormatTextMeshFollowingTemplate(currencyValue, true);
            this._currencyValue.color = buyableItemPrice.CurrencyAlias.GetCurrency().GetTextColor();
        }

        // Reparenting and then zeroing the local position puts the card exactly on the anchor.
        skinCard.transform.parent = this._skinCardAnchor.transform;
        skinCard.transform.localPosition = Vector3.zero;
    }

    public override bool OnEscapeKeyDown()
    {
        // Escape closes the view the same way as the close button.
        this.Close(false);
        return true;
    }

    private void Close(bool wentToTheStore)
    {
        // The flag is stored before the removal starts so that it is already set when the removal
        // effect reports back.
        this.mWentToTheStore = wentToTheStore;
        LayerManager.Instance.RemoveLayer(this.gameObject, false, true);
    }

    private void StoreOnClick()
    {
        this.Close(true);
    }

    private void StoreOpened(StoreView storeView)
    {
        if (this.OnStoreOpened != null) this.OnStoreOpened(this, storeView);
    }

#endregion
}
}
