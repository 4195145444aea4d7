using System;

namespace peldador.Utils
{
  /// <summary>
  /// Counts locks and reports each flip between unlocked and locked; the count never goes below
  /// zero.
  /// </summary>
  public class Semaphore
  {
    private readonly Action<Semaphore> _mStateChanged;
    private int _mLocks;

    public Semaphore(Action<Semaphore> stateChanged)
    {
      _mStateChanged = stateChanged;
    }

    public bool IsLocked
    {
      get { return _mLocks > 0; }
    }

    public void AddLock()
    {
      _mLocks++;
      if (_mLocks == 1)
      {
        _mStateChanged(this);
      }
    }

    public void RemoveLock()
    {
      if (_mLocks == 0)
      {
        return;
      }

      _mLocks--;
      if (_mLocks == 0)
      {
        _mStateChanged(this);
      }
    }
  }
}
