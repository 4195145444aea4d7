using System;

namespace peldador.NewToyWars
{
	/// <summary>
	/// Kinds of flag animation on the map.
	/// </summary>
	[Serializable]
	public enum FlagAnimationType
	{
		StarAppearance,
		StarUpgrade,
		Blocked,
		Available,
		// The stars first appear when a level is accomplished.
		Accomplished = StarAppearance
	}
}
