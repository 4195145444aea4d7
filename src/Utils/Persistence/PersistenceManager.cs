/*
 * Typed getters and setters for strings, ints and floats funnel into one virtual Get and Set
 * carrying the value's Type, which subclasses such as the buffered manager override. The post
 * processor does the actual reading and writing on the file interface, and every Set or DeleteKey
 * ends with Save.
 */
using System;

namespace peldador.Utils.Persistence
{
  /// <summary>
  /// The game's key value store: keys go through the post processor's ProcessKey, values through
  /// the post processor to and from the file interface. A missing key gives the default.
  /// </summary>
  public class PersistenceManager
  {
    private readonly IPersistenceFileInterface mFileInterface;
    private readonly IPersistenceManagerPostProcessor mPostProcessor;

    public PersistenceManager(IPersistenceFileInterface fileInterface, IPersistenceManagerPostProcessor postProcessor)
    {
      mFileInterface = fileInterface;
      mPostProcessor = postProcessor;
    }

    public bool HasKey(string key)
    {
      // Asks with the processed key, the same name that Get and Set use.
      return mFileInterface.HasKey(mPostProcessor.ProcessKey(key));
    }

    public string GetString(string key, string defaultValue)
    {
      // The cast needs Get to return a string or null; any other object throws
      // InvalidCastException.
      return (string)Get(key, defaultValue, typeof(string));
    }

    public int GetInt32(string key, int defaultValue)
    {
      // Unboxing needs exactly a boxed int; a boxed long or float throws, as does null.
      return (int)Get(key, defaultValue, typeof(int));
    }

    public float GetFloat(string key, float defaultValue)
    {
      return (float)Get(key, defaultValue, typeof(float));
    }

    public void SetString(string key, string value)
    {
      Set(key, value, typeof(string));
    }

    public void SetInt32(string key, int value)
    {
      Set(key, value, typeof(int));
    }

    public void SetFloat(string key, float value)
    {
      Set(key, value, typeof(float));
    }

    public virtual void DeleteKey(string key)
    {
      mFileInterface.DeleteKey(mPostProcessor.ProcessKey(key));
      mFileInterface.Save();
    }

    protected virtual object Get(string key, object defaultValue, Type typeOfValue)
    {
      return mPostProcessor.ProcessFromInterface(mPostProcessor.ProcessKey(key), defaultValue, typeOfValue, mFileInterface);
    }

    protected virtual void Set(string key, object value, Type typeOfValue)
    {
      mPostProcessor.SaveToInterface(mPostProcessor.ProcessKey(key), value, typeOfValue, mFileInterface);
      mFileInterface.Save();
    }
  }
}
