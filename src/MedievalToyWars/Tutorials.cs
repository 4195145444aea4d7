/*
 * Enumerates twenty tutorials, one per game element or mechanic. Values are implicit and
 * sequential from zero, so Ally is 0 and PortalMage is 19.
 */
using System;

namespace peldador.MedievalToyWars
{
	[Serializable]
	public enum Tutorials
    {
        Ally,  
        Beholder,
        CompleteProjectileTrajectory,
        Crow,
        FireBomb,
        Golem,
        KillingGreyDwarfs,
        KillingOrcs,
        KillingNightElfs,
        MageWithEagle,
        Rock,
        SoldierShield,
        Villager,
        GreyDwarfStatue,
        AlliedBalloon,
        Druid,
        Reflector,
        Goat,
        Rogue,
        PortalMage
    }
}
