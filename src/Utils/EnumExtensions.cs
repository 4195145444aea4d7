/*
 * Reads an attribute of type T placed on an enum member, returning null when the value names no
 * member or carries no such attribute.
 */
using System;
using System.Reflection;
using System.Linq;

namespace peldador.Utils
{
  static public class EnumExtensions
  {
    static public T GetAttribute<T>(this Enum value) where T : Attribute
    {
      var type = value.GetType();

      var memberInfo = type.GetMember(value.ToString());
      // A value that is not a named member, such as an undefined number, turns into digits through
      // ToString, so GetMember finds nothing.
      if (memberInfo.Length == 0) {
        return null;
      }
      var attribute = memberInfo[0].GetCustomAttributesImproved(typeof(T), false);

      if (attribute.Count() > 0) {
        return ((T)attribute.ElementAt(0));
      }
      return null;
    }
  }
}
