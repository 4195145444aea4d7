// Stand-in for UnityEngine (Unity 4): render/audio/animation holders, attributes, Debug, Gizmos, SystemInfo, WWW and WWWForm.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
  // ---- rendering holders ----

  public class Renderer : Component
  {
    [NonSerialized] private Material _mMaterial;

    public bool enabled = true;
    public int sortingOrder;
    public string sortingLayerName = "Default";
    public int sortingLayerID;
    public bool castShadows;
    public bool receiveShadows;

    public Material material
    {
      get
      {
        if (_mMaterial == null) _mMaterial = new Material((Shader)null);
        return _mMaterial;
      }
      set { _mMaterial = value; }
    }

    public Material sharedMaterial
    {
      get { return material; }
      set { _mMaterial = value; }
    }

    public Material[] materials
    {
      get { return new Material[] { material }; }
      set { _mMaterial = value != null && value.Length > 0 ? value[0] : null; }
    }

    public Material[] sharedMaterials
    {
      get { return materials; }
      set { materials = value; }
    }

    // Enabled, active, and the object's position inside the main camera's view (true without a camera).
    public bool isVisible
    {
      get
      {
        if (!enabled || _mGameObject == null || !_mGameObject.activeInHierarchy) return false;
        Camera cam = Camera.main;
        return cam == null || cam.SeesPoint(transform.position);
      }
    }

    // The MeshFilter's mesh bounds moved and scaled by the transform (rotation ignored), else a point.
    public Bounds bounds
    {
      get
      {
        Vector3 position = transform.position;
        MeshFilter filter = GetComponent<MeshFilter>();
        Mesh mesh = filter != null ? filter.sharedMesh : null;
        if (mesh == null) return new Bounds(position, Vector3.zero);
        Vector3 scale = transform.lossyScale;
        Bounds b = mesh.bounds;
        Vector3 size = Vector3.Scale(b.size, scale);
        return new Bounds(position + Vector3.Scale(b.center, scale), new Vector3(Math.Abs(size.x), Math.Abs(size.y), Math.Abs(size.z)));
      }
    }
  }

  public class MeshRenderer : Renderer
  {
  }

  public class LineRenderer : Renderer
  {
    [NonSerialized] internal Vector3[] _mPositions = new Vector3[0];
    public bool useWorldSpace = true;
    public float startWidth = 1f;
    public float endWidth = 1f;
    public Color startColor = Color.white;
    public Color endColor = Color.white;

    public int positionCount { get { return _mPositions.Length; } }

    public void SetVertexCount(int count)
    {
      Array.Resize(ref _mPositions, Math.Max(0, count));
    }

    public void SetPosition(int index, Vector3 position)
    {
      if (index >= 0 && index < _mPositions.Length) _mPositions[index] = position;
    }

    public Vector3 GetPosition(int index)
    {
      return index >= 0 && index < _mPositions.Length ? _mPositions[index] : Vector3.zero;
    }

    public void SetWidth(float start, float end)
    {
      startWidth = start;
      endWidth = end;
    }

    public void SetColors(Color start, Color end)
    {
      startColor = start;
      endColor = end;
    }
  }

  public class TrailRenderer : Renderer
  {
    public float time = 5f;
    public float startWidth = 1f;
    public float endWidth = 1f;
    public bool autodestruct;

    public void Clear()
    {
    }
  }

  public class MeshFilter : Component
  {
    public Mesh sharedMesh;

    public Mesh mesh
    {
      get
      {
        if (sharedMesh == null) sharedMesh = new Mesh();
        return sharedMesh;
      }
      set { sharedMesh = value; }
    }
  }

  public class Mesh : Object
  {
    private Vector3[] _mVertices = new Vector3[0];

    public Bounds bounds;
    public int[] triangles = new int[0];
    public Vector2[] uv = new Vector2[0];
    public Vector3[] normals = new Vector3[0];
    public Color[] colors = new Color[0];

    public Vector3[] vertices
    {
      get { return _mVertices; }
      set
      {
        _mVertices = value ?? new Vector3[0];
        RecalculateBounds();
      }
    }

    public int vertexCount { get { return _mVertices.Length; } }

    public void RecalculateBounds()
    {
      if (_mVertices.Length == 0)
      {
        bounds = new Bounds(Vector3.zero, Vector3.zero);
        return;
      }
      Bounds b = new Bounds(_mVertices[0], Vector3.zero);
      foreach (Vector3 v in _mVertices) b.Encapsulate(v);
      bounds = b;
    }

    public void RecalculateNormals()
    {
    }

    public void Clear()
    {
      _mVertices = new Vector3[0];
      triangles = new int[0];
      uv = new Vector2[0];
      normals = new Vector3[0];
      colors = new Color[0];
      bounds = new Bounds(Vector3.zero, Vector3.zero);
    }
  }

  public class Shader : Object
  {
    private static readonly Dictionary<string, Shader> sShaders = new Dictionary<string, Shader>();

    public static Shader Find(string name)
    {
      if (name == null) return null;
      Shader s;
      if (!sShaders.TryGetValue(name, out s))
      {
        s = new Shader();
        s.name = name;
        sShaders[name] = s;
      }
      return s;
    }
  }

  public class Material : Object
  {
    [NonSerialized] private Dictionary<string, object> _mProperties = new Dictionary<string, object>();

    public Color color = Color.white;
    public Texture mainTexture;
    public Vector2 mainTextureScale = Vector2.one;
    public Vector2 mainTextureOffset = Vector2.zero;
    public Shader shader;
    public int renderQueue = 2000;

    private Material()
    {
    }

    public Material(Shader shader)
    {
      this.shader = shader;
    }

    public Material(Material source)
    {
      if (source == null) return;
      name = source.name;
      color = source.color;
      mainTexture = source.mainTexture;
      mainTextureScale = source.mainTextureScale;
      mainTextureOffset = source.mainTextureOffset;
      shader = source.shader;
      renderQueue = source.renderQueue;
      _mProperties = new Dictionary<string, object>(source._mProperties);
    }

    public bool HasProperty(string propertyName) { return propertyName == "_Color" || propertyName == "_MainTex" || _mProperties.ContainsKey(propertyName); }

    public void SetColor(string propertyName, Color value)
    {
      if (propertyName == "_Color") color = value;
      else _mProperties[propertyName] = value;
    }

    public Color GetColor(string propertyName)
    {
      if (propertyName == "_Color") return color;
      object v;
      return _mProperties.TryGetValue(propertyName, out v) && v is Color ? (Color)v : Color.clear;
    }

    public void SetFloat(string propertyName, float value) { _mProperties[propertyName] = value; }

    public float GetFloat(string propertyName)
    {
      object v;
      return _mProperties.TryGetValue(propertyName, out v) && v is float ? (float)v : 0f;
    }

    public void SetTexture(string propertyName, Texture value)
    {
      if (propertyName == "_MainTex") mainTexture = value;
      else _mProperties[propertyName] = value;
    }

    public Texture GetTexture(string propertyName)
    {
      if (propertyName == "_MainTex") return mainTexture;
      object v;
      return _mProperties.TryGetValue(propertyName, out v) ? v as Texture : null;
    }
  }

  public class Texture : Object
  {
    public virtual int width { get; set; }
    public virtual int height { get; set; }
  }

  public class Texture2D : Texture
  {
    private Texture2D()
    {
    }

    public Texture2D(int width, int height)
    {
      this.width = width;
      this.height = height;
    }

    public void Apply()
    {
    }
  }

  public class Sprite : Object
  {
    public Texture2D texture { get; set; }
    public Rect rect { get; set; }
    public Bounds bounds { get; set; }
  }

  // ---- audio holders ----

  public class AudioClip : Object
  {
    public float length { get; internal set; }
    public int samples { get; internal set; }
    public int frequency { get; internal set; }
    public int channels { get; internal set; }
  }

  public class AudioSource : Behaviour
  {
    public AudioClip clip;
    public float volume = 1f;
    public float pitch = 1f;
    public bool loop;
    public bool mute;
    public bool playOnAwake = true;
    public float time;
    [NonSerialized] private bool _mPlaying;

    public bool isPlaying { get { return _mPlaying; } }

    public void Play() { _mPlaying = clip != null; time = 0f; }
    public void Play(ulong delay) { Play(); }
    public void Stop() { _mPlaying = false; }
    public void Pause() { _mPlaying = false; }
    public void PlayOneShot(AudioClip oneShot) { }
    public void PlayOneShot(AudioClip oneShot, float volumeScale) { }
  }

  // ---- animation holders ----

  public struct AnimatorStateInfo
  {
    internal string _mName;

    public bool IsName(string name) { return _mName == name; }
    public int nameHash { get { return _mName == null ? 0 : _mName.GetHashCode(); } }
    public float normalizedTime { get { return 0f; } }
    public float length { get { return 1f; } }
  }

  public class Animator : Behaviour
  {
    [NonSerialized] private string _mState;
    [NonSerialized] private readonly Dictionary<string, object> _mParameters = new Dictionary<string, object>();

    public float speed = 1f;
    public bool applyRootMotion;

    public void Play(string stateName) { _mState = stateName; }
    public void Play(string stateName, int layer) { _mState = stateName; }
    public void Play(string stateName, int layer, float normalizedTime) { _mState = stateName; }
    public void CrossFade(string stateName, float transitionDuration) { _mState = stateName; }

    public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
    {
      return new AnimatorStateInfo { _mName = _mState };
    }

    public void SetTrigger(string name) { _mParameters[name] = true; }
    public void ResetTrigger(string name) { _mParameters.Remove(name); }
    public void SetBool(string name, bool value) { _mParameters[name] = value; }
    public bool GetBool(string name) { object v; return _mParameters.TryGetValue(name, out v) && v is bool && (bool)v; }
    public void SetFloat(string name, float value) { _mParameters[name] = value; }
    public float GetFloat(string name) { object v; return _mParameters.TryGetValue(name, out v) && v is float ? (float)v : 0f; }
    public void SetInteger(string name, int value) { _mParameters[name] = value; }
    public int GetInteger(string name) { object v; return _mParameters.TryGetValue(name, out v) && v is int ? (int)v : 0; }
  }

  public class Animation : Behaviour
  {
    [NonSerialized] private string _mPlaying;
    public bool playAutomatically = true;

    public bool isPlaying { get { return _mPlaying != null; } }
    public bool Play() { _mPlaying = ""; return true; }
    public bool Play(string animation) { _mPlaying = animation; return true; }
    public void Stop() { _mPlaying = null; }
    public void Stop(string name) { if (_mPlaying == name) _mPlaying = null; }
    public bool IsPlaying(string name) { return _mPlaying == name; }
  }

  public class ParticleSystem : Component
  {
    [NonSerialized] private bool _mPlaying;
    public bool enableEmission = true;
    public bool loop = true;
    public float duration = 5f;
    public float playbackSpeed = 1f;
    public bool playOnAwake = true;
    public Color startColor = Color.white;
    public float startSize = 1f;
    public float startLifetime = 5f;
    public float emissionRate = 10f;

    public bool isPlaying { get { return _mPlaying; } }
    public bool isStopped { get { return !_mPlaying; } }
    public int particleCount { get { return 0; } }

    public void Play() { _mPlaying = true; }
    public void Play(bool withChildren) { Each(withChildren, p => p._mPlaying = true); }
    public void Stop() { _mPlaying = false; }
    public void Stop(bool withChildren) { Each(withChildren, p => p._mPlaying = false); }
    public void Pause() { _mPlaying = false; }
    public void Pause(bool withChildren) { Each(withChildren, p => p._mPlaying = false); }
    public void Clear() { }
    public void Clear(bool withChildren) { }
    public void Emit(int count) { }

    private void Each(bool withChildren, Action<ParticleSystem> action)
    {
      if (!withChildren)
      {
        action(this);
        return;
      }
      foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true)) action(p);
    }
  }

  // ---- attributes ----

  [AttributeUsage(AttributeTargets.Field)]
  public sealed class SerializeField : Attribute
  {
  }

  [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
  public sealed class HideInInspector : Attribute
  {
  }

  [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
  public sealed class RequireComponent : Attribute
  {
    public Type m_Type0;
    public Type m_Type1;
    public Type m_Type2;

    public RequireComponent(Type requiredComponent)
    {
      m_Type0 = requiredComponent;
    }

    public RequireComponent(Type requiredComponent, Type requiredComponent2)
    {
      m_Type0 = requiredComponent;
      m_Type1 = requiredComponent2;
    }

    public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3)
    {
      m_Type0 = requiredComponent;
      m_Type1 = requiredComponent2;
      m_Type2 = requiredComponent3;
    }
  }

  [AttributeUsage(AttributeTargets.Class, Inherited = false)]
  public sealed class DisallowMultipleComponent : Attribute
  {
  }

  [AttributeUsage(AttributeTargets.Class)]
  public sealed class ExecuteInEditMode : Attribute
  {
  }

  [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
  public class PropertyAttribute : Attribute
  {
  }

  [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
  public sealed class TooltipAttribute : PropertyAttribute
  {
    public readonly string tooltip;
    public TooltipAttribute(string tooltip) { this.tooltip = tooltip; }
  }

  [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
  public sealed class RangeAttribute : PropertyAttribute
  {
    public readonly float min;
    public readonly float max;
    public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
  }

  [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = true)]
  public sealed class HeaderAttribute : PropertyAttribute
  {
    public readonly string header;
    public HeaderAttribute(string header) { this.header = header; }
  }

  [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = true)]
  public sealed class SpaceAttribute : PropertyAttribute
  {
    public readonly float height;
    public SpaceAttribute() { height = 8f; }
    public SpaceAttribute(float height) { this.height = height; }
  }

  [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
  public sealed class TextAreaAttribute : PropertyAttribute
  {
    public TextAreaAttribute() { }
    public TextAreaAttribute(int minLines, int maxLines) { }
  }

  [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
  public sealed class MultilineAttribute : PropertyAttribute
  {
    public MultilineAttribute() { }
    public MultilineAttribute(int lines) { }
  }

  [AttributeUsage(AttributeTargets.Class)]
  public sealed class AddComponentMenu : Attribute
  {
    public AddComponentMenu(string menuName) { }
    public AddComponentMenu(string menuName, int order) { }
  }

  [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
  public sealed class ContextMenu : Attribute
  {
    public ContextMenu(string itemName) { }
  }

  // ---- debugging ----

  public static class Debug
  {
    public static bool isDebugBuild { get { return true; } }

    public static void Log(object message) { Console.WriteLine(Text(message)); }
    public static void Log(object message, Object context) { Log(message); }
    public static void LogWarning(object message) { Console.WriteLine("Warning: " + Text(message)); }
    public static void LogWarning(object message, Object context) { LogWarning(message); }
    public static void LogError(object message) { Console.WriteLine("Error: " + Text(message)); }
    public static void LogError(object message, Object context) { LogError(message); }
    public static void LogException(Exception exception) { Console.Error.WriteLine("Exception: " + exception); }
    public static void LogException(Exception exception, Object context) { LogException(exception); }
    public static void LogFormat(string format, params object[] args) { Log(string.Format(CultureInfo.InvariantCulture, format, args)); }
    public static void LogWarningFormat(string format, params object[] args) { LogWarning(string.Format(CultureInfo.InvariantCulture, format, args)); }
    public static void LogErrorFormat(string format, params object[] args) { LogError(string.Format(CultureInfo.InvariantCulture, format, args)); }
    public static void DrawLine(Vector3 start, Vector3 end) { }
    public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
    public static void DrawRay(Vector3 start, Vector3 dir) { }
    public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
    public static void Break() { }

    private static string Text(object message)
    {
      if (message == null) return "Null";
      IFormattable f = message as IFormattable;
      return f != null ? f.ToString(null, CultureInfo.InvariantCulture) : message.ToString();
    }
  }

  public static class Gizmos
  {
    public static Color color { get; set; }
    public static void DrawLine(Vector3 from, Vector3 to) { }
    public static void DrawCube(Vector3 center, Vector3 size) { }
    public static void DrawWireCube(Vector3 center, Vector3 size) { }
    public static void DrawSphere(Vector3 center, float radius) { }
    public static void DrawWireSphere(Vector3 center, float radius) { }
  }

  // ---- platform ----

  public enum SystemLanguage
  {
    Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
    Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian,
    Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
    Ukrainian, Vietnamese, Unknown
  }

  public enum RuntimePlatform
  {
    OSXEditor,
    OSXPlayer,
    WindowsPlayer,
    WindowsEditor,
    IPhonePlayer,
    Android,
    LinuxPlayer,
    WP8Player
  }

  public enum NetworkReachability
  {
    NotReachable,
    ReachableViaCarrierDataNetwork,
    ReachableViaLocalAreaNetwork
  }

  public static class SystemInfo
  {
    public static string deviceModel { get { return "Stand-in"; } }
    public static string deviceName { get { return Environment.MachineName; } }
    public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
    public static int systemMemorySize { get { return 2048; } }
    public static int processorCount { get { return Environment.ProcessorCount; } }

    // A stable id for this machine: a hash of its name.
    public static string deviceUniqueIdentifier
    {
      get
      {
        byte[] hash = System.Security.Cryptography.SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName));
        return Convert.ToHexString(hash).ToLowerInvariant();
      }
    }
  }

  // ---- web ----

  public sealed class WWWForm
  {
    private readonly List<KeyValuePair<string, string>> _mFields = new List<KeyValuePair<string, string>>();
    private readonly Dictionary<string, string> _mHeaders = new Dictionary<string, string>();

    public WWWForm()
    {
      _mHeaders["Content-Type"] = "application/x-www-form-urlencoded";
    }

    public void AddField(string fieldName, string value)
    {
      _mFields.Add(new KeyValuePair<string, string>(fieldName, value ?? ""));
    }

    public void AddField(string fieldName, string value, Encoding e)
    {
      AddField(fieldName, value);
    }

    public void AddField(string fieldName, int i)
    {
      AddField(fieldName, i.ToString(CultureInfo.InvariantCulture));
    }

    public Dictionary<string, string> headers { get { return _mHeaders; } }

    public byte[] data
    {
      get
      {
        StringBuilder sb = new StringBuilder();
        foreach (KeyValuePair<string, string> f in _mFields)
        {
          if (sb.Length > 0) sb.Append('&');
          sb.Append(Uri.EscapeDataString(f.Key)).Append('=').Append(Uri.EscapeDataString(f.Value));
        }
        return Encoding.UTF8.GetBytes(sb.ToString());
      }
    }
  }

  // A real HTTP request started at construction; yield it in a coroutine to wait until it is done.
  public sealed class WWW : IDisposable
  {
    private static readonly HttpClient sClient = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

    private readonly CancellationTokenSource _mCancel = new CancellationTokenSource();
    private volatile bool _mDone;
    private string _mError;
    private byte[] _mBytes = new byte[0];
    private Dictionary<string, string> _mResponseHeaders = new Dictionary<string, string>();

    public WWW(string url) : this(url, null, null)
    {
    }

    public WWW(string url, byte[] postData) : this(url, postData, null)
    {
    }

    public WWW(string url, byte[] postData, Dictionary<string, string> headers)
    {
      this.url = url;
      HttpRequestMessage request;
      try
      {
        request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
      }
      catch (Exception e)
      {
        _mError = e.Message;
        _mDone = true;
        return;
      }
      string contentType = "application/x-www-form-urlencoded";
      if (headers != null)
      {
        foreach (KeyValuePair<string, string> h in headers)
        {
          if (string.Equals(h.Key, "Content-Type", StringComparison.OrdinalIgnoreCase)) contentType = h.Value;
          else request.Headers.TryAddWithoutValidation(h.Key, h.Value);
        }
      }
      if (postData != null)
      {
        request.Content = new ByteArrayContent(postData);
        request.Content.Headers.TryAddWithoutValidation("Content-Type", contentType);
      }
      Task.Run(() => Send(request));
    }

    private async Task Send(HttpRequestMessage request)
    {
      try
      {
        using (HttpResponseMessage response = await sClient.SendAsync(request, _mCancel.Token).ConfigureAwait(false))
        {
          _mBytes = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
          Dictionary<string, string> headers = new Dictionary<string, string>();
          foreach (KeyValuePair<string, IEnumerable<string>> h in response.Headers) headers[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
          foreach (KeyValuePair<string, IEnumerable<string>> h in response.Content.Headers) headers[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
          _mResponseHeaders = headers;
          if (!response.IsSuccessStatusCode) _mError = (int)response.StatusCode + " " + response.ReasonPhrase;
        }
      }
      catch (Exception e)
      {
        _mError = e.Message;
      }
      finally
      {
        request.Dispose();
        _mDone = true;
      }
    }

    public string url { get; private set; }
    public bool isDone { get { return _mDone; } }
    public float progress { get { return _mDone ? 1f : 0f; } }
    public string error { get { return _mDone ? _mError : null; } }
    public byte[] bytes { get { return _mDone ? _mBytes : new byte[0]; } }
    public string text { get { return _mDone ? Encoding.UTF8.GetString(_mBytes) : ""; } }
    public Dictionary<string, string> responseHeaders { get { return _mResponseHeaders; } }

    public static string EscapeURL(string s) { return Uri.EscapeDataString(s); }
    public static string UnEscapeURL(string s) { return Uri.UnescapeDataString(s); }

    public void Dispose()
    {
      if (!_mDone) _mCancel.Cancel();
    }
  }
}
