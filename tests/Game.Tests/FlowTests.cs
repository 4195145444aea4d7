/*
 * End-to-end checks of game flow: when a pending tutorial appears at level start, how a retry
 * counter holds it back, what the review dialog reports for each button, and that a button effect
 * plays its sound. Each test calls GameRun.Start, loads a level or opens a dialog, advances time
 * with Engine.RunFrames and then reads the top layer of LayerManager. Output that leaves the game,
 * such as console lines and analytics events, is captured through ServicesTests helpers and
 * compared as text.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using peldador.Analytics;
using peldador.MedievalToyWars;
using peldador.MedievalToyWars.TutorialSystem;
using peldador.MedievalToyWars.Views;
using peldador.NewToyWars.Levels.Identification;
using peldador.SoundManagerPro;
using peldador.tk2d;
using peldador.Utils.LayerSystem;

namespace Game.Tests
{
  public class FlowTests
  {
    /// <summary>
    /// Key of the retry counter that holds a tutorial back; the second test raises it through
    /// RetryCounters.LevelRetryCounter for level 0-0-0.
    /// </summary>
    const string TUTORIAL_COUNTER = "RETRIES_TO_SHOW_TUTORIAL_COUNTER";

    /// <summary>
    /// Reads the tk2dTextMesh text of a named child of the current top layer, so that child must
    /// exist and carry the component.
    /// </summary>
    static string TopLayerText(string child)
    {
      return LayerManager.Instance.TopLayer.transform.Find(child).GetComponent<tk2dTextMesh>().text;
    }

    [Fact]
    public void APendingTutorialShowsAtLevelStartUntilALevelIsWon()
    {
      GameRun.Start();
      var level = new LevelIdentification(0, 0, 0);
      var controller = LevelScene.Load(level);
      // Two frames pass after each load before the top layer is read; the first load after
      // GameRun.Start opens the Killing orcs tutorial above the level.
      Engine.RunFrames(2);
      Assert.Equal("TutorialView(Clone)", LayerManager.Instance.TopLayer.name);
      Assert.Equal("Killing orcs", TopLayerText("Title"));
      // Escape closes the tutorial and leaves the Level layer on top, but the tutorial stays
      // pending.
      Engine.PressKey(KeyCode.Escape);
      Engine.RunFrames(2);
      Assert.Equal("Level", LayerManager.Instance.TopLayer.name);

      // Ending with false counts as a loss, which leaves the tutorial pending.
      controller.Endgame(false, null);
      Assert.True(TutorialManager.NeedsToPlayTutorial(Tutorials.KillingOrcs));

      // The loss counted a retry, so the tutorial waits for the retry limit.
      controller = LevelScene.Load(level);
      Engine.RunFrames(2);
      Assert.Equal("Level", LayerManager.Instance.TopLayer.name);
      // This drag fires a shot; sixty frames later the controller has Ended and the tutorial is no
      // longer needed, so the shot wins the level.
      LevelScene.Drag(new Vector2(400, 300), new Vector2(600, 500));
      Engine.RunFrames(60);
      Assert.Equal(peldador.NewToyWars.LevelControllerState.Ended, controller.State);
      Assert.False(TutorialManager.NeedsToPlayTutorial(Tutorials.KillingOrcs));

      // With the tutorial cleared by the win, a third load opens straight onto the level.
      LevelScene.Load(level);
      Engine.RunFrames(2);
      Assert.Equal("Level", LayerManager.Instance.TopLayer.name);
    }

    [Fact]
    public void ATutorialCountedBelowItsRetryLimitWaitsAndShowsWhenTheLimitIsReached()
    {
      GameRun.Start();
      var level = new LevelIdentification(0, 0, 0);
      var counter = RetryCounters.LevelRetryCounter;
      try
      {
        // A single count is below the limit, so this load opens without the tutorial.
        counter.AddCounter(level, TUTORIAL_COUNTER);
        LevelScene.Load(level);
        Engine.RunFrames(2);
        Assert.Equal("Level", LayerManager.Instance.TopLayer.name);

        // Two more counts make three, which reaches the limit: the tutorial shows and the counter
        // is set back to 0.
        counter.AddCounter(level, TUTORIAL_COUNTER);
        counter.AddCounter(level, TUTORIAL_COUNTER);
        LevelScene.Load(level);
        Engine.RunFrames(2);
        Assert.Equal("TutorialView(Clone)", LayerManager.Instance.TopLayer.name);
        Assert.Equal(0, counter.GetCounter(TUTORIAL_COUNTER));
      }
      finally
      {
        // Placed in finally so that the counter is created afresh even when an assertion above
        // throws.
        counter.CreateCounter(TUTORIAL_COUNTER);
      }
    }

    [Fact]
    public void TheReviewDialogReportsTheChoiceAndSureOpensTheReviewAndStopsTheOffers()
    {
      GameRun.Start();
      var log = new List<string>();
      // The recording plugin appends each analytics event to log as "test:" followed by the event
      // text; the log is compared at the end.
      AnalyticsManager.Initialize(new ServicesTests.RecordingPlugin("test", log));
      var choices = new List<ReviewChoice?>();

      ReviewDialogCreator.ShowReviewDialog(choice => choices.Add(choice));
      GameObject dialog = LayerManager.Instance.TopLayer;
      Assert.NotNull(dialog.transform.Find("Background/5Stars(Clone)"));
      Assert.Equal("LATER", dialog.transform.Find("Button0").GetComponent<PopupButton>().TextMesh.text);
      Assert.True(dialog.transform.Find("CloseButton").gameObject.activeSelf);
      // Button0, labelled LATER, reports Later and keeps the review on offer.
      ViewsTests.TapOn(dialog.transform.Find("Button0").gameObject);
      Engine.RunFrames(10);
      Assert.Equal(new ReviewChoice?[] { ReviewChoice.Later }, choices);
      Assert.False(SaveManagerAdditions.ShouldNeverOfferReview());

      ReviewDialogCreator.ShowReviewDialog(choice => choices.Add(choice));
      // The close button reports a null choice.
      ViewsTests.TapOn(LayerManager.Instance.TopLayer.transform.Find("CloseButton").gameObject);
      Engine.RunFrames(10);
      Assert.Null(choices[1]);

      ReviewDialogCreator.ShowReviewDialog(choice => choices.Add(choice));
      string console = ServicesTests.ConsoleOf(() =>
      {
        // Button1 reports Sure; console output is captured to show that the review link was
        // opened.
        ViewsTests.TapOn(LayerManager.Instance.TopLayer.transform.Find("Button1").gameObject);
        Engine.RunFrames(10);
      });
      Assert.Contains("OpenURL: http://localhost/review", console);
      Assert.Equal(ReviewChoice.Sure, choices[2]);
      Assert.True(SaveManagerAdditions.ShouldNeverOfferReview());
      // Choosing Sure also closes the dialog and sets the flag that stops further offers.
      Assert.Null(LayerManager.Instance.TopLayer);
      var played = LoadingManagerAdditions.HigherLevelPlayed.ToUnderscoreString();
      // Only two events appear, because the close button sends none; each event carries the
      // highest level played and the choice made.
      Assert.Equal(new[] { "test:ClickedReviewButton HigherLevelPlayed=" + played + " Choice=Later", "test:ClickedReviewButton HigherLevelPlayed=" + played + " Choice=Sure" }, log);
    }

    [Fact]
    public void TheButtonEffectPlaysItsAliasAsASoundEffect()
    {
      GameRun.Start();
      // PlayEffect is not public, so it is invoked through reflection on a fresh SMProButtonEffect
      // with a single alias.
      string console = ServicesTests.ConsoleOf(() => typeof(SMProButtonEffect).GetMethod("PlayEffect", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(new SMProButtonEffect(), new object[] { "sfx-flag-click" }));
      Assert.Contains("SoundManager.PlaySFX: sfx-flag-click", console);
    }
  }
}
