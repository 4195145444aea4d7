/*
 * Holds one scheduled action's timer and call count. NeedsToCall adds elapsed time and says when
 * the interval is reached, Invoke runs the action and reports when a finite count is used up, and
 * Stop flags the payload for GameTimeScheduler to drop.
 */
using System;
namespace peldador.Utils
{
  public class SchedulePayload
  {
    private uint mNumberOfTimesToCall;

    private uint mActualNumberOfCalls;

    private float mCurrentTime;
    private float mInterval;

    private Action _mAction;
    private bool _mIsRunning;

    public SchedulePayload(Action action, uint numberOfTimesToCall, float interval)
    {
      _mAction = action;
      _mIsRunning = true;

      mNumberOfTimesToCall = numberOfTimesToCall;

      // For an endless payload the call count stays at zero and is never incremented.
      if (IsInfinity)
      {
        mActualNumberOfCalls = mNumberOfTimesToCall;
      }

      mCurrentTime = 0.0f;
      mInterval = interval;

      NeedsToRemove = false;
    }

    private bool IsInfinity
    {
      get { return mNumberOfTimesToCall == Constants.INFINITY_NUMBER_OF_TIMES_TO_CALL; }
    }

    internal bool NeedsToRemove { get; private set; }
    internal bool Paused { get; set; }
    internal Action Action
    {
      get { return _mAction; }
    }

    internal bool IsRunning { get { return _mIsRunning; } }

    internal void Reset()
    {
      mCurrentTime = 0;
    }

    /// <summary>
    /// IsRunning turns false and the payload is dropped on the scheduler's next pass.
    /// </summary>
    internal void Stop()
    {
      _mIsRunning = false;
      NeedsToRemove = true;
    }

    /// <summary>
    /// Fires when the accumulated time reaches the interval and then resets it to 0, dropping any
    /// overshoot: with interval 1.0 and steps of 0.6, the second step reaches 1.2 and fires, and
    /// the extra 0.2 is lost. An interval of 0 or less fires on every tick.
    /// </summary>
    internal bool NeedsToCall(float time)
    {
      mCurrentTime += time;

      var needsToCall = mCurrentTime.CompareTo(mInterval) >= 0;
      if (needsToCall)
      {
        mCurrentTime = 0.0f;
      }

      return needsToCall;
    }

    /// <summary>
    /// True only when a finite count has just been used up; with a count of 2, the first call
    /// returns false and the second true. An exception from the action stops the count from being
    /// incremented and passes straight out of RunUpdates.
    /// </summary>
    internal bool Invoke()
    {
      _mAction.Invoke();

      if (!IsInfinity)
      {
        mActualNumberOfCalls += 1;
        if (mActualNumberOfCalls == mNumberOfTimesToCall)
        {
          _mIsRunning = false;
          return true;
        }
      }

      return false;
    }
  }
}
