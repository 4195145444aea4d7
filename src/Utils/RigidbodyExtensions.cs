using UnityEngine;

namespace peldador.Utils
{
  static public class RigidbodyExtensions
  {
    /// <summary>
    /// Keeps the body in its plane: it moves along x and y and turns around z only.
    /// </summary>
    static public void Set2DMode(this Rigidbody rigidbody)
    {
      rigidbody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
    }
  }
}
