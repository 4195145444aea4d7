// Stand-in for 2D Toolkit (tk2d): one frame of a sprite animation clip.
using System;

[Serializable]
public class tk2dSpriteAnimationFrame
{
  public tk2dSpriteCollectionData spriteCollection;
  public int spriteId;
  // Not empty: entering the frame raises tk2dSpriteAnimator.AnimationEventTriggered.
  public string eventInfo = "";
  public int eventInt;
  public float eventFloat;
}
