/*
 * Checks the game-time and next-frame schedulers by counting calls to Count, which increments
 * mCalls. xUnit creates a new instance of the class for each test, so the count starts at zero
 * every time, and the last test only checks that both scheduler objects exist while the Splash
 * scene is loaded.
 */
using UnityEngine;
using Xunit;
using peldador.Utils;

namespace Game.Tests
{
  public class SchedulerTests
  {
    int mCalls;
    void Count() { mCalls++; }

    [Fact]
    public void ScheduledActionRunsOnItsIntervalUntilItsLimit()
    {
      GameRun.Start();
      // The interval is 2.5 frames and the limit is 2 calls. Nothing runs after 2 frames, the
      // first call comes by frame 3, and there are never more than 2 calls, after which the action
      // no longer counts as running.
      GameTimeScheduler.Schedule(GameTimeScheduler.ScheduleType.Normal, Count, 2, Engine.FrameTime * 2.5f);
      Engine.RunFrames(2);
      Assert.Equal(0, mCalls);
      Engine.RunFrames(1);
      Assert.Equal(1, mCalls);
      Engine.RunFrames(10);
      Assert.Equal(2, mCalls);
      Assert.False(GameTimeScheduler.IsRunning(Count));
    }

    [Fact]
    public void PausedAndRemovedActionsStopRunning()
    {
      GameRun.Start();
      GameTimeScheduler.Schedule(GameTimeScheduler.ScheduleType.FixedUpdate, Count, Engine.FrameTime);
      Engine.RunFrames(3);
      int calls = mCalls;
      Assert.True(calls > 0);

      GameTimeScheduler.SetPause(Count, true);
      Engine.RunFrames(3);
      Assert.Equal(calls, mCalls);

      GameTimeScheduler.SetPause(Count, false);
      // The global IsPaused stops the action even though its own pause has just been lifted.
      GameTimeScheduler.IsPaused = true;
      Engine.RunFrames(3);
      Assert.Equal(calls, mCalls);

      GameTimeScheduler.IsPaused = false;
      Engine.RunFrames(3);
      Assert.True(mCalls > calls);
      GameTimeScheduler.RemoveAll(Count);
      calls = mCalls;
      Engine.RunFrames(3);
      Assert.Equal(calls, mCalls);
    }

    [Fact]
    public void NextFrameActionRunsOnceOnTheNextFrameAndMayScheduleAnother()
    {
      GameRun.Start();
      // The first action schedules Count while next-frame actions are running. That second call
      // comes on a later frame, so the total goes from 1 to 2.
      NextFrameScheduler.Schedule(() => NextFrameScheduler.Schedule(Count));
      NextFrameScheduler.Schedule(Count);
      Assert.Equal(0, mCalls);
      Engine.RunFrames(1);
      Assert.Equal(1, mCalls);
      Engine.RunFrames(3);
      Assert.Equal(2, mCalls);
    }

    [Fact]
    public void TheSchedulersOutliveTheSceneLoads()
    {
      GameRun.Start();
      Assert.Equal("Splash", Application.loadedLevelName);
      Assert.NotNull(GameObject.Find("GameScheduler"));
      Assert.NotNull(GameObject.Find("NextFrameScheduler"));
    }
  }
}
