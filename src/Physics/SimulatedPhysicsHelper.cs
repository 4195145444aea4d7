using UnityEngine;

namespace peldador.Physics
{
  public static class SimulatedPhysicsHelper
  {
    /// <summary>
    /// The speed left after climbing the distance against the gravity's magnitude: the square root
    /// of v0² - 2·g·d. NaN when the body cannot climb that far.
    /// </summary>
    public static float CalculateFinalVelocityTorricelli(float initialVelocity, float gravity, float distance)
    {
      return Mathf.Sqrt(initialVelocity * initialVelocity - 2f * gravity * distance);
    }
  }
}
