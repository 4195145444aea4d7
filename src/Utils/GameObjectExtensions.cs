/*
 * Size and bounds helpers for GameObjects, plus camera lookup and turning renderers on or off.
 */
using System.Linq;
using UnityEngine;

namespace peldador.Utils
{
  static public class GameObjectExtensions
  {
    static public Vector3 GetSize(this GameObject obj, bool recursive = true, bool includeInactive = false)
    {
      return obj.GetBounds(recursive, includeInactive).size;
    }

    static public Bounds GetBounds(this GameObject obj, bool recursive, bool includeInactive)
    {
      // The recursive branch includes the object's own transform as well as its children's.
      var transforms = recursive ? obj.GetComponentsInChildren<Transform>(includeInactive) : obj.transform.AsEnumerable();

      if (transforms != null && transforms.Count() > 0)
      {
        // Starting from the first bounds, Encapsulate grows it until it covers every other one.
        var bounds = transforms.GetBounds().ToArray();
        if (bounds.Length > 0)
        {
          var baseBounds = bounds[0];
          for (var i = 1; i < bounds.Length; i++)
          {
            baseBounds.Encapsulate(bounds[i]);
          }
          return baseBounds;
        }
      }

      // With nothing to measure, the result is an empty Bounds at the origin with zero size.
      return new Bounds();
    }

    static public Camera GetParentCamera(this GameObject obj, bool includeInactive = false)
    {
      // The search starts at the object itself and then goes up through its parents, so a camera
      // on the object wins over one on a parent.
      var cameras = obj.GetComponentsInParent<Camera>(includeInactive);

      if (cameras.Length > 0)
      {
        return cameras[0];
      }

      // Without a camera in the hierarchy it falls back to Camera.main, which is null when no
      // camera is tagged as main.
      return Camera.main;
    }

    static public void SetVisibility(this GameObject gameObject, bool visible)
    {
      // Inactive children are not included, so their renderers keep their state.
      foreach (var renderer in gameObject.GetComponentsInChildren<Renderer>())
      {
        renderer.enabled = visible;
      }
    }

  }
}
