/*
 * Drives the map scene through the test engine and checks what its flags, gates, popups and GUI
 * buttons do when tapped. Each test first resets the game with GameRun.Start. LoadMap then loads
 * the Map scene, runs frames and returns the map view, which is indexed by level or map element
 * identification to reach a flag or element. Taps go through ViewsTests.TapOn, and results are
 * read from LayerManager's top layer, so each assertion about a view depends on that view being
 * topmost at that moment.
 */
using UnityEngine;
using Xunit;
using Billing;
using peldador.MedievalToyWars;
using peldador.MedievalToyWars.Analytics;
using peldador.MedievalToyWars.Levels;
using peldador.MedievalToyWars.Map;
using peldador.MedievalToyWars.Views;
using peldador.NewToyWars;
using peldador.NewToyWars.Finance;
using peldador.NewToyWars.Levels;
using peldador.NewToyWars.Levels.Identification;
using peldador.NewToyWars.Map;
using peldador.NewToyWars.Views;
using peldador.Utils;
using peldador.Utils.LayerSystem;

namespace Game.Tests
{
  public class MapScreenTests
  {
    /// <summary>
    /// One frame is enough for the view to exist; tests that check flag appearance, markers or
    /// listeners pass 120 so the map's frame-driven setup and animations have time to run first.
    /// </summary>
    static BaseMapView LoadMap(int frames = 1)
    {
      Engine.LoadScene(Scenes.Map.ToString());
      Engine.RunFrames(frames);
      // Unity returns null here when the loaded scene has no BaseMapView, and callers index the
      // result without checking.
      return Object.FindObjectOfType<BaseMapView>();
    }

    static void AddDiamonds(int amount)
    {
      // Credits the Diamonds currency directly, so a later unlock or diamonds button finds funds
      // without going through a purchase.
      CurrencyManager.Instance.GetCurrency<MonetaryCurrencyType>("Diamonds").AddValue(amount);
    }

    static void TapOnTopLayer(string child)
    {
      // Only the topmost layer is searched, so a button on a view covered by another layer cannot
      // be tapped this way.
      ViewsTests.TapOn(LayerManager.Instance.TopLayer.transform.FindChild(child, true).gameObject);
    }

    [Fact]
    public void FlagsShowTheirNumbersAndTheAvailableOneGetsItsMarkers()
    {
      GameRun.Start();
      var map = LoadMap(120);
      // Levels 0 to 2 of chapter 0, group 0 must show labels 1 to 3: the indicator text is the
      // zero-based level index plus one.
      for (int level = 0; level < 3; level++)
      {
        var indicator = map[new LevelIdentification(0, 0, level)].transform.Find("LevelNumberIndicator");
        Assert.True(indicator.gameObject.activeSelf);
        Assert.Equal((level + 1).ToString(), indicator.GetComponent<tk2dTextMesh>().text);
      }
      // The first level of group 1 keeps its indicator hidden, since a fresh start leaves that
      // level Invisible.
      Assert.False(map[new LevelIdentification(0, 1, 0)].transform.Find("LevelNumberIndicator").gameObject.activeSelf);
      // The next-level marker sits under the first flag, the only Available level after a fresh
      // start.
      Assert.NotNull(map[new LevelIdentification(0, 0, 0)].GetComponentInChildren<peldador.MedievalToyWars.InterfaceElements.NextLevelIndicator>());
      Assert.NotNull(Object.FindObjectOfType<MapIndicator>());
    }

    [Fact]
    public void AVideoLockedFlagOpensItsUnlockViewAndLoadsTheLevelOnlyOnceUnlocked()
    {
      GameRun.Start();
      var level = new LevelIdentification(0, 1, 2);
      // Level 0-1-2 is in a video-locked group, so making it Available still leaves it video
      // locked, and a tap must open the unlock view instead of loading.
      LevelStateManager.SetLevelState(level, LevelStates.Available);
      var map = LoadMap(120);

      ViewsTests.TapOn(map[level].gameObject);
      Assert.NotNull(LayerManager.Instance.TopLayer.GetComponent<InsuficientVideosToUnlockLevelView>());
      // Closing returns to the map GUI, and the level must stay locked with the Map scene still
      // loaded.
      TapOnTopLayer("CloseButton");
      Assert.NotNull(LayerManager.Instance.TopLayer.GetComponent<GuiMapView>());
      Assert.True(LevelStateManagerExtensions.IsLevelVideoLocked(level));
      Assert.Equal("Map", Application.loadedLevelName);

      ViewsTests.TapOn(map[level].gameObject);
      // Ten diamonds are added before the unlock button is tapped; afterwards the lock is cleared
      // and the scene named Level_0_1_2 loads.
      AddDiamonds(10);
      TapOnTopLayer("UnlockButton");
      Assert.False(LevelStateManagerExtensions.IsLevelVideoLocked(level));
      Assert.Equal("Level_0_1_2", Application.loadedLevelName);
    }

    [Fact]
    public void AGateOffersItsChapterAndDiamondsFreeItAndShowTheChapterUnlock()
    {
      GameRun.Start();
      var gate = new LevelIdentification(0, 6, 0);
      // Group 6 of chapter 0 acts as a gate: it stays Blocked until its group constraint is freed.
      LevelStateManager.SetLevelState(gate, LevelStates.Blocked);
      var map = LoadMap(120);

      ViewsTests.TapOn(map[gate].gameObject);
      var advertising = LayerManager.Instance.TopLayer.GetComponent<ChapterAdvertisingView>();
      Assert.NotNull(advertising);
      // The real-money button reaches billing, which prints that the Campaign0_6_0 purchase was
      // not paid, so nothing is unlocked.
      Assert.Contains("Billing: purchase of Campaign0_6_0 not paid", ServicesTests.ConsoleOf(() => TapOnTopLayer("RealMoneyButton")));
      // With no diamonds added yet, the diamonds button shows a popup and the constraint stays in
      // place.
      TapOnTopLayer("DiamondsButton");
      Assert.NotNull(LayerManager.Instance.TopLayer.GetComponent<PopupView>());
      Assert.False(SaveManager.IsGroupConstraintFree(gate));

      // Button0 dismisses the popup and leaves the advertising view on top again.
      TapOnTopLayer("Button0");
      Assert.Equal(advertising.gameObject, LayerManager.Instance.TopLayer);
      // After 100 diamonds the same button frees the constraint, makes the gate Available, reveals
      // Path_0_6_0 and opens the chapter unlock view.
      AddDiamonds(100);
      TapOnTopLayer("DiamondsButton");
      Assert.NotNull(LayerManager.Instance.TopLayer.GetComponent<ChapterUnlockView>());
      Assert.True(SaveManager.IsGroupConstraintFree(gate));
      Assert.Equal(LevelStates.Available, LevelStateManager.GetLevelState(gate).LevelState);
      Assert.True(SaveManager.IsMapElementVisible(new MapElementIdentification("Path_0_6_0")));

      TapOnTopLayer("CloseButton");
      // Thirty frames after closing give the gate flag time to switch to its available appearance
      // clip.
      Engine.RunFrames(30);
      Assert.Equal("AvailableFlagAppearance", map[gate].SpriteAnimator.CurrentClip.name);
    }

    [Fact]
    public void TheChapterAdvertAfterALevelsWinSellsTheChapterAsTheGateDoes()
    {
      GameRun.Start();
      var gate = new LevelIdentification(0, 6, 0);
      // Winning 0-5-1, the level before the gate, queues a chapter advertisement that appears once
      // the map loads.
      LevelScene.Load(new LevelIdentification(0, 5, 1)).Endgame(true, NumberOfStars.Three);
      LoadMap(30);
      Assert.NotNull(LayerManager.Instance.TopLayer.GetComponent<ChapterAdvertisingView>());
      Assert.Contains("Billing: purchase of Campaign0_6_0 not paid", ServicesTests.ConsoleOf(() => TapOnTopLayer("RealMoneyButton")));
      TapOnTopLayer("DiamondsButton");
      Assert.NotNull(LayerManager.Instance.TopLayer.GetComponent<PopupView>());
      TapOnTopLayer("Button0");
      AddDiamonds(100);
      TapOnTopLayer("DiamondsButton");
      Assert.NotNull(LayerManager.Instance.TopLayer.GetComponent<ChapterUnlockView>());
      Assert.True(SaveManager.IsGroupConstraintFree(gate));
      TapOnTopLayer("CloseButton");
    }

    [Fact]
    public void TheMapCreatesAnUnveiledGateListenerOnlyWhenItFirstShowsAGate()
    {
      GameRun.Start();
      LoadMap(120);
      // Two listeners exist after the first load, and loading the map again must not add more.
      Assert.Equal(2, Object.FindObjectsOfType<UnveiledGateListener>().Length);
      LoadMap(120);
      Assert.Equal(2, Object.FindObjectsOfType<UnveiledGateListener>().Length);
    }

    [Fact]
    public void MapElementsShowTheirSavedStateAndPlayTheirPendingAnimations()
    {
      GameRun.Start();
      var map = LoadMap();
      // One frame after load the castle is still hidden; after 120 frames it is shown playing
      // Unlock, and neither of its pending animations remains saved.
      var castle = map[new MapElementIdentification("Castle")];
      Assert.False(castle.gameObject.activeSelf);
      Assert.False(map[new MapElementIdentification("Bridge")].gameObject.activeSelf);
      Engine.RunFrames(120);
      Assert.True(castle.gameObject.activeSelf);
      Assert.Equal("Unlock", castle.GetComponent<tk2dSpriteAnimator>().CurrentClip.name);
      Assert.False(SaveManager.IsPendingAnimation(castle.Identification, MapUnlocker.MAP_ELEMENT_SHOW_ANIMATION));
      Assert.False(SaveManager.IsPendingAnimation(castle.Identification, MapUnlocker.MAP_ELEMENT_UNLOCK_ANIMATION));
    }

    [Fact]
    public void EachChapterStartsPastTheLastFlagOfTheOneBefore()
    {
      GameRun.Start();
      var map = LoadMap();
      // Chapters run left to right: each chapter's first flag lies at a greater x than the last
      // flag of the one before (0-6-1 for chapter 0, 1-5-1 for chapter 1).
      Assert.True(map[new LevelIdentification(1, 0, 0)].transform.position.x > map[new LevelIdentification(0, 6, 1)].transform.position.x);
      Assert.True(map[new LevelIdentification(2, 0, 0)].transform.position.x > map[new LevelIdentification(1, 5, 1)].transform.position.x);
    }

    [Fact]
    public void TheGuiOpensTheStoreAndTheSettingsWhoseMuteIsSavedAndWhoseCreditsOpen()
    {
      GameRun.Start();
      LoadMap();
      // ConsoleOf captures the console during the tap, which includes the button-down and
      // button-up sound names.
      string sounds = ServicesTests.ConsoleOf(() => TapOnTopLayer("StoreButton"));
      Assert.Contains("sfx-btn-down", sounds);
      Assert.Contains("sfx-btn-up", sounds);
      Assert.NotNull(LayerManager.Instance.TopLayer.GetComponent<StoreView>());
      // Removing the store layer directly puts the GUI map view back on top so its settings button
      // can be reached.
      LayerManager.Instance.RemoveLayer(LayerManager.Instance.TopLayer);

      TapOnTopLayer("SettingsButton");
      Assert.NotNull(LayerManager.Instance.TopLayer.GetComponent<SettingsView>());
      TapOnTopLayer("MuteButton");
      Assert.True(SoundManager.IsMuted());
      TapOnTopLayer("CreditsButton");
      Assert.NotNull(LayerManager.Instance.TopLayer.GetComponent<CreditsView>());

      // Restarting with keepSaves keeps the saved data, so the mute chosen before must still apply
      // two frames later.
      GameRun.Start(keepSaves: true);
      Engine.RunFrames(2);
      Assert.True(SoundManager.IsMuted());
    }

    [Fact]
    public void TheReviewButtonShowsWhileAskedForAndOpensTheReviewDialog()
    {
      GameRun.Start();
      LoadMap();
      Assert.False(LayerManager.Instance.TopLayer.transform.Find("ReviewButton").gameObject.activeSelf);
      // The button state is read when the map loads, so the map is loaded again after setting the
      // flag.
      SaveManagerAdditions.SetNeedsToShowReviewButton(true);
      LoadMap();
      TapOnTopLayer("ReviewButton");
      Assert.NotNull(LayerManager.Instance.TopLayer.GetComponent<PopupView>());
      TapOnTopLayer("CloseButton");
      // The button is still shown after the review dialog is closed.
      Assert.True(LayerManager.Instance.TopLayer.transform.Find("ReviewButton").gameObject.activeSelf);
    }
  }
}
