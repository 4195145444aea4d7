using UnityEngine;

namespace peldador.NewToyWars.Databases
{
  /// <summary>
  /// Loads its asset once, from Resources/ScriptableObjects/{asset type name}.
  /// </summary>
  public class BaseDatabase<T> where T : ScriptableObject
  {
    private readonly T _mEntries;

    public BaseDatabase()
    {
      _mEntries = Resources.Load<T>(Folders.ScriptableObjects + "/" + typeof(T).Name);
    }

    public T Entries
    {
      get { return _mEntries; }
    }
  }
}
