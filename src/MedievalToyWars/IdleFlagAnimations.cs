using System;

namespace peldador.MedievalToyWars
{
	/// <summary>
	/// The idle clips of a flag, by its look: available, or its number of stars.
	/// </summary>
	[Serializable]
	public enum IdleFlagAnimations
	{
		AvailableFlagIdle,
		Star1FlagIdle,
		Star2FlagIdle,
		Star3FlagIdle
	}
}
