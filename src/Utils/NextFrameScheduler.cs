using System;
using System.Collections.Generic;
using UnityEngine;

namespace peldador.Utils
{
  public class NextFrameSchedulePayload
  {
    private Action _mAction;
    private int _mRegisteredFrameCount;

    public NextFrameSchedulePayload(Action action, int registeredFrameCount)
    {
      _mAction = action;
      _mRegisteredFrameCount = registeredFrameCount;
    }

    public Action Action
    {
      get { return _mAction; }
    }

    public int RegisteredFrameCount
    {
      get { return _mRegisteredFrameCount; }
    }
  }

  static public class NextFrameScheduler
  {
    private static GameObjectBridgeBehaviour sSchedulerBridge;

    private static List<NextFrameSchedulePayload> sSchedules = new List<NextFrameSchedulePayload>();

    public static void Create()
    {
      GameObject newGo = new GameObject(Constants.NEXT_FRAME_SCHEDULER_NAME);
      newGo.isStatic = true;
      UnityEngine.Object.DontDestroyOnLoad(newGo);

      sSchedulerBridge = newGo.AddComponent<GameObjectBridgeBehaviour>();
      sSchedulerBridge.Initialize(Update, null, null);
    }

    /// <summary>
    /// An action runs only once the frame count differs from the frame it was registered in, so it
    /// never runs in the same frame it was scheduled. The loop runs over a copy of the list, so an
    /// action may schedule another, which runs on a later frame.
    /// </summary>
    private static void Update(float time)
    {
      var removables =  new List<NextFrameSchedulePayload>();
      var frameCount = Time.frameCount;

      foreach (var schedule in sSchedules.ToArray())
      {
        if (frameCount != schedule.RegisteredFrameCount)
        {
          schedule.Action.Invoke();
          removables.Add(schedule);
        }
      }

      foreach(var removable in removables){
        sSchedules.Remove(removable);
      }

    }

    /// <summary>
    /// Records the current frame so that Update can hold the call back until a later frame.
    /// </summary>
    public static void Schedule(Action action)
    {
      sSchedules.Add(new NextFrameSchedulePayload(action, Time.frameCount));
    }
  }
}
