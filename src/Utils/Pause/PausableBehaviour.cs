using System;
using UnityEngine;

namespace peldador.Utils.Pause
{
  /// <summary>
  /// A behaviour that the PhysicsPauseManager pauses and resumes; subclasses and listeners hear
  /// each change.
  /// </summary>
  public class PausableBehaviour : MonoBehaviour
  {
    private bool _mIsPaused;

    public event Action<PausableBehaviour> PauseStateChanged;

    public bool IsPaused
    {
      get { return _mIsPaused; }
      internal set
      {
        if (_mIsPaused == value)
        {
          return;
        }

        _mIsPaused = value;
        OnPauseStateChanged();
        if (PauseStateChanged != null)
        {
          PauseStateChanged(this);
        }
      }
    }

    protected virtual void OnPauseStateChanged()
    {
    }
  }
}
