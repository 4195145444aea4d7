/*
 * Checks the map scene at run time: flag taps and level loading, the tutorial hand, the queue of
 * map messages and how it holds back pending flag animations, the off-screen map indicator and the
 * end-of-campaign views. Each test resets the game with GameRun.Start and may seed level states,
 * pending animations or MapMessageCentral messages before loading the Map scene for one frame.
 * Queued messages then appear one at a time as the top layer, and the tests close them with Escape
 * presses, each followed by a frame so the layers can react.
 */
using UnityEngine;
using Xunit;
using peldador.MedievalToyWars;
using peldador.MedievalToyWars.Analytics;
using peldador.MedievalToyWars.ChapterDecoration;
using peldador.MedievalToyWars.InterfaceElements;
using peldador.MedievalToyWars.Map;
using peldador.MedievalToyWars.Messaging;
using peldador.MedievalToyWars.Store;
using peldador.MedievalToyWars.Views;
using peldador.Utils;
using peldador.NewToyWars;
using peldador.NewToyWars.Levels;
using peldador.NewToyWars.Levels.Identification;
using peldador.NewToyWars.Messaging;
using peldador.NewToyWars.Views;
using peldador.Utils.LayerSystem;

namespace Game.Tests
{
  public class MapTests
  {
    /// <summary>
    /// Runs a single frame; tests that need animations or delayed views run more frames themselves.
    /// </summary>
    static BaseMapView LoadMap()
    {
      Engine.LoadScene(Scenes.Map.ToString());
      Engine.RunFrames(1);
      return Object.FindObjectOfType<BaseMapView>();
    }

    [Fact]
    public void TheMapShowsAFlagPerLevelAndATapOnAnAvailableOneLoadsItsLevel()
    {
      GameRun.Start();
      var map = LoadMap();
      var first = map[new LevelIdentification(0, 0, 0)];
      var second = map[new LevelIdentification(0, 0, 1)];
      // A flag exists for chapter 2 as well, so flags are built for chapters that are not
      // reachable yet.
      Assert.NotNull(map[new LevelIdentification(2, 0, 0)]);
      Assert.Equal(LevelStates.Available, LevelStateManager.GetLevelState(first.Identification).LevelState);
      // The camera starts centred horizontally on the first flag, the only Available one.
      Assert.Equal(first.transform.position.x, Camera.main.transform.position.x);
      Assert.Equal("NTO-map-music-intro", SoundManager.GetCurrentSong().name);
      // Level 0-1-0 is Invisible after a fresh start, so its flag renderer is disabled.
      Assert.False(map[new LevelIdentification(0, 1, 0)].SpriteAnimator.renderer.enabled);
      Engine.RunFrames(30);
      // After 30 frames the first flag's appearance animation has reached its
      // AvailableFlagAppearance-2 sprite.
      Assert.Equal("AvailableFlagAppearance-2", first.SpriteAnimator.Sprite.CurrentSprite.name);

      LevelShortcut tapped = null;
      // The static event is subscribed for this test and removed in finally, so a failing
      // assertion cannot leave the listener attached for later tests.
      System.Action<BaseMapView, LevelShortcut> listener = (view, flag) => tapped = flag;
      BaseMapView.LevelShortcutClicked += listener;
      try
      {
        Assert.Equal("BlockedFlagAppearance-1", second.SpriteAnimator.Sprite.CurrentSprite.name);
        // The Blocked second flag ignores the tap: no event is raised and the Map scene stays
        // loaded.
        ViewsTests.TapOn(second.gameObject);
        Assert.Null(tapped);
        Assert.Equal("Map", Application.loadedLevelName);
        // Tapping the Available flag plays the flag click sound, raises LevelShortcutClicked with
        // that flag and loads Level_0_0_0.
        Assert.Contains("SoundManager.PlaySFX: sfx-flag-click", ServicesTests.ConsoleOf(() => ViewsTests.TapOn(first.gameObject)));
        Assert.Equal(first, tapped);
        Assert.Equal("Level_0_0_0", Application.loadedLevelName);
      }
      finally
      {
        BaseMapView.LevelShortcutClicked -= listener;
      }
    }

    [Fact]
    public void TheTutorialHandPointsAtTheFirstFlagUntilAFlagsLevelHasLoaded()
    {
      GameRun.Start();
      var first = LoadMap()[new LevelIdentification(0, 0, 0)];
      Engine.RunFrames(120);
      Assert.NotNull(first.GetComponentInChildren<PoolableTutorialHand>());
      // Loading the flag's level once removes the hand from later map loads, including after a
      // restart that keeps the saves.
      ViewsTests.TapOn(first.gameObject);
      LoadMap();
      Engine.RunFrames(120);
      Assert.Null(Object.FindObjectOfType<PoolableTutorialHand>());

      Engine.PlayerPrefsPath = Engine.PlayerPrefsPath;
      GameRun.Start(keepSaves: true);
      LoadMap();
      Engine.RunFrames(120);
      Assert.Null(Object.FindObjectOfType<PoolableTutorialHand>());
    }

    [Fact]
    public void QueuedMessagesPlayOneAfterAnotherThenThePendingAnimationsAndTapsWaitForTheLayers()
    {
      GameRun.Start();
      var level = new LevelIdentification(0, 0, 1);
      LevelStateManager.SetLevelState(level, LevelStates.Available);
      // Level 0-0-1 gets a pending Available animation so the test can see it held back while
      // messages are showing.
      SaveManager.SetIsPendingAnimation(level, FlagAnimationType.Available, true);
      // Two simple messages are queued; only the first shows at load, and the second follows once
      // the first closes.
      MapMessageCentral.Instance.Add(new SimpleMessage("KING", "CAMPAIGN_1_0_0_UNLOCK"));
      MapMessageCentral.Instance.Add(new SimpleMessage("KING", "CAMPAIGN_2_0_0_UNLOCK"));
      var map = LoadMap();

      GameObject chat = LayerManager.Instance.TopLayer;
      Assert.Equal("KingChatView(Clone)", chat.name);
      // A tap on a flag under the chat view does not load the level, so taps wait for the layers
      // above the map.
      ViewsTests.TapOn(map[level].gameObject);
      Assert.Equal("Map", Application.loadedLevelName);
      // It takes two Escape presses, each followed by a frame, to replace the first chat with the
      // next layer, and the flag animation is still pending at that point.
      Engine.PressKey(KeyCode.Escape);
      Engine.RunFrames(1);
      Engine.PressKey(KeyCode.Escape);
      Engine.RunFrames(1);
      Assert.NotEqual(chat, LayerManager.Instance.TopLayer);
      Assert.NotNull(LayerManager.Instance.TopLayer);
      Assert.True(SaveManager.IsPendingAnimation(level, FlagAnimationType.Available));

      Engine.PressKey(KeyCode.Escape);
      Engine.RunFrames(1);
      Engine.PressKey(KeyCode.Escape);
      Engine.RunFrames(1);
      Assert.NotNull(LayerManager.Instance.TopLayer.GetComponent<GuiMapView>());
      // Thirty frames after the last layer closes the flag plays its available clip and the
      // pending mark is cleared.
      Engine.RunFrames(30);
      Assert.Equal("AvailableFlagAppearance", map[level].SpriteAnimator.CurrentClip.name);
      Assert.False(SaveManager.IsPendingAnimation(level, FlagAnimationType.Available));
    }

    [Fact]
    public void AQueuedChapterAdvertisementHoldsTheAnimationsUntilItsCloseControlAndFallsBackToTheAdvertisingText()
    {
      GameRun.Start();
      var level = new LevelIdentification(0, 0, 1);
      LevelStateManager.SetLevelState(level, LevelStates.Available);
      SaveManager.SetIsPendingAnimation(level, FlagAnimationType.Available, true);
      // The advertisement is for chapter 1's gate 1-5-0 and asks for the gate unlock hint text
      // type.
      MapMessageCentral.Instance.Add(new AdvertiseChapterMessage(new LevelIdentification(1, 5, 0), CampaignAdvertisingTextType.GateUnlockHint));
      var map = LoadMap();

      var advertising = LayerManager.Instance.TopLayer.GetComponent<ChapterAdvertisingView>();
      Assert.NotNull(advertising);
      Assert.Equal(ChapterDataRetriever.GetTitle(new LevelIdentification(1, 5, 0)), advertising.GetComponentInChildren<BaseChapterCard>().GetComponentInChildren<tk2dTextMesh>().text);
      // FinishTyping completes the king's typed text at once; the text shown is the chapter's
      // advertising text even though the gate unlock hint was requested.
      advertising.KingChat.FinishTyping();
      Assert.Equal(LocalizationManager.GetText("KING", "CAMPAIGN_1_5_0_ADVERTISING"), advertising.KingChat.GetComponentInChildren<tk2dTextMesh>().text);
      // The flag animation stays pending while the advertisement is up, even after 30 frames.
      Engine.RunFrames(30);
      Assert.True(SaveManager.IsPendingAnimation(level, FlagAnimationType.Available));

      // The close button on the chapter card under AdvertisingAnchor dismisses the view and lets
      // the held animation play.
      ViewsTests.TapOn(advertising.transform.Find("AdvertisingAnchor").GetComponentInChildren<BaseChapterCard>().transform.Find("CloseButton").gameObject);
      Assert.NotNull(LayerManager.Instance.TopLayer.GetComponent<GuiMapView>());
      Engine.RunFrames(30);
      Assert.Equal("AvailableFlagAppearance", map[level].SpriteAnimator.CurrentClip.name);
      Assert.False(SaveManager.IsPendingAnimation(level, FlagAnimationType.Available));
    }

    [Fact]
    public void TheBroadcasterReviewAndInterstitialMessagesPlayInTurnAnInterstitialBeforeItsCooldownIsSkipped()
    {
      GameRun.Start();
      // Four messages are queued: the broadcaster leaves a FinishedCampaignListener in the scene,
      // the review shows a popup, and after one Escape the king chat is next, so the interstitial
      // queued third is skipped.
      MapMessageCentral.Instance.Add(new FinishLevelEventBroadcasterMessage(new LevelIdentification(0, 6, 0)));
      MapMessageCentral.Instance.Add(new ShowReviewMessage(new LevelIdentification(0, 6, 0), true));
      MapMessageCentral.Instance.Add(new ShowInterstitialMessage());
      MapMessageCentral.Instance.Add(new SimpleMessage("KING", "CAMPAIGN_1_0_0_UNLOCK"));
      LoadMap();

      Assert.NotNull(Object.FindObjectOfType<FinishedCampaignListener>());
      GameObject review = LayerManager.Instance.TopLayer;
      Assert.Equal("PopupView(Clone)", review.name);
      Engine.PressKey(KeyCode.Escape);
      Engine.RunFrames(1);
      Assert.Equal("KingChatView(Clone)", LayerManager.Instance.TopLayer.name);
    }

    [Fact]
    public void AMapIndicatorStaysAtTheViewsEdgeTowardsAnOffScreenFlagAndHidesWhenItIsInView()
    {
      GameRun.Start();
      var map = LoadMap();
      var far = map[new LevelIdentification(0, 5, 0)];
      // The indicator tracks the renderer of flag 0-5-0, which lies off screen to the right of the
      // start view.
      var indicator = MapIndicatorManager.CreateMapIndicator();
      indicator.BeginTrack(far.SpriteAnimator.renderer, MapIndicatorType.Swords);
      var icon = indicator.GetComponentInChildren<tk2dBaseSprite>(true);
      Assert.True(icon.gameObject.activeSelf);
      // Off screen, the icon sits half a unit inside the right edge: camera x plus orthographic
      // size times aspect minus 0.5, compared to three decimals; with size 5, aspect 1.5 and
      // camera x 0 the expected x is 7.5 - 0.5 = 7.
      Assert.Equal(Camera.main.transform.position.x + Camera.main.orthographicSize * Camera.main.aspect - 0.5f, indicator.transform.position.x, 3);
      // Once the camera is focused on the flag, one frame is enough for the icon to hide.
      map.Focus(far.transform.position);
      Engine.RunFrames(1);
      Assert.False(icon.gameObject.activeSelf);
    }

    [Fact]
    public void TheCongratulationsOfAFinishedCampaignShowTheChapterCompletedViewAndTheNextMessageWaitsForIt()
    {
      GameRun.Start();
      // Congratulating 2-6-0 shows the chapter completed view, and the simple message queued after
      // it appears only once Escape closes that view.
      MapMessageCentral.Instance.Add(new CongratulateEndGameMessage(new LevelIdentification(2, 6, 0)));
      MapMessageCentral.Instance.Add(new SimpleMessage("KING", "CAMPAIGN_1_0_0_UNLOCK"));
      LoadMap();
      Assert.NotNull(LayerManager.Instance.TopLayer.GetComponent<ChapterCompletedView>());
      Engine.PressKey(KeyCode.Escape);
      Engine.RunFrames(1);
      Assert.Equal("KingChatView(Clone)", LayerManager.Instance.TopLayer.name);
    }
  }
}
