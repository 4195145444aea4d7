using System.Collections.Generic;

namespace peldador.Utils
{
  /// <summary>
  /// Distinct and Union fill the set they get and never give it back, so each access hands out an
  /// empty set that no running enumeration uses.
  /// </summary>
  public static class HashsetPool<T>
  {
    public static GenericReusable<HashSet<T>> Shared
    {
      get { return new GenericReusable<HashSet<T>>(new HashSet<T>()); }
    }
  }
}
