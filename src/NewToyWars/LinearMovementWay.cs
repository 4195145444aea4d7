/*
 * Chooses whether linear movement heads toward the maximum or the minimum.
 */
using System;

namespace peldador.NewToyWars
{
	[Serializable]
	public enum LinearMovementWay 
    {
		ToMaximum,
		ToMinimum
    }
}
