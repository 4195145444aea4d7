// Stand-in for UnityEngine (Unity 4): Input (mouse and keys fed by Engine) and KeyCode.
using System.Collections.Generic;

namespace UnityEngine
{
  /// <summary>
  /// Only Escape and two mouse codes are defined here; Unity's KeyCode names every key and mouse
  /// button.
  /// </summary>
  public enum KeyCode
  {
    Escape = 27,
    Mouse0 = 323, Mouse2 = 325
  }

  public static class Input
  {
    private const int kButtons = 3;

    private static Vector3 sMousePosition;
    private static readonly bool[] sHeld = new bool[kButtons];
    private static readonly bool[] sDown = new bool[kButtons];
    private static readonly bool[] sUp = new bool[kButtons];
    private static readonly bool[] sRequested = new bool[kButtons];
    private static readonly Queue<bool>[] sTransitions = { new Queue<bool>(), new Queue<bool>(), new Queue<bool>() };
    private static HashSet<KeyCode> sPendingKeys = new HashSet<KeyCode>();
    private static HashSet<KeyCode> sKeysDown = new HashSet<KeyCode>();

    public static Vector3 mousePosition { get { return sMousePosition; } }

    public static bool GetMouseButtonDown(int button) { return Valid(button) && sDown[button]; }
    public static bool GetMouseButtonUp(int button) { return Valid(button) && sUp[button]; }

    public static bool GetKeyDown(KeyCode key)
    {
      if (key >= KeyCode.Mouse0 && key <= KeyCode.Mouse2) return GetMouseButtonDown(key - KeyCode.Mouse0);
      return sKeysDown.Contains(key);
    }

    private static bool Valid(int button)
    {
      return button >= 0 && button < kButtons;
    }

    internal static void SetMousePosition(Vector2 screenPoint)
    {
      sMousePosition = new Vector3(screenPoint.x, screenPoint.y, 0f);
    }

    // Each change is queued, so a press and a release fed between two frames still give one frame down, then one up.
    internal static void SetMouseButton(int button, bool down)
    {
      if (!Valid(button) || sRequested[button] == down) return;
      sRequested[button] = down;
      sTransitions[button].Enqueue(down);
    }

    internal static void PressKey(KeyCode key)
    {
      sPendingKeys.Add(key);
    }

    internal static void BeginFrame()
    {
      for (int b = 0; b < kButtons; b++)
      {
        sDown[b] = false;
        sUp[b] = false;
        if (sTransitions[b].Count == 0) continue;
        bool down = sTransitions[b].Dequeue();
        sHeld[b] = down;
        sDown[b] = down;
        sUp[b] = !down;
      }
      sKeysDown = sPendingKeys;
      sPendingKeys = new HashSet<KeyCode>();
    }

    internal static void Clear()
    {
      sMousePosition = Vector3.zero;
      for (int b = 0; b < kButtons; b++)
      {
        sHeld[b] = false;
        sDown[b] = false;
        sUp[b] = false;
        sRequested[b] = false;
        sTransitions[b].Clear();
      }
      sPendingKeys = new HashSet<KeyCode>();
      sKeysDown = new HashSet<KeyCode>();
    }
  }
}
