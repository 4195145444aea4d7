// Stand-in for 2D Toolkit (tk2d): a sprite animation clip.
using System;

// In a prefab: {"name": "Flying", "fps": 12, "loop": true, "frames": [{"spriteId": 0, "eventInfo": ""}]}.
[Serializable]
public class tk2dSpriteAnimationClip
{
  public string name = "";
  public float fps = 30f;
  // True: plays again from the first frame; false: plays once and stops on the last frame.
  public bool loop;
  public tk2dSpriteAnimationFrame[] frames = new tk2dSpriteAnimationFrame[0];
}
