/*
 * Caches values in a dictionary in front of PersistenceManager. Reads are served from memory when
 * the cached value has the asked type, writes update the cache and then the base, and deletes drop
 * both.
 */
using System;
using System.Collections.Generic;

namespace peldador.Utils.Persistence
{
  /// <summary>
  /// Keeps the values it has read or written in memory; every write still reaches the file at once.
  /// </summary>
  public class BufferedPersistenceManager : PersistenceManager
  {
    private readonly Dictionary<string, object> mBuffer = new Dictionary<string, object>();

    public BufferedPersistenceManager(IPersistenceFileInterface fileInterface, IPersistenceManagerPostProcessor postProcessor)
      : base(fileInterface, postProcessor)
    {
    }

    public override void DeleteKey(string key)
    {
      mBuffer.Remove(key);
      base.DeleteKey(key);
    }

    protected override object Get(string key, object defaultValue, Type typeOfValue)
    {
      object value;
      // A string cached for a key that is then read with GetInt32 is fetched from the base again.
      if (mBuffer.TryGetValue(key, out value) && value.GetType() == typeOfValue)
      {
        return value;
      }

      value = base.Get(key, defaultValue, typeOfValue);
      // Missing keys are not cached, so each read of one returns the default again.
      if (HasKey(key))
      {
        mBuffer[key] = value;
      }
      return value;
    }

    protected override void Set(string key, object value, Type typeOfValue)
    {
      mBuffer[key] = value;
      base.Set(key, value, typeOfValue);
    }
  }
}
