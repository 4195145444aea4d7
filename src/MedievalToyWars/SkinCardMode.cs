/*
 * Lists the four display modes a skin card can be in.
 */
using System;

namespace peldador.MedievalToyWars
{
	[Serializable]
	public enum SkinCardMode
	{
        Selling,
        Unlocked,
        Equipped,
        UnlockedShowingCoins
	}
}
