/*
 * Adds a group number to the chapter identification. Ids lists the chapter first and then the
 * group, so chapter 1, group 5 yields {1, 5}; the group id is serialized with the object.
 */
using System;
using UnityEngine;

namespace peldador.NewToyWars.Levels.Identification
{
  /// <summary>
  /// A group of levels inside a chapter.
  /// </summary>
  [Serializable]
  public class GroupIdentification : ChapterIdentification
  {
    [SerializeField]
    private int _groupId;

    public GroupIdentification(int chapterId, int groupId) : base(chapterId)
    {
      _groupId = groupId;
    }

    public int GroupId
    {
      get { return _groupId; }
    }

    protected override int[] Ids
    {
      get { return new[] { ChapterId, _groupId }; }
    }
  }
}
