// Stand-in for 2D Toolkit (tk2d): keeps the MeshFilter of a tk2d sprite or text mesh sized like it.
using UnityEngine;

// tk2d builds a mesh for every sprite and text; here the mesh is only its local bounds, so that
// measuring an object by its MeshFilter (peldador.Utils.GameObjectExtensions.GetSize) sees the right size.
internal static class tk2dStandInMesh
{
  // Puts local bounds on the owner's own mesh (made here, never a mesh shared with a prefab) and returns it.
  internal static Mesh Fit(Component owner, Mesh own, Bounds localBounds)
  {
    GameObject go = owner.gameObject;
    if (go == null) return own;
    MeshFilter filter = go.GetComponent<MeshFilter>() ?? go.AddComponent<MeshFilter>();
    if (own == null || filter.sharedMesh != own)
    {
      own = new Mesh();
      own.name = go.name;
      filter.sharedMesh = own;
    }
    own.bounds = localBounds;
    return own;
  }
}
