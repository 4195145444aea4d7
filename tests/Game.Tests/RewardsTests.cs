/*
 * Drives the game through GameRun, LevelScene and Engine to check reward and feedback behaviour:
 * the aiming trajectory line, the diamond and coin effects, code-driven animations, the diamond
 * box an enemy drops, the loading view and the two consumable offer views. Each test starts a
 * fresh run with GameRun.Start and loads a level when it needs one. It then advances time in whole
 * frames with Engine.RunFrames and reads scene objects, currency values, saved counters and an
 * analytics log kept by ServicesTests.RecordingPlugin. Frame counts are derived from
 * FRAMES_PER_SECOND with integer division, so a quarter second is 30 / 4 = 7 frames, and taps go
 * through ViewsTests.TapOn.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;
using peldador.MedievalToyWars;
using peldador.MedievalToyWars.Effects;
using peldador.MedievalToyWars.Levels;
using peldador.MedievalToyWars.Levels.Elements;
using peldador.MedievalToyWars.InterfaceElements;
using peldador.MedievalToyWars.Views;
using peldador.NewToyWars;
using peldador.NewToyWars.Finance;
using peldador.NewToyWars.Levels.Elements;
using peldador.Utils.LayerSystem;
using peldador.Utils.Pause;
using peldador.NewToyWars.Levels.Identification;
using peldador.Utils;
using peldador.Utils.Animations;

namespace Game.Tests
{
  public class RewardsTests
  {
    /// <summary>
    /// Frame rate the tests assume when turning seconds into frame counts, for example 30 * 3 / 2 =
    /// 45 frames for one and a half seconds.
    /// </summary>
    const int FRAMES_PER_SECOND = 30;

    [Fact]
    public void AimingDrawsTheTexturedTrajectoryOfTheSelectedShellAndReleaseHidesIt()
    {
      GameRun.Start();
      LevelScene.Load(new LevelIdentification(0, 0, 0));
      Engine.RunFrames(2);
      Engine.PressKey(KeyCode.Escape);
      Engine.RunFrames(1);
      // The line renderer is fetched once and reused to the end, so the final enabled check proves
      // that release hides this same instance rather than replacing it.
      var line = Object.FindObjectOfType<LineRenderer>();

      // Pressing at (400, 300) and moving to (500, 400) a frame later is a drag of 100 pixels on
      // each axis; this short pull gives the colour saved as weakColor.
      Engine.SetMousePosition(new Vector2(400, 300));
      Engine.SetMouseButton(0, true);
      Engine.RunFrames(1);
      Engine.SetMousePosition(new Vector2(500, 400));
      Engine.RunFrames(1);
      Assert.True(line.enabled);
      // The trajectory is sampled into 21 points, 0.05 wide, uses the selected shell's first
      // texture frame and is tiled more than once along its length.
      Assert.Equal(21, line.positionCount);
      Assert.Equal(0.05f, line.startWidth);
      Assert.StartsWith("BombAmmunition_0", line.material.mainTexture.name);
      Assert.True(line.material.mainTextureScale.x > 1f);
      var weakColor = line.startColor;

      // A longer drag of 300 pixels per axis must change the colour, and over ten frames the
      // texture must alternate between exactly two frames; the set counts each texture once
      // however often it repeats.
      Engine.SetMousePosition(new Vector2(700, 600));
      var textures = new System.Collections.Generic.HashSet<Texture>();
      for (int frame = 0; frame < 10; frame++)
      {
        Engine.RunFrames(1);
        textures.Add(line.material.mainTexture);
      }
      Assert.NotEqual(weakColor, line.startColor);
      Assert.Equal(2, textures.Count);

      // Releasing the button ends aiming, and the line is disabled rather than destroyed.
      Engine.SetMouseButton(0, false);
      Engine.RunFrames(1);
      Assert.False(line.enabled);
    }

    [Fact]
    public void ADiamondFliesToItsTargetHoldsWhilePausedAndArrivesBackInItsPool()
    {
      GameRun.Start();
      // The diamond is taken straight from the pool, and its game object going inactive later is
      // how its return to the pool shows.
      var diamond = PoolManager.Instance.PopWithoutPoolElement<DiamondEffect>();
      diamond.transform.position = Vector3.zero;
      var arrived = 0;
      // A 0.5 second flight to (1, 2, 0). After 7 frames, about a quarter second, x must lie
      // between 0.4 and 0.6, which allows for motion that is not exactly linear.
      diamond.MoveTo(new Vector3(1, 2, 0), 0.5f, effect => arrived++);
      Engine.RunFrames(FRAMES_PER_SECOND / 4);
      Assert.InRange(diamond.transform.position.x, 0.4f, 0.6f);

      // A full second passes while paused and x has not moved, so the flight's clock does not
      // advance during a pause.
      diamond.SetPaused(true);
      Engine.RunFrames(FRAMES_PER_SECOND);
      Assert.InRange(diamond.transform.position.x, 0.4f, 0.6f);
      diamond.SetPaused(false);
      // Fifteen more frames cover the remaining time. Arrival lands exactly on the target, calls
      // the callback once and deactivates the diamond.
      Engine.RunFrames(FRAMES_PER_SECOND / 2);
      Assert.Equal(new Vector3(1, 2, 0), diamond.transform.position);
      Assert.Equal(1, arrived);
      Assert.False(diamond.gameObject.activeSelf);

      // A further second shows the callback does not run again once the diamond is back in the
      // pool.
      Engine.RunFrames(FRAMES_PER_SECOND);
      Assert.Equal(1, arrived);
    }

    [Fact]
    public void CodeAnimationsLoopOrEndOnceAndRestartFromTheirStartWhenReactivated()
    {
      GameRun.Start();
      var box = new GameObject("Box");
      // Keyframes at 0.5 s and 1 s move the local position to (0, 1, 0) and back to zero on the Y
      // coordinate, and the true flag lets it loop. After 45 frames, or 1.5 seconds, a 1 second
      // cycle sits at its 0.5 second key, so y is near 1 and AnimationEnded has not fired.
      var bob = new GameobjectLocalPositionAnimation(new float[] { 0.5f, 1f }, new System.ValueType[] { new Vector3(0, 1, 0), Vector3.zero },
        Vector3.zero, true, Coordinate3D.Y);
      var ends = 0;
      bob.AnimationEnded += (sender, e) => ends++;
      CodeAnimationManager.Instance.ActivateAnimation(bob, new object[] { box }, false);
      Engine.RunFrames(FRAMES_PER_SECOND * 3 / 2);
      Assert.InRange(box.transform.localPosition.y, 0.95f, 1f);
      Assert.Equal(0, ends);
      // Stopping and removing the same animation twice must be tolerated.
      CodeAnimationManager.Instance.StopAndRemoveAnimation(bob);
      CodeAnimationManager.Instance.StopAndRemoveAnimation(bob);

      box.transform.localScale = new Vector3(2, 2, 2);
      // The relative scale animation multiplies the starting scale, so (2, 2, 2) times (2, 2, 1)
      // ends at (4, 4, 2) after 0.5 s, and it fires AnimationEnded once.
      var grow = new GameobjectRelativeScaleAnimation(new float[] { 0.5f }, new System.ValueType[] { new Vector3(2, 2, 1) }, Vector3.one);
      grow.AnimationEnded += (sender, e) => ends++;
      CodeAnimationManager.Instance.ActivateAnimation(grow, new object[] { box }, false);
      Engine.RunFrames(FRAMES_PER_SECOND);
      Assert.Equal(new Vector3(4, 4, 2), box.transform.localScale);
      Assert.Equal(1, ends);

      box.transform.localScale = Vector3.one;
      // Reactivating the finished animation starts it again from its start. Before any frame the
      // scale is still one, and from that base it ends at (2, 2, 1) with a second end event.
      CodeAnimationManager.Instance.ActivateAnimation(grow, new object[] { box }, false);
      Assert.Equal(Vector3.one, box.transform.localScale);
      Engine.RunFrames(FRAMES_PER_SECOND);
      Assert.Equal(new Vector3(2, 2, 1), box.transform.localScale);
      Assert.Equal(2, ends);
    }

    /// <summary>
    /// Current diamond balance, used for before and after comparisons.
    /// </summary>
    static float Diamonds()
    {
      return CurrencyManager.Instance.GetCurrency<MonetaryCurrencyType>("Diamonds").Value;
    }

    [Fact]
    public void AKilledOrcMayDropADiamondBoxThatATapCreditsCountsAndLogs()
    {
      GameRun.Start();
      var log = new List<string>();
      // Analytics events are routed into log so the drop event can be matched by its prefix.
      peldador.Analytics.AnalyticsManager.Initialize(new ServicesTests.RecordingPlugin("test", log));
      // The shared drop cooldown is static: a drop in an earlier test would hold it.
      typeof(RandomDiamondDrop).GetField("sIsInCooldown", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
      LevelScene.Load(new LevelIdentification(0, 0, 1));
      Engine.RunFrames(2);
      var orc = GameObject.Find("Orc1");
      // Orc1's Chance is raised to 1, after which its death is expected to leave a diamond box.
      orc.GetComponent<RandomDiamondDrop>().Chance = 1f;
      float before = Diamonds();

      orc.GetComponent<Character>().Die();
      Engine.RunFrames(FRAMES_PER_SECOND);
      // The box sits under the gameplay dynamic layer near x = -0.2. Its tutorial hand is shown
      // because a fresh run has not yet taught the diamond box.
      var box = Object.FindObjectOfType<DiamondBox>();
      Assert.Equal(GameplayView.DynamicLayer.transform, box.transform.parent);
      Assert.InRange(box.transform.position.x, -0.21f, -0.19f);
      Assert.True(box.GetComponentInChildren<TutorialHand>().gameObject.activeSelf);

      // One tap credits 5 diamonds, clears the need to teach the box, adds 5 to the saved enemy
      // total and logs DroppedADiamondChest with a True parameter.
      ViewsTests.TapOn(box.gameObject);
      Assert.Equal(before + 5, Diamonds());
      Assert.False(SaveManagerAdditions.NeedsToInstructDiamondBox());
      Assert.Equal(5, PersistenceBridge.PersistenceManager.GetInt32("TotalDiamondsEarnedFromEnemies", 0));
      Assert.Contains(log, e => e.StartsWith("test:DroppedADiamondChest") && e.Contains("True"));
      // Two seconds later the box has been deactivated and the HUD diamond counter text shows the
      // new balance.
      Engine.RunFrames(FRAMES_PER_SECOND * 2);
      Assert.False(box.gameObject.activeSelf);
      Assert.Equal((before + 5).ToString(), Object.FindObjectOfType<HudGameplayView>().DiamondsCurrencyCounter.GetComponent<tk2dTextMesh>().text);
    }

    [Fact]
    public void PausingHoldsADiamondBoxAndNoHandShowsOnceTaught()
    {
      GameRun.Start();
      // Because the lesson is marked as already taught, no tutorial hand may be active at the end.
      SaveManagerAdditions.SetNeedsToInstructDiamondBox(false);
      LevelScene.Load(new LevelIdentification(0, 0, 1));
      Engine.RunFrames(2);
      var box = PoolManager.Instance.PopWithoutPoolElement<DiamondBox>();
      // Three frames into its appear animation the scale is not yet one. Pausing physics then
      // holds it unchanged for a full second.
      box.Show(GameplayView.DynamicLayer, Vector3.zero, 5, null, null);
      Engine.RunFrames(3);
      PhysicsPauseManager.Instance.Pause();
      var scale = box.transform.localScale;
      Assert.NotEqual(Vector3.one, scale);
      Engine.RunFrames(FRAMES_PER_SECOND);
      Assert.Equal(scale, box.transform.localScale);
      PhysicsPauseManager.Instance.Resume();
      // After resuming, two seconds are enough for the scale to settle at one and the local y at
      // zero to three decimals.
      Engine.RunFrames(FRAMES_PER_SECOND * 2);
      Assert.Equal(Vector3.one, box.transform.localScale);
      Assert.Equal(0f, box.transform.localPosition.y, 3);
      // The true argument also searches inactive children, so the hidden hand is found and checked
      // instead of the search giving nothing.
      Assert.False(box.GetComponentInChildren<TutorialHand>(true).gameObject.activeSelf);
    }

    [Fact]
    public void ACoinBreakingEffectRisesPlaysItsChapterClipFadesOutAndGoesBackToItsPool()
    {
      GameRun.Start();
      var coin = PoolManager.Instance.PopWithoutPoolElement<CoinBreakingEffect>();
      var sprite = coin.GetComponent<tk2dBaseSprite>();
      coin.transform.position = Vector3.zero;
      // Chapter 1 selects sprite id 2 at once, before any frame runs.
      coin.Play(new ChapterIdentification(1));
      Assert.Equal(2, sprite.spriteId);
      // The two seconds of the effect run inside ConsoleOf, because the star-loss sound request is
      // printed to the console.
      string console = ServicesTests.ConsoleOf(() => Engine.RunFrames(FRAMES_PER_SECOND * 2));
      Assert.Contains("PlaySFX: sfx-star-loss", console);
      Assert.Equal("C01", coin.GetComponent<tk2dSpriteAnimator>().CurrentClip.name);
      Assert.Equal(0f, sprite.color.a);
      Assert.False(coin.gameObject.activeSelf);

      // The next effect popped from the pool has full alpha, so no faded state is handed out on
      // reuse.
      coin = PoolManager.Instance.PopWithoutPoolElement<CoinBreakingEffect>();
      Assert.Equal(1f, coin.GetComponent<tk2dBaseSprite>().color.a);
    }

    [Fact]
    public void TheLoadingViewTurnsInputOffAboveTheLayersAndCloseGivesItBack()
    {
      GameRun.Start();
      LevelScene.Load(new LevelIdentification(0, 0, 1));
      Engine.RunFrames(1);
      var loading = PoolManager.Instance.PopWithoutPoolElement<LoadingView>();
      // Showing turns layer input off and puts the loading camera one depth above the main camera.
      // Closing turns input back on and deactivates the view.
      loading.Show();
      Assert.False(LayerManager.Instance.ListenInputs);
      Assert.Equal(Camera.main.depth + 1, loading.camera.depth);
      loading.Close();
      Assert.True(LayerManager.Instance.ListenInputs);
      Assert.False(loading.gameObject.activeSelf);
    }

    [Fact]
    public void AWatchedConsumablesVideoUsesEveryConsumableClosesAndLogsTheOffer()
    {
      GameRun.Start();
      var log = new List<string>();
      peldador.Analytics.AnalyticsManager.Initialize(new ServicesTests.RecordingPlugin("test", log));
      LevelScene.Load(new LevelIdentification(0, 0, 1));
      Engine.RunFrames(2);
      var closed = new List<bool>();
      var view = ViewLoader.Instance.LoadView(ViewsNames.ConsumablesVideoOfferView);
      // The datapack's close callback is closed.Add, so each close result is appended to the list.
      LayerManager.Instance.AddLayerOnTop(view, true, new ConsumablesVideoOfferDatapack(ConsumablesVideoOfferType.Help, closed.Add));
      Assert.Equal("NEED HELP?", view.transform.Find("Title").GetComponent<tk2dTextMesh>().text);
      // While the offer is open, the level controller's PausableBehaviour reports paused.
      Assert.True(Object.FindObjectOfType<BallisticLevelController>().GetComponent<PausableBehaviour>().IsPaused);

      // Five frames let the video finish. The callback gets true, the Level layer is on top again,
      // the aim trajectory time becomes 3 and the level is unpaused.
      ViewsTests.TapOn(view.transform.Find("WatchVideoButton").gameObject);
      Engine.RunFrames(5);
      Assert.Equal(new[] { true }, closed);
      Assert.Equal("Level", LayerManager.Instance.TopLayer.name);
      Assert.Equal(3f, Object.FindObjectOfType<AimListener>().TrajectoryTime);
      Assert.False(Object.FindObjectOfType<BallisticLevelController>().GetComponent<PausableBehaviour>().IsPaused);
      Assert.Contains(log, e => e.StartsWith("test:Video_OfferedForConsumables") && e.Contains("True"));
    }

    [Fact]
    public void BuyingAnAdvertisedConsumableWithDiamondsUsesItClosesAndLogsTheOffer()
    {
      GameRun.Start();
      var log = new List<string>();
      peldador.Analytics.AnalyticsManager.Initialize(new ServicesTests.RecordingPlugin("test", log));
      LevelScene.Load(new LevelIdentification(0, 0, 1));
      Engine.RunFrames(2);
      // Adding the difference sets the balance to exactly 10, whatever it was before.
      CurrencyManager.Instance.GetCurrency<MonetaryCurrencyType>("Diamonds").AddValue(10 - Diamonds());
      var view = ViewLoader.Instance.LoadView(ViewsNames.ConsumableAdvertisingView);
      LayerManager.Instance.AddLayerOnTop(view, true, new ConsumableAdvertisingDatapack(Consumables.CompleteProjectileTrajectory));
      // The view shows a price of 5, and the art's sprite id equals the numeric value of the
      // matching ConsumableAdvertisingIcon.
      Assert.Equal("5", view.transform.Find("ConsumablePrice").GetComponent<tk2dTextMesh>().text);
      Assert.Equal((int)ConsumableAdvertisingIcon.CompleteProjectileTrajectory, view.transform.Find("ConsumableArt").GetComponent<tk2dBaseSprite>().spriteId);

      // Buying takes 5 of the 10 diamonds and applies the consumable at once, before any frame
      // runs.
      ViewsTests.TapOn(view.transform.Find("BuyButton").gameObject);
      Assert.Equal(5f, Diamonds());
      Assert.Equal(3f, Object.FindObjectOfType<AimListener>().TrajectoryTime);
      Assert.Equal("Level", LayerManager.Instance.TopLayer.name);
      Assert.Contains(log, e => e.StartsWith("test:") && e.Contains("Trajectory") && e.Contains("True"));
    }
  }
}
