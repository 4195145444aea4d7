/*
 * Anchors horizontally to the left or right, or leaves the position free.
 */
namespace peldador.Utils
{
	public enum ExternalXAnchor
	{
		Free,
		Left,
		Right
	}
}
