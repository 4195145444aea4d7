/*
 * Names the villager's idle, dying and shield animations.
 */
using System;

namespace peldador.MedievalToyWars
{
	[Serializable]
	public enum VillagerAnimations
    {
        VillagerIdle,
        VillagerDying,
        VillagerShield
    }
}
