/*
 * Anchors vertically to the bottom or top, or leaves the position free.
 */
namespace peldador.Utils
{
	public enum ExternalYAnchor
	{
		Free,
		Bottom,
		Top
	}
}
