/*
 * Names the store's three tabs: Gems, Hats and Cannons.
 */
using System;

namespace peldador.MedievalToyWars
{
	[Serializable]
	public enum StoreTabs
    {
        Gems,
        Hats,
        Cannons
    }
}
