/*
 * Checks the geometry helpers on GameObject and Transform: merged mesh bounds and sizes, deep
 * child search, flipping, visibility and the nearest camera. A last test checks how
 * WindowTransform maps between screen pixels and world position.
 */
using UnityEngine;
using Xunit;
using peldador.Utils;

namespace Game.Tests
{
  public class GeometryTests
  {
    /// <summary>
    /// Builds an object whose mesh bounds are centred on its own origin with the given size, so its
    /// world box spans position plus or minus half of size.
    /// </summary>
    static GameObject Box(string name, Vector3 position, Vector3 size)
    {
      var go = new GameObject(name, typeof(MeshFilter), typeof(MeshRenderer));
      go.transform.position = position;
      go.GetComponent<MeshFilter>().sharedMesh = new Mesh { bounds = new Bounds(Vector3.zero, size) };
      return go;
    }

    [Fact]
    public void BoundsMergeTheMeshesOfTheTree()
    {
      GameRun.Start();
      var parent = Box("parent", new Vector3(5f, 0f, 0f), new Vector3(1f, 2f, 0f));
      var child = Box("child", new Vector3(7f, 0f, 0f), new Vector3(1f, 1f, 0f));
      child.transform.parent = parent.transform;

      // The parent alone spans x 4.5 to 5.5 and y -1 to 1, and the child adds x 6.5 to 7.5; the
      // merged box therefore starts at (4.5, -1) and is 3 by 2, which is what GetSize returns with
      // its defaults.
      Assert.Equal(new Vector3(1f, 2f, 0f), parent.GetSize(false, false));
      var bounds = parent.GetBounds(true, false);
      Assert.Equal(new Vector3(4.5f, -1f, 0f), bounds.min);
      Assert.Equal(new Vector3(3f, 2f, 0f), parent.GetSize());

      child.SetActive(false);
      // An inactive child is left out, which brings the size back to the parent's own.
      Assert.Equal(new Vector3(1f, 2f, 0f), parent.GetSize());
    }

    [Fact]
    public void TransformSearchFlipAndVisibility()
    {
      GameRun.Start();
      var root = new GameObject("root");
      var middle = new GameObject("middle");
      var leaf = Box("leaf", Vector3.zero, Vector3.one);
      middle.transform.parent = root.transform;
      leaf.transform.parent = middle.transform;

      // With true the search goes through middle down to the grandchild; with false only direct
      // children are checked.
      Assert.Same(leaf.transform, root.transform.FindChild("leaf", true));
      Assert.Null(root.transform.FindChild("leaf", false));
      Assert.Same(root.transform, leaf.transform.GetRoot());

      // After two flips the scale is still -1, so flipping with true a second time does not undo
      // the first.
      leaf.transform.Flip(Coordinate3D.X, true);
      leaf.transform.Flip(Coordinate3D.X, true);
      Assert.Equal(-1f, leaf.transform.localScale.x);

      // Hiding the root turns off renderers all the way down to the grandchild.
      root.SetVisibility(false);
      Assert.False(leaf.renderer.enabled);

      var camera = new GameObject("camera", typeof(Camera)).GetComponent<Camera>();
      // With no camera above the leaf, the scene camera is returned; once middle carries its own
      // camera, that nearer camera is returned.
      Assert.Same(camera, leaf.GetParentCamera());
      var own = middle.AddComponent<Camera>();
      Assert.Same(own, leaf.GetParentCamera());
    }

    [Fact]
    public void WindowPositionCountsPixelsFromTheTopLeft()
    {
      GameRun.Start();
      var camera = new GameObject("camera", typeof(Camera)).GetComponent<Camera>();
      camera.tag = "MainCamera";
      var window = new GameObject("label").AddComponent<WindowTransform>();

      window.WindowPosition = new Vector2(0f, 0f);
      // Pixel (0, 0) maps to the top-left of the main camera's orthographic view: x is minus
      // half-height times aspect and y is plus half-height.
      Assert.Equal(new Vector3(-camera.orthographicSize * camera.aspect, camera.orthographicSize, 0f), window.transform.position);

      window.transform.position = Vector3.zero;
      window.CalculateCurrentWindowPosition();
      // In reverse, the world origin maps to the screen centre, at half the width and half the
      // height in pixels.
      Assert.Equal(new Vector3(Engine.ScreenWidth / 2f, Engine.ScreenHeight / 2f, 0f), window.WindowPosition);
    }
  }
}
