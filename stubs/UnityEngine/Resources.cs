// Stand-in for UnityEngine (Unity 4): Resources.Load, reading JSON and text files under Engine.ResourcesPath.
//
// A path names a file under Engine.ResourcesPath without its extension ("Prefabs/5Stars").
//
// Text asset (Load<TextAsset>): <path>.txt, .xml, .json, .csv or .bytes, read whole as TextAsset.text.
//   An untyped Load of a .json without "$type" or "$prefab" also gives a TextAsset.
//
// Asset (ScriptableObject or any non-GameObject Object): <path>.json
//   {"$type": "Full.Type.Name", "fieldName": value, ...}
//   The type is looked up by full name in every loaded assembly ("$type" may be left out when the
//   caller asks for a concrete type). Members are set by name through the class hierarchy: public
//   and private fields, else a property with a setter of any access. The asset is named after the
//   file; ScriptableObjects then get Awake and OnEnable.
//
// Prefab (GameObject): <path>.json
//   {"$prefab": true, "name": "Root", "active": true, "tag": "Untagged", "layer": 0, "static": false,
//    "position": {"x":0,"y":0,"z":0}, "rotation": {"x":0,"y":0,"z":0}, "scale": {"x":1,"y":1,"z":1},
//    "components": [{"$type": "Full.Type.Name", "enabled": true, "fieldName": value, ...}],
//    "children": [ same shape as the root, without "$prefab" ]}
//   position, rotation (euler degrees) and scale are local; every key but "components" may be left out.
//   Components a component [RequireComponent]s are added when missing. A loaded prefab is an inactive
//   template: not in the scene, no messages; Object.Instantiate makes the live copy.
//
// Values:
//   numbers, strings, true/false; enums by name ("A, B" for flags) or number;
//   Vector2 {"x","y"}, Vector3 {"x","y","z"}, Vector4/Quaternion {"x","y","z","w"} (or [x, y, ...]);
//   Color {"r","g","b","a"} (a defaults to 1; or [r, g, b, a]); Rect {"x","y","width","height"};
//   Bounds {"center": {...}, "size": {...}};
//   arrays, List<T>, HashSet<T> as JSON arrays;
//   Dictionary<K,V> as a JSON object (keys read from the name: string, enum, number) or as an array
//   of {"key": k, "value": v};
//   plain classes and structs as objects; a value whose declared type is abstract, an interface or
//   object carries "$type": "Full.Type.Name" (which may also name a subclass of a concrete type);
//   a Unity Object field:
//     "@Resources/other/path"  loads that resource (a component type takes the prefab root's component);
//     inside a prefab, a GameObject, Transform or component field takes a path in the same prefab:
//       "" or "/" is the prefab root, "Child/Grandchild" a descendant by names; a component field
//       gets the component of the field's type on that object;
//     AudioClip, Texture, Texture2D, Sprite, Material, Mesh, Shader: a string is a blank placeholder
//       with that name; an object sets its members, e.g. {"name": "boom", "length": 1.5} for an
//       AudioClip or {"name": "bg", "width": 64, "height": 32} for a Texture;
//     any other Object type: a string is a resource path; an object with "$type" is an inline instance;
//   null for nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
  public static class Resources
  {
    private const string kResourcesPrefix = "@Resources/";
    private static readonly string[] sTextExtensions = { ".txt", ".xml", ".json", ".csv", ".bytes" };
    private static readonly Dictionary<string, Object> sCache = new Dictionary<string, Object>();
    private static readonly Dictionary<string, Type> sTypes = new Dictionary<string, Type>();
    private static readonly Dictionary<string, MemberInfo> sMembers = new Dictionary<string, MemberInfo>();
    private static string sCurrentPath = "";

    private sealed class PrefabContext
    {
      public GameObject Root;
    }

    public static Object Load(string path)
    {
      return Load(path, typeof(Object));
    }

    public static T Load<T>(string path) where T : Object
    {
      return Load(path, typeof(T)) as T;
    }

    public static Object Load(string path, Type systemTypeInstance)
    {
      if (path == null) return null;
      Type wanted = systemTypeInstance ?? typeof(Object);
      path = path.Replace('\\', '/').Trim('/');
      Object asset;
      if (typeof(TextAsset).IsAssignableFrom(wanted))
      {
        asset = LoadText(path);
      }
      else
      {
        asset = LoadAsset(path, wanted);
        if (asset == null && wanted.IsAssignableFrom(typeof(TextAsset))) asset = LoadText(path);
      }
      if (asset == null)
      {
        // A path with no resource logs a warning here before giving null, where Unity gives null
        // without a log message.
        Debug.LogWarning("Resources.Load: no resource at " + path);
        return null;
      }
      if (wanted.IsInstanceOfType(asset)) return asset;
      GameObject go = asset as GameObject;
      if (go != null && typeof(Component).IsAssignableFrom(wanted))
      {
        Component c = go.GetComponent(wanted);
        if (c != null) return c;
      }
      // An asset of the wrong type logs a warning here before giving null, where Unity gives null
      // without a log message.
      Debug.LogWarning("Resources.Load: " + path + " is a " + asset.GetType().FullName + ", not a " + wanted.FullName);
      return null;
    }

    internal static void ClearCache()
    {
      sCache.Clear();
    }

    // Finds a type by full name in every loaded assembly (also "UnityEngine." + name).
    internal static Type FindType(string fullName)
    {
      if (string.IsNullOrEmpty(fullName)) return null;
      Type t;
      if (sTypes.TryGetValue(fullName, out t)) return t;
      t = SearchType(fullName) ?? SearchType("UnityEngine." + fullName);
      if (t == null)
      {
        Assembly entry = Assembly.GetEntryAssembly();
        if (entry != null)
        {
          foreach (AssemblyName referenced in entry.GetReferencedAssemblies())
          {
            try
            {
              Assembly.Load(referenced);
            }
            catch (Exception)
            {
            }
          }
          t = SearchType(fullName) ?? SearchType("UnityEngine." + fullName);
        }
      }
      if (t != null) sTypes[fullName] = t;
      return t;
    }

    private static Type SearchType(string name)
    {
      Type t = Type.GetType(name, false);
      if (t != null) return t;
      foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
      {
        t = asm.GetType(name, false);
        if (t != null) return t;
      }
      return null;
    }

    private static string FileName(string path)
    {
      int slash = path.LastIndexOf('/');
      return slash < 0 ? path : path.Substring(slash + 1);
    }

    private static TextAsset LoadText(string path)
    {
      string key = "text:" + path;
      Object cached;
      if (sCache.TryGetValue(key, out cached)) return (TextAsset)cached;
      foreach (string ext in sTextExtensions)
      {
        string file = Path.Combine(Engine.ResourcesPath, path + ext);
        if (!File.Exists(file)) continue;
        TextAsset text = new TextAsset();
        text._mText = File.ReadAllText(file);
        text.name = FileName(path);
        sCache[key] = text;
        return text;
      }
      return null;
    }

    private static Object LoadAsset(string path, Type wanted)
    {
      string key = "asset:" + path;
      Object cached;
      if (sCache.TryGetValue(key, out cached)) return cached;
      string file = Path.Combine(Engine.ResourcesPath, path + ".json");
      if (!File.Exists(file)) return null;
      string previousPath = sCurrentPath;
      sCurrentPath = path;
      try
      {
        JsonDocumentOptions options = new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true };
        using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file), options))
        {
          JsonElement root = doc.RootElement;
          if (root.ValueKind != JsonValueKind.Object) return null;
          JsonElement marker;
          if (root.TryGetProperty("$prefab", out marker) && marker.ValueKind == JsonValueKind.True)
          {
            return BuildPrefab(root, FileName(path), key);
          }
          Type type = null;
          if (root.TryGetProperty("$type", out marker))
          {
            type = FindType(marker.GetString());
            if (type == null)
            {
              Debug.LogError("Resources: " + path + ": unknown type " + marker.GetString());
              return null;
            }
          }
          else if (!wanted.IsAbstract && typeof(Object).IsAssignableFrom(wanted) && wanted != typeof(Object) && wanted != typeof(GameObject))
          {
            type = wanted;
          }
          if (type == null) return null;
          Object asset = CreateAsset(type);
          if (asset == null) return null;
          asset.name = FileName(path);
          sCache[key] = asset;
          ReadMembers(asset, root, null);
          ScriptableObject so = asset as ScriptableObject;
          if (so != null) ScriptableObject.Awaken(so);
          return asset;
        }
      }
      catch (Exception e)
      {
        Debug.LogError("Resources: cannot load " + path + ": " + e.Message);
        return null;
      }
      finally
      {
        sCurrentPath = previousPath;
      }
    }

    private static Object CreateAsset(Type type)
    {
      if (!typeof(Object).IsAssignableFrom(type) || type.IsAbstract || typeof(Component).IsAssignableFrom(type) || type == typeof(GameObject))
      {
        Debug.LogError("Resources: " + sCurrentPath + ": " + type.FullName + " cannot be an asset");
        return null;
      }
      if (typeof(ScriptableObject).IsAssignableFrom(type)) return ScriptableObject.CreateSilently(type);
      return (Object)Runtime.NewInstance(type);
    }

    // ---- prefabs ----

    private static GameObject BuildPrefab(JsonElement root, string defaultName, string cacheKey)
    {
      List<KeyValuePair<Component, JsonElement>> pending = new List<KeyValuePair<Component, JsonElement>>();
      GameObject go = BuildNode(root, null, defaultName, pending);
      if (cacheKey != null) sCache[cacheKey] = go;
      List<GameObject> all = new List<GameObject>();
      Runtime.CollectTree(go, all);
      foreach (GameObject node in all) AddRequiredComponents(node);
      PrefabContext ctx = new PrefabContext { Root = go };
      foreach (KeyValuePair<Component, JsonElement> p in pending) ReadMembers(p.Key, p.Value, ctx);
      return go;
    }

    private static GameObject BuildNode(JsonElement node, GameObject parent, string defaultName, List<KeyValuePair<Component, JsonElement>> pending)
    {
      JsonElement v;
      string name = node.TryGetProperty("name", out v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultName;
      GameObject go = new GameObject(name ?? "GameObject", true);
      Transform t = go.transform;
      if (parent != null)
      {
        t._mParent = parent.transform;
        parent.transform._mChildren.Add(t);
      }
      foreach (JsonProperty p in node.EnumerateObject())
      {
        switch (p.Name)
        {
          case "$prefab":
          case "name":
            break;
          case "active":
            go._mActiveSelf = p.Value.ValueKind != JsonValueKind.False;
            break;
          case "tag":
            go.tag = p.Value.GetString();
            break;
          case "layer":
            go.layer = p.Value.GetInt32();
            break;
          case "static":
            go.isStatic = p.Value.ValueKind == JsonValueKind.True;
            break;
          case "position":
            t._mLocalPosition = (Vector3)ReadValue(p.Value, typeof(Vector3), null);
            break;
          case "rotation":
            t._mLocalRotation = Quaternion.Euler((Vector3)ReadValue(p.Value, typeof(Vector3), null));
            break;
          case "scale":
            t._mLocalScale = (Vector3)ReadValue(p.Value, typeof(Vector3), null);
            break;
          case "components":
            foreach (JsonElement c in p.Value.EnumerateArray()) AddPrefabComponent(go, c, pending);
            break;
          case "children":
            foreach (JsonElement c in p.Value.EnumerateArray()) BuildNode(c, go, "GameObject", pending);
            break;
          default:
            Debug.LogWarning("Resources: " + sCurrentPath + ": unknown prefab key " + p.Name + " on " + name);
            break;
        }
      }
      return go;
    }

    private static void AddPrefabComponent(GameObject go, JsonElement element, List<KeyValuePair<Component, JsonElement>> pending)
    {
      JsonElement typeName;
      if (!element.TryGetProperty("$type", out typeName))
      {
        Debug.LogError("Resources: " + sCurrentPath + ": a component of " + go.name + " has no $type");
        return;
      }
      Type type = FindType(typeName.GetString());
      if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
      {
        Debug.LogError("Resources: " + sCurrentPath + ": " + typeName.GetString() + " is not a component type");
        return;
      }
      if (typeof(Transform).IsAssignableFrom(type)) return;
      Component c = Runtime.CreateComponent(type, go);
      if (c != null) pending.Add(new KeyValuePair<Component, JsonElement>(c, element));
    }

    private static void AddRequiredComponents(GameObject go)
    {
      foreach (Component c in go._mComponents.ToArray())
      {
        foreach (RequireComponent req in c.GetType().GetCustomAttributes(typeof(RequireComponent), true))
        {
          foreach (Type t in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
          {
            if (t == null || t.IsAbstract || t.IsInterface || !typeof(Component).IsAssignableFrom(t)) continue;
            if (go.GetComponent(t) == null) Runtime.CreateComponent(t, go);
          }
        }
      }
    }

    private static GameObject ResolvePrefabPath(PrefabContext ctx, string path)
    {
      string p = path.Trim().Trim('/');
      if (p.Length == 0) return ctx.Root;
      Transform found = ctx.Root.transform.Find(p);
      if (found != null) return found.gameObject;
      string rootName = ctx.Root.name;
      if (p == rootName) return ctx.Root;
      if (p.StartsWith(rootName + "/", StringComparison.Ordinal))
      {
        found = ctx.Root.transform.Find(p.Substring(rootName.Length + 1));
        if (found != null) return found.gameObject;
      }
      return null;
    }

    // ---- values ----

    private static MemberInfo FindMember(Type type, string name)
    {
      string key = type.AssemblyQualifiedName + "|" + name;
      MemberInfo member;
      if (sMembers.TryGetValue(key, out member)) return member;
      const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
      for (Type k = type; k != null && member == null; k = k.BaseType)
      {
        FieldInfo f = k.GetField(name, flags);
        if (f != null && !f.IsLiteral) member = f;
      }
      for (Type k = type; k != null && member == null; k = k.BaseType)
      {
        PropertyInfo p = k.GetProperty(name, flags);
        if (p != null && p.GetSetMethod(true) != null && p.GetIndexParameters().Length == 0) member = p;
      }
      sMembers[key] = member;
      return member;
    }

    private static void ReadMembers(object target, JsonElement obj, PrefabContext ctx)
    {
      Type type = target.GetType();
      foreach (JsonProperty p in obj.EnumerateObject())
      {
        if (p.Name.StartsWith("$", StringComparison.Ordinal)) continue;
        MemberInfo member = FindMember(type, p.Name);
        if (member == null)
        {
          Debug.LogWarning("Resources: " + sCurrentPath + ": " + type.FullName + " has no field " + p.Name);
          continue;
        }
        try
        {
          FieldInfo f = member as FieldInfo;
          if (f != null)
          {
            f.SetValue(target, ReadValue(p.Value, f.FieldType, ctx));
          }
          else
          {
            PropertyInfo prop = (PropertyInfo)member;
            prop.GetSetMethod(true).Invoke(target, new[] { ReadValue(p.Value, prop.PropertyType, ctx) });
          }
        }
        catch (Exception e)
        {
          Exception inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
          Debug.LogError("Resources: " + sCurrentPath + ": " + type.FullName + "." + p.Name + ": " + inner.Message);
        }
      }
    }

    private static object ReadValue(JsonElement e, Type t, PrefabContext ctx)
    {
      if (e.ValueKind == JsonValueKind.Null || e.ValueKind == JsonValueKind.Undefined)
      {
        return t.IsValueType && Nullable.GetUnderlyingType(t) == null ? Activator.CreateInstance(t) : null;
      }
      Type underlying = Nullable.GetUnderlyingType(t);
      if (underlying != null) return ReadValue(e, underlying, ctx);
      if (typeof(Object).IsAssignableFrom(t)) return ReadObjectReference(e, t, ctx);
      JsonElement typeName;
      if (e.ValueKind == JsonValueKind.Object && e.TryGetProperty("$type", out typeName))
      {
        Type actual = FindType(typeName.GetString());
        if (actual == null) throw new Exception("unknown type " + typeName.GetString());
        if (!t.IsAssignableFrom(actual)) throw new Exception(actual.FullName + " is not a " + t.FullName);
        if (typeof(Object).IsAssignableFrom(actual)) return ReadObjectReference(e, actual, ctx);
        t = actual;
      }
      if (t == typeof(object)) return ReadLoose(e);
      if (t == typeof(string)) return e.ValueKind == JsonValueKind.String ? e.GetString() : e.GetRawText();
      if (t.IsEnum)
      {
        if (e.ValueKind == JsonValueKind.Number) return Enum.ToObject(t, e.GetInt64());
        return Enum.Parse(t, e.GetString(), true);
      }
      if (t == typeof(bool))
      {
        if (e.ValueKind == JsonValueKind.String) return bool.Parse(e.GetString());
        return e.GetBoolean();
      }
      if (t == typeof(char)) return e.GetString()[0];
      if (t.IsPrimitive || t == typeof(decimal))
      {
        if (e.ValueKind == JsonValueKind.String) return Convert.ChangeType(e.GetString(), t, CultureInfo.InvariantCulture);
        if (t == typeof(long)) return e.GetInt64();
        if (t == typeof(ulong)) return e.GetUInt64();
        if (t == typeof(decimal)) return e.GetDecimal();
        return Convert.ChangeType(e.GetDouble(), t, CultureInfo.InvariantCulture);
      }
      if (e.ValueKind == JsonValueKind.Array && (t == typeof(Vector2) || t == typeof(Vector3) || t == typeof(Vector4) || t == typeof(Quaternion) || t == typeof(Color)))
      {
        return ReadVectorArray(e, t);
      }
      if (t.IsArray)
      {
        Type elementType = t.GetElementType();
        List<object> items = ReadItems(e, elementType, ctx);
        Array array = Array.CreateInstance(elementType, items.Count);
        for (int i = 0; i < items.Count; i++) array.SetValue(items[i], i);
        return array;
      }
      if (t.IsGenericType)
      {
        Type def = t.GetGenericTypeDefinition();
        Type[] args = t.GetGenericArguments();
        if (def == typeof(Dictionary<,>) || def == typeof(IDictionary<,>) || def == typeof(IReadOnlyDictionary<,>) || def == typeof(SortedDictionary<,>))
        {
          Type concrete = t.IsInterface ? typeof(Dictionary<,>).MakeGenericType(args) : t;
          return ReadDictionary(e, concrete, args[0], args[1], ctx);
        }
        if (def == typeof(List<>) || def == typeof(IList<>) || def == typeof(ICollection<>) || def == typeof(IEnumerable<>)
          || def == typeof(IReadOnlyList<>) || def == typeof(IReadOnlyCollection<>) || def == typeof(HashSet<>) || def == typeof(ISet<>))
        {
          Type concrete = t.IsInterface ? (def == typeof(ISet<>) ? typeof(HashSet<>) : typeof(List<>)).MakeGenericType(args) : t;
          object collection = Activator.CreateInstance(concrete);
          MethodInfo add = concrete.GetMethod("Add", new[] { args[0] });
          foreach (object item in ReadItems(e, args[0], ctx)) add.Invoke(collection, new[] { item });
          return collection;
        }
      }
      if (t.IsInterface || t.IsAbstract) throw new Exception("a value of abstract type " + t.FullName + " needs a $type");
      if (e.ValueKind != JsonValueKind.Object) throw new Exception("cannot read " + e.ValueKind + " as " + t.FullName);
      object instance = t == typeof(Color) ? new Color(0f, 0f, 0f, 1f) : (t.IsValueType ? Activator.CreateInstance(t) : Runtime.NewInstance(t));
      ReadMembers(instance, e, ctx);
      return instance;
    }

    private static List<object> ReadItems(JsonElement e, Type elementType, PrefabContext ctx)
    {
      List<object> items = new List<object>();
      if (e.ValueKind != JsonValueKind.Array) throw new Exception("expected an array of " + elementType.FullName);
      foreach (JsonElement item in e.EnumerateArray()) items.Add(ReadValue(item, elementType, ctx));
      return items;
    }

    private static object ReadDictionary(JsonElement e, Type concrete, Type keyType, Type valueType, PrefabContext ctx)
    {
      IDictionary dict = (IDictionary)Activator.CreateInstance(concrete);
      if (e.ValueKind == JsonValueKind.Object)
      {
        foreach (JsonProperty p in e.EnumerateObject()) dict[ParseKey(p.Name, keyType)] = ReadValue(p.Value, valueType, ctx);
      }
      else if (e.ValueKind == JsonValueKind.Array)
      {
        foreach (JsonElement pair in e.EnumerateArray())
        {
          JsonElement k;
          JsonElement v;
          if (!pair.TryGetProperty("key", out k) && !pair.TryGetProperty("Key", out k)) throw new Exception("a dictionary entry has no key");
          if (!pair.TryGetProperty("value", out v) && !pair.TryGetProperty("Value", out v)) throw new Exception("a dictionary entry has no value");
          dict[ReadValue(k, keyType, ctx)] = ReadValue(v, valueType, ctx);
        }
      }
      else
      {
        throw new Exception("cannot read " + e.ValueKind + " as a dictionary");
      }
      return dict;
    }

    private static object ParseKey(string text, Type keyType)
    {
      if (keyType == typeof(string) || keyType == typeof(object)) return text;
      if (keyType.IsEnum) return Enum.Parse(keyType, text, true);
      if (keyType == typeof(bool)) return bool.Parse(text);
      return Convert.ChangeType(text, keyType, CultureInfo.InvariantCulture);
    }

    private static object ReadVectorArray(JsonElement e, Type t)
    {
      float[] c = new float[4];
      int n = 0;
      foreach (JsonElement item in e.EnumerateArray())
      {
        if (n < 4) c[n] = item.GetSingle();
        n++;
      }
      if (t == typeof(Vector2)) return new Vector2(c[0], c[1]);
      if (t == typeof(Vector3)) return new Vector3(c[0], c[1], c[2]);
      if (t == typeof(Vector4)) return new Vector4(c[0], c[1], c[2], c[3]);
      if (t == typeof(Quaternion)) return new Quaternion(c[0], c[1], c[2], c[3]);
      return new Color(c[0], c[1], c[2], n > 3 ? c[3] : 1f);
    }

    private static object ReadLoose(JsonElement e)
    {
      switch (e.ValueKind)
      {
        case JsonValueKind.String: return e.GetString();
        case JsonValueKind.True: return true;
        case JsonValueKind.False: return false;
        case JsonValueKind.Number:
          int i;
          if (e.TryGetInt32(out i)) return i;
          return e.GetDouble();
        case JsonValueKind.Array:
          List<object> list = new List<object>();
          foreach (JsonElement item in e.EnumerateArray()) list.Add(ReadLoose(item));
          return list;
        case JsonValueKind.Object:
          Dictionary<string, object> dict = new Dictionary<string, object>();
          foreach (JsonProperty p in e.EnumerateObject()) dict[p.Name] = ReadLoose(p.Value);
          return dict;
        default:
          return null;
      }
    }

    private static bool IsPlaceholderType(Type t)
    {
      return typeof(AudioClip).IsAssignableFrom(t) || typeof(Texture).IsAssignableFrom(t) || typeof(Sprite).IsAssignableFrom(t)
        || typeof(Material).IsAssignableFrom(t) || typeof(Mesh).IsAssignableFrom(t) || typeof(Shader).IsAssignableFrom(t);
    }

    private static object ReadObjectReference(JsonElement e, Type t, PrefabContext ctx)
    {
      if (e.ValueKind == JsonValueKind.String)
      {
        string s = e.GetString();
        if (s.StartsWith(kResourcesPrefix, StringComparison.Ordinal))
        {
          Object loaded = Load(s.Substring(kResourcesPrefix.Length), t);
          return loaded;
        }
        if (IsPlaceholderType(t))
        {
          if (typeof(Shader).IsAssignableFrom(t)) return Shader.Find(s);
          Object placeholder = (Object)Runtime.NewInstance(t.IsAbstract ? typeof(Texture2D) : t);
          placeholder.name = s;
          return placeholder;
        }
        bool sceneType = t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t);
        if (ctx != null && sceneType)
        {
          GameObject target = ResolvePrefabPath(ctx, s);
          if (target == null)
          {
            Debug.LogWarning("Resources: " + sCurrentPath + ": no object at prefab path \"" + s + "\"");
            return null;
          }
          if (t == typeof(GameObject)) return target;
          Component c = target.GetComponent(t);
          if (c == null) Debug.LogWarning("Resources: " + sCurrentPath + ": no " + t.Name + " on \"" + s + "\"");
          return c;
        }
        return Load(s, t);
      }
      if (e.ValueKind == JsonValueKind.Object)
      {
        JsonElement marker;
        if (e.TryGetProperty("$prefab", out marker) && marker.ValueKind == JsonValueKind.True)
        {
          GameObject inline = BuildPrefab(e, "GameObject", null);
          if (t == typeof(GameObject) || t == typeof(Object)) return inline;
          return inline.GetComponent(t);
        }
        Type actual = t;
        if (e.TryGetProperty("$type", out marker))
        {
          actual = FindType(marker.GetString());
          if (actual == null || !t.IsAssignableFrom(actual)) throw new Exception("unknown or unfit type " + marker.GetString());
        }
        if (actual.IsAbstract && typeof(Texture).IsAssignableFrom(actual)) actual = typeof(Texture2D);
        Object asset = CreateAsset(actual);
        if (asset == null) return null;
        ReadMembers(asset, e, ctx);
        ScriptableObject so = asset as ScriptableObject;
        if (so != null) ScriptableObject.Awaken(so);
        return asset;
      }
      throw new Exception("cannot read " + e.ValueKind + " as " + t.FullName);
    }
  }
}
