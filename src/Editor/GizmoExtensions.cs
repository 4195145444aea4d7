using UnityEngine;

namespace peldador.Editor
{
    /// <summary>
    /// Provided extension methods for Gizmos.
    /// </summary>
    public static class GizmoExtensions
    {
        /// <summary>
        /// Draws a 2D rectangle in the scene.
        /// </summary>
        /// <param name="rect">The rectangle dimensions.</param>
        /// <param name="z">The z position of the rectangle.</param>
        public static void Draw2DRectangle(Rect rect, float z = 0)
        {
            // Bottom edge, from (x, y) to (x + width, y), all on plane z.
            Gizmos.DrawLine(new Vector3(rect.x, rect.y, z), new Vector3(rect.x + rect.width, rect.y, z));
            // Left edge.
            Gizmos.DrawLine(new Vector3(rect.x, rect.y, z), new Vector3(rect.x, rect.y + rect.height, z));
            // Right edge.
            Gizmos.DrawLine(new Vector3(rect.x + rect.width, rect.y, z), new Vector3(rect.x + rect.width, rect.y + rect.height, z));
            // Top edge. For a rectangle at (0, 0) with size 2 by 1, the corners are (0,0), (2,0),
            // (0,1) and (2,1).
            Gizmos.DrawLine(new Vector3(rect.x, rect.y + rect.height, z), new Vector3(rect.x + rect.width, rect.y + rect.height, z));
        }
    }
}
