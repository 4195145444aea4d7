/*
 * Checks the shop against a fresh game, with GameRun.Start called at the top of most tests. It
 * covers paying for packages in chapter currencies and in Diamonds, purchases that survive a
 * reload, and real-money purchases through the test billing service. It also covers skin
 * equipping, the store tables, consumable packages and their advertising, and a retry counter.
 * Handlers added to static events are removed at the end of each test, so they do not record
 * events raised in later tests. Prices come out of the balances: PaladinHat leaves 5 of 20 Stars,
 * so it costs 15.
 */
using UnityEngine;
using System.Collections.Generic;
using Billing;
using Xunit;
using peldador.MedievalToyWars;
using peldador.MedievalToyWars.Databases;
using peldador.MedievalToyWars.Finance;
using peldador.MedievalToyWars.Skins;
using peldador.MedievalToyWars.Store;
using peldador.NewToyWars.Finance;
using peldador.NewToyWars.Finance.Shopping;
using peldador.NewToyWars.Levels.Elements;
using peldador.NewToyWars.Levels.Identification;
using peldador.Purchasing;
using peldador.Utils;

namespace Game.Tests
{
  public class ShopTests
  {
    [Fact]
    public void APackageIsBoughtWithTheChapterCurrencyOnlyWhenItCoversThePrice()
    {
      GameRun.Start();
      // The currency is picked by chapter: (0, 2, 1) gives Stars and (2, 0, 0) gives Emeralds.
      var stars = CurrencyManager.Instance.GetCurrencyFromChapter(new LevelIdentification(0, 2, 1));
      Assert.Equal("Stars", stars.Alias);
      Assert.Equal("Emeralds", CurrencyManager.Instance.GetCurrencyFromChapter(new LevelIdentification(2, 0, 0)).Alias);
      stars.AddValue(20);

      // With 20 Stars, DwarvenHat still cannot be bought. PaladinHat cannot be bought with
      // Diamonds, but it can with Stars.
      Assert.False(ShoppingManager.CanBuy("DwarvenHat", "Stars"));
      Assert.False(ShoppingManager.CanBuy("PaladinHat", "Diamonds"));
      Assert.True(ShoppingManager.CanBuy("PaladinHat", "Stars"));
      // Buying takes the price off the balance, so 20 − 15 leaves 5 Stars.
      ShoppingManager.Buy("PaladinHat", "Stars", false, null);

      Assert.Equal(5, stars.Value);
      Assert.True(ShoppingManager.IsDurableGoodBuyed(ShoppingManager.SearchBuyableGood<DurableGood>("PaladinHat")));
      // Even with 25 Stars the hat cannot be bought again, because PaladinHat is a durable good
      // that is already owned.
      stars.AddValue(20);
      Assert.False(ShoppingManager.CanBuy("PaladinHat", "Stars"));
    }

    [Fact]
    public void CaughtDiamondsAndBoughtDurableGoodsStayAfterTheSaveIsReloaded()
    {
      GameRun.Start();
      // 110 Diamonds pay for the chapter package and the shield, and the 5 left after both buys is
      // what must survive the reload.
      CurrencyManager.Instance.GetCurrency<MonetaryCurrencyType>("Diamonds").AddValue(110);
      ShoppingManager.Buy("Campaign1_0_0", "Diamonds", false, null);
      ShoppingManager.Buy("SoldierShield", "Diamonds", false, null);

      // Restarting with true keeps the saves, so the checks below read what was persisted.
      GameRun.Start(true);
      Assert.Equal(5, CurrencyManager.Instance.GetCurrency<MonetaryCurrencyType>("Diamonds").Value);
      Assert.True(ShoppingManager.IsDurableGoodBuyed(ShoppingManager.SearchBuyableGood<DurableGood>("Campaign1_0_0")));
      // The shield is not a durable good: SearchBuyableGood<DurableGood> finds nothing for it, and
      // it stays buyable after being bought.
      Assert.True(ShoppingManager.CanBuy("SoldierShield", "Diamonds"));
      Assert.Null(ShoppingManager.SearchBuyableGood<DurableGood>("SoldierShield"));
    }

    [Fact]
    public void ARealMoneyPurchaseSucceedsOnlyWhenTheTestPaysIt()
    {
      GameRun.Start();
      var bought = new List<string>();
      int closed = 0;
      PurchaseItemHandler onBought = id => bought.Add(id);
      System.Action onClosed = () => closed++;
      PurchaseManager.PurchaseSuccessful += onBought;
      InternalPurchaseManager.OnClosePopupView += onClosed;

      Assert.Equal("$0.99", InternalPurchaseManager.GetLocalizedItemPrice("PaladinHat_Sale"));
      Assert.Equal("", InternalPurchaseManager.GetLocalizedItemPrice("NormalHat_Sale"));
      // With no payment queued, BeginPurchasing raises no success but still closes its popup once.
      InternalPurchaseManager.BeginPurchasing("PaladinHat_Sale");
      Assert.Empty(bought);
      Assert.Equal(1, closed);

      // PayNextPurchase lets the following purchase of that product through, so the retry raises
      // PurchaseSuccessful with its id and closes the popup a second time.
      BillingService.PayNextPurchase("PaladinHat_Sale");
      InternalPurchaseManager.BeginPurchasing("PaladinHat_Sale");
      Assert.Equal(new[] { "PaladinHat_Sale" }, bought);
      Assert.Equal(2, closed);

      PurchaseManager.PurchaseSuccessful -= onBought;
      InternalPurchaseManager.OnClosePopupView -= onClosed;
    }

    [Fact]
    public void OnlyAnAvailableSkinIsEquippedAndOnlyAChangeIsAnnounced()
    {
      GameRun.Start();
      var equipped = new List<string>();
      SkinCentral.OnSkinEquipHandler onEquip = alias => equipped.Add(alias);
      SkinCentral.OnSkinEquip += onEquip;
      var hat = StoreConfiguration.HATS_ITEMS["Paladin"];

      // A skin that is not available is refused, and the equipped hat stays Normal.
      Assert.False(hat.UseSkin());
      Assert.Equal("Normal", SkinCentral.GetActualHat());
      SkinCentral.SetIsHatAvailable("Paladin", true);
      Assert.True(hat.UseSkin());
      // Using the skin that is already equipped still returns true, but OnSkinEquip is raised only
      // on a change, so Paladin is recorded once.
      Assert.True(hat.UseSkin());
      Assert.Equal("Paladin", SkinCentral.GetActualHat());
      // A HatReceiver added after the change takes the sprite of the equipped hat from
      // HatsDatabase.
      var wornHat = new GameObject("hat").AddComponent<HatReceiver>();
      Assert.Equal(HatsDatabase.Instance.Entries["Paladin"].SpriteId, wornHat.GetComponent<tk2dBaseSprite>().spriteId);

      SkinCentral.SetIsCannonAvailable("Tribal", true);
      Assert.True(StoreConfiguration.CANNONS_ITEMS["Tribal"].UseSkin());
      Assert.Equal("Tribal", SkinCentral.GetActualCannon());
      // The level is loaded and run for one frame, so its Cannon exists and shows the Tribal
      // skin's sprite, bomb exit offset and turret position.
      LevelScene.Load(new LevelIdentification(0, 0, 0));
      Engine.RunFrames(1);
      var cannon = Object.FindObjectOfType<Cannon>();
      Assert.Equal(1, GameObject.Find("Cannon").GetComponent<tk2dBaseSprite>().spriteId);
      Assert.Equal(new Vector2(0.1f, 0.05f), cannon.BombExitOffset);
      Assert.Equal(new Vector2(0.02f, 0.1f), (Vector2)cannon.transform.Find("Turret").localPosition);
      Assert.True(StoreConfiguration.HATS_ITEMS["Normal"].UseSkin());
      // Three changes give three events, in order, and the repeated Paladin use added nothing.
      Assert.Equal(new[] { "Paladin", "Tribal", "Normal" }, equipped);
      SkinCentral.OnSkinEquip -= onEquip;
    }

    [Fact]
    public void StoreTablesCoverTheSkinAssetsAndEachEntryHasAPackage()
    {
      GameRun.Start();
      foreach (var alias in HatsDatabase.Instance.Entries.GetAliases())
      {
        // Every hat and cannon in the skin databases needs a store package with at least one price
        // outside Diamonds.
        Assert.NotEmpty(ShoppingManagerPrices(StoreConfiguration.HATS_ITEMS[alias].StoreAlias));
      }
      foreach (var alias in CannonsDatabase.Instance.Entries.GetAliases())
      {
        Assert.NotEmpty(ShoppingManagerPrices(StoreConfiguration.CANNONS_ITEMS[alias].StoreAlias));
      }
      // The hat table has exactly one entry per hat asset, so with the lookups above it lists no
      // extra hats.
      Assert.Equal(HatsDatabase.Instance.Entries.GetAliases().Count(), StoreConfiguration.HATS_ITEMS.Count);
      // Chapter (1, 0, 0) is sold as the main chapter item under Campaign1_0_0, while (0, 6, 0) is
      // a buyable chapter of another item type.
      var gate = StoreConfiguration.BUYABLE_CHAPTERS_ITEMS[new LevelIdentification(1, 0, 0)];
      Assert.IsType<MainBuyableChapterStoreItem>(gate);
      Assert.Equal("Campaign1_0_0", gate.StoreAlias);
      Assert.IsNotType<MainBuyableChapterStoreItem>(StoreConfiguration.BUYABLE_CHAPTERS_ITEMS[new LevelIdentification(0, 6, 0)]);
      foreach (var chapter in StoreConfiguration.BUYABLE_CHAPTERS_ITEMS.Values)
      {
        Assert.NotNull(ShoppingManager.SearchBuyableGood<DurableGood>(chapter.StoreAlias));
      }
    }

    /// <summary>
    /// The prices in a chapter currency, as the skin views show them.
    /// </summary>
    static List<Price> ShoppingManagerPrices(string alias)
    {
      var prices = new List<Price>();
      foreach (var price in ShoppingManager.GetLocalPrices(alias))
      {
        // Diamond prices are dropped, so an empty result means the package has no price other than
        // Diamonds.
        if (price.CurrencyAlias != "Diamonds") prices.Add(price);
      }
      return prices;
    }

    [Fact]
    public void EachConsumableNamesAPricedPackage()
    {
      GameRun.Start();
      // ToShopPackageAlias maps each consumable to its ShopPackages value, and for the shield the
      // two names differ.
      Assert.Equal(ShopPackages.CompleteProjectileTrajectory, Consumables.CompleteProjectileTrajectory.ToShopPackageAlias());
      Assert.Equal(ShopPackages.SoldierShield, Consumables.Shield.ToShopPackageAlias());
      foreach (Consumables consumable in System.Enum.GetValues(typeof(Consumables)))
      {
        // Every enum value must map to a package that has at least one local price.
        Assert.NotEmpty(ShoppingManager.GetLocalPrices(consumable.ToShopPackageAlias().ToString()));
      }
    }

    [Fact]
    public void ConsumablesAreAdvertisedInTurnOncePerLevel()
    {
      GameRun.Start();
      var first = new LevelIdentification(0, 1, 0);
      var second = new LevelIdentification(0, 1, 1);
      ConsumableAdvertisingManager.InitiateAdvertisingLogic();

      // Advertising at the first level uses up that level. The next level may still advertise, and
      // it gets the next consumable in turn, the shield.
      Assert.Equal(Consumables.CompleteProjectileTrajectory, ConsumableAdvertisingManager.GetConsumableToAdvertise(first, 1));
      Assert.False(ConsumableAdvertisingManager.CanMakeAdvertising(first));
      Assert.True(ConsumableAdvertisingManager.CanMakeAdvertising(second));
      Assert.Equal(Consumables.Shield, ConsumableAdvertisingManager.GetConsumableToAdvertise(second, 1));
      // Without shielded characters the shield is skipped, even when it is the only one left.
      Assert.Equal(Consumables.CompleteProjectileTrajectory, ConsumableAdvertisingManager.GetConsumableToAdvertise(first, 0));
      // Asking again for a level still returns a consumable; only CanMakeAdvertising reports the
      // once-per-level limit.
      Assert.Equal(Consumables.CompleteProjectileTrajectory, ConsumableAdvertisingManager.GetConsumableToAdvertise(second, 0));
      // After re-initialising, the second level may advertise again.
      ConsumableAdvertisingManager.InitiateAdvertisingLogic();
      Assert.True(ConsumableAdvertisingManager.CanMakeAdvertising(second));

      // The advertising counter only counts once every consumable is unlocked.
      Assert.False(ConsumableAdvertisingManager.HasAllConsumablesUnlocked());
      RetryCounters.LevelRetryCounter.AddCounter(first, "CONSUMABLE_ADVERTISING_COUNTER");
      // While a consumable is still locked, AddCounter leaves the advertising counter at 0.
      Assert.Equal(0, RetryCounters.LevelRetryCounter.GetCounter("CONSUMABLE_ADVERTISING_COUNTER"));
    }

    [Fact]
    public void TheTutorialRetryCounterIsReachedAfterThreeRetries()
    {
      var level = new LevelIdentification(0, 0, 1);
      // There is no GameRun.Start here: the counter is created directly on LevelRetryCounter.
      RetryCounters.LevelRetryCounter.CreateCounter("RETRIES_TO_SHOW_TUTORIAL_COUNTER");
      RetryCounters.LevelRetryCounter.AddCounter(level, "RETRIES_TO_SHOW_TUTORIAL_COUNTER");
      RetryCounters.LevelRetryCounter.AddCounter(level, "RETRIES_TO_SHOW_TUTORIAL_COUNTER");
      // Two retries stay below the threshold and the third reaches it. After the check with true,
      // the counter reads 0.
      Assert.False(RetryCounters.LevelRetryCounter.IsCounterReached("RETRIES_TO_SHOW_TUTORIAL_COUNTER", true));
      RetryCounters.LevelRetryCounter.AddCounter(level, "RETRIES_TO_SHOW_TUTORIAL_COUNTER");
      Assert.True(RetryCounters.LevelRetryCounter.IsCounterReached("RETRIES_TO_SHOW_TUTORIAL_COUNTER", true));
      Assert.Equal(0, RetryCounters.LevelRetryCounter.GetCounter("RETRIES_TO_SHOW_TUTORIAL_COUNTER"));
    }

    [Fact]
    public void TheWebEvaluatorAlwaysAnswersNo()
    {
      Assert.False(new WebEvaluator().Evaluate());
    }
  }
}
