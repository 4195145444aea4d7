/*
 * Enumerates nine shop packages, from gem bundles to Skip and UnlockVideoLock; their numeric
 * values follow declaration order from zero.
 */
using System;

namespace peldador.MedievalToyWars
{
	[Serializable]
	public enum ShopPackages
    {
        SoldierShield,
        CompleteProjectileTrajectory,
        FreeGems,
        PileOfGems,
        SackOfGems,
        BoxOfGems,
        ChestOfGems,
        Skip,
        UnlockVideoLock
    }
}
