using System;
using UnityEngine;

namespace peldador.Utils
{
  /// <summary>
  /// Fires its action once, after a random delay, so that characters of the same kind do not play
  /// their start clips together.
  /// </summary>
  public class RandomTimeActionMaker : MonoBehaviour
  {
    [SerializeField]
    private float _minimumDelay = 2f;
    [SerializeField]
    private float _maximumDelay = 6f;

    private Action mDoActionDelegate;

    public Action DoActionDelegate
    {
      set { mDoActionDelegate = value; }
    }

    void Start()
    {
      GameTimeScheduler.Schedule(GameTimeScheduler.ScheduleType.Normal, DoAction, 1, UnityEngine.Random.Range(_minimumDelay, _maximumDelay));
    }

    void OnDestroy()
    {
      GameTimeScheduler.RemoveAll(DoAction);
    }

    private void DoAction()
    {
      if (mDoActionDelegate != null)
      {
        mDoActionDelegate();
      }
    }
  }
}
