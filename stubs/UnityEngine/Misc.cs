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

    public Material material
    {
      // On first read this makes a blank material with no shader and then keeps returning it;
      // Unity instead hands back the renderer's own copy of its shared material.
      get
      {
        if (_mMaterial == null) _mMaterial = new Material((Shader)null);
        return _mMaterial;
      }
      set { _mMaterial = value; }
    }

    // Enabled, active, and the object's position inside the main camera's view (true without a camera).
    public bool isVisible
    {
      // Only the object's position is tested, and only against the main camera; Unity counts the
      // renderer's bounds as seen by any camera.
      get
      {
        if (!enabled || _mGameObject == null || !_mGameObject.activeInHierarchy) return false;
        Camera cam = Camera.main;
        return cam == null || cam.SeesPoint(transform.position);
      }
    }
  }

  public class MeshRenderer : Renderer
  {
  }

  public class LineRenderer : Renderer
  {
    [NonSerialized] internal Vector3[] _mPositions = new Vector3[0];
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
  }

  public class MeshFilter : Component
  {
    public Mesh sharedMesh;
  }

  public class Mesh : Object
  {
    public Bounds bounds;
  }

  public class Shader : Object
  {
    private static readonly Dictionary<string, Shader> sShaders = new Dictionary<string, Shader>();

    /// <summary>
    /// Any name yields a shader here, created and cached on first request; Unity returns null for a
    /// shader it cannot find.
    /// </summary>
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
    public Color color = Color.white;
    public Texture mainTexture;
    public Vector2 mainTextureScale = Vector2.one;
    public Shader shader;

    private Material()
    {
    }

    public Material(Shader shader)
    {
      this.shader = shader;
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
  }

  public class Sprite : Object
  {
  }

  // ---- audio holders ----

  public class AudioClip : Object
  {
    public float length { get; internal set; }
  }

  // ---- animation holders ----

  public struct AnimatorStateInfo
  {
    internal string _mName;

    public bool IsName(string name) { return _mName == name; }
  }

  public class Animator : Behaviour
  {
    [NonSerialized] private string _mState;

    public void Play(string stateName) { _mState = stateName; }

    /// <summary>
    /// The layerIndex is ignored, and the state is just the last name given to Play; Unity reports
    /// the actual state machine state of the asked layer.
    /// </summary>
    public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
    {
      return new AnimatorStateInfo { _mName = _mState };
    }
  }

  public class ParticleSystem : Component
  {
    [NonSerialized] private bool _mPlaying;
    public bool enableEmission = true;
    public bool playOnAwake = true;

    public bool isPlaying { get { return _mPlaying; } }

    /// <summary>
    /// Play and Stop only set the flag read by isPlaying, and Clear does nothing; Unity emits,
    /// halts and removes real particles.
    /// </summary>
    public void Play() { _mPlaying = true; }
    public void Stop() { _mPlaying = false; }
    public void Clear() { }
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

  // ---- debugging ----

  public static class Debug
  {
    public static void Log(object message) { Console.WriteLine(Text(message)); }
    public static void LogWarning(object message) { Console.WriteLine("Warning: " + Text(message)); }
    public static void LogError(object message) { Console.WriteLine("Error: " + Text(message)); }
    public static void LogException(Exception exception) { Console.Error.WriteLine("Exception: " + exception); }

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
    /// <summary>
    /// Both draw calls do nothing here; Unity draws them in the Scene view.
    /// </summary>
    public static void DrawLine(Vector3 from, Vector3 to) { }
    public static void DrawCube(Vector3 center, Vector3 size) { }
  }

  // ---- platform ----

  public enum SystemLanguage
  {
    English = 10, French = 14, German, Italian = 21, Japanese, Spanish = 34
  }

  public static class SystemInfo
  {
    /// <summary>
    /// This is a fixed text here; Unity reports the real device model.
    /// </summary>
    public static string deviceModel { get { return "Stand-in"; } }
    public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }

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

    /// <summary>
    /// The encoding is ignored, so data always sends the value as UTF-8; Unity encodes with the
    /// encoding given.
    /// </summary>
    public void AddField(string fieldName, string value, Encoding e)
    {
      AddField(fieldName, value);
    }

    public void AddField(string fieldName, int i)
    {
      AddField(fieldName, i.ToString(CultureInfo.InvariantCulture));
    }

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
    public string error { get { return _mDone ? _mError : null; } }
    public string text { get { return _mDone ? Encoding.UTF8.GetString(_mBytes) : ""; } }

    public void Dispose()
    {
      if (!_mDone) _mCancel.Cancel();
    }
  }
}
