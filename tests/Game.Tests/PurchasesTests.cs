/*
 * Covers the store and the rewards around it: skins bought automatically by winning, gem packs
 * through billing, sale offers on the map, paging through store tabs and video rewards for free
 * gems. OpenStore shows a store on a chosen tab and returns it through the BeginShowing callback,
 * Win plays a level scene to a three-star victory, and Diamonds and TopText read the gem balance
 * and the top layer's text. Billing credits a purchase only after the test marks it with
 * PayNextPurchase, and the video tests skip videos on purpose to use up the ones that can be
 * shown.
 */
using System.Collections.Generic;
using Billing;
using UnityEngine;
using Xunit;
using peldador.Analytics;
using peldador.MedievalToyWars;
using peldador.MedievalToyWars.Skins;
using peldador.MedievalToyWars.Store;
using peldador.MedievalToyWars.Views;
using peldador.NewToyWars;
using peldador.NewToyWars.Finance;
using peldador.NewToyWars.Levels.Identification;
using peldador.Utils;
using peldador.Utils.LayerSystem;

namespace Game.Tests
{
  public class PurchasesTests
  {
    /// <summary>
    /// The first five levels in play order, won one after another by the auto-buy test.
    /// </summary>
    static readonly LevelIdentification[] FIRST_LEVELS = { new LevelIdentification(0, 0, 0), new LevelIdentification(0, 0, 1), new LevelIdentification(0, 0, 2), new LevelIdentification(0, 1, 0), new LevelIdentification(0, 1, 1) };

    static float Diamonds()
    {
      // The balance is a float, so gem amounts are compared as floats.
      return CurrencyManager.Instance.GetCurrency<BaseCurrencyType>("Diamonds").Value;
    }

    static string TopText()
    {
      return LayerManager.Instance.TopLayer.transform.Find("Text").GetComponent<tk2dTextMesh>().text;
    }

    static StoreView OpenStore(StoreTabs tab)
    {
      StoreView store = null;
      // The store comes back through the callback; if BeginShowing does not call it before
      // returning, this returns null.
      StoreView.BeginShowing(new StoreDatapack(tab, OpenStoreIntent.FromInsuficientCoinsButton, null), view => store = view);
      return store;
    }

    /// <summary>
    /// Wins the level in its scene with three stars, once its view has started.
    /// </summary>
    static void Win(LevelIdentification level)
    {
      var controller = LevelScene.Load(level);
      Engine.RunFrames(1);
      controller.Endgame(true, NumberOfStars.Three);
    }

    [Fact]
    public void FiveWinsAutoBuyThePaladinHatWhoseUnlockViewOpensAndWhichTheStoreEquips()
    {
      GameRun.Start();
      // The first four wins show no skin unlock; the fifth buys the Paladin hat automatically,
      // puts its unlock view on top with the value 15 and leaves the Tribal cannon locked.
      for (int i = 0; i < 4; i++)
      {
        Win(FIRST_LEVELS[i]);
        Assert.Null(Object.FindObjectOfType<SkinUnlockView>());
      }
      Win(FIRST_LEVELS[4]);
      var unlock = Object.FindObjectOfType<SkinUnlockView>();
      Assert.Equal(unlock.gameObject, LayerManager.Instance.TopLayer);
      Assert.Equal("Paladin", unlock.GetComponentInChildren<HatCard>().StoreItem.Alias);
      Assert.Equal("15", unlock.transform.Find("Value/Amount").GetComponent<tk2dTextMesh>().text);
      Assert.True(SkinCentral.IsHatAvailable("Paladin"));
      Assert.False(SkinCentral.IsCannonAvailable("Tribal"));

      // The unlock card's store button opens the store; the Paladin card is found by alias among
      // all hat cards, falling back to the first one, and must be Unlocked so that equipping it
      // sets the current hat.
      ViewsTests.TapOn(unlock.GetComponentInChildren<HatCard>().transform.Find("StoreButton").gameObject);
      var paladin = LayerManager.Instance.TopLayer.GetComponentInChildren<HatCard>();
      foreach (var card in LayerManager.Instance.TopLayer.GetComponentsInChildren<HatCard>())
      {
        if (card.StoreItem.Alias == "Paladin") paladin = card;
      }
      Assert.Equal(SkinCardMode.Unlocked, paladin.Mode);
      ViewsTests.TapOn(paladin.transform.Find("EquipButton").gameObject);
      Assert.Equal("Paladin", SkinCentral.GetActualHat());
    }

    [Fact]
    public void TheGemsTabShowsThePricedPacksWhoseBuyCreditsGemsOnlyWhenTheTestPays()
    {
      GameRun.Start();
      var store = OpenStore(StoreTabs.Gems);
      var cards = store.GetComponentsInChildren<CoinCard>();
      // The gems tab shows four cards, the first being the $0.99 pile of gems.
      Assert.Equal(4, cards.Length);
      Assert.Equal("Pile of gems", cards[0].transform.Find("Name").GetComponent<tk2dTextMesh>().text);
      Assert.Equal("$0.99", cards[0].transform.Find("Price").GetComponent<tk2dTextMesh>().text);
      float before = Diamonds();
      // Without PayNextPurchase the buy leaves the balance unchanged; after PileOfGems is marked
      // as paid, the same tap adds 50 gems.
      ViewsTests.TapOn(cards[0].transform.Find("BuyButton").gameObject);
      Assert.Equal(before, Diamonds());
      BillingService.PayNextPurchase("PileOfGems");
      ViewsTests.TapOn(cards[0].transform.Find("BuyButton").gameObject);
      Assert.Equal(before + 50, Diamonds());
    }

    [Fact]
    public void TheMapOffersASkinSaleFirstThenLastTimeAndNeverAfterTheLastClose()
    {
      GameRun.Start();
      Win(FIRST_LEVELS[0]);
      var texts = new List<string>();
      for (int visit = 0; visit < 3; visit++)
      {
        // Each visit loads the map and waits 200 frames for the sale view to reach the top, then
        // closes it back to the map GUI.
        Engine.LoadScene(Scenes.Map.ToString());
        Engine.RunFrames(200);
        var sale = LayerManager.Instance.TopLayer;
        Assert.NotNull(sale.GetComponent<SaleView>());
        texts.Add(sale.transform.Find("SaleText").GetComponent<tk2dTextMesh>().text + " " + sale.transform.Find("SkinTitle").GetComponent<tk2dTextMesh>().text);
        ViewsTests.TapOn(sale.transform.Find("CloseButton").gameObject);
        Assert.NotNull(LayerManager.Instance.TopLayer.GetComponent<GuiMapView>());
      }
      // The Paladin hat is offered on sale, then as last chance, and the third visit offers the
      // Dwarven hat instead; the Paladin offer count stays at 2.
      Assert.Equal(new[] { "SALE! PALADIN HAT HELM", "LAST CHANCE! PALADIN HAT HELM", "SALE! DWARVEN HAT HELM" }, texts);
      Assert.Equal(2, SaveManagerAdditions.GetTimesSaleOffered("PaladinHat"));
    }

    [Fact]
    public void TheStorePagesThroughEveryCardOfATab()
    {
      GameRun.Start();
      var store = OpenStore(StoreTabs.Hats);
      var next = store.transform.Find("NextButton").gameObject;
      var previous = store.transform.Find("PreviousButton").gameObject;
      Assert.False(previous.activeSelf);
      var seen = new HashSet<string>();
      // Four pages are walked; a card counts as seen when its x lies within orthographic size
      // times aspect of the store's x, that is within half the view width. Next shows on pages 0
      // to 2 and hides on page 3.
      for (int page = 0; page < 4; page++)
      {
        foreach (var card in store.GetComponentsInChildren<HatCard>())
        {
          if (Mathf.Abs(card.transform.position.x - store.transform.position.x) < store.camera.orthographicSize * store.camera.aspect) seen.Add(card.StoreItem.Alias);
        }
        Assert.Equal(page < 3, next.activeSelf);
        if (page < 3) ViewsTests.TapOn(next);
      }
      // After the last page every hat in the configuration has been seen at least once.
      Assert.Equal(StoreConfiguration.HATS_ITEMS.Count, seen.Count);
      ViewsTests.TapOn(previous);
      Assert.True(next.activeSelf);
    }

    [Fact]
    public void OnceAllowedTheGemsTabOffersFreeGemsForAStoreVideoAndLogsIt()
    {
      GameRun.Start();
      var log = new List<string>();
      // The recording plugin adds each analytics event to the log as plugin name, event name and
      // parameters, which the later assertions compare against.
      AnalyticsManager.Initialize(new ServicesTests.RecordingPlugin("test", log));
      // Allowing video rewards makes the first gems card the free gems card.
      SaveManagerAdditions.SetCanShowVideoReward(true);
      var store = OpenStore(StoreTabs.Gems);
      var free = store.GetComponentsInChildren<CoinCard>()[0];
      Assert.Equal("Free gems", free.transform.Find("Name").GetComponent<tk2dTextMesh>().text);
      Assert.Equal("Watch video reward", free.transform.Find("Price").GetComponent<tk2dTextMesh>().text);
      float before = Diamonds();
      ViewsTests.TapOn(free.transform.Find("BuyButton").gameObject);
      // Five frames let the video finish; both analytics events are then logged and 5 gems are
      // credited.
      Engine.RunFrames(5);
      Assert.Equal(new[] { "test:Video_WatchedOnStore HadVideoToWatch=True", "test:WatchedVideo Origin=Store" }, log);
      Assert.Equal(before + 5, Diamonds());

      // Once the video slots are used up, the tap is logged and shows the no-video text.
      for (int i = 0; i < 2; i++)
      {
        // Two more skipped videos use up what can still be shown, so the next tap has no video to
        // play.
        AdsManager.TryShowVideo(VideoScenario.Skip, (result, provider) => { });
        Engine.RunFrames(5);
      }
      ViewsTests.TapOn(free.transform.Find("BuyButton").gameObject);
      Assert.Equal("test:Video_WatchedOnStore HadVideoToWatch=False", log[log.Count - 1]);
      // With no video left, the tap logs HadVideoToWatch=False and the top layer shows the
      // no-video text.
      Assert.Equal(LocalizationManager.GetText("INTERFACE", "NO_VIDEO_AVAILABLE_TEXT"), TopText());
    }

    [Fact]
    public void WithNoVideoTheRewardIntentsYesShowsTheNoVideoTextAndClosesCanceled()
    {
      GameRun.Start();
      // Three skipped videos leave no video to show for the reward intent.
      for (int i = 0; i < 3; i++)
      {
        AdsManager.TryShowVideo(VideoScenario.Skip, (result, provider) => { });
        Engine.RunFrames(5);
      }
      var closes = new List<bool>();
      // Shows the can't-pay intent with the insufficient gems text; each close result is added to
      // closes.
      VideoRewardIntent.Create().ShowWhenCantPay(null, "INSUFICIENT_GEMS_WITH_VIDEO_TEXT", "INTERFACE", "UnlockVideoLock", closes.Add, null);
      // Button1 takes the video offer; with no video the close callback gets true exactly once and
      // the no-video text is shown on top.
      ViewsTests.TapOn(LayerManager.Instance.TopLayer.transform.Find("Button1").gameObject);
      Assert.Equal(new[] { true }, closes);
      Assert.Equal(LocalizationManager.GetText("INTERFACE", "NO_VIDEO_AVAILABLE_TEXT"), TopText());
    }
  }
}
