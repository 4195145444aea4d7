/*
 * Checks persistence across game runs: values written through SaveManager, SaveManagerAdditions,
 * TutorialManager, ValuesAccountant and the persistence bridge are read back, often after Restart
 * starts a run that reads the save file again. Besides defaults and round trips, the tests check
 * several rules. The file on disk must hold none of the plain key or value text. The stored bundle
 * version is raised at start but never lowered. Clearing a pending animation flag deletes its key
 * instead of storing false.
 */
using System.IO;
using UnityEngine;
using Xunit;
using peldador.MedievalToyWars;
using peldador.MedievalToyWars.TutorialSystem;
using peldador.NewToyWars;
using peldador.NewToyWars.Databases;
using peldador.NewToyWars.Finance.Shopping;
using peldador.NewToyWars.Levels.Identification;
using peldador.NewToyWars.Map;

namespace Game.Tests
{
  public class SavesTests
  {
    // The next run of the game: the save file is read again from disk.
    static void Restart()
    {
      Engine.PlayerPrefsPath = Engine.PlayerPrefsPath;
      // With keepSaves the stored data carries into the new run. Every test begins with a plain
      // Start, and the default checks depend on that start having no saved values.
      GameRun.Start(keepSaves: true);
    }

    [Fact]
    public void ValueSavedInOneRunIsReadInTheNext()
    {
      GameRun.Start();
      SaveManagerAdditions.SetActualCannon("Gold");
      Restart();
      Assert.Equal("Gold", SaveManagerAdditions.GetActualCannon());
    }

    [Fact]
    public void SaveFileHoldsNoPlainKeysOrValues()
    {
      GameRun.Start();
      // Neither the hat key nor its value, nor the diamond currency key, name or amount, may
      // appear in the raw file text, although the word strings does.
      SaveManagerAdditions.SetActualHat("PlainHatAlias");
      SaveManager.SetValueOfCurrency("Diamonds", 4321f);
      var text = File.ReadAllText(Engine.PlayerPrefsPath);
      Assert.Contains("strings", text);
      foreach (var plain in new[] { "ActualHat", "PlainHatAlias", "ActualValueOfCurrency", "Diamonds", "4321", "Version" })
      {
        Assert.DoesNotContain(plain, text);
      }
    }

    [Fact]
    public void StartStoresTheBundleVersionAndNeverLowersIt()
    {
      GameRun.Start();
      // Start stores the bundle version. If V is the bundle version, a saved V + 1 survives a
      // restart, while a saved V - 0.5 comes back as V.
      var bundleVersion = BundleIdentifierDatabase.Instance.Entries.Version;
      Assert.True(SaveManager.HasVersionSetted());
      Assert.Equal(bundleVersion, SaveManager.GetVersion());

      SaveManager.SetVersion(bundleVersion + 1f);
      Restart();
      Assert.Equal(bundleVersion + 1f, SaveManager.GetVersion());

      SaveManager.SetVersion(bundleVersion - 0.5f);
      Restart();
      Assert.Equal(bundleVersion, SaveManager.GetVersion());
    }

    [Fact]
    public void TutorialIsPendingUntilCleared()
    {
      GameRun.Start();
      // Each tutorial has its own pending flag, true by default, so clearing Crow leaves Rock
      // pending.
      Assert.True(TutorialManager.NeedsToPlayTutorial(Tutorials.Crow));
      TutorialManager.SetNeedsToPlayTutorial(Tutorials.Crow, false);
      Assert.False(TutorialManager.NeedsToPlayTutorial(Tutorials.Crow));
      Assert.True(TutorialManager.NeedsToPlayTutorial(Tutorials.Rock));
    }

    [Fact]
    public void DiamondsFromEnemiesAddUp()
    {
      GameRun.Start();
      // Increments of 3 and 4 add up to 7 under the same key the diamond box test reads.
      ValuesAccountant.IncrementTotalDiamondsEarnedFromEnemies(3);
      ValuesAccountant.IncrementTotalDiamondsEarnedFromEnemies(4);
      Assert.Equal(7, PersistenceBridge.PersistenceManager.GetInt32("TotalDiamondsEarnedFromEnemies", 0));
    }

    [Fact]
    public void HigherLevelPlayedKeepsTheHighestLoadedLevel()
    {
      GameRun.Start();
      // The current level is identified after each load: Level_900_1_2, then the lower
      // Level_900_0_5, then Map. Neither the lower level nor a non-level scene replaces 900-1-2 as
      // the highest.
      foreach (var scene in new[] { "Level_900_1_2", "Level_900_0_5", "Map" })
      {
        Engine.LoadScene(scene);
        LevelNameProcessor.GetCurrentLevelIdentification();
      }
      Assert.Equal(new LevelIdentification(900, 1, 2), LoadingManagerAdditions.HigherLevelPlayed);
    }

    [Fact]
    public void MapProgressFlags()
    {
      GameRun.Start();
      var level = new LevelIdentification(1, 0, 2);
      var mapElement = new MapElementIdentification("Mine");
      // With nothing stored, the focus flag defaults to level 0-0-0.
      Assert.Equal(new LevelIdentification(0, 0, 0), SaveManager.GetFlagToFocus());
      SaveManager.SetFlagToFocus(level);
      Assert.Equal(level, SaveManager.GetFlagToFocus());

      SaveManager.SetAlreadyUnlockedStartLevel(new ChapterIdentification(1), true);
      SaveManager.SetAlreadyUnlockedStartMapElement(mapElement, true);
      SaveManager.SetGroupConstraintFree(level, true);
      Assert.True(SaveManager.AlreadyUnlockedStartLevel(new ChapterIdentification(1)));
      // Chapter 7 was never set, so it reads false.
      Assert.False(SaveManager.AlreadyUnlockedStartLevel(new ChapterIdentification(7)));
      Assert.True(SaveManager.AlreadyUnlockedStartMapElement(mapElement));
      Assert.True(SaveManager.IsGroupConstraintFree(level));

      SaveManager.SetIsPendingAnimation(level, FlagAnimationType.StarUpgrade, true);
      SaveManager.SetIsPendingAnimation(mapElement, "Open", true);
      Assert.True(SaveManager.IsPendingAnimation(level, FlagAnimationType.StarUpgrade));
      Assert.False(SaveManager.IsPendingAnimation(level, FlagAnimationType.Blocked));
      Assert.True(SaveManager.IsPendingAnimation(mapElement, "Open"));
      // Clearing the pending animations removes their keys entirely, as the HasKey checks on the
      // exact saved names show.
      SaveManager.SetIsPendingAnimation(level, FlagAnimationType.StarUpgrade, false);
      SaveManager.SetIsPendingAnimation(mapElement, "Open", false);
      Assert.False(SaveManager.IsPendingAnimation(level, FlagAnimationType.StarUpgrade));
      Assert.False(PersistenceBridge.PersistenceManager.HasKey("IsFlagAnimationStarUpgradePendingIn1-0-2"));
      Assert.False(PersistenceBridge.PersistenceManager.HasKey("IsAnimationOpenPendingInMine"));
    }

    [Fact]
    public void EconomyValues()
    {
      GameRun.Start();
      var generator = new MapElementIdentification("Mine");
      var good = new DurableGood();
      // Fresh defaults are 0 coins, a last-use time of 0 for the generator and the good not
      // bought.
      Assert.Equal(0f, SaveManager.GetValueOfCurrency("Coins"));
      Assert.Equal(0L, SaveManager.GetLastTimeUsedCurrencyGenerator(generator));
      Assert.False(SaveManager.IsDurableGoodBuyed(good));

      SaveManager.SetValueOfCurrency("Coins", 150.5f);
      // This time value is beyond the int range and its low digits differ, so reading back the
      // same value after a restart shows the full 64-bit number was kept.
      SaveManager.SetLastTimeUsedCurrencyGenerator(generator, 636000000000000123L);
      SaveManager.SetDurableGoodBuyed(good, true);
      Restart();
      Assert.Equal(150.5f, SaveManager.GetValueOfCurrency("Coins"));
      Assert.Equal(636000000000000123L, SaveManager.GetLastTimeUsedCurrencyGenerator(generator));
      Assert.True(SaveManager.IsDurableGoodBuyed(good));
    }

    [Fact]
    public void MutedAndVersionSettings()
    {
      GameRun.Start();
      Assert.False(SaveManager.IsMuted());
      SaveManager.SetIsMuted(true);
      Assert.True(SaveManager.IsMuted());
      SaveManager.SetIsMuted(false);
      Assert.False(SaveManager.IsMuted());

      // With the stored version deleted, HasVersionSetted is false and GetVersion falls back to
      // the bundle version.
      PersistenceBridge.PersistenceManager.DeleteKey("Version");
      Assert.False(SaveManager.HasVersionSetted());
      Assert.Equal(BundleIdentifierDatabase.Instance.Entries.Version, SaveManager.GetVersion());
      SaveManager.SetVersion(7.25f);
      Assert.True(SaveManager.HasVersionSetted());
      Assert.Equal(7.25f, SaveManager.GetVersion());
    }

    [Fact]
    public void SaveManagerAdditionsDefaults()
    {
      GameRun.Start();
      var level = new LevelIdentification(2, 1, 0);
      Assert.Equal("Normal", SaveManagerAdditions.GetActualCannon());
      Assert.Equal("Normal", SaveManagerAdditions.GetActualHat());
      // A level video reads as locked until it is set otherwise.
      Assert.True(SaveManagerAdditions.IsLevelVideoLocked(level));
      SaveManagerAdditions.SetIsLevelVideoLocked(level, false);
      Assert.False(SaveManagerAdditions.IsLevelVideoLocked(level));

      SaveManagerAdditions.SetHigherAvailableLevel(level);
      Assert.Equal(level, SaveManagerAdditions.GetHigherAvailableLevel());
      // Passing null clears the higher available level, which then reads back as null.
      SaveManagerAdditions.SetHigherAvailableLevel(null);
      Assert.Null(SaveManagerAdditions.GetHigherAvailableLevel());
    }
  }
}
