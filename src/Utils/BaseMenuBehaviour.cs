using UnityEngine;

namespace peldador.Utils
{
  /// <summary>
  /// The base of the menus an IMenuFabric creates.
  /// </summary>
  public abstract class BaseMenuBehaviour : MonoBehaviour
  {
  }
}
