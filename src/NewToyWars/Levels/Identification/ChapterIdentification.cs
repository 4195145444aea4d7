using System;
using UnityEngine;

namespace peldador.NewToyWars.Levels.Identification
{
  /// <summary>
  /// A chapter, 0-based. Group and level identifications extend it, so each of them also names
  /// its chapter. Two identifications are equal when they are of the same kind with the same ids.
  /// </summary>
  [Serializable]
  public class ChapterIdentification
  {
    protected const char SEPARATOR = '-';
    protected const char UNDERSCORE = '_';

    [SerializeField]
    private int _chapterId;

    public ChapterIdentification(int chapterId)
    {
      _chapterId = chapterId;
    }

    public int ChapterId
    {
      get { return _chapterId; }
    }

    protected virtual int[] Ids
    {
      get { return new[] { _chapterId }; }
    }

    /// <summary>
    /// The text that save keys use, for example "1-0-0" for a level.
    /// </summary>
    public override string ToString()
    {
      return string.Join(SEPARATOR.ToString(), Ids);
    }

    /// <summary>
    /// The text of scene names, store aliases and localization keys, for example "1_0_0".
    /// </summary>
    public string ToUnderscoreString()
    {
      return string.Join(UNDERSCORE.ToString(), Ids);
    }

    public override bool Equals(object obj)
    {
      var other = obj as ChapterIdentification;
      return other != null && other.GetType() == GetType() && other.ToString() == ToString();
    }

    public override int GetHashCode()
    {
      return ToString().GetHashCode();
    }

    public static bool operator ==(ChapterIdentification first, ChapterIdentification second)
    {
      return ReferenceEquals(first, null) ? ReferenceEquals(second, null) : first.Equals(second);
    }

    public static bool operator !=(ChapterIdentification first, ChapterIdentification second)
    {
      return !(first == second);
    }
  }
}
