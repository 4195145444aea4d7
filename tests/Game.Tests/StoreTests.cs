using UnityEngine;
using Xunit;
using peldador.MedievalToyWars;
using peldador.MedievalToyWars.Skins;
using peldador.MedievalToyWars.Store;
using peldador.MedievalToyWars.Views;
using peldador.NewToyWars.Finance;
using peldador.Utils.LayerSystem;

namespace Game.Tests
{
  public class StoreTests
  {
    [Fact]
    public void ASkinIsNamedFromItsOwnSheet()
    {
      GameRun.Start();
      Assert.Equal("Tree hat", StoreConfiguration.HATS_ITEMS["Tree"].Name);
      Assert.Equal("Tree cannon", StoreConfiguration.CANNONS_ITEMS["Tree"].Name);
    }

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
      StoreView.BeginShowing(new StoreDatapack(StoreTabs.Hats, OpenStoreIntent.FromInsuficientCoinsButton, () => closed++), view => store = view);
      Assert.Equal(store.gameObject, LayerManager.Instance.TopLayer);
      var paladin = Hat(store, "Paladin");
      var dwarven = Hat(store, "Dwarven");
      Assert.Equal(SkinCardMode.Equipped, Hat(store, "Normal").Mode);
      Assert.Equal("15", paladin.transform.Find("Price").GetComponent<tk2dTextMesh>().text);

      var stars = CurrencyManager.Instance.GetCurrency<BaseCurrencyType>("Stars");
      stars.AddValue(20);
      ViewsTests.TapOn(dwarven.transform.Find("BuyButton").gameObject);
      Assert.Equal(SkinCardMode.Selling, dwarven.Mode);
      ViewsTests.TapOn(paladin.transform.Find("BuyButton").gameObject);
      Assert.Equal(5, stars.Value);
      Assert.Equal("Paladin", SkinCentral.GetActualHat());
      Assert.Equal(SkinCardMode.Equipped, paladin.Mode);
      Assert.NotEqual(SkinCardMode.Equipped, Hat(store, "Normal").Mode);

      ViewsTests.TapOn(store.transform.Find("CannonsTab").gameObject);
      Assert.Null(Hat(store, "Paladin"));
      Assert.Equal(StoreConfiguration.CANNONS_ITEMS.Count, store.GetComponentsInChildren<CannonCard>().Length);
      Engine.PressKey(KeyCode.Escape);
      Engine.RunFrames(1);
      Assert.Equal(1, closed);
      Assert.Null(LayerManager.Instance.TopLayer);
    }
  }
}
