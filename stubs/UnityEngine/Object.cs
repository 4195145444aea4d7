// Stand-in for UnityEngine (Unity 4): object model (Object, GameObject), message lifecycle, destruction and Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
  public class Object
  {
    private static int sNextInstanceId;

    [NonSerialized] private int _mInstanceId;
    [NonSerialized] internal string _mName = "";
    [NonSerialized] internal bool _mDestroyed;

    public Object()
    {
      _mInstanceId = ++sNextInstanceId;
    }

    public string name
    {
      get
      {
        Component c = this as Component;
        if (c != null && c._mGameObject != null) return c._mGameObject.name;
        return _mName;
      }
      set
      {
        Component c = this as Component;
        if (c != null && c._mGameObject != null) c._mGameObject.name = value;
        else _mName = value;
      }
    }

    public static void Destroy(Object obj)
    {
      Runtime.DestroyLater(obj, 0f);
    }

    public static void DestroyImmediate(Object obj)
    {
      // Unlike Destroy in this stub, this neither refuses prefab assets nor reports a Transform,
      // which is silently kept; Unity's DestroyImmediate logs an error for both.
      Runtime.DestroyNow(obj);
    }

    public static void DontDestroyOnLoad(Object target)
    {
      GameObject go = target as GameObject;
      Component c = target as Component;
      if (c != null) go = c._mGameObject;
      if (go == null) return;
      go.transform.root.gameObject._mDontDestroyOnLoad = true;
    }

    public static Object Instantiate(Object original)
    {
      return Runtime.Clone(original, false, Vector3.zero, Quaternion.identity);
    }

    public static T Instantiate<T>(T original) where T : Object
    {
      return (T)Runtime.Clone(original, false, Vector3.zero, Quaternion.identity);
    }

    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
    {
      return (T)Runtime.Clone(original, true, position, rotation);
    }

    public static T FindObjectOfType<T>() where T : Object
    {
      return (T)FindObjectOfType(typeof(T));
    }

    public static T[] FindObjectsOfType<T>() where T : Object
    {
      List<Object> found = Runtime.FindObjects(typeof(T), false);
      T[] result = new T[found.Count];
      for (int i = 0; i < result.Length; i++) result[i] = (T)found[i];
      return result;
    }

    public static Object FindObjectOfType(Type type)
    {
      List<Object> found = Runtime.FindObjects(type, true);
      return found.Count > 0 ? found[0] : null;
    }

    public static bool operator ==(Object a, Object b)
    {
      bool aNull = (object)a == null;
      bool bNull = (object)b == null;
      if (aNull && bNull) return true;
      if (aNull) return b._mDestroyed;
      if (bNull) return a._mDestroyed;
      return ReferenceEquals(a, b);
    }

    public static bool operator !=(Object a, Object b)
    {
      return !(a == b);
    }

    public override bool Equals(object other)
    {
      if (other == null) return _mDestroyed;
      return ReferenceEquals(this, other);
    }

    public override int GetHashCode()
    {
      return _mInstanceId;
    }

    public override string ToString()
    {
      return name + " (" + GetType().FullName + ")";
    }
  }

  public sealed class GameObject : Object
  {
    [NonSerialized] internal readonly List<Component> _mComponents = new List<Component>();
    [NonSerialized] internal Transform _mTransform;
    [NonSerialized] internal bool _mActiveSelf = true;
    // A prefab asset (or a copy still being built): gets no messages and is not part of the scene.
    [NonSerialized] internal bool _mIsTemplate;
    [NonSerialized] internal bool _mDontDestroyOnLoad;
    [NonSerialized] internal bool _mDying;
    [NonSerialized] private string _mTag = "Untagged";

    public GameObject() : this("New Game Object")
    {
    }

    public GameObject(string name) : this(name, false)
    {
    }

    public GameObject(string name, params Type[] components) : this(name, false)
    {
      if (components == null) return;
      foreach (Type t in components) AddComponent(t);
    }

    internal GameObject(string name, bool template)
    {
      _mName = name;
      _mIsTemplate = template;
      _mTransform = (Transform)Runtime.CreateComponent(typeof(Transform), this);
      if (!template) Runtime.RegisterObject(this);
    }

    internal bool IsLive
    {
      get { return !_mIsTemplate && !_mDestroyed; }
    }

    public Transform transform { get { return _mTransform; } }
    public GameObject gameObject { get { return this; } }
    public bool activeSelf { get { return _mActiveSelf; } }
    public bool isStatic { get; set; }
    /// <summary>
    /// Any int is stored here; Unity rejects a layer outside 0 to 31 with an error.
    /// </summary>
    public int layer { get; set; }

    public string tag
    {
      get { return _mTag; }
      // Any string is accepted here, and null becomes Untagged; Unity throws for a tag that is not
      // defined in the project's tag list.
      set { _mTag = value ?? "Untagged"; }
    }

    public bool activeInHierarchy
    {
      get
      {
        if (!_mActiveSelf) return false;
        Transform p = _mTransform != null ? _mTransform._mParent : null;
        return p == null || p.gameObject.activeInHierarchy;
      }
    }

    public bool CompareTag(string tagName)
    {
      // A tag that is not defined simply gives false here; Unity also logs an error for it.
      return _mTag == tagName;
    }

    public void SetActive(bool value)
    {
      if (_mActiveSelf == value) return;
      _mActiveSelf = value;
      if (IsLive) Runtime.RefreshTree(this);
    }

    public T AddComponent<T>() where T : Component
    {
      return (T)AddComponent(typeof(T));
    }

    /// <summary>
    /// DisallowMultipleComponent is never checked here, so a second copy of such a component is
    /// always added; Unity refuses to add it.
    /// </summary>
    public Component AddComponent(Type componentType)
    {
      if (componentType == null || !typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract)
      {
        Debug.LogError("AddComponent: cannot add " + (componentType == null ? "null" : componentType.FullName) + " to " + _mName);
        return null;
      }
      if (typeof(Transform).IsAssignableFrom(componentType)) return _mTransform;
      foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
      {
        AddRequired(req.m_Type0);
        AddRequired(req.m_Type1);
        AddRequired(req.m_Type2);
      }
      Component c = Runtime.CreateComponent(componentType, this);
      if (c == null) return null;
      MonoBehaviour mb = c as MonoBehaviour;
      if (mb != null && IsLive)
      {
        Runtime.RegisterBehaviour(mb);
        Runtime.Refresh(mb);
      }
      return c;
    }

    private void AddRequired(Type t)
    {
      if (t == null || t.IsAbstract || t.IsInterface || !typeof(Component).IsAssignableFrom(t)) return;
      if (GetComponent(t) == null) AddComponent(t);
    }

    public Component GetComponent(Type type)
    {
      foreach (Component c in _mComponents)
      {
        if (type.IsInstanceOfType(c)) return c;
      }
      return null;
    }

    public T GetComponent<T>()
    {
      foreach (Component c in _mComponents)
      {
        if (c is T) return (T)(object)c;
      }
      return default(T);
    }

    public T[] GetComponents<T>()
    {
      List<T> result = new List<T>();
      foreach (Component c in _mComponents)
      {
        if (c is T) result.Add((T)(object)c);
      }
      return result.ToArray();
    }

    public T GetComponentInChildren<T>()
    {
      return GetComponentInChildren<T>(false);
    }

    public T GetComponentInChildren<T>(bool includeInactive)
    {
      if (!includeInactive && !activeInHierarchy) return default(T);
      T own = GetComponent<T>();
      if (own != null) return own;
      foreach (Transform child in _mTransform._mChildren.ToArray())
      {
        T found = child.gameObject.GetComponentInChildren<T>(includeInactive);
        if (found != null) return found;
      }
      return default(T);
    }

    public T[] GetComponentsInChildren<T>()
    {
      return GetComponentsInChildren<T>(false);
    }

    public T[] GetComponentsInChildren<T>(bool includeInactive)
    {
      List<T> result = new List<T>();
      CollectInChildren(this, includeInactive, result);
      return result.ToArray();
    }

    private static void CollectInChildren<T>(GameObject go, bool includeInactive, List<T> result)
    {
      if (!includeInactive && !go.activeInHierarchy) return;
      foreach (Component c in go._mComponents)
      {
        if (c is T) result.Add((T)(object)c);
      }
      foreach (Transform child in go._mTransform._mChildren.ToArray()) CollectInChildren(child.gameObject, includeInactive, result);
    }

    public T GetComponentInParent<T>()
    {
      for (Transform t = _mTransform; t != null; t = t._mParent)
      {
        if (!t.gameObject.activeInHierarchy) continue;
        T found = t.gameObject.GetComponent<T>();
        if (found != null) return found;
      }
      return default(T);
    }

    public T[] GetComponentsInParent<T>(bool includeInactive)
    {
      List<T> result = new List<T>();
      for (Transform t = _mTransform; t != null; t = t._mParent)
      {
        if (!includeInactive && !t.gameObject.activeInHierarchy) continue;
        foreach (Component c in t.gameObject._mComponents)
        {
          if (c is T) result.Add((T)(object)c);
        }
      }
      return result.ToArray();
    }

    public void SendMessage(string methodName, object value)
    {
      Runtime.SendMessage(this, methodName, value, true);
    }

    public Renderer renderer { get { return GetComponent<Renderer>(); } }
    public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
    public Collider collider { get { return GetComponent<Collider>(); } }

    public static GameObject Find(string name)
    {
      if (name == null) return null;
      string path = name.TrimStart('/');
      int slash = path.IndexOf('/');
      foreach (GameObject go in Runtime.LiveObjects())
      {
        if (!go.activeInHierarchy) continue;
        if (slash < 0)
        {
          if (go._mName == path) return go;
        }
        else if (go._mTransform._mParent == null && go._mName == path.Substring(0, slash))
        {
          Transform t = go._mTransform.Find(path.Substring(slash + 1));
          if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
        }
      }
      return null;
    }
  }

  // Reflection-found messages of one type.
  internal sealed class MessageTable
  {
    internal sealed class Message
    {
      public MethodInfo Method;
      public bool TakesArgument;
    }

    private static readonly Dictionary<Type, MessageTable> sTables = new Dictionary<Type, MessageTable>();
    private static readonly Dictionary<string, Message> sByName = new Dictionary<string, Message>();

    public Message Awake, OnEnable, Start, Update, LateUpdate, FixedUpdate, OnDisable, OnDestroy;
    public Message OnApplicationPause, OnCollisionEnter, OnTriggerEnter;

    public static MessageTable For(Type type)
    {
      MessageTable table;
      if (sTables.TryGetValue(type, out table)) return table;
      table = new MessageTable();
      table.Awake = Find(type, "Awake", null, false);
      table.OnEnable = Find(type, "OnEnable", null, false);
      table.Start = Find(type, "Start", null, false);
      table.Update = Find(type, "Update", null, false);
      table.LateUpdate = Find(type, "LateUpdate", null, false);
      table.FixedUpdate = Find(type, "FixedUpdate", null, false);
      table.OnDisable = Find(type, "OnDisable", null, false);
      table.OnDestroy = Find(type, "OnDestroy", null, false);
      table.OnApplicationPause = Find(type, "OnApplicationPause", typeof(bool), false);
      table.OnCollisionEnter = Find(type, "OnCollisionEnter", typeof(Collision), false);
      table.OnTriggerEnter = Find(type, "OnTriggerEnter", typeof(Collider), false);
      sTables[type] = table;
      return table;
    }

    public static Message ByName(Type type, string name, Type argType)
    {
      string key = type.AssemblyQualifiedName + "|" + name + "|" + (argType == null ? "" : argType.FullName);
      Message m;
      if (!sByName.TryGetValue(key, out m))
      {
        m = Find(type, name, argType, true);
        sByName[key] = m;
      }
      return m;
    }

    // Walks the runtime type and its bases; any access; with no parameter or one that accepts argType
    // (lenient, for SendMessage: a one-parameter method also takes a missing value as null).
    private static Message Find(Type type, string name, Type argType, bool lenient)
    {
      const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
      for (Type k = type; k != null && k != typeof(Object) && k != typeof(object); k = k.BaseType)
      {
        MethodInfo noArg = null;
        foreach (MethodInfo m in k.GetMethods(flags))
        {
          if (m.Name != name || m.IsGenericMethodDefinition) continue;
          ParameterInfo[] ps = m.GetParameters();
          if (ps.Length == 1 && argType != null && ps[0].ParameterType.IsAssignableFrom(argType))
          {
            return new Message { Method = m, TakesArgument = true };
          }
          if (lenient && ps.Length == 1 && argType == null && !ps[0].ParameterType.IsValueType)
          {
            // SendMessage without a value passes null to a one-parameter method.
            noArg = noArg ?? m;
          }
          if (ps.Length == 0) noArg = m;
        }
        if (noArg != null) return new Message { Method = noArg, TakesArgument = noArg.GetParameters().Length == 1 };
      }
      return null;
    }
  }

  // The engine's internal state: live objects, behaviours, message dispatch, destruction, cloning.
  internal static class Runtime
  {
    internal static readonly List<GameObject> sObjects = new List<GameObject>();
    internal static readonly List<MonoBehaviour> sBehaviours = new List<MonoBehaviour>();
    internal static readonly List<Object> sPendingDestroy = new List<Object>();
    internal static readonly List<KeyValuePair<Object, double>> sTimedDestroy = new List<KeyValuePair<Object, double>>();

    internal static void RegisterObject(GameObject go)
    {
      sObjects.Add(go);
    }

    internal static void RegisterBehaviour(MonoBehaviour mb)
    {
      sBehaviours.Add(mb);
    }

    internal static List<GameObject> LiveObjects()
    {
      List<GameObject> result = new List<GameObject>(sObjects.Count);
      foreach (GameObject go in sObjects)
      {
        if (!go._mDestroyed) result.Add(go);
      }
      return result;
    }

    internal static List<MonoBehaviour> LiveBehaviours()
    {
      List<MonoBehaviour> result = new List<MonoBehaviour>(sBehaviours.Count);
      foreach (MonoBehaviour mb in sBehaviours)
      {
        if (!mb._mDestroyed) result.Add(mb);
      }
      return result;
    }

    internal static void Compact()
    {
      sObjects.RemoveAll(go => go._mDestroyed);
      sBehaviours.RemoveAll(mb => mb._mDestroyed);
    }

    internal static Component CreateComponent(Type type, GameObject go)
    {
      Component c;
      try
      {
        c = (Component)Activator.CreateInstance(type, true);
      }
      catch (TargetInvocationException e)
      {
        Debug.LogException(e.InnerException ?? e);
        return null;
      }
      c._mGameObject = go;
      go._mComponents.Add(c);
      return c;
    }

    // ---- messages ----

    internal static object Call(object target, MessageTable.Message message, object arg)
    {
      if (message == null) return null;
      object result = null;
      try
      {
        result = message.Method.Invoke(target, message.TakesArgument ? new object[] { arg } : null);
      }
      catch (TargetInvocationException e)
      {
        Debug.LogException(e.InnerException ?? e);
        return null;
      }
      catch (Exception e)
      {
        Debug.LogException(e);
        return null;
      }
      IEnumerator routine = result as IEnumerator;
      MonoBehaviour mb = target as MonoBehaviour;
      if (routine != null && mb != null && !mb._mDestroyed) mb.StartCoroutine(routine);
      return result;
    }

    internal static bool IsRunning(MonoBehaviour mb)
    {
      GameObject go = mb._mGameObject;
      return !mb._mDestroyed && go != null && go.IsLive && !go._mDying && go.activeInHierarchy && mb.enabled;
    }

    // Brings a behaviour's Awake/OnEnable/OnDisable state in line with its object's activity and its enabled flag.
    internal static void Refresh(MonoBehaviour mb)
    {
      GameObject go = mb._mGameObject;
      if (mb._mDestroyed || go == null || !go.IsLive) return;
      bool active = go.activeInHierarchy && !go._mDying;
      MessageTable table = MessageTable.For(mb.GetType());
      if (active && !mb._mAwoken)
      {
        mb._mAwoken = true;
        Call(mb, table.Awake, null);
        if (mb._mDestroyed) return;
        active = go.activeInHierarchy && !go._mDying;
      }
      bool want = active && mb.enabled && !mb._mDestroyed;
      if (want && !mb._mEnableCalled)
      {
        mb._mEnableCalled = true;
        Call(mb, table.OnEnable, null);
      }
      else if (!want && mb._mEnableCalled)
      {
        mb._mEnableCalled = false;
        Call(mb, table.OnDisable, null);
      }
      if (!active) mb.StopAllCoroutines();
    }

    internal static void RefreshTree(GameObject root)
    {
      List<GameObject> all = new List<GameObject>();
      CollectTree(root, all);
      foreach (GameObject go in all)
      {
        foreach (Component c in go._mComponents.ToArray())
        {
          MonoBehaviour mb = c as MonoBehaviour;
          if (mb != null) Refresh(mb);
        }
      }
    }

    internal static void CollectTree(GameObject root, List<GameObject> into)
    {
      into.Add(root);
      foreach (Transform child in root._mTransform._mChildren.ToArray()) CollectTree(child.gameObject, into);
    }

    internal static void SendMessage(GameObject go, string methodName, object value, bool hasValue)
    {
      if (go == null || go._mDestroyed) return;
      bool received = false;
      foreach (Component c in go._mComponents.ToArray())
      {
        MonoBehaviour mb = c as MonoBehaviour;
        if (mb == null || mb._mDestroyed) continue;
        MessageTable.Message m = MessageTable.ByName(mb.GetType(), methodName, hasValue && value != null ? value.GetType() : null);
        if (m == null) continue;
        received = true;
        Call(mb, m, value);
      }
      if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
    }

    // Sends a message (for example OnCollisionEnter) to every behaviour of an object, as physics does.
    internal static void Broadcast(GameObject go, string methodName, object arg)
    {
      if (go == null || go._mDestroyed || !go.IsLive) return;
      foreach (Component c in go._mComponents.ToArray())
      {
        MonoBehaviour mb = c as MonoBehaviour;
        if (mb == null || mb._mDestroyed) continue;
        Call(mb, MessageTable.ByName(mb.GetType(), methodName, arg == null ? null : arg.GetType()), arg);
      }
    }

    // ---- destruction ----

    internal static void DestroyLater(Object obj, float delay)
    {
      if ((object)obj == null || obj._mDestroyed) return;
      if (obj is Transform)
      {
        Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
        return;
      }
      GameObject go = obj as GameObject;
      if (go == null && obj is Component) go = ((Component)obj)._mGameObject;
      if (go != null && go._mIsTemplate)
      {
        Debug.LogError("Destroying assets is not permitted to avoid data loss: " + obj.name);
        return;
      }
      if (delay > 0f)
      {
        sTimedDestroy.Add(new KeyValuePair<Object, double>(obj, Time.sTime + delay));
        return;
      }
      if (!sPendingDestroy.Contains(obj)) sPendingDestroy.Add(obj);
    }

    internal static void ProcessPendingDestroys()
    {
      for (int i = sTimedDestroy.Count - 1; i >= 0; i--)
      {
        if (sTimedDestroy[i].Value <= Time.sTime + 1e-9)
        {
          Object o = sTimedDestroy[i].Key;
          sTimedDestroy.RemoveAt(i);
          if (!sPendingDestroy.Contains(o)) sPendingDestroy.Add(o);
        }
      }
      int guard = 0;
      while (sPendingDestroy.Count > 0 && guard++ < 1000)
      {
        Object[] batch = sPendingDestroy.ToArray();
        sPendingDestroy.Clear();
        foreach (Object o in batch) DestroyNow(o);
      }
      Compact();
    }

    internal static void DestroyNow(Object obj)
    {
      if ((object)obj == null || obj._mDestroyed) return;
      GameObject go = obj as GameObject;
      if (go != null)
      {
        DestroyGameObjectNow(go);
        return;
      }
      Component c = obj as Component;
      if (c != null)
      {
        DestroyComponentNow(c);
        return;
      }
      if (obj is ScriptableObject)
      {
        MessageTable table = MessageTable.For(obj.GetType());
        Call(obj, table.OnDisable, null);
        Call(obj, table.OnDestroy, null);
      }
      obj._mDestroyed = true;
    }

    private static void DestroyGameObjectNow(GameObject root)
    {
      List<GameObject> all = new List<GameObject>();
      CollectTree(root, all);
      foreach (GameObject go in all) go._mDying = true;
      foreach (GameObject go in all)
      {
        foreach (Component c in go._mComponents.ToArray())
        {
          MonoBehaviour mb = c as MonoBehaviour;
          if (mb != null && mb._mEnableCalled)
          {
            mb._mEnableCalled = false;
            Call(mb, MessageTable.For(mb.GetType()).OnDisable, null);
          }
        }
      }
      foreach (GameObject go in all)
      {
        foreach (Component c in go._mComponents.ToArray())
        {
          MonoBehaviour mb = c as MonoBehaviour;
          if (mb != null && mb._mAwoken && !mb._mDestroyed)
          {
            Call(mb, MessageTable.For(mb.GetType()).OnDestroy, null);
          }
        }
      }
      Transform parent = root._mTransform._mParent;
      if (parent != null)
      {
        parent._mChildren.Remove(root._mTransform);
        root._mTransform._mParent = null;
      }
      // Objects parented under the dying tree during OnDestroy die with it.
      all.Clear();
      CollectTree(root, all);
      foreach (GameObject go in all)
      {
        foreach (Component c in go._mComponents)
        {
          MonoBehaviour mb = c as MonoBehaviour;
          if (mb != null) mb.StopAllCoroutines();
          c._mDestroyed = true;
        }
        go._mDestroyed = true;
      }
    }

    private static void DestroyComponentNow(Component c)
    {
      if (c is Transform) return;
      MonoBehaviour mb = c as MonoBehaviour;
      if (mb != null)
      {
        MessageTable table = MessageTable.For(mb.GetType());
        if (mb._mEnableCalled)
        {
          mb._mEnableCalled = false;
          Call(mb, table.OnDisable, null);
        }
        if (mb._mAwoken && !mb._mDestroyed) Call(mb, table.OnDestroy, null);
        mb.StopAllCoroutines();
      }
      if (c._mGameObject != null) c._mGameObject._mComponents.Remove(c);
      c._mDestroyed = true;
    }

    // Destroys every live object now, DontDestroyOnLoad ones too when keepPersistent is false.
    internal static void DestroyRoots(bool keepPersistent)
    {
      for (int pass = 0; pass < 10; pass++)
      {
        bool any = false;
        foreach (GameObject go in LiveObjects())
        {
          if (go._mDestroyed || go._mTransform._mParent != null) continue;
          if (keepPersistent && go._mDontDestroyOnLoad) continue;
          any = true;
          DestroyNow(go);
        }
        if (!any) break;
      }
      Compact();
    }

    // ---- finding ----

    internal static List<Object> FindObjects(Type type, bool firstOnly)
    {
      List<Object> result = new List<Object>();
      bool wantObjects = type.IsAssignableFrom(typeof(GameObject));
      foreach (GameObject go in LiveObjects())
      {
        if (!go.activeInHierarchy) continue;
        if (wantObjects)
        {
          result.Add(go);
          if (firstOnly) return result;
        }
        foreach (Component c in go._mComponents)
        {
          if (c._mDestroyed || !type.IsInstanceOfType(c)) continue;
          result.Add(c);
          if (firstOnly) return result;
        }
      }
      return result;
    }

    // ---- Instantiate ----

    internal static Object Clone(Object original, bool placed, Vector3 position, Quaternion rotation)
    {
      if ((object)original == null || original._mDestroyed)
      {
        throw new ArgumentException("The Object you want to instantiate is null.");
      }
      Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
      GameObject go = original as GameObject;
      Component comp = original as Component;
      if (comp != null) go = comp._mGameObject;
      if (go != null)
      {
        GameObject copy = CloneGameObject(go, placed, position, rotation, map);
        return comp != null ? (Object)map[comp] : copy;
      }
      Object asset = (Object)NewInstance(original.GetType());
      CopyFields(original, asset, map);
      asset.name = original.name + "(Clone)";
      ScriptableObject so = asset as ScriptableObject;
      if (so != null) ScriptableObject.Awaken(so);
      return asset;
    }

    private static GameObject CloneGameObject(GameObject src, bool placed, Vector3 position, Quaternion rotation, Dictionary<object, object> map)
    {
      List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
      GameObject root = CloneTree(src, null, map, pairs);
      Transform st = src._mTransform;
      root._mTransform._mLocalPosition = placed ? position : st.position;
      root._mTransform._mLocalRotation = placed ? rotation : st.rotation;
      root._mTransform._mLocalScale = st._mLocalScale;
      root._mName = src._mName + "(Clone)";
      foreach (KeyValuePair<Component, Component> pair in pairs) CopyFields(pair.Key, pair.Value, map);
      List<GameObject> all = new List<GameObject>();
      CollectTree(root, all);
      foreach (GameObject go in all)
      {
        go._mIsTemplate = false;
        RegisterObject(go);
        foreach (Component c in go._mComponents)
        {
          MonoBehaviour mb = c as MonoBehaviour;
          if (mb != null) RegisterBehaviour(mb);
        }
      }
      RefreshTree(root);
      return root;
    }

    private static GameObject CloneTree(GameObject src, GameObject parent, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
    {
      GameObject g = new GameObject(src._mName, true);
      g._mActiveSelf = src._mActiveSelf;
      g.tag = src.tag;
      g.layer = src.layer;
      g.isStatic = src.isStatic;
      map[src] = g;
      map[src._mTransform] = g._mTransform;
      Transform st = src._mTransform;
      Transform gt = g._mTransform;
      gt._mLocalPosition = st._mLocalPosition;
      gt._mLocalRotation = st._mLocalRotation;
      gt._mLocalScale = st._mLocalScale;
      if (parent != null)
      {
        gt._mParent = parent._mTransform;
        parent._mTransform._mChildren.Add(gt);
      }
      foreach (Component c in src._mComponents.ToArray())
      {
        if (c is Transform || c._mDestroyed) continue;
        Component d = CreateComponent(c.GetType(), g);
        if (d == null) continue;
        map[c] = d;
        pairs.Add(new KeyValuePair<Component, Component>(c, d));
      }
      foreach (Transform child in st._mChildren.ToArray()) CloneTree(child.gameObject, g, map, pairs);
      return g;
    }

    internal static object NewInstance(Type type)
    {
      try
      {
        return Activator.CreateInstance(type, true);
      }
      catch (MissingMethodException)
      {
        return RuntimeHelpers.GetUninitializedObject(type);
      }
    }

    // Copies the instance fields of src into dst (same type), walking base types; skips [NonSerialized]
    // (the engine's bookkeeping is marked so), readonly and const fields.
    internal static void CopyFields(object src, object dst, Dictionary<object, object> map)
    {
      foreach (FieldInfo f in CopiedFields(src.GetType())) f.SetValue(dst, CloneValue(f.GetValue(src), map));
    }

    private static readonly Dictionary<Type, List<FieldInfo>> sCopiedFields = new Dictionary<Type, List<FieldInfo>>();

    private static List<FieldInfo> CopiedFields(Type type)
    {
      List<FieldInfo> fields;
      if (sCopiedFields.TryGetValue(type, out fields)) return fields;
      fields = new List<FieldInfo>();
      const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
      for (Type k = type; k != null && k != typeof(object); k = k.BaseType)
      {
        foreach (FieldInfo f in k.GetFields(flags))
        {
          if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
          fields.Add(f);
        }
      }
      sCopiedFields[type] = fields;
      return fields;
    }

    private static readonly Dictionary<Type, bool> sPlainStructs = new Dictionary<Type, bool>();

    private static bool IsPlainStruct(Type t)
    {
      bool plain;
      if (sPlainStructs.TryGetValue(t, out plain)) return plain;
      plain = true;
      sPlainStructs[t] = true;
      foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
      {
        Type ft = f.FieldType;
        if (ft.IsPrimitive || ft.IsEnum || ft.IsPointer) continue;
        if (ft.IsValueType && IsPlainStruct(ft)) continue;
        plain = false;
        break;
      }
      sPlainStructs[t] = plain;
      return plain;
    }

    internal static object CloneValue(object value, Dictionary<object, object> map)
    {
      if (value == null) return null;
      Object uo = value as Object;
      if (uo != null)
      {
        object mapped;
        return map.TryGetValue(uo, out mapped) ? mapped : uo;
      }
      Type t = value.GetType();
      if (t.IsPrimitive || t.IsEnum || value is string || value is decimal) return value;
      if (value is Delegate) return null;
      if (t.IsValueType)
      {
        if (IsPlainStruct(t)) return value;
        object boxed = Activator.CreateInstance(t);
        CopyFields(value, boxed, map);
        return boxed;
      }
      object done;
      if (map.TryGetValue(value, out done)) return done;
      if (t.IsArray)
      {
        Array source = (Array)value;
        if (source.Rank != 1) return source.Clone();
        Array copy = Array.CreateInstance(t.GetElementType(), source.Length);
        map[value] = copy;
        for (int i = 0; i < source.Length; i++) copy.SetValue(CloneValue(source.GetValue(i), map), i);
        return copy;
      }
      if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
      {
        IList copy = (IList)Activator.CreateInstance(t);
        map[value] = copy;
        foreach (object item in (IList)value) copy.Add(CloneValue(item, map));
        return copy;
      }
      if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Dictionary<,>))
      {
        IDictionary copy = (IDictionary)Activator.CreateInstance(t);
        map[value] = copy;
        foreach (DictionaryEntry e in (IDictionary)value) copy[CloneValue(e.Key, map)] = CloneValue(e.Value, map);
        return copy;
      }
      if (t.IsDefined(typeof(SerializableAttribute), false))
      {
        object copy = NewInstance(t);
        map[value] = copy;
        CopyFields(value, copy, map);
        return copy;
      }
      return value;
    }
  }
}
