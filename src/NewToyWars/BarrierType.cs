/*
 * Names three barrier kinds: tiny, medium and vertical.
 */
using System;

namespace peldador.NewToyWars
{
	[Serializable]
	public enum BarrierType
	{
		Tiny,
		Medium,
		Vertical
	}
}
