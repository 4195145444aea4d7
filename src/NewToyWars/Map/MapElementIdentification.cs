/*
 * Wraps one serialized name so that instances act as value keys: equal, hashed alike and sorted
 * together exactly by that name.
 */
using System;
using UnityEngine;

namespace peldador.NewToyWars.Map
{
  /// <summary>
  /// Names one decoration of the map; equal when the names are.
  /// </summary>
  [Serializable]
  public class MapElementIdentification : IComparable<MapElementIdentification>
  {
    [SerializeField]
    private string _name;

    public MapElementIdentification(string name)
    {
      _name = name;
    }

    public override string ToString()
    {
      return _name;
    }

    public override bool Equals(object obj)
    {
      var other = obj as MapElementIdentification;
      // Any other type or null is unequal; two null names count as equal.
      return other != null && other._name == _name;
    }

    public override int GetHashCode()
    {
      return _name == null ? 0 : _name.GetHashCode();
    }

    public int CompareTo(MapElementIdentification other)
    {
      // Ordinal order compares character codes, so "B" (66) sorts before "a" (97).
      return string.CompareOrdinal(_name, other._name);
    }
  }
}
