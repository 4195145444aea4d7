/*
 * Names the soldier's three animations: idle, dying and shield.
 */
using System;

namespace peldador.MedievalToyWars
{
	[Serializable]
	public enum SoldierAnimations
    {
        SoldierIdle,
        SoldierDying,
        SoldierShield
    }
}
