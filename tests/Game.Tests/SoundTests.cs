/*
 * Checks music and sound effects on a started game. It covers a saved mute surviving a restart
 * with keepSaves, flag notes played on the map for won levels, nested lowering of the music
 * volume, the map's intro-then-loop music, and chapter music that loops without being replayed.
 * Time passes only through Engine.RunFrames, with seconds turned into frames by FRAMES_PER_SECOND.
 * Sound calls are checked through the text they write to the console.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;
using peldador.MedievalToyWars;
using peldador.NewToyWars.Levels.Identification;

namespace Game.Tests
{
  public class SoundTests
  {
    /// <summary>
    /// The number of frames counted as one second when durations are turned into RunFrames counts.
    /// </summary>
    const int FRAMES_PER_SECOND = 30;

    [Fact]
    public void MuteIsSavedUnlessTemporaryAndTheStartAppliesIt()
    {
      GameRun.Start();
      Assert.False(SoundController.IsMuted());
      Assert.Equal(0.9f, SoundManager.GetVolumeMusic());

      // A normal mute is saved, so it is still on after the restart.
      SoundController.Mute(true);
      Engine.PlayerPrefsPath = Engine.PlayerPrefsPath;
      GameRun.Start(keepSaves: true);
      Assert.True(SoundController.IsMuted());

      // The second false makes this unmute unsaved, so the restart brings back the saved mute.
      SoundController.Mute(false, false);
      Assert.False(SoundController.IsMuted());
      Engine.PlayerPrefsPath = Engine.PlayerPrefsPath;
      GameRun.Start(keepSaves: true);
      Assert.True(SoundController.IsMuted());
    }

    [Fact]
    public void AWonLevelsFlagPlaysItsStarNotesOnTheMap()
    {
      GameRun.Start();
      string notes = "";
      foreach (var stars in new[] { peldador.NewToyWars.NumberOfStars.One, peldador.NewToyWars.NumberOfStars.Three })
      {
        // Level (0, 0, 0) is won with one star and then with three; the flag notes C-1 and E-3
        // match those star counts.
        LevelScene.Load(new LevelIdentification(0, 0, 0)).Endgame(true, stars);
        notes += ServicesTests.ConsoleOf(() =>
        {
          Engine.LoadScene(Scenes.Map.ToString());
          Engine.RunFrames(60);
          Engine.PressKey(KeyCode.Escape);
          Engine.RunFrames(120);
        });
      }
      Assert.Contains("PlaySFX: sfx-flag-C-1", notes);
      Assert.Contains("PlaySFX: sfx-flag-E-3", notes);
      Assert.DoesNotContain("no SFX", notes);
    }

    [Fact]
    public void LowerVolumeLocksNestAndTheLastRemovalFadesBackUp()
    {
      GameRun.Start();
      SoundController.AddLowerVolumeLock();
      SoundController.AddLowerVolumeLock();
      Engine.RunFrames(FRAMES_PER_SECOND);
      // Two locks bring the music down to 0.1 over about two seconds, and after one second it sits
      // part way, between 0.35 and 0.45.
      Assert.InRange(SoundManager.GetVolumeMusic(), 0.35f, 0.45f);
      Engine.RunFrames(FRAMES_PER_SECOND);
      Assert.Equal(0.1f, SoundManager.GetVolumeMusic());

      // With one lock left the volume stays low; only removing the last lock fades it back to 1.
      SoundController.RemoveLowerVolumeLock();
      Engine.RunFrames(3 * FRAMES_PER_SECOND);
      Assert.Equal(0.1f, SoundManager.GetVolumeMusic());

      SoundController.RemoveLowerVolumeLock();
      Engine.RunFrames(3 * FRAMES_PER_SECOND);
      Assert.Equal(1f, SoundManager.GetVolumeMusic());

      SoundController.AddLowerVolumeLock();
      SoundController.AddLowerVolumeLock();
      Engine.RunFrames(2 * FRAMES_PER_SECOND);
      // RemoveAllLowerLocks clears both locks at once and restores full volume.
      SoundController.RemoveAllLowerLocks();
      Engine.RunFrames(2 * FRAMES_PER_SECOND);
      Assert.Equal(1f, SoundManager.GetVolumeMusic());
    }

    [Fact]
    public void MapMusicLoopsAfterItsIntroOnlyOnTheMap()
    {
      GameRun.Start();
      Engine.LoadScene(Scenes.Map.ToString());
      SoundController.PlayMapMusic();
      Assert.Equal("NTO-map-music-intro", SoundManager.GetCurrentSong().name);
      // Nine seconds of frames outlast the intro, after which the loop clip plays.
      Engine.RunFrames(9 * FRAMES_PER_SECOND);
      Assert.Equal("NTO-map-music-loop", SoundManager.GetCurrentSong().name);

      SoundController.PlayMapMusic();
      // Leaving the map stops the music instead of moving on to the loop.
      Engine.LoadScene(Scenes.Splash.ToString());
      Engine.RunFrames(9 * FRAMES_PER_SECOND);
      Assert.Null(SoundManager.GetCurrentSong());
    }

    [Fact]
    public void ChapterMusicWithoutALoopClipLoopsAndIsNotRestarted()
    {
      GameRun.Start();
      var output = new StringWriter();
      var standard = Console.Out;
      // Console output is captured to count Play calls, and the finally block restores it even if
      // a call throws.
      Console.SetOut(output);
      try
      {
        SoundController.PlayGameplayMusic(new ChapterIdentification(1));
        Engine.RunFrames(61 * FRAMES_PER_SECOND);
        SoundController.PlayGameplayMusic(new ChapterIdentification(1));
      }
      finally
      {
        Console.SetOut(standard);
      }
      Assert.Equal("bgm-chapter1", SoundManager.GetCurrentSong().name);
      // Splitting on the Play line gives 2 parts only when it appears once, so neither looping
      // past 61 seconds nor the second PlayGameplayMusic call replayed the song.
      Assert.Equal(2, output.ToString().Split("SoundManager.Play: bgm-chapter1").Length);
    }
  }
}
