// Stand-in for 2D Toolkit (tk2d): a sliced sprite, sized by its dimensions in pixels.
using UnityEngine;

// Its unscaled size is dimensions x texel size (see tk2dSpriteDefinition); `size` is not used.
public class tk2dSlicedSprite : tk2dBaseSprite
{
  [SerializeField] private Vector2 _dimensions = new Vector2(100f, 100f);

  public Vector2 dimensions
  {
    get { return _dimensions; }
    set
    {
      _dimensions = value;
      UpdateMesh();
    }
  }

  protected override Vector2 UnscaledSize
  {
    get { return _dimensions * tk2dSpriteDefinition.kTexel; }
  }
}
