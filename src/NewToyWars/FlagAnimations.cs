/*
 * Numbers the map-flag animations explicitly from 0 to 6, so each value stays fixed even if
 * members are reordered.
 */
using System;

namespace peldador.NewToyWars
{
    [Serializable]
    public enum FlagAnimations
    {
        AvailableFlagAppearance = 0,
        BlockedFlagAppearance = 1,
        Star1FlagAppearance = 2,
        Star2FlagAppearance = 3,
        Star3FlagAppearance = 4,
        Star2FlagUpgrade = 5,
        Star3FlagUpgrade = 6
    }
}
