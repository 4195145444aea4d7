// Stand-in for UnityEngine (Unity 4): the player going to the background and back (OnApplicationPause).
namespace UnityEngine
{
  public static partial class Engine
  {
    // Sends OnApplicationPause(paused) to every running behaviour, as Unity does when the app is
    // sent to the background (paused = true) or brought back.
    public static void PauseApplication(bool paused)
    {
      foreach (MonoBehaviour mb in Runtime.LiveBehaviours())
      {
        if (Runtime.IsRunning(mb))
        {
          Runtime.Call(mb, MessageTable.For(mb.GetType()).OnApplicationPause, paused);
        }
      }
    }
  }
}
