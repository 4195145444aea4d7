/*
 * Holds a single position value, Free, for store tabs.
 */
using System;

namespace peldador.MedievalToyWars
{
	[Serializable]
	public enum StoreTabsPositions
	{
		Free
	}
}
