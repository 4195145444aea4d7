using System;

namespace peldador.NewToyWars.Attributes
{
  /// <summary>
  /// Marks a field that holds the level constraint of a group.
  /// </summary>
  [AttributeUsage(AttributeTargets.Field)]
  public class LevelConstraintAttribute : Attribute
  {
  }
}
