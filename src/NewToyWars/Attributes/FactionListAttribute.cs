using System;

namespace peldador.NewToyWars.Attributes
{
  /// <summary>
  /// Marks a field whose value is one of the factions.
  /// </summary>
  [AttributeUsage(AttributeTargets.Field)]
  public class FactionListAttribute : Attribute
  {
  }
}
