using System;

namespace peldador.MedievalToyWars
{
	/// <summary>
	/// The factions in the order of the faction names a Character's index points into.
	/// </summary>
	[Serializable]
	public enum Factions
	{
		Ally,
		Enemy
	}
}
