// Stand-in for UnityEngine (Unity 4): Component, Behaviour, MonoBehaviour with coroutines, Transform, Camera, ScriptableObject.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
  public class Component : Object
  {
    [NonSerialized] internal GameObject _mGameObject;

    public GameObject gameObject { get { return _mGameObject; } }
    public Transform transform { get { return _mGameObject != null ? _mGameObject._mTransform : null; } }

    public string tag
    {
      get { return _mGameObject != null ? _mGameObject.tag : null; }
      set { if (_mGameObject != null) _mGameObject.tag = value; }
    }

    public T GetComponent<T>() { return _mGameObject != null ? _mGameObject.GetComponent<T>() : default(T); }
    public T[] GetComponents<T>() { return _mGameObject != null ? _mGameObject.GetComponents<T>() : new T[0]; }
    public T GetComponentInChildren<T>() { return _mGameObject != null ? _mGameObject.GetComponentInChildren<T>() : default(T); }
    public T GetComponentInChildren<T>(bool includeInactive) { return _mGameObject != null ? _mGameObject.GetComponentInChildren<T>(includeInactive) : default(T); }
    public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
    public T[] GetComponentsInChildren<T>(bool includeInactive) { return _mGameObject != null ? _mGameObject.GetComponentsInChildren<T>(includeInactive) : new T[0]; }
    public T GetComponentInParent<T>() { return _mGameObject != null ? _mGameObject.GetComponentInParent<T>() : default(T); }

    public Renderer renderer { get { return GetComponent<Renderer>(); } }
    public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
    public Collider collider { get { return GetComponent<Collider>(); } }
    public Camera camera { get { return GetComponent<Camera>(); } }
  }

  public class Behaviour : Component
  {
    private bool _mEnabled = true;

    public bool enabled
    {
      get { return _mEnabled; }
      set
      {
        if (_mEnabled == value) return;
        _mEnabled = value;
        MonoBehaviour mb = this as MonoBehaviour;
        if (mb != null) Runtime.Refresh(mb);
      }
    }
  }

  public class MonoBehaviour : Behaviour
  {
    [NonSerialized] internal bool _mAwoken;
    [NonSerialized] internal bool _mEnableCalled;
    [NonSerialized] internal bool _mStarted;
    [NonSerialized] internal List<Coroutine> _mCoroutines;

    public Coroutine StartCoroutine(IEnumerator routine)
    {
      if (routine == null)
      {
        Debug.LogError("StartCoroutine: routine is null");
        return null;
      }
      if (_mDestroyed || _mGameObject == null || !_mGameObject.IsLive || !_mGameObject.activeInHierarchy)
      {
        Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
        return null;
      }
      Coroutine co = new Coroutine(this, routine);
      if (_mCoroutines == null) _mCoroutines = new List<Coroutine>();
      _mCoroutines.Add(co);
      Coroutines.Begin(co);
      return co;
    }

    public void StopAllCoroutines()
    {
      if (_mCoroutines == null) return;
      foreach (Coroutine co in _mCoroutines.ToArray()) Coroutines.Finish(co);
    }
  }

  public class YieldInstruction
  {
  }

  public sealed class Coroutine : YieldInstruction
  {
    internal readonly MonoBehaviour _mOwner;
    internal readonly IEnumerator _mRoutine;
    internal readonly Stack<IEnumerator> _mStack = new Stack<IEnumerator>();
    internal object _mWait;
    internal int _mWaitFrame;
    internal double _mWaitUntil;
    internal bool _mDone;

    internal Coroutine(MonoBehaviour owner, IEnumerator routine)
    {
      _mOwner = owner;
      _mRoutine = routine;
      _mStack.Push(routine);
    }
  }

  public sealed class WaitForSeconds : YieldInstruction
  {
    internal readonly float _mSeconds;

    public WaitForSeconds(float seconds)
    {
      _mSeconds = seconds;
    }
  }

  public sealed class WaitForEndOfFrame : YieldInstruction
  {
  }

  // Runs coroutines: one step when started, then after Update each frame once what they yielded is over.
  internal static class Coroutines
  {
    internal static readonly List<Coroutine> sAll = new List<Coroutine>();

    internal static void Begin(Coroutine co)
    {
      sAll.Add(co);
      Step(co);
    }

    internal static void Finish(Coroutine co)
    {
      co._mDone = true;
      if (co._mOwner._mCoroutines != null) co._mOwner._mCoroutines.Remove(co);
    }

    private static void Step(Coroutine co)
    {
      while (!co._mDone)
      {
        IEnumerator top = co._mStack.Peek();
        bool moved;
        try
        {
          moved = top.MoveNext();
        }
        catch (Exception e)
        {
          Debug.LogException(e);
          Finish(co);
          return;
        }
        if (co._mDone) return;
        if (!moved)
        {
          co._mStack.Pop();
          if (co._mStack.Count == 0)
          {
            Finish(co);
            return;
          }
          continue;
        }
        object yielded = top.Current;
        IEnumerator nested = yielded as IEnumerator;
        if (nested != null)
        {
          co._mStack.Push(nested);
          continue;
        }
        co._mWait = yielded;
        co._mWaitFrame = Time.frameCount;
        WaitForSeconds seconds = yielded as WaitForSeconds;
        if (seconds != null) co._mWaitUntil = Time.sTime + seconds._mSeconds;
        return;
      }
    }

    private static bool Ready(Coroutine co, bool endOfFrame)
    {
      object wait = co._mWait;
      if (wait is WaitForEndOfFrame) return endOfFrame || Time.frameCount > co._mWaitFrame;
      if (endOfFrame) return false;
      if (Time.frameCount <= co._mWaitFrame) return false;
      if (wait == null) return true;
      WaitForSeconds seconds = wait as WaitForSeconds;
      if (seconds != null) return Time.sTime >= co._mWaitUntil - 1e-9;
      WWW www = wait as WWW;
      if (www != null) return www.isDone;
      Coroutine other = wait as Coroutine;
      if (other != null) return other._mDone;
      return true;
    }

    internal static void RunPhase(bool endOfFrame)
    {
      // Later passes resume, in the same frame, coroutines waiting on one that has just finished.
      bool waitersOnly = false;
      for (int pass = 0; pass < 16; pass++)
      {
        bool resumed = false;
        foreach (Coroutine co in sAll.ToArray())
        {
          if (co._mDone) continue;
          if (co._mOwner._mDestroyed)
          {
            Finish(co);
            continue;
          }
          if (waitersOnly && !(co._mWait is Coroutine)) continue;
          if (!Ready(co, endOfFrame)) continue;
          Step(co);
          resumed = true;
        }
        if (!resumed) break;
        waitersOnly = true;
      }
      sAll.RemoveAll(c => c._mDone);
    }

    internal static void Clear()
    {
      foreach (Coroutine co in sAll) co._mDone = true;
      sAll.Clear();
    }
  }

  public class Transform : Component, IEnumerable
  {
    [NonSerialized] internal Vector3 _mLocalPosition = Vector3.zero;
    [NonSerialized] internal Quaternion _mLocalRotation = Quaternion.identity;
    [NonSerialized] internal Vector3 _mLocalScale = Vector3.one;
    [NonSerialized] internal Transform _mParent;
    [NonSerialized] internal readonly List<Transform> _mChildren = new List<Transform>();

    protected Transform()
    {
    }

    public Vector3 localPosition { get { return _mLocalPosition; } set { _mLocalPosition = value; } }
    public Vector3 localScale { get { return _mLocalScale; } set { _mLocalScale = value; } }

    public Vector3 position
    {
      get { return _mParent == null ? _mLocalPosition : _mParent.TransformPoint(_mLocalPosition); }
      set { _mLocalPosition = _mParent == null ? value : _mParent.InverseTransformPoint(value); }
    }

    public Quaternion rotation
    {
      get { return _mParent == null ? _mLocalRotation : _mParent.rotation * _mLocalRotation; }
      set { _mLocalRotation = _mParent == null ? value : Quaternion.Inverse(_mParent.rotation) * value; }
    }

    public Vector3 lossyScale
    {
      get { return _mParent == null ? _mLocalScale : Vector3.Scale(_mParent.lossyScale, _mLocalScale); }
    }

    public Vector3 up { get { return rotation * Vector3.up; } set { rotation = Quaternion.FromToRotation(Vector3.up, value); } }

    public Transform parent
    {
      get { return _mParent; }
      set { SetParent(value, true); }
    }

    public Transform root
    {
      get
      {
        Transform t = this;
        while (t._mParent != null) t = t._mParent;
        return t;
      }
    }

    public int childCount { get { return _mChildren.Count; } }

    public void SetParent(Transform newParent, bool worldPositionStays)
    {
      if (ReferenceEquals(newParent, _mParent)) return;
      if (newParent != null && newParent.IsChildOf(this))
      {
        Debug.LogError("SetParent: cannot parent " + name + " under its own child " + newParent.name);
        return;
      }
      Vector3 worldPosition = position;
      Quaternion worldRotation = rotation;
      Vector3 worldScale = lossyScale;
      GameObject go = gameObject;
      bool wasActive = go.activeInHierarchy;
      if (_mParent != null) _mParent._mChildren.Remove(this);
      _mParent = newParent;
      if (newParent != null) newParent._mChildren.Add(this);
      if (worldPositionStays)
      {
        position = worldPosition;
        rotation = worldRotation;
        _mLocalScale = newParent == null ? worldScale : Divide(worldScale, newParent.lossyScale);
      }
      if (go.IsLive && wasActive != go.activeInHierarchy) Runtime.RefreshTree(go);
    }

    public Transform GetChild(int index)
    {
      if (index < 0 || index >= _mChildren.Count) throw new UnityException("Transform child out of bounds");
      return _mChildren[index];
    }

    public Transform FindChild(string name)
    {
      return Find(name);
    }

    // A direct child by name, or a path of names such as "a/b".
    public Transform Find(string name)
    {
      if (name == null) return null;
      Transform current = this;
      foreach (string part in name.Split('/'))
      {
        if (part.Length == 0) continue;
        Transform next = null;
        foreach (Transform child in current._mChildren)
        {
          if (child.name == part)
          {
            next = child;
            break;
          }
        }
        if (next == null) return null;
        current = next;
      }
      return current;
    }

    public bool IsChildOf(Transform parent)
    {
      for (Transform t = this; t != null; t = t._mParent)
      {
        if (ReferenceEquals(t, parent)) return true;
      }
      return false;
    }

    public Vector3 TransformPoint(Vector3 point)
    {
      Vector3 inParent = _mLocalPosition + _mLocalRotation * Vector3.Scale(_mLocalScale, point);
      return _mParent == null ? inParent : _mParent.TransformPoint(inParent);
    }

    public Vector3 InverseTransformPoint(Vector3 point)
    {
      Vector3 inParent = _mParent == null ? point : _mParent.InverseTransformPoint(point);
      return Divide(Quaternion.Inverse(_mLocalRotation) * (inParent - _mLocalPosition), _mLocalScale);
    }

    public IEnumerator GetEnumerator()
    {
      return _mChildren.ToArray().GetEnumerator();
    }

    private static Vector3 Divide(Vector3 a, Vector3 b)
    {
      return new Vector3(b.x == 0f ? 0f : a.x / b.x, b.y == 0f ? 0f : a.y / b.y, b.z == 0f ? 0f : a.z / b.z);
    }
  }

  public class RectTransform : Transform
  {
    protected RectTransform()
    {
    }
  }

  public class Camera : Behaviour
  {
    private float _mAspect = -1f;

    public bool orthographic = true;
    public float orthographicSize = 5f;
    public float depth;

    // The first enabled camera of an active object tagged "MainCamera", else the first enabled active camera.
    public static Camera main
    {
      // When no enabled camera is tagged MainCamera, this falls back to the first enabled camera
      // on an active object; Unity returns null in that case.
      get
      {
        Camera first = null;
        foreach (GameObject go in Runtime.LiveObjects())
        {
          if (!go.activeInHierarchy) continue;
          foreach (Component c in go._mComponents)
          {
            Camera cam = c as Camera;
            if (cam == null || cam._mDestroyed || !cam.enabled) continue;
            if (go.CompareTag("MainCamera")) return cam;
            if (first == null) first = cam;
          }
        }
        return first;
      }
    }

    public float aspect
    {
      get { return _mAspect > 0f ? _mAspect : (float)Engine.ScreenWidth / Engine.ScreenHeight; }
      set { _mAspect = value; }
    }

    /// <summary>
    /// This is always the full screen height; Unity gives the height of the camera's own viewport
    /// rectangle.
    /// </summary>
    public int pixelHeight { get { return Engine.ScreenHeight; } }

    // Orthographic mapping from the camera's position (its rotation is ignored): screen (0,0) is bottom-left.
    public Vector3 ScreenToWorldPoint(Vector3 position)
    {
      // The orthographic mapping is used even when orthographic is false, whereas Unity projects
      // through the perspective frustum for such a camera.
      Vector3 cam = transform.position;
      float halfHeight = orthographicSize;
      float halfWidth = orthographicSize * aspect;
      float x = cam.x + (position.x / Engine.ScreenWidth * 2f - 1f) * halfWidth;
      float y = cam.y + (position.y / Engine.ScreenHeight * 2f - 1f) * halfHeight;
      return new Vector3(x, y, cam.z + position.z);
    }

    /// <summary>
    /// This is orthographic whatever the orthographic flag says, and the camera's rotation is
    /// ignored; Unity uses the camera's full projection and orientation.
    /// </summary>
    public Vector3 WorldToScreenPoint(Vector3 position)
    {
      Vector3 cam = transform.position;
      float halfHeight = orthographicSize;
      float halfWidth = orthographicSize * aspect;
      float x = ((position.x - cam.x) / halfWidth + 1f) * 0.5f * Engine.ScreenWidth;
      float y = ((position.y - cam.y) / halfHeight + 1f) * 0.5f * Engine.ScreenHeight;
      return new Vector3(x, y, position.z - cam.z);
    }

    // True when a world point lies inside this camera's orthographic rectangle.
    internal bool SeesPoint(Vector3 point)
    {
      Vector3 cam = transform.position;
      float halfHeight = orthographicSize;
      float halfWidth = orthographicSize * aspect;
      return point.x >= cam.x - halfWidth && point.x <= cam.x + halfWidth && point.y >= cam.y - halfHeight && point.y <= cam.y + halfHeight;
    }
  }

  public class ScriptableObject : Object
  {
    internal static ScriptableObject CreateSilently(Type type)
    {
      if (type == null || !typeof(ScriptableObject).IsAssignableFrom(type) || type.IsAbstract)
      {
        Debug.LogError("ScriptableObject.CreateInstance: cannot create " + (type == null ? "null" : type.FullName));
        return null;
      }
      try
      {
        return (ScriptableObject)Runtime.NewInstance(type);
      }
      catch (System.Reflection.TargetInvocationException e)
      {
        Debug.LogException(e.InnerException ?? e);
        return null;
      }
    }

    internal static void Awaken(ScriptableObject so)
    {
      MessageTable table = MessageTable.For(so.GetType());
      Runtime.Call(so, table.Awake, null);
      Runtime.Call(so, table.OnEnable, null);
    }
  }

  public class TextAsset : Object
  {
    internal string _mText = "";

    public string text { get { return _mText; } }
    public override string ToString() { return _mText; }
  }

  public class UnityException : Exception
  {
    public UnityException() { }
    public UnityException(string message) : base(message) { }
  }
}
