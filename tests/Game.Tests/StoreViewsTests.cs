using UnityEngine;
using Xunit;
using peldador.MedievalToyWars;
using peldador.MedievalToyWars.Store;
using peldador.MedievalToyWars.Views;
using peldador.NewToyWars.Views;
using peldador.Utils.LayerSystem;

namespace Game.Tests
{
  /// <summary>
  /// Tests of the views in SkinUnlockView.cs (the skin unlock and the splash).
  /// </summary>
  public class StoreViewsTests
  {
    [Fact]
    public void TheStartLoadsTheSplashWhichShowsBothSplashesAndThenLoadsTheMap()
    {
      GameRun.Start();
      Assert.Equal(Scenes.Splash.ToString(), Application.loadedLevelName);
      // The host's Splash builder, which GameRun leaves out so that other tests stay on a quiet scene.
      Engine.RegisterScene(Scenes.Splash.ToString(), () => Object.Instantiate(Resources.Load<GameObject>("Prefabs/Scenes/Splash")));
      Engine.LoadScene(Scenes.Splash.ToString());
      Engine.RunFrames(1);
      var splash = Object.FindObjectOfType<SplashView>().GetComponentInChildren<tk2dBaseSprite>();
      Assert.Equal("publisher-splash", splash.CurrentSprite.name);
      Engine.RunFrames((int)(1.6f / Engine.FrameTime));
      Assert.Equal("game-splash", splash.CurrentSprite.name);
      Assert.Equal(Scenes.Splash.ToString(), Application.loadedLevelName);
      for (int frame = 0; frame < 200 && Application.loadedLevelName != Scenes.Map.ToString(); frame++)
      {
        Engine.RunFrames(1);
      }
      Assert.Equal(Scenes.Map.ToString(), Application.loadedLevelName);
      Engine.RunFrames(1);
      Assert.NotNull(Object.FindObjectOfType<BaseMapView>());
    }

    [Fact]
    public void TheSkinUnlockCardShowsTheNonGemPriceAndItsStoreControlOpensTheStoreOnTheSkinsTab()
    {
      GameRun.Start();
      GameObject view = ViewLoader.Instance.LoadView(ViewsNames.SkinUnlockView);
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
      ViewsTests.TapOn(view.GetComponentInChildren<CannonCard>().transform.Find("StoreButton").gameObject);
      Assert.True(wentToTheStore);
      Assert.Equal(opened.gameObject, LayerManager.Instance.TopLayer);
      Assert.Equal(StoreTabs.Cannons, opened.Tab);
    }
  }
}
