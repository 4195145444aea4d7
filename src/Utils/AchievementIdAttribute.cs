using System;

namespace peldador.Utils
{
  /// <summary>
  /// The platform id of the achievement that an enum value stands for.
  /// </summary>
  [AttributeUsage(AttributeTargets.Field)]
  public class AchievementIdAttribute : Attribute
  {
    private readonly string _mId;

    public AchievementIdAttribute(string id)
    {
      _mId = id;
    }

    public string Id
    {
      get { return _mId; }
    }
  }
}
