/*
 * Drives the store and its messages through their views on a started game. Buttons are tapped with
 * ViewsTests.TapOn, and the top layer is closed with the Escape key followed by one frame. The
 * tests cover skin names, buying and equipping a hat from a store card, the insufficient-gems
 * offer, and the Diamonds fallbacks of TryBuyItWithDiamonds to a video or the store. They also
 * cover TryToBuyAllDurablePackages and the price helpers. LayerManager.Instance.TopLayer is read
 * after each step to tell which view is showing, and null means every layer was closed.
 */
using UnityEngine;
using Xunit;
using peldador.MedievalToyWars;
using peldador.MedievalToyWars.Finance.Shopping;
using peldador.MedievalToyWars.Skins;
using peldador.MedievalToyWars.Store;
using peldador.MedievalToyWars.Views;
using peldador.NewToyWars.Finance;
using peldador.NewToyWars.Finance.Shopping;
using peldador.Utils;
using peldador.Utils.LayerSystem;

namespace Game.Tests
{
  public class StoreTests
  {
    [Fact]
    public void ASkinIsNamedFromItsOwnSheet()
    {
      GameRun.Start();
      // The same alias gives different names in the hat table and the cannon table, so each item
      // is named from its own sheet.
      Assert.Equal("Tree hat", StoreConfiguration.HATS_ITEMS["Tree"].Name);
      Assert.Equal("Tree cannon", StoreConfiguration.CANNONS_ITEMS["Tree"].Name);
    }

    /// <summary>
    /// Finds the hat card shown for an alias among the store's children. It returns null when the
    /// current tab shows no such card, as after switching to cannons.
    /// </summary>
    static HatCard Hat(StoreView store, string alias)
    {
      foreach (var card in store.GetComponentsInChildren<HatCard>())
      {
        if (card.StoreItem.Alias == alias) return card;
      }
      return null;
    }

    [Fact]
    public void AStoreCardBuysItsSkinWithItsCurrencyAndEquipsItAndTheStoreRunsItsCloseAction()
    {
      GameRun.Start();
      StoreView store = null;
      int closed = 0;
      // The datapack's last argument is the close action counted in closed, and the callback hands
      // over the view once it is shown.
      StoreView.BeginShowing(new StoreDatapack(StoreTabs.Hats, OpenStoreIntent.FromInsuficientCoinsButton, () => closed++), view => store = view);
      Assert.Equal(store.gameObject, LayerManager.Instance.TopLayer);
      var paladin = Hat(store, "Paladin");
      var dwarven = Hat(store, "Dwarven");
      Assert.Equal(SkinCardMode.Equipped, Hat(store, "Normal").Mode);
      // The Paladin card shows 15, the amount the purchase below takes from 20 Stars.
      Assert.Equal("15", paladin.transform.Find("Price").GetComponent<tk2dTextMesh>().text);

      var stars = CurrencyManager.Instance.GetCurrency<BaseCurrencyType>("Stars");
      stars.AddValue(20);
      // DwarvenHat cannot be bought with 20 Stars: the card stays Selling and the
      // insufficient-gems message goes on top.
      ViewsTests.TapOn(dwarven.transform.Find("BuyButton").gameObject);
      Assert.Equal(SkinCardMode.Selling, dwarven.Mode);
      Assert.Equal(LocalizationManager.GetText("INTERFACE", "INSUFICIENT_GEMS_TEXT"), LayerManager.Instance.TopLayer.transform.Find("Text").GetComponent<tk2dTextMesh>().text);
      // Escape followed by one frame closes the message, so the store receives taps again.
      Engine.PressKey(KeyCode.Escape);
      Engine.RunFrames(1);
      // The purchase leaves 5 Stars and equips the hat, and Normal drops to Unlocked with its
      // Equipped marker hidden.
      ViewsTests.TapOn(paladin.transform.Find("BuyButton").gameObject);
      Assert.Equal(5, stars.Value);
      Assert.Equal("Paladin", SkinCentral.GetActualHat());
      Assert.Equal(SkinCardMode.Equipped, paladin.Mode);
      Assert.Equal(SkinCardMode.Unlocked, Hat(store, "Normal").Mode);
      Assert.False(Hat(store, "Normal").transform.Find("Equipped").gameObject.activeSelf);

      // Switching tab replaces the hat cards with exactly one card per cannon item.
      ViewsTests.TapOn(store.transform.Find("CannonsTab").gameObject);
      Assert.Null(Hat(store, "Paladin"));
      Assert.Equal(StoreConfiguration.CANNONS_ITEMS.Count, store.GetComponentsInChildren<CannonCard>().Length);
      Engine.PressKey(KeyCode.Escape);
      Engine.RunFrames(1);
      // Closing the store runs its close action exactly once and leaves no layer.
      Assert.Equal(1, closed);
      Assert.Null(LayerManager.Instance.TopLayer);
    }

    [Fact]
    public void TheStoreOfferCancelsOnNoOrTheBackKeyAndYesOpensTheStoreOnGemsWhoseCloseIsReported()
    {
      GameRun.Start();
      int cancels = 0, storeCloses = 0;
      ShoppingManagerExtensions.ShowStoreOfferMessage(() => storeCloses++, () => cancels++);
      Assert.Equal(LocalizationManager.GetText("INTERFACE", "INSUFICIENT_GEMS_OFFERING_TEXT"), LayerManager.Instance.TopLayer.transform.Find("Text").GetComponent<tk2dTextMesh>().text);
      // Button0 declines the offer and Escape cancels it too, each running the cancel action, for
      // 2 in all.
      ViewsTests.TapOn(LayerManager.Instance.TopLayer.transform.Find("Button0").gameObject);
      ShoppingManagerExtensions.ShowStoreOfferMessage(() => storeCloses++, () => cancels++);
      Engine.PressKey(KeyCode.Escape);
      Engine.RunFrames(1);
      Assert.Equal(2, cancels);
      Assert.Null(LayerManager.Instance.TopLayer);

      ShoppingManagerExtensions.ShowStoreOfferMessage(() => storeCloses++, () => cancels++);
      // Button1 accepts and opens the store on the Gems tab. Closing the store is reported through
      // the store-close action, and the cancel count stays 2.
      ViewsTests.TapOn(LayerManager.Instance.TopLayer.transform.Find("Button1").gameObject);
      Assert.Equal(StoreTabs.Gems, LayerManager.Instance.TopLayer.GetComponent<StoreView>().Tab);
      Engine.PressKey(KeyCode.Escape);
      Engine.RunFrames(1);
      Assert.Equal(1, storeCloses);
      Assert.Equal(2, cancels);
      Assert.Null(LayerManager.Instance.TopLayer);
    }

    [Fact]
    public void BuyingWithDiamondsFallsBackToTheVideoThenTheStoreThenOnFailAndRetriesAfterAVideoOrTheStore()
    {
      GameRun.Start();
      var diamonds = CurrencyManager.Instance.GetCurrency<BaseCurrencyType>("Diamonds");
      // Adding 3 minus the current value sets the balance to 3 whatever it was, which is below the
      // 10 Diamonds UnlockVideoLock costs.
      diamonds.AddValue(3 - diamonds.Value);
      int bought = 0, failed = 0;
      System.Action<bool, bool> tryToBuy = (video, store) => ShoppingManagerExtensions.TryBuyItWithDiamonds(null, "UnlockVideoLock", video, store, () => bought++, () => failed++);
      // With neither the video nor the store allowed, the shortfall fails at once and nothing is
      // shown.
      tryToBuy(false, false);
      Assert.Equal(1, failed);
      Assert.Null(LayerManager.Instance.TopLayer);

      // Ten frames let the video become available before the offer is made.
      Engine.RunFrames(10);
      Assert.True(AdsManager.IsVideoAndInternetAvailable());
      tryToBuy(true, true);
      Assert.Equal(LocalizationManager.GetText("INTERFACE", "INSUFICIENT_GEMS_WITH_VIDEO_TEXT"), LayerManager.Instance.TopLayer.transform.Find("Text").GetComponent<tk2dTextMesh>().text);
      // Button1 picks the video; after it the item is bought and the balance is 0.
      ViewsTests.TapOn(LayerManager.Instance.TopLayer.transform.Find("Button1").gameObject);
      Engine.RunFrames(10);
      Assert.Equal(1, bought);
      Assert.Equal(0f, diamonds.Value);

      // With no gems bought in the store, the retry after it calls nothing.
      tryToBuy(false, true);
      ViewsTests.TapOn(LayerManager.Instance.TopLayer.transform.Find("Button1").gameObject);
      Assert.NotNull(LayerManager.Instance.TopLayer.GetComponent<StoreView>());
      // 4 Diamonds are still short of 10, so closing the store neither buys nor fails.
      diamonds.AddValue(4);
      Engine.PressKey(KeyCode.Escape);
      Engine.RunFrames(1);
      Assert.Equal(new[] { 1, 1 }, new[] { bought, failed });
      Assert.Equal(4f, diamonds.Value);

      tryToBuy(false, true);
      ViewsTests.TapOn(LayerManager.Instance.TopLayer.transform.Find("Button1").gameObject);
      // 4 + 10 = 14 covers the price, so closing the store retries and buys, leaving 4.
      diamonds.AddValue(10);
      Engine.PressKey(KeyCode.Escape);
      Engine.RunFrames(1);
      Assert.Equal(2, bought);
      Assert.Equal(4f, diamonds.Value);
    }

    [Fact]
    public void AllDurablePackagesAreBoughtWithTheNonGemCurrenciesTheyCanAffordAndThePriceHelpersSplitGemsFromTheRest()
    {
      GameRun.Start();
      var stars = CurrencyManager.Instance.GetCurrency<BaseCurrencyType>("Stars");
      var diamonds = CurrencyManager.Instance.GetCurrency<BaseCurrencyType>("Diamonds");
      stars.AddValue(20 - stars.Value);
      diamonds.AddValue(1000);
      // Only non-gem currencies are spent. PaladinHat is paid in Stars, DwarvenHat and
      // Campaign0_6_0 stay unbought, and the 1000 Diamonds are untouched.
      ShoppingManagerExtensions.TryToBuyAllDurablePackages();
      System.Func<string, bool> isBought = alias => ShoppingManager.IsDurableGoodBuyed(ShoppingManager.SearchBuyableGood<DurableGood>(alias));
      Assert.True(isBought("PaladinHat"));
      Assert.False(isBought("DwarvenHat"));
      Assert.False(isBought("Campaign0_6_0"));
      Assert.Equal(1000f, diamonds.Value);

      // UnlockVideoLock has only a Diamonds price of 10, while PaladinHat has only a Stars price.
      Assert.Equal(10f, "UnlockVideoLock".GetPriceInDiamonds().Amount);
      Assert.False(ShoppingManagerExtensions.HasNonGemPrice("UnlockVideoLock"));
      Assert.Equal("Stars", "PaladinHat".GetNonGemPrice().CurrencyAlias);
      Assert.False(ShoppingManagerExtensions.HasPriceInDiamonds("PaladinHat"));
    }
  }
}
