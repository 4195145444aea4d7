using UnityEngine;

namespace peldador.Utils
{
  static public class CameraExtensions
  {
    /// <summary>
    /// The world width and height that an orthographic camera shows.
    /// </summary>
    static public Vector2 GetOrtographicDrawingSize(this Camera camera)
    {
      return new Vector2(2f * camera.orthographicSize * camera.aspect, 2f * camera.orthographicSize);
    }
  }
}
