// Stand-in for UnityEngine (Unity 4): the driver (Engine, the stand-in's one non-Unity class), Time, Application, Screen.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
  // What Unity's player loop does, run on demand by the host or a test: settings, scenes, frames and input.
  public static partial class Engine
  {
    private static string sResourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");
    private static string sPlayerPrefsPath = Path.Combine(Path.GetTempPath(), "peldador-playerprefs.json");
    private static float sFrameTime = 1f / 30f;
    private static readonly Dictionary<string, Action> sBuilders = new Dictionary<string, Action>();
    private static bool sInFrame;
    private static bool sLoading;
    private static string sPendingScene;
    private static double sFixedAccumulator;

    // The folder holding the Resources data; changing it empties the Resources cache.
    public static string ResourcesPath
    {
      get { return sResourcesPath; }
      set
      {
        sResourcesPath = value;
        Resources.ClearCache();
      }
    }

    // The PlayerPrefs file; setting it makes PlayerPrefs reload from it.
    public static string PlayerPrefsPath
    {
      get { return sPlayerPrefsPath; }
      set
      {
        sPlayerPrefsPath = value;
        PlayerPrefs.Reload();
      }
    }

    public static int ScreenWidth { get; set; } = 1280;
    public static int ScreenHeight { get; set; } = 720;

    // Unscaled seconds per frame.
    public static float FrameTime
    {
      get { return sFrameTime; }
      set { sFrameTime = value; }
    }

    public static void Seed(int seed)
    {
      Random.seed = seed;
    }

    public static void RegisterScene(string name, Action builder)
    {
      sBuilders[name] = builder;
    }

    // Loads at once when called from outside a frame; from game code during a frame (or a scene
    // builder), at the end of that frame, as Application.LoadLevel does.
    public static void LoadScene(string name)
    {
      if (sInFrame || sLoading)
      {
        sPendingScene = name;
        return;
      }
      sPendingScene = null;
      DoLoad(name);
    }

    public static void RunFrames(int count)
    {
      for (int i = 0; i < count; i++) RunFrame();
    }

    // Live root objects in creation order.
    public static IEnumerable<GameObject> RootObjects
    {
      get
      {
        List<GameObject> roots = new List<GameObject>();
        foreach (GameObject go in Runtime.LiveObjects())
        {
          if (go._mTransform._mParent == null) roots.Add(go);
        }
        return roots;
      }
    }

    // For tests: destroys everything now (DontDestroyOnLoad objects too), forgets scene builders,
    // resets time, frame count, input and the Resources cache. PlayerPrefs are untouched.
    public static void Reset()
    {
      sInFrame = false;
      sLoading = true;
      try
      {
        Coroutines.Clear();
        Runtime.sPendingDestroy.Clear();
        Runtime.sTimedDestroy.Clear();
        Runtime.DestroyRoots(false);
        Runtime.sPendingDestroy.Clear();
        Runtime.sTimedDestroy.Clear();
        Coroutines.Clear();
      }
      finally
      {
        sLoading = false;
      }
      sPendingScene = null;
      sBuilders.Clear();
      sFixedAccumulator = 0.0;
      Application.sLoadedLevelName = "";
      Time.Reset();
      Input.Clear();
      Resources.ClearCache();
    }

    public static void SetMousePosition(Vector2 screenPoint)
    {
      Input.SetMousePosition(screenPoint);
    }

    public static void SetMouseButton(int button, bool down)
    {
      Input.SetMouseButton(button, down);
    }

    public static void PressKey(KeyCode key)
    {
      Input.PressKey(key);
    }

    private static void DoLoad(string name)
    {
      sLoading = true;
      try
      {
        Runtime.ProcessPendingDestroys();
        Runtime.DestroyRoots(true);
        Application.sLoadedLevelName = name;
        Time.sLevelLoadTime = Time.sTime;
        Action builder;
        if (name != null && sBuilders.TryGetValue(name, out builder) && builder != null)
        {
          try
          {
            builder();
          }
          catch (Exception e)
          {
            Debug.LogException(e);
          }
        }
        else
        {
          Debug.Log("Scene " + name + " has no builder; loaded empty");
        }
      }
      finally
      {
        sLoading = false;
      }
    }

    private static void RunFrame()
    {
      // Destroys asked for between frames (by the host, a scene builder, an Awake) come first.
      Runtime.ProcessPendingDestroys();
      sInFrame = true;
      try
      {
        Time.BeginFrame(sFrameTime);
        Input.BeginFrame();
        StartPhase();
        float fixedStep = Time.fixedDeltaTime;
        sFixedAccumulator += Time.sDeltaTime;
        while (fixedStep > 0f && sFixedAccumulator + 1e-7 >= fixedStep)
        {
          sFixedAccumulator -= fixedStep;
          Time.sFixedTime += fixedStep;
          Time.sInFixedStep = true;
          try
          {
            foreach (MonoBehaviour mb in Runtime.LiveBehaviours())
            {
              if (mb._mStarted && Runtime.IsRunning(mb)) Runtime.Call(mb, MessageTable.For(mb.GetType()).FixedUpdate, null);
            }
            Physics.Step();
          }
          finally
          {
            Time.sInFixedStep = false;
          }
        }
        StartPhase();
        foreach (MonoBehaviour mb in Runtime.LiveBehaviours())
        {
          if (mb._mStarted && Runtime.IsRunning(mb)) Runtime.Call(mb, MessageTable.For(mb.GetType()).Update, null);
        }
        Coroutines.RunPhase(false);
        foreach (MonoBehaviour mb in Runtime.LiveBehaviours())
        {
          if (mb._mStarted && Runtime.IsRunning(mb)) Runtime.Call(mb, MessageTable.For(mb.GetType()).LateUpdate, null);
        }
        Coroutines.RunPhase(true);
      }
      finally
      {
        sInFrame = false;
      }
      Runtime.ProcessPendingDestroys();
      if (sPendingScene != null)
      {
        string scene = sPendingScene;
        sPendingScene = null;
        DoLoad(scene);
      }
    }

    // Start, once, for every enabled behaviour of an active object that has not started yet.
    private static void StartPhase()
    {
      foreach (MonoBehaviour mb in Runtime.LiveBehaviours())
      {
        if (mb._mStarted || !Runtime.IsRunning(mb)) continue;
        mb._mStarted = true;
        Runtime.Call(mb, MessageTable.For(mb.GetType()).Start, null);
      }
    }
  }

  public static class Time
  {
    internal static double sTime;
    internal static double sUnscaledTime;
    internal static double sFixedTime;
    internal static double sLevelLoadTime;
    internal static float sDeltaTime;
    internal static float sUnscaledDeltaTime;
    internal static int sFrameCount;
    internal static bool sInFixedStep;
    private static float sTimeScale = 1f;
    private static float sFixedDeltaTime = 0.02f;

    // Scaled; inside FixedUpdate it is the fixed step, as in Unity.
    public static float deltaTime { get { return sInFixedStep ? sFixedDeltaTime : sDeltaTime; } }
    public static float unscaledDeltaTime { get { return sUnscaledDeltaTime; } }
    public static float time { get { return (float)(sInFixedStep ? sFixedTime : sTime); } }
    // The number of the current frame (1 during the first frame); between frames, the last one run.
    public static int frameCount { get { return sFrameCount; } }

    public static float fixedDeltaTime
    {
      get { return sFixedDeltaTime; }
      set { sFixedDeltaTime = Math.Max(0.0001f, value); }
    }

    public static float timeScale
    {
      get { return sTimeScale; }
      set { sTimeScale = Math.Max(0f, value); }
    }

    internal static void BeginFrame(float frameTime)
    {
      sFrameCount++;
      sUnscaledDeltaTime = frameTime;
      sDeltaTime = frameTime * sTimeScale;
      sUnscaledTime += frameTime;
      sTime += sDeltaTime;
    }

    internal static void Reset()
    {
      sTime = 0.0;
      sUnscaledTime = 0.0;
      sFixedTime = 0.0;
      sLevelLoadTime = 0.0;
      sDeltaTime = 0f;
      sUnscaledDeltaTime = 0f;
      sFrameCount = 0;
      sInFixedStep = false;
      sTimeScale = 1f;
      sFixedDeltaTime = 0.02f;
    }
  }

  public static class Application
  {
    internal static string sLoadedLevelName = "";

    public static string loadedLevelName { get { return sLoadedLevelName; } }
    // The stand-in has no editor: the game is always playing.
    public static bool isPlaying { get { return true; } }
    public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }

    public static void LoadLevel(string name)
    {
      Engine.LoadScene(name);
    }

    public static void OpenURL(string url)
    {
      Debug.Log("OpenURL: " + url);
    }
  }

  public static class Screen
  {
    public static int height { get { return Engine.ScreenHeight; } }
  }
}
