using UnityEngine;

namespace peldador.Editor
{
    /// <summary>
    /// A component for displaying the outlines of a camera ortographic view, taking into account any aspect ratio forced through ortographic width.
    /// </summary>
    public class OrtographicCameraBorder : MonoBehaviour
    {
        /// <summary>
        /// The color of the border.
        /// </summary>
        public Color borderColor = Color.yellow;
    }
}
