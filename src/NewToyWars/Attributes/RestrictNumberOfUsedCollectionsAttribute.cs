using System;

namespace peldador.NewToyWars.Attributes
{
  /// <summary>
  /// Marks a view that uses at most the given number of sprite collections.
  /// </summary>
  [AttributeUsage(AttributeTargets.Class)]
  public class RestrictNumberOfUsedCollectionsAttribute : Attribute
  {
    public RestrictNumberOfUsedCollectionsAttribute()
    {
    }

    public RestrictNumberOfUsedCollectionsAttribute(int numberOfCollections)
    {
    }
  }
}
