/*
 * Exposes the color of a GameObject's renderer material through IColorContainer.
 */
using UnityEngine;

namespace peldador.Utils
{
  public class GameObjectColorContainer : IColorContainer
  {
    private GameObject mGameObject;
    
    public GameObjectColorContainer(GameObject gameObject)
    {
      mGameObject = gameObject;
    }

    public Color Color
    {
      get
      {
        // Using .material gives this renderer its own material instance, so changes do not reach
        // other objects sharing that material.
        return mGameObject.renderer.material.color;
      }
      set
      {
        mGameObject.renderer.material.color = value;
      }
    }
  }
}
