/*
 * Names level states; Unlocked is an alias equal to Available, whose value is 2.
 */
using System;

namespace peldador.NewToyWars
{
	[Serializable]
	public enum LevelStates
	{
		Invisible,
		Blocked,
		Available,
		Accomplished,
		Unlocked = Available
	}
}
