/*
 * Places a subview at either the top or the bottom.
 */
using System;

namespace peldador.MedievalToyWars
{
	[Serializable]
	public enum SubviewPosition
	{
		Top,
		Bottom
	}
}
