/*
 * Runs actions repeatedly on frame or physics ticks. Create must be called first: it builds a
 * persistent bridge object whose Update and FixedUpdate feed the elapsed time into RunUpdates,
 * which walks the matching static list of SchedulePayload objects. Schedule adds a payload to a
 * list, SetPause, Reset and RemoveAll find payloads by delegate equality, and payloads leave the
 * list only inside RunUpdates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace peldador.Utils
{
  static public class GameTimeScheduler
  {
    public enum ScheduleType
    {
      Normal,
      FixedUpdate,
    }

    private static GameObjectBridgeBehaviour sSchedulerBehaviour;
    /// <summary>
    /// Disabling the bridge stops Unity from calling its Update and FixedUpdate, so every schedule
    /// freezes at once; both accessors need Create to have run first.
    /// </summary>
    public static bool IsPaused
    {
      get { return !sSchedulerBehaviour.enabled; }
      set { sSchedulerBehaviour.enabled = !value; }
    }

    private static List<SchedulePayload> sFixedUpdateSchedules = new List<SchedulePayload>();
    private static List<SchedulePayload> sUpdateSchedules = new List<SchedulePayload>();

    public static void Create()
    {
      GameObject newGo = new GameObject(Constants.SCHEDULER_OBJECT_NAME,
                                        typeof(GameObjectBridgeBehaviour));

      newGo.isStatic = true;
      // Keeps the scheduler object alive across scene loads.
      UnityEngine.Object.DontDestroyOnLoad(newGo);

      sSchedulerBehaviour = newGo.GetComponent<GameObjectBridgeBehaviour>();
      sSchedulerBehaviour.Initialize(Update, FixedUpdate, null);
    }

    public static bool IsRunning(Action action)
    {
      // Delegate equality matches the same method on the same target, so each lambda instance
      // counts as its own action.
      var normalPayloads = GetPayload(ScheduleType.Normal).Where(payload => payload.Action.Equals(action)).ToArray();
      if(normalPayloads.Length > 0)
      {
        return true;
      }

      var fixedPayloads = GetPayload(ScheduleType.FixedUpdate).Where(payload => payload.Action.Equals(action)).ToArray();
      if (fixedPayloads.Length > 0)
      {
        return true;
      }

      return false;
    }

    public static void SetPause(Action action, bool isPaused)
    {
      GetPayload(ScheduleType.Normal).Where(payload => payload.Action.Equals(action)).ForEach(payload => payload.Paused = isPaused);
      GetPayload(ScheduleType.FixedUpdate).Where(payload => payload.Action.Equals(action)).ForEach(payload => payload.Paused = isPaused);
    }

    public static void Reset(Action action)
    {
      GetPayload(ScheduleType.Normal).Where(payload => payload.Action.Equals(action)).ForEach(payload => payload.Reset());
      GetPayload(ScheduleType.FixedUpdate).Where(payload => payload.Action.Equals(action)).ForEach(payload => payload.Reset());
    }

    public static SchedulePayload Schedule(ScheduleType scheduleType, Action action, float interval)
    {
      // A count of zero makes the payload repeat until it is removed.
      return Schedule(scheduleType, action, Constants.INFINITY_NUMBER_OF_TIMES_TO_CALL, interval);
    }

    /// <summary>
    /// With a count of 3 and interval 0.5, the action runs about every half second and the payload
    /// is dropped after the third call.
    /// </summary>
    public static SchedulePayload Schedule(ScheduleType scheduleType, Action action, uint numberOfTimesToCall, float interval)
    {
      var payload = new SchedulePayload(action, numberOfTimesToCall, interval);

      GetPayload(scheduleType).Add(payload);

      return payload;
    }

    /// <summary>
    /// Removal is deferred: Stop only flags the payloads, and each list drops them the next time
    /// RunUpdates walks it, without calling them again.
    /// </summary>
    public static void RemoveAll(Action action)
    {
      MarkToDelete(ScheduleType.FixedUpdate, action);
      MarkToDelete(ScheduleType.Normal, action);
    }

    /// <summary>
    /// Any value outside the two cases gives null.
    /// </summary>
    private static List<SchedulePayload> GetPayload(ScheduleType scheduleType)
    {
      List<SchedulePayload> payloads = null;

      switch (scheduleType)
      {
        case ScheduleType.Normal:
          payloads = sUpdateSchedules;
          break;
        case ScheduleType.FixedUpdate:
          payloads = sFixedUpdateSchedules;
          break;
      }

      return payloads;
    }

    private static void MarkToDelete(ScheduleType scheduleType, Action action)
    {
      var payloads = GetPayload(scheduleType);

      var payloadsFound = payloads.FindAll(lPayload => lPayload.Action.Equals(action));

      foreach (var payload in payloadsFound)
      {
        payload.Stop();
      }
    }

    internal static void Update(float time)
    {
      RunUpdates(ScheduleType.Normal, time);
    }

    internal static void FixedUpdate(float time)
    {
      RunUpdates(ScheduleType.FixedUpdate, time);
    }

    /// <summary>
    /// The payload is removed if it has been stopped, or if an unpaused payload is due and its last
    /// allowed call has just run. Short-circuiting means a paused payload gains no time. The i--
    /// after RemoveAt keeps the next item from being skipped, and because Count is read on each
    /// pass, a payload scheduled from inside an action is visited in the same tick.
    /// </summary>
    private static void RunUpdates(ScheduleType scheduleType, float time)
    {
      var schedules = GetPayload(scheduleType);
      for (var i = 0; i < schedules.Count; i++)
      {
        var schedule = schedules[i];
        if (schedule.NeedsToRemove || (!schedule.Paused && schedule.NeedsToCall(time) && schedule.Invoke()))
        {
          schedules.RemoveAt(i);
          i--;
        }
      }
    }
  }
}
