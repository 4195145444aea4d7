// Stand-in for 2D Toolkit (tk2d): the definition of a sprite in a placeholder collection.
using UnityEngine;

public class tk2dSpriteDefinition
{
  // World units per pixel of the sprite's texture.
  internal const float kTexel = 0.01f;

  // The sprite's name, or its id as text when it has none.
  public string name;
  public Vector2 texelSize = new Vector2(kTexel, kTexel);
}
