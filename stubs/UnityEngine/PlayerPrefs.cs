// Stand-in for UnityEngine (Unity 4): PlayerPrefs, kept in a JSON file at Engine.PlayerPrefsPath.
// File shape: {"ints": {"key": 1}, "floats": {"key": 0.5}, "strings": {"key": "text"}}; a key lives in one of them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
  public static class PlayerPrefs
  {
    private static Dictionary<string, object> sValues;

    public static bool HasKey(string key)
    {
      return Values.ContainsKey(key);
    }

    public static int GetInt(string key, int defaultValue)
    {
      object v;
      return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
    }

    public static float GetFloat(string key, float defaultValue)
    {
      object v;
      return Values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue;
    }

    public static string GetString(string key, string defaultValue)
    {
      object v;
      return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
    }

    public static void SetInt(string key, int value) { Set(key, value); }
    public static void SetFloat(string key, float value) { Set(key, value); }
    public static void SetString(string key, string value) { Set(key, value ?? ""); }

    /// <summary>
    /// Deleting a key also rewrites the file at once here. Unity defers the write until Save or
    /// application quit.
    /// </summary>
    public static void DeleteKey(string key)
    {
      if (Values.Remove(key)) Write();
    }

    public static void DeleteAll()
    {
      Values.Clear();
      Write();
    }

    public static void Save()
    {
      Write();
    }

    /// <summary>
    /// Each set writes the whole file at once here, unlike Unity, which keeps changes in memory
    /// until Save is called or the application quits.
    /// </summary>
    private static void Set(string key, object value)
    {
      if (key == null) throw new ArgumentNullException("key");
      Values[key] = value;
      Write();
    }

    internal static void Reload()
    {
      sValues = null;
    }

    private static Dictionary<string, object> Values
    {
      get
      {
        if (sValues == null) sValues = Read(Engine.PlayerPrefsPath);
        return sValues;
      }
    }

    private static Dictionary<string, object> Read(string path)
    {
      Dictionary<string, object> values = new Dictionary<string, object>();
      if (string.IsNullOrEmpty(path) || !File.Exists(path)) return values;
      try
      {
        using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path)))
        {
          JsonElement root = doc.RootElement;
          JsonElement section;
          if (root.TryGetProperty("ints", out section))
          {
            foreach (JsonProperty p in section.EnumerateObject()) values[p.Name] = p.Value.GetInt32();
          }
          if (root.TryGetProperty("floats", out section))
          {
            foreach (JsonProperty p in section.EnumerateObject())
            {
              values[p.Name] = p.Value.ValueKind == JsonValueKind.String
                ? float.Parse(p.Value.GetString(), System.Globalization.CultureInfo.InvariantCulture)
                : p.Value.GetSingle();
            }
          }
          if (root.TryGetProperty("strings", out section))
          {
            foreach (JsonProperty p in section.EnumerateObject()) values[p.Name] = p.Value.GetString();
          }
        }
      }
      catch (Exception e)
      {
        Debug.LogError("PlayerPrefs: cannot read " + path + ": " + e.Message);
      }
      return values;
    }

    private static void Write()
    {
      string path = Engine.PlayerPrefsPath;
      if (string.IsNullOrEmpty(path)) return;
      using (MemoryStream stream = new MemoryStream())
      {
        using (Utf8JsonWriter w = new Utf8JsonWriter(stream, new JsonWriterOptions { Indented = true }))
        {
          w.WriteStartObject();
          w.WriteStartObject("ints");
          foreach (KeyValuePair<string, object> kv in Values)
          {
            if (kv.Value is int) w.WriteNumber(kv.Key, (int)kv.Value);
          }
          w.WriteEndObject();
          w.WriteStartObject("floats");
          foreach (KeyValuePair<string, object> kv in Values)
          {
            if (!(kv.Value is float)) continue;
            float f = (float)kv.Value;
            if (float.IsFinite(f)) w.WriteNumber(kv.Key, f);
            else w.WriteString(kv.Key, f.ToString(System.Globalization.CultureInfo.InvariantCulture));
          }
          w.WriteEndObject();
          w.WriteStartObject("strings");
          foreach (KeyValuePair<string, object> kv in Values)
          {
            if (kv.Value is string) w.WriteString(kv.Key, (string)kv.Value);
          }
          w.WriteEndObject();
          w.WriteEndObject();
        }
        try
        {
          string dir = Path.GetDirectoryName(Path.GetFullPath(path));
          if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
          File.WriteAllText(path, Encoding.UTF8.GetString(stream.ToArray()));
        }
        catch (Exception e)
        {
          Debug.LogError("PlayerPrefs: cannot write " + path + ": " + e.Message);
        }
      }
    }
  }
}
