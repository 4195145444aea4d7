/*
 * Opens store-related views through ViewLoader and LayerManager.AddLayerOnTop with their
 * datapacks. It then reads their text meshes and sprites and taps their buttons to check what they
 * show and which callbacks they run. Real-money sales go through only after
 * BillingService.PayNextPurchase, and diamond prices are checked against a balance set to 3. Sound
 * is checked through console text captured by ServicesTests.ConsoleOf and through the music volume
 * after frames run.
 */
using System.Collections.Generic;
using Billing;
using UnityEngine;
using Xunit;
using peldador.MedievalToyWars;
using peldador.MedievalToyWars.Skins;
using peldador.MedievalToyWars.Store;
using peldador.MedievalToyWars.Views;
using peldador.NewToyWars;
using peldador.NewToyWars.Finance;
using peldador.NewToyWars.Finance.Shopping;
using peldador.NewToyWars.Levels.Identification;
using peldador.NewToyWars.Views;
using peldador.Utils;
using peldador.Utils.LayerSystem;

namespace Game.Tests
{
  /// <summary>
  /// Tests of the store's views: skin unlock and splash, sale, chapter unlock, video-locked level.
  /// </summary>
  public class StoreViewsTests
  {
    [Fact]
    public void TheStartLoadsTheSplashWhichShowsBothSplashesAndThenLoadsTheMap()
    {
      GameRun.Start();
      // GameRun.Start leaves the Splash scene loaded before the real builder is registered.
      Assert.Equal(Scenes.Splash.ToString(), Application.loadedLevelName);
      // The host's Splash builder, which GameRun leaves out so that other tests stay on a quiet scene.
      Engine.RegisterScene(Scenes.Splash.ToString(), () => Object.Instantiate(Resources.Load<GameObject>("Prefabs/Scenes/Splash")));
      Engine.LoadScene(Scenes.Splash.ToString());
      Engine.RunFrames(1);
      var splash = Object.FindObjectOfType<SplashView>().GetComponentInChildren<tk2dBaseSprite>();
      Assert.Equal("publisher-splash", splash.CurrentSprite.name);
      // The cast truncates 1.6 seconds to whole frames; with a FrameTime of 0.02 that is 80
      // frames. After that the game splash replaces the publisher splash.
      Engine.RunFrames((int)(1.6f / Engine.FrameTime));
      Assert.Equal("game-splash", splash.CurrentSprite.name);
      Assert.Equal(Scenes.Splash.ToString(), Application.loadedLevelName);
      // The map must load within 200 frames, and the loop stops as soon as it does.
      for (int frame = 0; frame < 200 && Application.loadedLevelName != Scenes.Map.ToString(); frame++)
      {
        Engine.RunFrames(1);
      }
      Assert.Equal(Scenes.Map.ToString(), Application.loadedLevelName);
      // One more frame lets the map view appear.
      Engine.RunFrames(1);
      Assert.NotNull(Object.FindObjectOfType<BaseMapView>());
    }

    [Fact]
    public void TheSkinUnlockCardShowsTheNonGemPriceAndItsStoreControlOpensTheStoreOnTheSkinsTab()
    {
      GameRun.Start();
      GameObject view = ViewLoader.Instance.LoadView(ViewsNames.SkinUnlockView);
      // The datapack names the item type and alias, so the card shows the Chinese cannon with its
      // non-gem price of 30 Amethysts.
      LayerManager.Instance.AddLayerOnTop(view, true, new SkinUnlockDatapack(typeof(CannonStoreItem), "Chinese"));
      var title = view.transform.Find("Title").GetComponent<tk2dTextMesh>();
      var amount = view.transform.Find("Value/Amount").GetComponent<tk2dTextMesh>();
      Assert.Equal("NEW CANNON\nCANNON!", title.text);
      Assert.Equal("30", amount.text);
      Assert.Equal("AmethystsIcon", view.transform.Find("Value/Icon").GetComponent<tk2dBaseSprite>().CurrentSprite.name);

      bool? wentToTheStore = null;
      StoreView opened = null;
      var skinUnlock = view.GetComponent<SkinUnlockView>();
      skinUnlock.OnClose += (unlockView, went) => wentToTheStore = went;
      skinUnlock.OnStoreOpened += (unlockView, store) => opened = store;
      // The card's store button closes the unlock view with true and opens the store on the
      // Cannons tab, which becomes the top layer.
      ViewsTests.TapOn(view.GetComponentInChildren<CannonCard>().transform.Find("StoreButton").gameObject);
      Assert.True(wentToTheStore);
      Assert.Equal(opened.gameObject, LayerManager.Instance.TopLayer);
      Assert.Equal(StoreTabs.Cannons, opened.Tab);
    }

    [Fact]
    public void ASaleShowsOnlyForAnUnboughtSkinWithBothPricesAndClosesOnceThePaidSaleIsDone()
    {
      GameRun.Start();
      var closes = new List<bool>();
      var templar = StoreConfiguration.HATS_ITEMS["Templar"];
      var datapack = new SaleDatapack(templar, true, closes.Add);
      // No sale is offered for the Normal hat, only for Templar, which is not bought yet.
      Assert.False(SaleView.CanShow(new SaleDatapack(StoreConfiguration.HATS_ITEMS["Normal"], true, closes.Add)));
      Assert.True(SaleView.CanShow(datapack));

      GameObject view = ViewLoader.Instance.LoadView(ViewsNames.SaleView);
      LayerManager.Instance.AddLayerOnTop(view, true, datapack);
      Assert.Equal("SALE!", view.transform.Find("SaleText").GetComponent<tk2dTextMesh>().text);
      Assert.Equal("TEMPLAR HAT HELM", view.transform.Find("SkinTitle").GetComponent<tk2dTextMesh>().text);
      Assert.Equal("$1.99", view.transform.Find("NormalPrice").GetComponent<tk2dTextMesh>().text);
      Assert.Equal("$0.99", view.transform.Find("SalePrice").GetComponent<tk2dTextMesh>().text);
      // With no payment queued the purchase does not go through: the view stays and no close is
      // reported.
      ViewsTests.TapOn(view.transform.Find("BuyButton").gameObject);
      Assert.Equal(view, LayerManager.Instance.TopLayer);
      Assert.Empty(closes);

      // The purchase receiver gives the package TemplarHat, whose durable makes the hat available.
      BillingService.PayNextPurchase("TemplarHat_Sale");
      ViewsTests.TapOn(view.transform.Find("BuyButton").gameObject);
      Assert.Equal(new[] { true }, closes);
      Assert.Null(LayerManager.Instance.TopLayer);
      Assert.True(SkinCentral.IsHatAvailable("Templar"));
      Assert.Equal("Templar", SkinCentral.GetActualHat());
      // Once the hat is bought, the same datapack no longer allows a sale.
      Assert.False(SaleView.CanShow(datapack));
    }

    [Fact]
    public void AChapterUnlockLowersTheMusicShowsTheAuraOnlyForASecondaryChapterAndTheKingsOkClosesIt()
    {
      GameRun.Start();
      int closed = 0;
      GameObject view = ViewLoader.Instance.LoadView(ViewsNames.ChapterUnlockView);
      // The unlock sound plays as the view is added, and chapter (1, 5, 0) shows the outer aura.
      string console = ServicesTests.ConsoleOf(() => LayerManager.Instance.AddLayerOnTop(view, true, new ChapterUnlockDatapack(new LevelIdentification(1, 5, 0), () => closed++)));
      Assert.Contains("SoundManager.PlaySFX: sfx-unlock", console);
      Assert.True(view.transform.Find("OuterAura").gameObject.activeSelf);
      var chat = view.GetComponent<ChapterUnlockView>().KingChat;
      // FinishTyping completes the king's message at once, so the full localized text can be
      // compared.
      chat.FinishTyping();
      Assert.Equal(LocalizationManager.GetText("KING", "CAMPAIGN_1_5_0_UNLOCK"), chat.transform.Find("Text").GetComponent<tk2dTextMesh>().text);
      Engine.RunFrames(60);
      // While the view is open the music is held at 0.1, and full volume returns within 90 frames
      // after Ok closes it.
      Assert.Equal(0.1f, SoundManager.GetVolumeMusic());
      ViewsTests.TapOn(chat.transform.Find("OkButton").gameObject);
      Assert.Equal(1, closed);
      Assert.Null(LayerManager.Instance.TopLayer);
      Engine.RunFrames(90);
      Assert.Equal(1f, SoundManager.GetVolumeMusic());

      view = ViewLoader.Instance.LoadView(ViewsNames.ChapterUnlockView);
      // A null close action is accepted, and the main chapter (1, 0, 0) hides the aura.
      console = ServicesTests.ConsoleOf(() => LayerManager.Instance.AddLayerOnTop(view, true, new ChapterUnlockDatapack(new LevelIdentification(1, 0, 0), null)));
      Assert.Contains("SoundManager.PlaySFX: sfx-unlock", console);
      Assert.False(view.transform.Find("OuterAura").gameObject.activeSelf);
      // The back key ends the typing, then closes (and lifts the music lock).
      Engine.PressKey(KeyCode.Escape);
      Engine.RunFrames(1);
      Engine.PressKey(KeyCode.Escape);
      Engine.RunFrames(1);
      Assert.Null(LayerManager.Instance.TopLayer);
    }

    [Fact]
    public void AVideoLockedLevelIsUnlockedWithItsDiamondPriceElseTheDefaultMessageShowsAndTheViewStays()
    {
      GameRun.Start();
      var closes = new List<bool>();
      var diamonds = CurrencyManager.Instance.GetCurrency<BaseCurrencyType>("Diamonds");
      diamonds.AddValue(3 - diamonds.Value);
      GameObject view = ViewLoader.Instance.LoadView(ViewsNames.InsuficientVideosToUnlockLevelView);
      LayerManager.Instance.AddLayerOnTop(view, true, new InsuficientVideosToUnlockLevelDatapack(new LevelIdentification(0, 1, 0), closes.Add));
      Assert.Equal("10", view.transform.Find("DiamondQuantity").GetComponent<tk2dTextMesh>().text);

      // The shortfall shows the default insufficient-gems message above the view without closing
      // it, and Escape removes only the message.
      ViewsTests.TapOn(view.transform.Find("UnlockButton").gameObject);
      Assert.Equal(LocalizationManager.GetText("INTERFACE", "INSUFICIENT_GEMS_TEXT"), LayerManager.Instance.TopLayer.transform.Find("Text").GetComponent<tk2dTextMesh>().text);
      Assert.Empty(closes);
      Engine.PressKey(KeyCode.Escape);
      Engine.RunFrames(1);
      Assert.Equal(view, LayerManager.Instance.TopLayer);

      // 13 Diamonds cover the 10, so the level unlocks with 3 left and the view closes with true.
      diamonds.AddValue(10);
      ViewsTests.TapOn(view.transform.Find("UnlockButton").gameObject);
      Assert.Equal(3f, diamonds.Value);
      Assert.Equal(new[] { true }, closes);
      Assert.Null(LayerManager.Instance.TopLayer);
    }
  }
}
