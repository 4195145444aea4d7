/*
 * Selects the X or Y axis of a 2D coordinate.
 */
using System;

namespace peldador.Utils
{
	[Serializable]
	public enum Coordinate2D
	{
		X,
		Y
	}
}
