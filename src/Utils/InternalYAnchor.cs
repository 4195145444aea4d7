/*
 * Aligns vertically: Top is 0, Middle 1 and Bottom 2.
 */
namespace peldador.Utils
{
	public enum InternalYAnchor
	{
		Top,
		Middle,
		Bottom
	}
}
