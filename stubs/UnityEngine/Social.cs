// Stand-in for UnityEngine.Social (Unity 4): the platform's sign-in, never signed in here.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
  public interface ILocalUser
  {
    void Authenticate(Action<bool> callback);
  }
}

namespace UnityEngine
{
  public static class Social
  {
    private class LocalUser : ILocalUser
    {
      public void Authenticate(Action<bool> callback)
      {
        Debug.Log("Social: sign-in asked; not signed in");
        // Always passes false, so sign-in never succeeds in this stub, unlike Unity, where the
        // platform's callback can receive true.
        callback(false);
      }
    }

    private static readonly ILocalUser sLocalUser = new LocalUser();

    public static ILocalUser localUser
    {
      get { return sLocalUser; }
    }

    public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
    {
      Debug.Log("Social: progress " + progress + " for " + achievementID + "; not signed in");
      callback(false);
    }
  }
}
