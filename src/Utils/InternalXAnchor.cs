/*
 * Aligns horizontally: Right is 0, Center 1 and Left 2.
 */
namespace peldador.Utils
{
	public enum  InternalXAnchor
	{
		Right,
		Center,
		Left
	}
}
