using System;
using UnityEngine;

namespace peldador.NewToyWars.Levels.Identification
{
  /// <summary>
  /// A level: its chapter, its group in the chapter and its index in the group. Levels are ordered
  /// by chapter, then group, then level.
  /// </summary>
  [Serializable]
  public class LevelIdentification : GroupIdentification, IComparable<LevelIdentification>
  {
    [SerializeField]
    private int _levelId;

    public LevelIdentification(int chapterId, int groupId, int levelId) : base(chapterId, groupId)
    {
      _levelId = levelId;
    }

    public int LevelId
    {
      get { return _levelId; }
    }

    protected override int[] Ids
    {
      get { return new[] { ChapterId, GroupId, _levelId }; }
    }

    /// <summary>
    /// Reads the text of ToString back, with either separator; null for anything else.
    /// </summary>
    public static LevelIdentification FromStringValue(string value)
    {
      var parts = value == null ? new string[0] : value.Split(SEPARATOR, UNDERSCORE);
      int chapterId, groupId, levelId;
      if (parts.Length == 3 && int.TryParse(parts[0], out chapterId) && int.TryParse(parts[1], out groupId) && int.TryParse(parts[2], out levelId))
      {
        return new LevelIdentification(chapterId, groupId, levelId);
      }
      return null;
    }

    private static int Compare(LevelIdentification first, LevelIdentification second)
    {
      if (first.ChapterId != second.ChapterId)
      {
        return first.ChapterId.CompareTo(second.ChapterId);
      }
      if (first.GroupId != second.GroupId)
      {
        return first.GroupId.CompareTo(second.GroupId);
      }
      return first._levelId.CompareTo(second._levelId);
    }

    public int CompareTo(LevelIdentification other)
    {
      return Compare(this, other);
    }

    public static bool operator <(LevelIdentification first, LevelIdentification second)
    {
      return Compare(first, second) < 0;
    }

    public static bool operator >(LevelIdentification first, LevelIdentification second)
    {
      return Compare(first, second) > 0;
    }
  }
}
