/*
 * Exercises saved progress without loading the map: level states after a fresh start, results and
 * stars from finishing levels, group constraints at gates, the actions a level runs on completion,
 * chapter ordering and video locks, scene name parsing, the highest available level, achievements
 * and per-chapter asset names. The short helpers build identifications as chapter, group, level,
 * read states and map element visibility from the save, and check MapMessageCentral's queue by
 * message type. Win loads a level scene and ends it in victory, so the level's completion actions
 * run, and most tests assert their effects on the save and the message queue.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;
using peldador.MedievalToyWars;
using peldador.MedievalToyWars.ChapterDecoration;
using peldador.MedievalToyWars.GamingSocialNetwork;
using peldador.MedievalToyWars.Levels;
using peldador.MedievalToyWars.Map;
using peldador.MedievalToyWars.Messaging;
using peldador.MedievalToyWars.Serializables;
using peldador.NewToyWars;
using peldador.NewToyWars.Databases;
using peldador.NewToyWars.Levels;
using peldador.NewToyWars.Levels.Identification;
using peldador.NewToyWars.Map;
using peldador.NewToyWars.Messaging;
using peldador.NewToyWars.Serializables.Actions;

namespace Game.Tests
{
  public class ProgressTests
  {
    static LevelIdentification L(int chapter, int group, int level) { return new LevelIdentification(chapter, group, level); }

    static LevelStates State(LevelIdentification level) { return LevelStateManager.GetLevelState(level).LevelState; }

    /// <summary>
    /// True if any queued message is of type T, whatever its position in the queue.
    /// </summary>
    static bool Queued<T>() { return MapMessageCentral.Instance.ContainsAny(message => message is T); }

    static bool Visible(string mapElement) { return SaveManager.IsMapElementVisible(new MapElementIdentification(mapElement)); }

    /// <summary>
    /// Completion actions come from the level database, and tests pick them by index, so the
    /// database order decides which action each index means.
    /// </summary>
    static ILevelCompletedAction[] Actions(LevelIdentification level)
    {
      return LevelsDatabase.GetLevel(level).OnLevelCompletedActions;
    }

    /// <summary>
    /// Wins the level through its scene's controller.
    /// </summary>
    static LevelFinishResult Win(LevelIdentification level, NumberOfStars stars)
    {
      // Victory is returned only if OnWinGame is not raised during Endgame; otherwise the handler
      // overwrites it with the reported result, such as FirstTime on a first win.
      var result = LevelFinishResult.Victory;
      var controller = LevelScene.Load(level);
      // The handler is attached before Endgame because the result is read right after that call
      // returns.
      controller.OnWinGame += (finishResult, numberOfStars) => result = finishResult;
      controller.Endgame(true, stars);
      return result;
    }

    [Fact]
    public void StartOpensTheListedChaptersAndMapElementsOnce()
    {
      GameRun.Start();
      // A fresh start opens only the first level: 0-0-2 and chapter 1 are Blocked, group 1 is
      // Invisible, and the first level has no stars yet and a pending Available animation.
      Assert.Equal(LevelStates.Available, State(L(0, 0, 0)));
      Assert.Equal(LevelStates.Blocked, State(L(0, 0, 2)));
      Assert.Equal(LevelStates.Blocked, State(L(1, 0, 0)));
      Assert.Equal(LevelStates.Invisible, State(L(0, 1, 0)));
      Assert.Null(LevelStateManager.GetLevelState(L(0, 0, 0)).NumberOfStars);
      Assert.True(SaveManager.IsPendingAnimation(L(0, 0, 0), FlagAnimationType.Available));
      Assert.True(Visible("Castle"));
      Assert.NotNull(MusicsDatabase.Instance.Entries.GetAudioClip("bgm-chapter0"));

      // Hiding the castle and restarting with keepSaves shows that the start does not reapply its
      // openings over an existing save.
      MapUnlocker.SetIsMapElementVisible(new MapElementIdentification("Castle"), false);
      GameRun.Start(keepSaves: true);
      Assert.False(Visible("Castle"));
      Assert.Equal(LevelStates.Available, State(L(0, 0, 0)));
    }

    [Fact]
    public void FinishingLevelsRecordsStarsAndOpensTheNextLevelAndGroup()
    {
      GameRun.Start();
      var first = L(0, 0, 0);
      Assert.Equal(LevelFinishResult.FirstTime, Win(first, NumberOfStars.Two));
      Assert.Equal(LevelStates.Accomplished, State(first));
      Assert.Equal(NumberOfStars.Two, LevelStateManager.GetLevelState(first).NumberOfStars);
      // Finishing again with fewer stars returns DidntNeedToUpgrade and keeps two stars; with more
      // it returns UpgradeInStars and stores three.
      Assert.Equal(LevelFinishResult.DidntNeedToUpgrade, MapUnlocker.FinishLevel(first, NumberOfStars.One));
      Assert.Equal(NumberOfStars.Two, LevelStateManager.GetLevelState(first).NumberOfStars);
      Assert.Equal(LevelFinishResult.UpgradeInStars, MapUnlocker.FinishLevel(first, NumberOfStars.Three));
      Assert.Equal(NumberOfStars.Three, LevelStateManager.GetLevelState(first).NumberOfStars);
      // The chapter's currency then equals 3, the number of stars now recorded for the level.
      Assert.Equal(3f, peldador.NewToyWars.Finance.CurrencyManager.Instance.GetCurrencyFromChapter(first).Value);
      Assert.True(SaveManager.IsPendingAnimation(first, FlagAnimationType.StarUpgrade));
      Assert.Equal(LevelStates.Available, State(L(0, 0, 1)));
      Assert.False(UnlockAdvisor.IsPending);

      // Winning 0-0-1 and 0-0-2 completes group 0: UnlockAdvisor becomes pending, 0-1-0 opens, the
      // Bridge is revealed and a focus message is queued, while 0-1-2 stays Blocked and group 2
      // stays Invisible.
      Win(L(0, 0, 1), NumberOfStars.One);
      Win(L(0, 0, 2), NumberOfStars.One);
      Assert.True(UnlockAdvisor.IsPending);
      Assert.Equal(LevelStates.Available, State(L(0, 1, 0)));
      Assert.Equal(LevelStates.Blocked, State(L(0, 1, 2)));
      Assert.Equal(LevelStates.Invisible, State(L(0, 2, 0)));
      Assert.True(Visible("Bridge"));
      Assert.True(Queued<FocusOnAvailableFlagMessage>());
    }

    [Fact]
    public void GroupConstraintHoldsUntilFreedAndGatesItsMessage()
    {
      GameRun.Start();
      var gate = L(0, 6, 0);
      // Three stars on 0-5-1, the level before the gate, leave the gate Blocked and queue no
      // simple message while its group constraint is not free.
      Win(L(0, 5, 1), NumberOfStars.Three);
      Assert.Equal(LevelStates.Blocked, State(gate));
      Assert.False(Queued<SimpleMessage>());

      // Unlocking the gate's map elements reports true only the first time, when Path_0_6_0
      // becomes visible.
      Assert.True(MapUnlockerExtensions.TryUnlockAssociatedMapElements(gate));
      Assert.True(Visible("Path_0_6_0"));
      Assert.False(MapUnlockerExtensions.TryUnlockAssociatedMapElements(gate));
      Assert.True(MapUnlocker.TryUnlockLevel(gate));
      // Messages come only with a first win.
      Assert.Equal(LevelFinishResult.DidntNeedToUpgrade, Win(L(0, 5, 1), NumberOfStars.Three));
      Assert.False(Queued<SimpleMessage>());

      // A second GameRun.Start resets the save; freeing the constraint before the first win lets
      // that win open the gate and queue its message.
      GameRun.Start();
      SaveManager.SetGroupConstraintFree(gate, true);
      Win(L(0, 5, 1), NumberOfStars.Three);
      Assert.Equal(LevelStates.Available, State(gate));
      Assert.True(Queued<SimpleMessage>());
    }

    [Fact]
    public void ConditionalsGateTheirMessage()
    {
      GameRun.Start();
      // And(IsFree, Not(IsPaid), Or(IsWeb, IsLevelUnlocked 0-1-0)) before a FocusOnAvailableFlagAction.
      var conditional = Actions(L(0, 0, 2))[2];
      // Run before 0-1-0 is unlocked queues nothing; once TryUnlockLevel opens it, the same run
      // queues the focus message.
      conditional.Run(L(0, 0, 2), LevelFinishResult.Victory);
      Assert.False(Queued<FocusOnAvailableFlagMessage>());

      MapUnlocker.TryUnlockLevel(L(0, 1, 0));
      conditional.Run(L(0, 0, 2), LevelFinishResult.Victory);
      Assert.True(Queued<FocusOnAvailableFlagMessage>());
    }

    [Fact]
    public void MapActionsAskToExitOnlyWhenTheyChangeSomething()
    {
      GameRun.Start();
      // Actions 0 and 1 of 0-0-2 and action 1 of 0-2-1 all exit to the map, and each is run twice
      // with the same arguments.
      var openGroup = (BaseExitToMapAction) Actions(L(0, 0, 2))[0];
      var openBridge = (BaseExitToMapAction) Actions(L(0, 0, 2))[1];
      var showTower = (BaseExitToMapAction) Actions(L(0, 2, 1))[1];
      foreach (var action in new[] { openGroup, openBridge, showTower })
      {
        action.Run(L(0, 0, 2), LevelFinishResult.Victory);
        // NeedsToExit is true after a run that changed the save and false after a repeat that
        // changed nothing.
        Assert.True(action.NeedsToExit);
        action.Run(L(0, 0, 2), LevelFinishResult.Victory);
        Assert.False(action.NeedsToExit);
      }
      var bridge = new MapElementIdentification("Bridge");
      var tower = new MapElementIdentification("Tower");
      Assert.True(Visible("Bridge") && Visible("Tower"));
      // The Bridge was unlocked and keeps an unlock animation, while the Tower was only shown and
      // keeps the show animation alone.
      Assert.True(SaveManager.IsPendingAnimation(bridge, MapUnlocker.MAP_ELEMENT_UNLOCK_ANIMATION));
      Assert.True(SaveManager.IsPendingAnimation(tower, MapUnlocker.MAP_ELEMENT_SHOW_ANIMATION));
      Assert.False(SaveManager.IsPendingAnimation(tower, MapUnlocker.MAP_ELEMENT_UNLOCK_ANIMATION));
    }

    [Fact]
    public void ChapterEndQueuesTheCampaignMessages()
    {
      GameRun.Start();
      // The first action of 0-6-1, chapter 0's last level, queues the broadcaster message but no
      // congratulation, which only the first action of 2-5-1 queues.
      Actions(L(0, 6, 1))[0].Run(L(0, 6, 1), LevelFinishResult.Victory);
      Assert.True(Queued<FinishLevelEventBroadcasterMessage>());
      Assert.False(Queued<CongratulateEndGameMessage>());
      Actions(L(2, 5, 1))[0].Run(L(2, 5, 1), LevelFinishResult.Victory);
      Assert.True(Queued<CongratulateEndGameMessage>());
    }

    [Fact]
    public void ChaptersGiveTheLevelOrderAndTheVideoLockedLevel()
    {
      GameRun.Start();
      var chapter = ChaptersDatabase.GetChapter(L(0, 0, 0));
      // TryGetNextLevel moves to the next level and then to the next group: 0-0-1 gives 0-0-2,
      // 0-0-2 gives 0-1-0, and the chapter's last level 0-6-1 gives null.
      Assert.Equal(L(0, 0, 2), chapter.TryGetNextLevel(L(0, 0, 1)));
      Assert.Equal(L(0, 1, 0), chapter.TryGetNextLevel(L(0, 0, 2)));
      Assert.Null(chapter.TryGetNextLevel(L(0, 6, 1)));
      // Group 1 is a VideoLockedGroup, yet only its level 2 is video locked by default, and
      // clearing that lock sticks.
      Assert.IsType<VideoLockedGroup>(chapter.GetGroup(1));

      Assert.True(LevelStateManagerExtensions.IsLevelVideoLocked(L(0, 1, 2)));
      Assert.False(LevelStateManagerExtensions.IsLevelVideoLocked(L(0, 1, 1)));
      Assert.False(LevelStateManagerExtensions.IsLevelVideoLocked(L(0, 0, 2)));
      LevelStateManagerExtensions.SetIsLevelVideoLocked(L(0, 1, 2), false);
      Assert.False(LevelStateManagerExtensions.IsLevelVideoLocked(L(0, 1, 2)));
    }

    [Fact]
    public void LevelNameProcessorReadsGameplaySceneNames()
    {
      GameRun.Start();
      var level = L(1, 0, 2);
      // Registers a no-op scene under the name built for 1-0-2, which the load below expects to be
      // Level_1_0_2; the current level is then parsed back from the loaded scene name.
      Engine.RegisterScene(LevelNameProcessor.GetLevelSceneName(level), () => { });
      Engine.LoadScene("Level_1_0_2");
      Assert.Equal(level, LevelNameProcessor.GetCurrentLevelIdentification());
      Assert.True(LevelNameProcessor.IsGameplayLevel("Level_1_0_2"));
      Assert.False(LevelNameProcessor.IsGameplayLevel(Scenes.Splash.ToString()));
      // A name with only two numbers is not a gameplay level, and neither is the splash scene.
      Assert.False(LevelNameProcessor.IsGameplayLevel("Level_1_0"));
    }

    [Fact]
    public void NotifierMovesTheHigherAvailableLevelForward()
    {
      GameRun.Start();
      // The higher available level moves to the furthest unlocked one, 0-2-0 rather than 0-0-1,
      // stays when a lower one is finished, and becomes null once no level remains Available.
      Assert.Equal(L(0, 0, 0), SaveManagerAdditions.GetHigherAvailableLevel());
      MapUnlocker.TryUnlockLevel(L(0, 2, 0));
      MapUnlocker.TryUnlockLevel(L(0, 0, 1));
      Assert.Equal(L(0, 2, 0), SaveManagerAdditions.GetHigherAvailableLevel());
      MapUnlocker.FinishLevel(L(0, 0, 1), NumberOfStars.One);
      Assert.Equal(L(0, 2, 0), SaveManagerAdditions.GetHigherAvailableLevel());
      MapUnlocker.FinishLevel(L(0, 2, 0), NumberOfStars.One);
      Assert.Null(SaveManagerAdditions.GetHigherAvailableLevel());
    }

    [Fact]
    public void AchievementsAreReportedWhileNotSignedIn()
    {
      GameRun.Start();
      // Console output is redirected only around the win and restored in finally, so a failing win
      // cannot leave the console captured for other tests.
      var output = new StringWriter();
      var console = Console.Out;
      Console.SetOut(output);
      try
      {
        Win(L(0, 0, 0), NumberOfStars.One);
      }
      finally
      {
        Console.SetOut(console);
      }
      Assert.Contains("Achievement ACHIEVEMENT_ID_00 not reported", output.ToString());

      bool? signedIn = null;
      // Authenticate reports failure through its callback, which has run by the time the assertion
      // reads it.
      SocialNetwork.Authenticate(success => signedIn = success);
      Assert.False(signedIn);
    }

    [Fact]
    public void ChapterDataNamesTheChaptersAssetsAndStoreEntries()
    {
      GameRun.Start();
      var gate = L(1, 0, 0);
      Assert.Equal("SpecificGuiElements_C01", ChapterDataRetriever.GetSpecificGuiElementsCollectionName(gate));
      Assert.Equal("C01", ChapterDataRetriever.GetCoinBreakingAnimationName(gate));
      Assert.Equal("bg_coinC01", ChapterDataRetriever.GetCoinBackgroundName(gate));
      Assert.Equal("Chapter 1", ChapterDataRetriever.GetTitle(gate));
      Assert.Equal("Campaign1_0_0", ChapterDataRetriever.GetChapterStoreAlias(gate));
      // Chapter names follow the chapter number, as C01 for chapter 1; the store alias is Campaign
      // plus the three numbers joined by underscores; chapter 2's currency text colour is pure
      // green.
      Assert.Equal(new Color(0f, 1f, 0f, 1f), ChapterDataRetriever.GetCurrencyTextColor(L(2, 5, 0)));
      // Chapter 3 lies past the chapter data, so asking for its lost-level mark colour throws
      // IndexOutOfRangeException.
      Assert.Throws<IndexOutOfRangeException>(() => ChapterDataRetriever.GetLostLevelMarkColor(L(3, 0, 0)));
    }
  }
}
