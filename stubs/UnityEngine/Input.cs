// Stand-in for UnityEngine (Unity 4): Input (mouse and keys fed by Engine) and KeyCode.
using System.Collections.Generic;

namespace UnityEngine
{
  public enum KeyCode
  {
    None = 0,
    Backspace = 8,
    Tab = 9,
    Return = 13,
    Escape = 27,
    Space = 32,
    Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
    A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
    Delete = 127,
    UpArrow = 273, DownArrow, RightArrow, LeftArrow,
    Menu = 319,
    Mouse0 = 323, Mouse1, Mouse2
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
    public static int touchCount { get { return 0; } }
    public static bool multiTouchEnabled { get; set; }
    public static bool anyKey { get { return sKeysDown.Count > 0 || sHeld[0] || sHeld[1] || sHeld[2]; } }
    public static bool anyKeyDown { get { return sKeysDown.Count > 0 || sDown[0] || sDown[1] || sDown[2]; } }

    public static bool GetMouseButton(int button) { return Valid(button) && sHeld[button]; }
    public static bool GetMouseButtonDown(int button) { return Valid(button) && sDown[button]; }
    public static bool GetMouseButtonUp(int button) { return Valid(button) && sUp[button]; }

    public static bool GetKeyDown(KeyCode key)
    {
      if (key >= KeyCode.Mouse0 && key <= KeyCode.Mouse2) return GetMouseButtonDown(key - KeyCode.Mouse0);
      return sKeysDown.Contains(key);
    }

    // A pressed key counts as held for the one frame it is down.
    public static bool GetKey(KeyCode key)
    {
      if (key >= KeyCode.Mouse0 && key <= KeyCode.Mouse2) return GetMouseButton(key - KeyCode.Mouse0);
      return sKeysDown.Contains(key);
    }

    public static bool GetKeyUp(KeyCode key)
    {
      if (key >= KeyCode.Mouse0 && key <= KeyCode.Mouse2) return GetMouseButtonUp(key - KeyCode.Mouse0);
      return false;
    }

    public static float GetAxis(string axisName) { return 0f; }
    public static float GetAxisRaw(string axisName) { return 0f; }
    public static bool GetButton(string buttonName) { return false; }
    public static bool GetButtonDown(string buttonName) { return false; }
    public static bool GetButtonUp(string buttonName) { return false; }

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
