// Stand-in for UnityEngine (Unity 4): the native side of plugins, UnitySendMessage to an object by name and callbacks arriving on later frames.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
  // What a native plugin does through the engine: its callbacks come on later frames (counted in
  // frames, so a paused game time does not hold them), and some reach a named object's method.
  internal static class NativePlugins
  {
    private static Runner sRunner;

    // UnitySendMessage(objectName, methodName, message).
    internal static void SendMessage(string objectName, string methodName, string message)
    {
      GameObject target = GameObject.Find(objectName);
      if (target == null)
      {
        Debug.LogWarning("UnitySendMessage: no object " + objectName);
        return;
      }
      target.SendMessage(methodName, message);
    }

    // Runs the action in the Update of the frame that many frames from now.
    internal static void Later(int frames, Action action)
    {
      if (sRunner == null)
      {
        GameObject go = new GameObject("NativePlugins");
        Object.DontDestroyOnLoad(go);
        sRunner = go.AddComponent<Runner>();
      }
      sRunner.mPending.Add(new KeyValuePair<int, Action>(Time.frameCount + frames, action));
    }

    private sealed class Runner : MonoBehaviour
    {
      internal readonly List<KeyValuePair<int, Action>> mPending = new List<KeyValuePair<int, Action>>();

      void Update()
      {
        foreach (KeyValuePair<int, Action> pending in mPending.ToArray())
        {
          if (pending.Key > Time.frameCount) continue;
          mPending.Remove(pending);
          pending.Value();
        }
      }
    }
  }
}
