/*
 * Covers what follows a level's end: the level-ended view with its stars and sounds, retry
 * counters, where the play button leads, consumable offers after repeated losses, drags that land
 * on views or buttons, an explosion's sound and a map flag tap. Lose forces a loss through the
 * controller. CloseTutorial dismisses the view a level opens with. Top reads the layer in front,
 * whose object name the asserts compare. Counters, unlock flags and the advertising rotation live
 * in saves or static fields, so the last advertising test clears the rotation by reflection.
 */
using UnityEngine;
using Xunit;
using peldador.MedievalToyWars;
using peldador.MedievalToyWars.Effects;
using peldador.MedievalToyWars.Views;
using peldador.NewToyWars;
using peldador.NewToyWars.Levels.Elements;
using peldador.NewToyWars.Levels.Identification;
using peldador.NewToyWars.Map;
using peldador.Utils.LayerSystem;
using peldador.Utils.Pause;

namespace Game.Tests
{
  /// <summary>
  /// A level's end and what follows it: the level-ended view, retries, consumable offers.
  /// </summary>
  public class LevelEndTests
  {
    /// <summary>
    /// This key counts retries toward a consumable offer. It is kept apart from
    /// RETRIES_TO_SHOW_TUTORIAL_COUNTER, which the other retry tests read.
    /// </summary>
    const string CONSUMABLE_COUNTER = "CONSUMABLE_ADVERTISING_COUNTER";

    static GameObject Top
    {
      // Views are added as layers on top, so names such as "LevelEndedView(Clone)" or "Level" tell
      // which screen is in front.
      get { return LayerManager.Instance.TopLayer; }
    }

    static void CloseTutorial()
    {
      // Escape closes the tutorial view the level opens with, and one frame applies it.
      Engine.PressKey(KeyCode.Escape);
      Engine.RunFrames(1);
    }

    static void Lose(LevelIdentification level)
    {
      var controller = LevelScene.Load(level);
      // Two frames let the loaded level start before it is ended as a loss; a loss passes no star
      // count.
      Engine.RunFrames(2);
      controller.Endgame(false, null);
    }

    [Fact]
    public void AWonLevelShowsItsStarsWithTheirSoundsAndPlaysOnToTheNextLevelThroughTheLoadingView()
    {
      GameRun.Start();
      // LevelScene.Load registers only the scene it loads. The next level's scene is registered
      // here so the play button has something to load.
      Engine.RegisterScene("Level_0_0_1", () => Object.Instantiate(Resources.Load("Prefabs/Level")));
      LevelScene.Load(new LevelIdentification(0, 0, 0));
      Engine.RunFrames(2);
      CloseTutorial();
      string sounds = ServicesTests.ConsoleOf(() =>
      {
        // The drag fires the cannon. Sixty frames give the shell time to land and the level time
        // to end, with the end sounds written to the captured console.
        LevelScene.Drag(new Vector2(400, 300), new Vector2(600, 500));
        Engine.RunFrames(60);
      });
      Assert.Equal("LevelEndedView(Clone)", Top.name);
      Assert.True(Top.transform.Find("WonTitle").gameObject.activeSelf);
      Assert.False(Top.transform.Find("LostTitle").gameObject.activeSelf);
      Assert.True(Top.transform.Find("Star3").gameObject.activeSelf);
      Assert.Contains("PlaySFX: sfx-game-over-success", sounds);
      Assert.Contains("PlaySFX: sfx-game-over-star-1", sounds);
      Assert.Contains("PlaySFX: sfx-game-over-star-3", sounds);

      ViewsTests.TapOn(Top.transform.Find("PlayButton").gameObject);
      // The next level loads at once with the loading view shown. One frame later the view hides
      // and the layers accept input again.
      Assert.Equal("Level_0_0_1", Application.loadedLevelName);
      var loading = Object.FindObjectOfType<LoadingView>();
      Assert.True(loading.gameObject.activeSelf);
      Engine.RunFrames(1);
      Assert.False(loading.gameObject.activeSelf);
      Assert.True(LayerManager.Instance.ListenInputs);
    }

    [Fact]
    public void ALostLevelCountsARetryAndPlaysTheSameLevelAgain()
    {
      GameRun.Start();
      var level = new LevelIdentification(0, 0, 1);
      Lose(level);
      Assert.True(Top.transform.Find("LostTitle").gameObject.activeSelf);
      Assert.False(Top.transform.Find("Star1").gameObject.activeSelf);
      // One loss leaves the tutorial retry counter at 1, and the play button reloads the same
      // scene.
      Assert.Equal(1, RetryCounters.LevelRetryCounter.GetCounter("RETRIES_TO_SHOW_TUTORIAL_COUNTER"));

      ViewsTests.TapOn(Top.transform.Find("PlayButton").gameObject);
      Assert.Equal("Level_0_0_1", Application.loadedLevelName);
    }

    [Fact]
    public void ALevelPlayedAfterAWinOrFromTheMapCountsItsRetriesFromZero()
    {
      GameRun.Start();
      var level = new LevelIdentification(0, 0, 1);
      Lose(level);
      ViewsTests.TapOn(Top.transform.Find("MapButton").gameObject);
      // Going to the map resets the retry counter to 0.
      Assert.Equal(0, RetryCounters.LevelRetryCounter.GetCounter("RETRIES_TO_SHOW_TUTORIAL_COUNTER"));

      // After a loss, a fresh load and a win, the play button leads on to level 0-0-2. That level
      // opens with its tutorial view on top.
      Lose(level);
      var controller = LevelScene.Load(level);
      Engine.RunFrames(2);
      controller.Endgame(true, NumberOfStars.Three);
      Engine.RegisterScene("Level_0_0_2", () => Object.Instantiate(Resources.Load("Prefabs/Level")));
      ViewsTests.TapOn(Top.transform.Find("PlayButton").gameObject);
      Engine.RunFrames(2);
      Assert.Equal("TutorialView(Clone)", Top.name);
    }

    [Fact]
    public void AWinThatOpenedSomethingGoesToTheMapAndClearsThePendingFlag()
    {
      GameRun.Start();
      // Winning level 0-0-2 sets UnlockAdvisor.IsPending. The play button then goes to the map and
      // clears the flag instead of loading the next level.
      LevelScene.Load(new LevelIdentification(0, 0, 2));
      Engine.RunFrames(2);
      CloseTutorial();
      LevelScene.Drag(new Vector2(400, 300), new Vector2(600, 500));
      Engine.RunFrames(60);
      Assert.True(UnlockAdvisor.IsPending);

      ViewsTests.TapOn(Top.transform.Find("PlayButton").gameObject);
      Assert.Equal("Map", Application.loadedLevelName);
      Assert.False(UnlockAdvisor.IsPending);
    }

    [Fact]
    public void AWinWhoseNextLevelIsVideoLockedGoesToTheMapWhichAsksForTheVideo()
    {
      GameRun.Start();
      // Level 0-1-1 is won by the drag without a tutorial to close. Because its next level is
      // video-locked, the play button goes to the map.
      LevelScene.Load(new LevelIdentification(0, 1, 1));
      Engine.RunFrames(2);
      LevelScene.Drag(new Vector2(400, 300), new Vector2(600, 500));
      Engine.RunFrames(60);

      ViewsTests.TapOn(Top.transform.Find("PlayButton").gameObject);
      Assert.Equal("Map", Application.loadedLevelName);
    }

    [Fact]
    public void AConsumableIsAvailableOnceItsTutorialShowedAndStaysInTheSave()
    {
      GameRun.Start();
      LevelScene.Load(new LevelIdentification(0, 0, 2));
      Engine.RunFrames(2);
      // Consumables are still locked after level 0-0-2. Loading 0-1-0 shows their tutorial, which
      // unlocks them.
      Assert.False(ConsumableAdvertisingManager.HasAllConsumablesUnlocked());
      LevelScene.Load(new LevelIdentification(0, 1, 0));
      Engine.RunFrames(2);
      Assert.Equal("TutorialView(Clone)", Top.name);

      // Re-assigning the path keeps the same save file, so the restart with keepSaves reads back
      // the unlock.
      Engine.PlayerPrefsPath = Engine.PlayerPrefsPath;
      GameRun.Start(keepSaves: true);
      Assert.True(ConsumableAdvertisingManager.HasAllConsumablesUnlocked());
    }

    [Fact]
    public void RetriesWithEveryConsumableAvailableOfferThemForAVideoAndTheCloseLetsTheLevelPlay()
    {
      GameRun.Start();
      // The advertising rotation is started and both consumables are marked available, the state
      // in which retries lead to an offer.
      ConsumableAdvertisingManager.InitiateAdvertisingLogic();
      SaveManagerAdditions.SetIsConsumableAvailable(Consumables.CompleteProjectileTrajectory, true);
      SaveManagerAdditions.SetIsConsumableAvailable(Consumables.Shield, true);
      var level = new LevelIdentification(0, 0, 1);
      for (int retry = 0; retry < 3; retry++)
      {
        Lose(level);
      }
      // Three losses leave the consumable counter at 3. The next load then opens the video offer
      // and pauses the level until its close button is tapped.
      Assert.Equal(3, RetryCounters.LevelRetryCounter.GetCounter(CONSUMABLE_COUNTER));

      var controller = LevelScene.Load(level);
      Engine.RunFrames(2);
      Assert.Equal("ConsumablesVideoOfferView(Clone)", Top.name);
      Assert.Equal("NEED HELP?", Top.transform.Find("Title").GetComponent<tk2dTextMesh>().text);
      Assert.True(controller.GetComponent<PausableBehaviour>().IsPaused);
      ViewsTests.TapOn(Top.transform.Find("CloseButton").gameObject);
      Assert.Equal("Level", Top.name);
      Assert.False(controller.GetComponent<PausableBehaviour>().IsPaused);
    }

    [Fact]
    public void WithNoVideoTheRetryOffersOneConsumableToBuy()
    {
      GameRun.Start();
      ConsumableAdvertisingManager.InitiateAdvertisingLogic();
      SaveManagerAdditions.SetIsConsumableAvailable(Consumables.CompleteProjectileTrajectory, true);
      SaveManagerAdditions.SetIsConsumableAvailable(Consumables.Shield, true);
      // Three skipped videos come before the losses. After them the retry shows the buy offer for
      // a single consumable instead of the video offer.
      for (int video = 0; video < 3; video++)
      {
        AdsManager.TryShowVideo(VideoScenario.Skip, (result, provider) => { });
        Engine.RunFrames(5);
      }
      var level = new LevelIdentification(0, 0, 1);
      for (int retry = 0; retry < 3; retry++)
      {
        Lose(level);
      }

      LevelScene.Load(level);
      Engine.RunFrames(2);
      Assert.Equal("ConsumableAdvertisingView(Clone)", Top.name);
      // The first consumable of the rotation, CompleteProjectileTrajectory, is shown, its sprite
      // id matching the icon enum's value. Once shown, the level can make no further advert.
      Assert.Equal((int)ConsumableAdvertisingIcon.CompleteProjectileTrajectory, Top.transform.Find("ConsumableArt").GetComponent<tk2dBaseSprite>().spriteId);
      Assert.False(ConsumableAdvertisingManager.CanMakeAdvertising(level));
      ViewsTests.TapOn(Top.transform.Find("CloseButton").gameObject);
      Assert.Equal("Level", Top.name);
      // The rotation is static: a later test starts it afresh, as a new run does.
      ((System.Collections.Generic.List<Consumables>)typeof(ConsumableAdvertisingManager).GetField("sConsumablesToAdvertise", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null)).Clear();
    }

    [Fact]
    public void ShortOfDiamondsTheAdvertisedConsumableIsOfferedForAVideoThatGivesThemAll()
    {
      GameRun.Start();
      var log = new System.Collections.Generic.List<string>();
      // The recording plugin logs each analytics event with the "test:" prefix, which the final
      // asserts match.
      peldador.Analytics.AnalyticsManager.Initialize(new ServicesTests.RecordingPlugin("test", log));
      LevelScene.Load(new LevelIdentification(0, 0, 1));
      Engine.RunFrames(2);
      var diamonds = peldador.NewToyWars.Finance.CurrencyManager.Instance.GetCurrency<peldador.NewToyWars.Finance.MonetaryCurrencyType>("Diamonds");
      // Adding the negative of the balance leaves zero diamonds, so the purchase below cannot be
      // paid.
      diamonds.AddValue(-diamonds.Value);
      var advertising = ViewLoader.Instance.LoadView(ViewsNames.ConsumableAdvertisingView);
      // The advertising view is put on top directly with a datapack for the trajectory consumable,
      // without the retry path.
      LayerManager.Instance.AddLayerOnTop(advertising, true, new ConsumableAdvertisingDatapack(Consumables.CompleteProjectileTrajectory));

      ViewsTests.TapOn(advertising.transform.Find("BuyButton").gameObject);
      Assert.Equal("NOT ENOUGH GEMS", Top.transform.Find("Title").GetComponent<tk2dTextMesh>().text);
      // Watching the offered video closes the offer and gives the consumables. The aim listener's
      // trajectory time becomes 3, and both analytics events log True.
      ViewsTests.TapOn(Top.transform.Find("WatchVideoButton").gameObject);
      Engine.RunFrames(5);
      Assert.Equal("Level", Top.name);
      Assert.Equal(3f, Object.FindObjectOfType<peldador.MedievalToyWars.Levels.AimListener>().TrajectoryTime);
      Assert.Contains(log, e => e.StartsWith("test:Video_OfferedTryingToBuyConsumable") && e.Contains("True"));
      Assert.Contains(log, e => e.StartsWith("test:OfferedTrajectory") && e.Contains("True"));
    }

    [Fact]
    public void ADragUnderAViewFiresNothing()
    {
      GameRun.Start();
      LevelScene.Load(new LevelIdentification(0, 0, 0));
      Engine.RunFrames(2);
      // The tutorial view is still on top, so this drag fires no shell.
      LevelScene.Drag(new Vector2(400, 300), new Vector2(600, 500));
      Assert.Null(Object.FindObjectOfType<Ammunition>());
      CloseTutorial();
      // A press on a button of the level's own layer, as on a diamond box, is no aim either.
      var orc = GameObject.Find("Orc1");
      // The orc is registered as a clickable object on the level's dynamic layer. Its world
      // position is converted to screen space so the drag starts on it.
      GameplayView.DynamicLayer.AddClickableObject(orc, button => { }, button => { });
      Vector3 screen = Camera.main.WorldToScreenPoint(orc.transform.position);
      LevelScene.Drag(new Vector2(screen.x, screen.y), new Vector2(screen.x + 200, screen.y + 200));
      Assert.Null(Object.FindObjectOfType<Ammunition>());
      // The same drag that fired nothing under the tutorial fires once nothing covers the level.
      LevelScene.Drag(new Vector2(400, 300), new Vector2(600, 500));
      Assert.NotNull(Object.FindObjectOfType<Ammunition>());
    }

    [Fact]
    public void AnExplosionPlaysTheSoundOfItsType()
    {
      GameRun.Start();
      // A heavy explosion plays "sfx-bullet3"; the second argument is null.
      Assert.Contains("PlaySFX: sfx-bullet3", ServicesTests.ConsoleOf(() => ExplosionEffectGenerator.GetExplosion(ExplosionTypes.HeavyExplosion, null)));
    }

    [Fact]
    public void AFlagTapLoadsItsLevelThroughTheLoadingView()
    {
      GameRun.Start();
      Engine.LoadScene(Scenes.Map.ToString());
      // The flag's level scene is registered before the tap, which loads it at once with the
      // loading view active.
      Engine.RegisterScene("Level_0_0_0", () => Object.Instantiate(Resources.Load("Prefabs/Level")));
      Engine.RunFrames(1);
      ViewsTests.TapOn(Object.FindObjectOfType<peldador.NewToyWars.Views.BaseMapView>()[new LevelIdentification(0, 0, 0)].gameObject);
      Assert.Equal("Level_0_0_0", Application.loadedLevelName);
      Assert.True(Object.FindObjectOfType<LoadingView>().gameObject.activeSelf);
    }
  }
}
