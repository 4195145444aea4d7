using System;
using UnityEngine;

namespace peldador.Utils
{
  /// <summary>
  /// Fires its action again and again, each time after a random delay, so that characters of the
  /// same kind do not play their idle clips together.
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
      ScheduleNext();
    }

    void OnDestroy()
    {
      GameTimeScheduler.RemoveAll(DoAction);
    }

    private void ScheduleNext()
    {
      GameTimeScheduler.Schedule(GameTimeScheduler.ScheduleType.Normal, DoAction, 1, UnityEngine.Random.Range(_minimumDelay, _maximumDelay));
    }

    private void DoAction()
    {
      if (mDoActionDelegate != null)
      {
        mDoActionDelegate();
      }
      ScheduleNext();
    }
  }
}
